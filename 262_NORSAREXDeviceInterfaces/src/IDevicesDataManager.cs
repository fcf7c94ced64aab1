using NORSAREX.Base;
using NORSAREX.Device.Interfaces.Comm;

namespace NORSAREX.Device.Interfaces
{
    /// <summary>
	/// Interface to control all online devices.
	/// </summary>
    public interface IDevicesDataManager : ICleanable
    {
        /// <summary>
        /// Gets device data accroding to window id.
        /// </summary>
        /// <param name="windowId">window id.</param>
        /// <returns>device data.</returns>
        IDeviceData GetDeviceDataById(int windowId);

        /// <summary>
        /// Gets or sets the selected node windowId(indicates the selected device).
        /// </summary>
        int? SelectedNodeWindowId { get; set; }

        /// <summary>
		/// Gets the online status monitor.
		/// </summary>
        IOnlineStatusMonitor OnlineStatusMonitor { get; }

        /// <summary>
        /// This event handler should be called by OMF file.
        /// </summary>
        /// <param name="windowId">window id.</param>
        /// <param name="catalogName">OMF file catalog name.</param>
        /// <param name="productCode">OMF file product code.</param>
        void OnDeviceAdded(int windowId, string catalogName, ushort productCode, MajorMinorRevision firmwareRevision);

        /// <summary>
        /// Handles the close event for the setup page..
        /// </summary>
        /// <param name="windowId">window id which indicates the device in the setup page.</param>
        void OnDeviceRemoved(int windowId);

        /// <summary>
        /// Gets device details control accroding to window id.
        /// </summary>
        /// <param name="windowId">window id.</param>
        /// <returns>device details vm.</returns>
        IDeviceDetailsCtrl GetDeviceDetailsCtrl(int windowId);

        /// <summary>
		/// Gets device configuration accroding to window id.
		/// </summary>
        /// <param name="windowId">window id.</param>
        /// <returns>configuration</returns>
        IDeviceConfiguration GetDeviceConfiguration(int windowId);

        /// <summary>
		/// Gets online session by device id.
		/// </summary>
        /// <param name="deviceId">device id.</param>
		/// <returns>session</returns>
        IOnlineSession GetOnlineSession(int deviceId);

        /// <summary>
        /// Handles opened persistence file.
        /// </summary>
        /// <param name="deviceData">read data from file.</param>
        void OnPersistFileRead(IDeviceData deviceData);

        /// <summary>
        /// Imports configuration
        /// </summary>
        /// <param name="deviceData">Data object having configuration to be imported.</param>
        void Import(IDeviceData deviceData);
		
		/// <summary>
		/// Gets check if any working config dirty.
		/// </summary>
		bool IsAnyWorkingConfigDirty { get; }
		
		/// <summary>
		/// Gets check if selected device is sw compatible.
		/// </summary>
        bool IsSelectedDeviceSWCompatible {get;}

        /// <summary>
        /// Gets device preference manager instance.
        /// </summary>
        IDevicePreferenceManager DevicePreferenceManagerInstance { get; }

        /// <summary>
        /// Checks SW compatibility.
        /// </summary>
        /// <param name="windowId">windowId</param>
        /// <returns>true if compatible else false</returns>
        bool CheckSWCompatibility(int windowId);
    }
}
