namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System.Windows.Input;

    using LORLEVEX.Utilities.WPF;

    /// <summary>
    /// Interface for the Current clock time view model.
    /// </summary>
    public interface ICurrentTimeViewModel
    {
        #region Properties

        /// <summary>
        /// Gets the current clock's date .
        /// </summary>
        string Date { get; }

        /// <summary>
        /// Gets the current time value.
        /// </summary>
        string Time { get; }

        /// <summary>
        /// Gets the Timezone value.
        /// </summary>
        string Timezone { get; }

        /// <summary>
        /// Gets the SetFromWorkstationButton.
        /// </summary>
        ICommand SetFromWorkstationButton { get; }

        /// <summary>
        /// Gets the ChangeDateTimeButton.
        /// </summary>
        ICommand ChangeDateTimeButton { get; }

        /// <summary>
        /// Gets a value indicating whether time zone control is to be shown or not.
        /// </summary>
        bool IsTimeZoneVisible { get; }

        #endregion
    }
}
