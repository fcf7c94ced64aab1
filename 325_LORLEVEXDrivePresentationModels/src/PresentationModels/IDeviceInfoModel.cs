namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// The device information page: one entry for each port of the device.
    /// </summary>
    public interface IDeviceInfoModel : IPortCollection
    {
        /// <summary>
        /// Gets a value indicating whether the device is online.
        /// </summary>
        bool IsOnline { get; }
    }
}
