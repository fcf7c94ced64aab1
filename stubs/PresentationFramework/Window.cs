// Stand-in for the WPF framework assembly (PresentationFramework), which Mono does not have: the
// window and control types that the controller simulator's models and view models name in their
// fields, so that those classes load without WPF. No window or control is shown; the element base
// class stands directly on DependencyObject, so this assembly needs no other stand-in.
namespace System.Windows
{
    public class FrameworkElement : DependencyObject
    {
    }

    public class Window : FrameworkElement
    {
    }
}

namespace System.Windows.Controls
{
    public class Image : FrameworkElement
    {
    }

    public class Canvas : FrameworkElement
    {
    }
}
