using System;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.DPI.Time;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Represents time zone info to be synchronized with the DPI.
    /// </summary>
    public interface IDpiTimeZoneInfo : IValidationRulesSource
    {
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        ushort ID { get; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the UTC offset, in minutes.
        /// </summary>
        short UTCOffset { get; }

        /// <summary>
        /// Gets the DST delta, in minutes.
        /// </summary>
        short DstBias { get; }

        /// <summary>
        /// Gets the model time zone.
        /// </summary>
        TimeZoneInfo ModelTimeZoneInfo { get; }

        /// <summary>
        /// Copies zone data read from the device into this object.
        /// </summary>
        void UpdateCurrentTimeZoneInfo(DpiTimeZone dpiTimeZone);

        /// <summary>
        /// Adds a zone built from a TimeZoneInfo that is not in the fixed list.
        /// </summary>
        void AddCustomTimeZone(TimeZoneInfo timezoneInfo);
    }
}
