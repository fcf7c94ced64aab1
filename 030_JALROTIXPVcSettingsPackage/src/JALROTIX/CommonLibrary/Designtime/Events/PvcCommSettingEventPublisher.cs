namespace JALROTIX.CommonLibrary.Designtime.Events
{
    using System;

    /// <summary>
    /// Class defined to handle the publishing of the PVcCommSettingEvents.
    /// </summary>
    public sealed class PvcCommSettingEventPublisher
    {
        /// <summary>
        /// This event notifies about the changes of the communication protocol,
        /// </summary>
        public event EventHandler<EventArgs> CommProtocolChangedEvent;

        /// <summary>
        /// Fire the protocol changed event.
        /// </summary>
        public void FireCommProtocolChangedEvent()
        {
            // The null check skips raising when no handler has subscribed. Subscribers are added
            // and removed only through the settings service, and only for handlers of type
            // EventHandler<EventArgs>.
            if (this.CommProtocolChangedEvent != null)
            {
                this.CommProtocolChangedEvent(this, new EventArgs());
            }
        }
    }
}
