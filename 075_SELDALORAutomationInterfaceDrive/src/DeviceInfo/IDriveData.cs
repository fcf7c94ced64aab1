using SELDALOR.AutomationInterface.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.Drive.Types.DeviceInfo
{
    /// <summary>
    /// Catalog data for one drive device; callers use only the IDeviceData members.
    /// </summary>
    public interface IDriveData : IDeviceData
    {
    }
}
