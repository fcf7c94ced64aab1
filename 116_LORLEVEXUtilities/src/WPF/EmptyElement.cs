using System.Windows;
 
namespace LORLEVEX.Utilities.WPF
{
    /// <summary>An empty element to use as a SmallViewportContent or
    /// LargeViewportContent in a ContentFlipper.</summary>
    public class EmptyElement : FrameworkElement
    {
        /// <summary>Supplied by the framework via XAML.</summary>
        public EmptyElement() {
        }
    }
}
