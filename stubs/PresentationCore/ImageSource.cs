// Stand-in for the WPF core assembly (PresentationCore), which Mono does not have: only the image type that
// the workbench's model interfaces name in their signatures (a device's picture), so that a program or test
// can load those interfaces without WPF. No image is drawn.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : System.Windows.Media.ImageSource
    {
    }
}
