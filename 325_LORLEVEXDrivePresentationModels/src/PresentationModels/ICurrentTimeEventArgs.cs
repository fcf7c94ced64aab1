namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Event data for ICurrentTimeModel.ModelChanged.
    /// </summary>
    public interface ICurrentTimeEventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:LORLEVEX.DrivePresentationModels.PresentationModels.ICurrentTimeEventArgs"/> is supported.
        /// </summary>
        /// <value><c>true</c> if supported; otherwise, <c>false</c>.</value>
        bool UpdateTimeZone { get; set; }
    }
}
