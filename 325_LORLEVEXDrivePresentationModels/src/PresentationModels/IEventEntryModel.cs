using System;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// The IEventEntryModel.
    /// </summary>
    public interface IEventEntryModel
    {
        /// <summary>
        /// Gets the number.
        /// </summary>
        int Number { get; }

        /// <summary>
        /// Gets the code.
        /// </summary>
        int Code { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the help file path.
        /// </summary>
        string HelpFilePath { get; }

        /// <summary>
        /// Gets the help topic id.
        /// </summary>
        int? HelpTopicID { get; }

        /// <summary>
        /// Gets the time.
        /// </summary>
        string Time { get; }

        /// <summary>
        /// Gets the time column header text.
        /// </summary>
        string TimeColumnHeaderText { get; }

        /// <summary>
        /// Gets a value indicating whether event IsTripped.
        /// </summary>
        bool IsTripped { get; }

        /// <summary>
        /// Gets the event type used in the show details drill dowm
        /// </summary>
        string StatusEventType { get; }

        /// <summary>
        /// Sets the time to drive time zone.
        /// </summary>
        /// <param name="timeZone">The time zone.</param>
        void SetTimeToDriveTimeZone(TimeZoneInfo timeZone);
    }
}
