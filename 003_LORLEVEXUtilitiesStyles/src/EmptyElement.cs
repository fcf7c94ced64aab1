using System.Windows;

namespace LORLEVEX.Utilities.Styles
{
    /// <summary>
    /// This class is a dummy class to find the style resource dictionary.
    /// </summary>
    public class EmptyElement : FrameworkElement
    {
    }
}
