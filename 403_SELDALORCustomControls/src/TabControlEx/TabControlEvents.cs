using System.Windows;

namespace SELDALOR.CustomControls.TabControlEx
{
    /// <summary>
    /// Event types of the <see cref="DragableTabControl"/> items.
    /// </summary>
    public static class TabControlEvents
    {
        /// <summary>
        /// Handles an event of a <see cref="TabControlEx.DragableItem"/>.
        /// </summary>
        public delegate void DragableItemEventHandler(object sender, DragableItemEventArgs e);

        /// <summary>
        /// Data of an event of a <see cref="TabControlEx.DragableItem"/>.
        /// </summary>
        public class DragableItemEventArgs : RoutedEventArgs
        {
            public DragableItemEventArgs(RoutedEvent routedEvent, DragableItem dragableItem)
                : base(routedEvent, dragableItem)
            {
                DragableItem = dragableItem;
            }

            /// <summary>
            /// The item that raised the event.
            /// </summary>
            public DragableItem DragableItem { get; private set; }

            protected override void InvokeEventHandler(System.Delegate genericHandler, object genericTarget)
            {
                ((DragableItemEventHandler)genericHandler)(genericTarget, this);
            }
        }
    }
}
