namespace LORLEVEX.WpfDriveViews.ViewModels
{
    /// <summary>
    /// Presentation model of the Clock Status.
    /// </summary>
    public interface IClockStatusViewModel
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether Drive syncs to master clock time or not.
        /// </summary>
        bool IsSyncToMasterClock { get; }

        /// <summary>
        /// Gets the backup power condition header.
        /// Value to represent status of Clock SOM power
        /// </summary>
        string BackupPowerCondition { get; }

        /// <summary>
        /// Gets a value indicating whether time zone control is to be shown or not.
        /// </summary>
        bool IsTimeZoneSupported { get; }

        #endregion
    }
}
