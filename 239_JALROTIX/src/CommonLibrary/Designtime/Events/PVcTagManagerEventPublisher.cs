using System;
using JALROTIX.CommonLibrary.Designtime.Events;

namespace JALROTIX.CommonLibrary.Designtime.Events
{
    /// <summary>
    /// widget event publisher
    /// </summary>
    public class PVcTagManagerEventPublisher
    {
        /// <summary>
        /// Fired when TagListChanged
        /// </summary>
        public event EventHandler<EventArgs> TagListChangedEvent;

        /// <summary>
        /// Fire TagListChangedEvent
        /// </summary>
        public void FireTagListChangedEvent()
        {
            // Subscribers get no indication of which tags changed and must reload the whole list.
            EventArgs args = new EventArgs();
            EventHelper.Fire(TagListChangedEvent, this, args);
        }
    }
}
