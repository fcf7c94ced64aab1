namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using DrivePresentationModels.PresentationModels;
    using PresentationModels.ViewModels;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.WPF;

    /// <summary>
    /// Interface for presentation model for Change Date Time dialog.
    /// </summary>
    public interface IChangeDateTimeViewModel : IPropertyChangedViewModel, IComponentViewModel
    {
        /// <summary>
        /// Gets the Current Time Model.
        /// </summary>
        ICurrentTimeModel CurrentTimeModel { get; }

        /// <summary>
        /// Gets the Custom Time zone presentation Model.
        /// </summary>
        ICustomTimeZoneViewModel CustomTimeZoneVM { get; }

        /// <summary>
        /// Gets or sets the Date property in the date Picker control.
        /// </summary>
        DateTime Date { get; set; }

        /// <summary>
        /// Gets a value indicating whether time zone control is to be shown or not.
        /// </summary>
        bool IsCustomTimeZoneVisible { get; }

        /// <summary>
        /// Gets the OKButton.
        /// </summary>
        ICommand OKButton { get; }

        /// <summary>
        /// Gets or sets the Time property in the date Picker control.
        /// </summary>
        DateTime Time { get; set; }

        /// <summary>
        /// Gets or sets the time zone info.
        /// </summary>
        IDpiTimeZoneInfo TimeZoneInfo { get; set; }

        /// <summary>
        /// Gets the list of time zone info.
        /// </summary>
        List<IDpiTimeZoneInfo> TimeZoneInfoList { get; }

        /// <summary>
        /// Gets a value indicating whether time zone control is to be shown or not.
        /// </summary>
        bool IsTimeZoneVisible { get; }
    }
}
