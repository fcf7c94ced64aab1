using System;
using JALROTIX.CommonLibrary.Designtime.Events;

namespace JALROTIX.CommonLibrary.Designtime.Events
{
    public class PvcCommSettingEventPublisher
    {
        /// <summary>
        /// notify the changed of protocol to model manager
        /// </summary>
        public event EventHandler<EventArgs> CommProtocolChangedEvent;

        /// <summary>
        /// Handlers are invoked through EventHelper, so one throwing subscriber does not stop the
        /// others and nothing reaches the caller.
        /// </summary>
        public void FireCommProtocolChangedEvent()
        {
            EventHelper.Fire(CommProtocolChangedEvent, this, new EventArgs());
        }
    }
}
