/*
 * Publishes three panel-device notifications, each carrying an id and a name in NameEventArgs.
 * Subscribers attach through the public events, whose add and remove accessors forward to private
 * backing events. The Fire methods build the arguments and pass the backing event to
 * EventHelper.Fire. That call does nothing when there are no subscribers and keeps going past a
 * handler that throws.
 */
using System;
using JALROTIX.CommonLibrary.Designtime.Events;

namespace JALROTIX.CommonLibrary.Designtime.Events
{
    public class PVcPanelDevicesEventPublisher
    {
        /// <summary>
        /// Backing store for the public events below. The Fire methods read these directly because
        /// an event with custom accessors cannot be invoked or passed as a delegate.
        /// </summary>
        private event EventHandler<NameEventArgs> m_PDNameChangedEvent;

        private event EventHandler<NameEventArgs> m_PDDeletedEvent;

        private event EventHandler<NameEventArgs> m_TrendLocationChangedEvent;

        public void FirePDNameChangedEvent(int Id, string Name)
        {
            NameEventArgs args = new NameEventArgs(Id, Name);
            EventHelper.Fire(m_PDNameChangedEvent, this, args);
        }

        public void FirePDdeletedEvent(int Id, string Name)
        {
            NameEventArgs args = new NameEventArgs(Id, Name);
            EventHelper.Fire(m_PDDeletedEvent, this, args);
        }

        public void FireTrendLocationChangedEvent(int Id, string Name)
        {
            NameEventArgs args = new NameEventArgs(Id, Name);
            EventHelper.Fire(m_TrendLocationChangedEvent, this, args);
        }

        /// <summary>
        /// Fired when the pannel device name changed
        /// </summary>
        public event EventHandler<NameEventArgs> PannelDeviceNameChangedEvent
        {
            add { m_PDNameChangedEvent += value; }
            remove { m_PDNameChangedEvent -= value; }
        }

        /// <summary>
        /// Fired when the pannel device deleted
        /// </summary>
        public event EventHandler<NameEventArgs> PannelDeviceDeletedEvent
        {
            add { m_PDDeletedEvent += value; }
            remove { m_PDDeletedEvent -= value; }
        }

        /// <summary>
        /// Fired when the trend location changed
        /// </summary>
        public event EventHandler<NameEventArgs> TrendLocationChangedEvent
        {
            add { m_TrendLocationChangedEvent += value; }
            remove { m_TrendLocationChangedEvent -= value; }
        }
    }
}
