// Stand-in for the WPF core assembly (PresentationCore), which Mono does not have: the element,
// visibility and bitmap types that the controller simulator's view models name in their fields and
// signatures, so that its models load and run without WPF. Nothing is drawn and no image is decoded.
namespace System.Windows
{
    public class UIElement : DependencyObject
    {
    }

    public enum Visibility
    {
        Visible = 0,
        Hidden = 1,
        Collapsed = 2
    }
}

namespace System.Windows.Media.Imaging
{
    public sealed class BitmapImage : BitmapSource
    {
        public System.IO.Stream StreamSource { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
