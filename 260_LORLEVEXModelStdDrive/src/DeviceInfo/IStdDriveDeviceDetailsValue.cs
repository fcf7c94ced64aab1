namespace LORLEVEX.Model.StdDrive.DeviceInfo
{
    using Core;

    /// <summary>
    /// An interestfor retrieving the device details for STO.
    /// </summary>
    public interface IStdDriveDeviceDetailsValue : IChangingData<DeviceDetailsInfo>
    {
        /// <summary>
        /// Retrieves the object that manages the device informatoin for this
        /// peripheral.
        /// </summary>
        IStdDriveDeviceInfoClass Manager
        {
            // Get-only in this contract, so callers cannot reassign the owning device information
            // manager through this interface.
            get;
        }
    }
}
