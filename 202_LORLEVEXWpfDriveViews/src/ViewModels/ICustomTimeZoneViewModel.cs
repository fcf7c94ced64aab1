namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.EventAggregator;
    using PresentationModels.ViewModels;

    /// <summary>
    /// Presentation model for Custom TimeZone
    /// </summary>
    public interface ICustomTimeZoneViewModel : IValidationState, ISetFocus
    {
        /// <summary>
        /// Gets the adjustment rule.
        /// </summary>
        TimeZoneInfo.AdjustmentRule AdjustmentRule { get; }

        /// <summary>
        /// Gets or sets the Daylight saving time change.
        /// </summary>
        int DaylightSavingTimeChange { get; set; }

        /// <summary>
        /// Gets or sets the UTC offset.
        /// </summary>
        int UtcOffset { get; set; }

        /// <summary>
        /// Gets the DST start view model.
        /// </summary>
        IDaylightSavingTimeViewModel DstStartViewModel { get; }

        /// <summary>
        /// Gets or sets a value indicating whether uses day light saving time or not.
        /// </summary>
        bool UsesDaylightSavingTime { get; set; }

        /// <summary>
        /// Gets the DST end view model.
        /// </summary>
        IDaylightSavingTimeViewModel DstEndViewModel { get; }

        /// <summary>
        /// Gets the UTC offset view model.
        /// </summary>
        IDefaultDecimalSpinnerViewModel UtcOffsetViewModel { get; }

        /// <summary>
        /// Gets the DST change view model.
        /// </summary>
        IDefaultDecimalSpinnerViewModel DstChangeViewModel { get; }
    }
}
