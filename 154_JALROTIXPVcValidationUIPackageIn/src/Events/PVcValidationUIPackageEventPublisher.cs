/*
 * Publishes validation-started and validation-complete notifications. The public events store
 * their subscribers in private backing events, and each Fire method passes its backing delegate,
 * with a fresh empty EventArgs, to EventHelper.Fire.
 */
using System;

namespace JALROTIX.PVcValidationUIPackage.Interfaces.Events
{
    public class PVcValidationUIPackageEventPublisher
    {
        #region Events
        public event EventHandler<EventArgs> ValidationStartedEvent
        {
            add => m_ValidationStartedEvent += value;
            remove => m_ValidationStartedEvent -= value;
        }

        public event EventHandler<EventArgs> ValidationCompleteEvent
        {
            add => m_ValidationCompleteEvent += value;
            remove => m_ValidationCompleteEvent -= value;
        }
        #endregion

        #region Event Raisers
        private event EventHandler<EventArgs> m_ValidationStartedEvent;
        public void FireValidationStartedEvent()
        {
            EventArgs e = new EventArgs();
            // EventHelper.Fire returns at once when nobody has subscribed. Otherwise it calls each
            // handler separately and discards any exception, so later handlers still run.
            EventHelper.Fire(m_ValidationStartedEvent, this, e);
        }

        private event EventHandler<EventArgs> m_ValidationCompleteEvent;
        public void FireValidationCompleteEvent()
        {
            EventArgs e = new EventArgs();
            EventHelper.Fire(m_ValidationCompleteEvent, this, e);
        }
        #endregion
    }
}
