namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// represents an object to view and control time settings for a device on a drive.
    /// </summary>
    public interface ITimeObjectModel
    {
        /// <summary>
        /// Gets or sets the time zone.
        /// </summary>
        /// <value>
        /// The time zone.
        /// </value>
        ICurrentTimeModel CurrentTimeModel { get; set; }

        /// <summary>
        /// Gets or sets the clock status.
        /// </summary>
        /// <value>
        /// The clock status.
        /// </value>
        IClockStatusModel ClockStatusModel { get; set; }

        /// <summary>
        /// Determines whether this instance is online.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is online; otherwise, <c>false</c>.
        /// </value>
        bool IsOnline { get; }

        /// <summary>
        /// False when time settings are not available for the device.
        /// </summary>
        bool IsSupported { get; }
    }
}
