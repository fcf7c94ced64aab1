/*
 * Publishes a single panel-device selection notification with empty arguments. The public event
 * forwards subscriptions to a private backing event, which the Fire method hands to
 * EventHelper.Fire. With no subscribers the call does nothing.
 */
using System;
using JALROTIX.CommonLibrary.Designtime.Events;

namespace JALROTIX.CommonLibrary.Designtime.Events
{
    /// <summary>
    /// widget event publishere
    /// </summary>
    public class PVcScreenEditorEventPublisher
    {
        private event EventHandler<EventArgs> m_PanelDeviceSelectionChangedEvent;

        /// <summary>
        /// Fired when PanelDeviceSelectionChangedEvent
        /// </summary>
        public event EventHandler<EventArgs> PanelDeviceSelectionChangedEvent
        {
            add { m_PanelDeviceSelectionChangedEvent += value; }
            remove { m_PanelDeviceSelectionChangedEvent -= value; }
        }

        /// <summary>
        /// fire PanelDeviceSelectionChangedEvent
        /// </summary>
        public void FirePanelDeviceSelectionChangedEvent()
        {
            EventArgs args = new EventArgs();
            // Passes the backing delegate rather than the public event, because the public event
            // has custom accessors.
            EventHelper.Fire(m_PanelDeviceSelectionChangedEvent, this, args);
        }
    }
}
