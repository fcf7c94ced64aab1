using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SELDALOR.CustomControls.TabControlEx
{
    /// <summary>
    /// An item shown in a <see cref="DragableTabControl"/> tab. Entering and leaving it with the
    /// mouse raises bubbling routed events, so one handler on the panel (088) sees every item.
    /// </summary>
    public class DragableItem : ContentControl
    {
        /// <summary>
        /// Raised when the mouse enters the item.
        /// </summary>
        public static readonly RoutedEvent MouseEnterWithinEvent = EventManager.RegisterRoutedEvent(
            "MouseEnterWithin", RoutingStrategy.Bubble, typeof(TabControlEvents.DragableItemEventHandler), typeof(DragableItem));

        /// <summary>
        /// Raised when the mouse leaves the item.
        /// </summary>
        public static readonly RoutedEvent MouseLeaveWithinEvent = EventManager.RegisterRoutedEvent(
            "MouseLeaveWithin", RoutingStrategy.Bubble, typeof(TabControlEvents.DragableItemEventHandler), typeof(DragableItem));

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            RaiseEvent(new TabControlEvents.DragableItemEventArgs(MouseEnterWithinEvent, this));
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            RaiseEvent(new TabControlEvents.DragableItemEventArgs(MouseLeaveWithinEvent, this));
        }
    }
}
