using System;
using JALROTIX.CommonLibrary.Designtime.Events;

namespace JALROTIX.CommonLibrary.Designtime.Events
{
    /// <summary>
    /// widget event publishere
    /// </summary>
    public class PVcLocaleManagerEventPublisher
    {
        /// <summary>
        /// Fired when AppLanguageChanged
        /// </summary>
        public event EventHandler<EventArgs> AppLanguageChangedEvent;

        /// <summary>
        /// Fired when AppLanguageTextChanged
        /// </summary>
        public event EventHandler<EventArgs> AppLanguageTextChangedEvent;

        /// <summary>
        /// Fired when LocalePreferenceListChanged
        /// </summary>
        public event EventHandler<EventArgs> LocalePreferenceListChangedEvent;

        /// <summary>
        /// Fire AppLanguageChangedEvent
        /// </summary>
        public void FireAppLanguageChangedEvent()
        {
            // Subscribers get no language data and must read the current state themselves.
            EventArgs args = new EventArgs();
            EventHelper.Fire(AppLanguageChangedEvent, this, args);
        }

        /// <summary>
        /// Fire AppLanguageTextChangedEvent
        /// </summary>
        public void FireAppLanguageTextChangedEvent()
        {
            // Fired separately from the language-change event, so a text edit does not look like a
            // language switch.
            EventArgs args = new EventArgs();
            EventHelper.Fire(AppLanguageTextChangedEvent, this, args);
        }

        /// <summary>
        /// Fire LocalePreferenceListChangedEvent
        /// </summary>
        public void FireLocalePreferenceListChangedEvent()
        {
            // As with the other locale events, an exception thrown by one subscriber is swallowed
            // by EventHelper.
            EventArgs args = new EventArgs();
            EventHelper.Fire(LocalePreferenceListChangedEvent, this, args);
        }
    }
}
