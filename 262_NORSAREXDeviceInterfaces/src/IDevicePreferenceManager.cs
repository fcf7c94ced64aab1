using NORSAREX.Base;

namespace NORSAREX.Device.Interfaces
{
	/// <summary>
	/// Connection paths are stored per device id.
	/// </summary>
	public interface IDevicePreferenceManager : ICleanable
    {
        /// <summary>
        /// Read Device Connection Settings from persisted devices
        /// </summary>
        void ReadDevicePreferences();

        /// <summary>
        /// Set the path for the specified Device
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="path">Selected connection path</param>
        void SetSelectedPath(int deviceId, string path);

        /// <summary>
        /// Get the setting for the device
        /// </summary>
        /// <param name="deviceId">Device ID of the device in focus</param>
        /// <returns>Device preferences</returns>
        IDevicePreferences GetDevicePreferences(int deviceId);

        /// <summary>
        /// Removes connection path and its based on CCW version
        /// </summary>
        /// <param name="deviceId">Device ID</param>
        void RemoveConnectionPath(int deviceId);
	}
}
