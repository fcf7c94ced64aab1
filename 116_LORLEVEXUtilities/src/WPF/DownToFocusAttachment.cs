/*
 * Lets any element name another element that gets keyboard focus when the left mouse button goes
 * down on it. Setting the attached property hooks the preview mouse-down handler on the source,
 * and the handler reads the property back at click time to find its target.
 */
using System.Windows;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
	public class DownToFocusAttachment
	{
		public static FrameworkElement GetElementToFocus(FrameworkElement source)
		{
			return (FrameworkElement)source.GetValue(ElementToFocusProperty);
		}

		public static void SetElementToFocus(FrameworkElement source, FrameworkElement value)
		{
			source.SetValue(ElementToFocusProperty, value);
		}

		public static readonly DependencyProperty ElementToFocusProperty = DependencyProperty.RegisterAttached(
			"ElementToFocus",
			typeof(FrameworkElement),
			typeof(DownToFocusAttachment),
			new UIPropertyMetadata(null, ElementToFocusPropertyChanged));

		public static void ElementToFocusPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			FrameworkElement source = sender as FrameworkElement;
			if (source != null)
			{
				// Unhooking before hooking keeps one handler per element when the property is set
				// again.
				source.PreviewMouseLeftButtonDown -= Source_PreviewMouseLeftButtonDown;
				source.PreviewMouseLeftButtonDown += Source_PreviewMouseLeftButtonDown;
			}
		}

		private static void Source_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The target is read at click time, so later changes take effect, and clearing it to
			// null leaves the handler doing nothing.
			FrameworkElement elementToFocus = GetElementToFocus(sender as FrameworkElement);
			if (elementToFocus != null)
			{
				elementToFocus.Focus();
			}
		}
	}
}
