using System;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// This interface represents an object to view and control time settings for a device on a drive.
    /// </summary>
    public interface IClockStatusModel
    {
        /// <summary>
        /// Gets a value indicating whether this instance is synchronized to master clock.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is synchronized to master clock; otherwise, <c>false</c>.
        /// </value>
        bool IsSyncToMasterClock { get; }

        /// <summary>
        /// Gets the backup power condition.
        /// </summary>
        /// <value>
        /// The backup power condition.
        /// </value>
        string BackupPowerCondition { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="T:LORLEVEX.DrivePresentationModels.PresentationModels.IClockStatusModel"/> is supported.
        /// </summary>
        /// <value><c>true</c> if is supported; otherwise, <c>false</c>.</value>
        bool IsTimeZoneSupported { get; }

        /// <summary>
        /// Occurs when [model changed].
        /// </summary>
        event EventHandler<EventArgs> ModelChanged;
    }
}
