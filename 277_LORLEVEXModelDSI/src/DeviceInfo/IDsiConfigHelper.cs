namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using System.Collections.Generic;

    using Utilities;
    using Utilities.Message;

    /// <summary>
    /// Builds the CIP messages that download the current module
    /// configuration to the device.
    /// </summary>
    public interface IDsiConfigHelper
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiDeviceInfoClass Manager { get; }

        /// <summary>
        /// Gets the current module configuration as a list of CIP messages.
        /// </summary>
        /// <param name="token">Comm cancel and/or progress state.</param>
        /// <returns>The messages that download the configuration.</returns>
        List<CipMessage> GetCurrentModuleDownloadAsCip(
            TaskToken token);

        /// <summary>
        /// Gets the current module configuration as a list of CIP messages.
        /// </summary>
        /// <returns>The messages that download the configuration.</returns>
        List<CipMessage> GetCurrentModuleDownloadAsCip();
    }
}
