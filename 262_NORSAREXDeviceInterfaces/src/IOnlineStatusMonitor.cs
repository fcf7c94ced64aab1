using System;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces.Comm;

namespace NORSAREX.Device.Interfaces
{
    /// <summary>
	/// Interface to monitor and inform he online status of the devices.
	/// </summary>
	public interface IOnlineStatusMonitor : ICleanable
    {
        /// <summary>
        /// Inform state of device when online status changes.
        /// </summary>
        event EventHandler<DeviceOnlineChangedEventArgs> DeviceOnlineChanged;

        /// <summary>
        /// Registers an online session.
        /// </summary>
        /// <param name="onlineSession">The online session used to communicate with the device to read the online state</param>
        void RegisterOnlineSession(IOnlineSession onlineSession);

        /// <summary>
        /// Unregisters an online session.
        /// </summary>
        /// <param name="onlineSession">The online session used to communicate with the device to read the online state</param>
        void UnregisterOnlineSession(IOnlineSession onlineSession);

        /// <summary>
        /// Gets the device id of the current online device.
        /// </summary>
        /// <param name="deviceId">The device id</param>
        /// <returns>true if there is an online device, false otherwise</returns>
        bool GetOnlineDeviceId(out int deviceId);
    }
}
