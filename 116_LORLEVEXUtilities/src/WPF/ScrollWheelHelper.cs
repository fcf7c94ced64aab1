/*
 * When BypassScrollWheel is true on an element, its wheel input goes to its visual parent instead
 * of being used by the element itself. The property callback subscribes or unsubscribes a
 * PreviewMouseWheel handler. That handler marks the preview event handled and raises a new
 * MouseWheel event on the parent.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace LORLEVEX.Utilities.WPF
{
    public class ScrollWheelHelper : DependencyObject
    {
        public static readonly DependencyProperty BypassScrollWheel =
            DependencyProperty.RegisterAttached("BypassScrollWheel",
            typeof(bool), typeof(ScrollWheelHelper), new PropertyMetadata(false, OnBypassScrollWheelChanged));

        public static bool GetBypassScrollWheel(DependencyObject obj)
        {
            return (bool)obj.GetValue(BypassScrollWheel);
        }

        public static void SetBypassScrollWheel(DependencyObject obj, bool value)
        {
            obj.SetValue(BypassScrollWheel, value);
        }

        private static void OnBypassScrollWheelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting the property on anything that is not a UIElement throws here.
            UIElement control = (UIElement)d;

            if ((bool)e.NewValue == true)
                control.PreviewMouseWheel += BypassScrollWheelEvent;
            else
                control.PreviewMouseWheel -= BypassScrollWheelEvent;
        }

        private static void BypassScrollWheelEvent(object sender, MouseWheelEventArgs e)
        {
            UIElement reEventControl = (UIElement)sender;
            // Handling the preview event keeps the element's own MouseWheel from running.
            e.Handled = true;
            var parent = VisualTreeHelper.GetParent(reEventControl);

            UIElement container = parent as UIElement;
            if (container != null)
            {
                // The new MouseWheelEventArgs carries the same device, time and delta but starts
                // unhandled, and it bubbles from the parent upward.
                MouseWheelEventArgs wheelArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                wheelArg.RoutedEvent = UIElement.MouseWheelEvent;
                container.RaiseEvent(wheelArg);
            }

            // A ContentElement parent gets the same event; at the visual root the parent is null
            // and nothing is raised.
            ContentElement container2 = parent as ContentElement;
            if (container2 != null)
            {
                MouseWheelEventArgs wheelArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                wheelArg.RoutedEvent = UIElement.MouseWheelEvent;
                container2.RaiseEvent(wheelArg);
            }
        }
    }
}
