using System;
using JALROTIX.CommonLibrary.Designtime.Events;

namespace JALROTIX.CommonLibrary.Designtime.Events
{
    /// <summary>
    /// widget event publisher
    /// </summary>
    public class PVcSecurityManagerEventPublisher
    {
        /// <summary>
        /// Fired when RightListChanged
        /// </summary>
        public event EventHandler<EventArgs> RightListChangedEvent;

        /// <summary>
        /// Fire RightListChangedEvent
        /// </summary>
        public void FireRightListChangedEvent()
        {
            // Passes no data; subscribers must reload the right list themselves.
            EventArgs args = new EventArgs();
            EventHelper.Fire(RightListChangedEvent, this, args);
        }
    }
}
