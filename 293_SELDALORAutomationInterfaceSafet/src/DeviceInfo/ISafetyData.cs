using SELDALOR.AutomationInterface.Types.DeviceInfo;


namespace SELDALOR.AutomationInterface.Safety.Types.DeviceInfo
{
    /// <summary>
    /// Safety specific device data
    /// </summary>
    public interface ISafetyData : IDeviceData
    {
        /// <summary>
        /// Gets the ProjectVersion of CCW
        /// </summary>
        int CcwVersion { get; }
    }
}
