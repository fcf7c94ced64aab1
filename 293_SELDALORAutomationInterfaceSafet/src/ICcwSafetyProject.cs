using SELDALOR.AutomationInterface.Types;

namespace SELDALOR.AutomationInterface.Safety.Types
{
    /// <summary>
    /// provides info about the safety project
    /// </summary>
    public interface ICcwSafetyProject : ICcwProject
    {
        /// <summary>
        /// The project version
        /// </summary>
        int ProjectVersion { get; }

        /// <summary>
        /// <see cref="DeviceInfo.ISafetyData"/>
        /// </summary>
        DeviceInfo.ISafetyData SafetyData { get; }
    }
}
