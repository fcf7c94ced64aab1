using System;
using JALROTIX.CommonLibrary.Designtime.Events;

namespace JALROTIX.CommonLibrary.Designtime.Events
{
    /// <summary>
    /// widget event publishere
    /// </summary>
    public class PVcApplicationManagerEventPublisher
    {
        /// <summary>
        /// Fired when validation started
        /// </summary>
        public event EventHandler<EventArgs> ValidationStartedEvent;

        /// <summary>
        /// Fired when validation complete
        /// </summary>
        public event EventHandler<EventArgs> ValidationCompleteEvent;

        /// <summary>
        /// Fired when application invalid
        /// </summary>
        public event EventHandler<EventArgs> ApplicationInvalidEvent;

        /// <summary>
        /// Fired when project Modified
        /// </summary>
        public event EventHandler<EventArgs> ApplicationModifiedEvent;

        /// <summary>
        /// fire validation started event
        /// </summary>
        public void FireValidationStartedEvent()
        {
            // A fresh EventArgs is built on every call; subscribers get no data beyond the sender.
            EventArgs args = new EventArgs();
            EventHelper.Fire(ValidationStartedEvent, this, args);
        }

        /// <summary>
        /// fire validation complete event
        /// </summary>
        public void FireValidationCompleteEvent()
        {
            EventArgs args = new EventArgs();
            EventHelper.Fire(ValidationCompleteEvent, this, args);
        }

        /// <summary>
        /// fire application invalid event
        /// </summary>
        public void FireApplicationInvalidEvent()
        {
            EventArgs args = new EventArgs();
            EventHelper.Fire(ApplicationInvalidEvent, this, args);
        }

        /// <summary>
        /// fire application modified event
        /// </summary>
        public void FireApplicationModifiedEvent()
        {
            EventArgs args = new EventArgs();
            EventHelper.Fire(ApplicationModifiedEvent, this, args);
        }

        /// <summary>
        /// Fired when download staus
        /// </summary>
        public event EventHandler<NameEventArgs> DownloadEvent;

        /// <summary>
        /// fire download begin event
        /// </summary>
        public void FireDownloadBeginEvent()
        {
            // Begin and end share DownloadEvent, so subscribers tell them apart by Id: 0 means
            // begin.
            NameEventArgs args = new NameEventArgs(0, "Download Begin");
            EventHelper.Fire(DownloadEvent, this, args);
        }

        /// <summary>
        /// fire download end event
        /// </summary>
        public void FireDownloadEndEvent()
        {
            // Id 1 marks the end of a download; the Name text is informational and should not be
            // matched on.
            NameEventArgs args = new NameEventArgs(1, "Download End");
            EventHelper.Fire(DownloadEvent, this, args);
        }
    }
}
