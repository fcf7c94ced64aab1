/*
 * Adds an attached boolean to an element that becomes true once the element has lost focus. The
 * flag is reset to false when the behavior attaches and is never cleared afterwards, so bindings
 * or triggers can tell whether the user has already visited the field.
 */
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Controls;

namespace TorvaZa.EasyActivate
{
    public class HasHeldFocusBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Registered as attached so the flag can be read and set on any DependencyObject through
        /// the static Get/Set pair.
        /// </summary>
        public static readonly DependencyProperty HasHeldFocusProperty =
           DependencyProperty.RegisterAttached("HasHeldFocus", typeof(bool), typeof(HasHeldFocusBehavior), new UIPropertyMetadata(false));

        private FrameworkElement Element
        {
            get { return this.AssociatedObject; }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            if (Element == null)
            {
                return;
            }
            SetHasHeldFocus(Element, false);
            Element.LostFocus += OnLostFocus;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            if (Element == null)
            {
                return;
            }
            Element.LostFocus -= OnLostFocus;
        }

        /// <summary>
        /// LostFocus bubbles, so focus leaving a child of the element also sets the flag, because
        /// the sender is the element that holds the handler.
        /// </summary>
        private static void OnLostFocus(object sender, RoutedEventArgs e)
        {
            UIElement element = sender as UIElement;
            if (element == null)
            {
                return;
            }
            SetHasHeldFocus(element, true);
        }

        public static void SetHasHeldFocus(DependencyObject obj, bool value)
        {
            obj.SetValue(HasHeldFocusProperty, value);
        }

        public static bool GetHasHeldFocus(DependencyObject obj)
        {
            return (bool)obj.GetValue(HasHeldFocusProperty);
        }
    }
}
