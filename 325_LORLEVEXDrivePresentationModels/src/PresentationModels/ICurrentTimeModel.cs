using System;
using System.Collections.Generic;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Device clock and time zone model.
    /// </summary>
    public interface ICurrentTimeModel
    {
        /// <summary>
        /// Date and time of the device clock.
        /// </summary>
        DateTime CurrentDateTime { get; set; }

        /// <summary>
        /// The zone applied to the device; expected to be one of TimeZoneInfoList or
        /// CustomTimeZoneInfo.
        /// </summary>
        IDpiTimeZoneInfo CurrentTimeZoneInfo { get; set; }

        List<IDpiTimeZoneInfo> TimeZoneInfoList { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="T:LORLEVEX.DrivePresentationModels.Models.IDpiTimeObject"/> is current time zone supported.
        /// </summary>
        /// <value><c>true</c> if is current time zone supported; otherwise, <c>false</c>.</value>
        bool IsTimeZoneSupported { get; }

        /// <summary>
        /// Holds a zone that is not in the fixed list.
        /// </summary>
        IDpiTimeZoneInfo CustomTimeZoneInfo { get; set; }

        /// <summary>
        /// Returns false when the workstation zone is not applied.
        /// </summary>
        bool SetTimeZoneFromWorkstation(TimeZoneInfo newTimeZone);

        event EventHandler<ICurrentTimeEventArgs> ModelChanged;
    }
}
