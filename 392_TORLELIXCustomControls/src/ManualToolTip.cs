using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.CustomControls
{
    /// <summary>
    /// A tooltip that the safety editor (286) places on its canvas beside a function block and
    /// that stays until the user closes it; the editor listens to <see cref="Close"/> to hide it.
    /// </summary>
    public class ManualToolTip : ContentControl
    {
        public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent(
            "Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ManualToolTip));

        /// <summary>
        /// Raised when the tooltip is closed.
        /// </summary>
        public event RoutedEventHandler Close
        {
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }
        }
    }
}
