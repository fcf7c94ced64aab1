/*
 * A content host that takes its look from its own default style and cannot take keyboard focus
 * itself, so focus lands only on the content it wraps.
 */
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    public class TextBoxBorder : ContentControl
    {
        static TextBoxBorder()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TextBoxBorder), new FrameworkPropertyMetadata(typeof(TextBoxBorder)));
            UIElement.FocusableProperty.OverrideMetadata(typeof(TextBoxBorder), new FrameworkPropertyMetadata(false));
        }
    }
}
