namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System;
    using System.Collections.Generic;
    using Utilities;

    /// <summary>
    /// Presentation model for daylight saving time.
    /// </summary>
    public interface IDaylightSavingTimeViewModel
    {
        /// <summary>
        /// Gets or sets the Day.
        /// </summary>
        DayOfWeek Day { get; set; }

        /// <summary>
        /// Gets the Day options.
        /// </summary>
        IEnumerable<DayOfWeek> DayOptions { get; }

        /// <summary>
        /// Gets or sets the Month value.
        /// </summary>
        int Month { get; set; }

        /// <summary>
        /// Gets the Month options.
        /// </summary>
        List<string> MonthOptions { get; }

        /// <summary>
        /// Gets or sets the Time.
        /// </summary>
        DateTime Time { get; set; }

        /// <summary>
        /// Gets or sets the Week value.
        /// </summary>
        int Week { get; set; }

        /// <summary>
        /// Gets the week Options.
        /// </summary>
        List<int> WeekOptions { get; }

        /// <summary>
        /// Gets the header.
        /// </summary>
        string Header { get; }
    }
}
