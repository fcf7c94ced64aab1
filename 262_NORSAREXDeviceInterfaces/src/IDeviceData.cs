using NORSAREX.Base;
using NORSAREX.Device.Interfaces.Comm;

namespace NORSAREX.Device.Interfaces
{
	/// <summary>
	/// Interface to get device information.
	/// </summary>
	public interface IDeviceData : ICleanable
    {

        /// <summary>
        /// Gets id of window which holds the configuring device.
        /// </summary>
        int WindowId { get; }

        /// <summary>
        /// Gets actived configuration index.
        /// </summary>
		int ActivedConfigurationIndex { get; set; }

        /// <summary>
        /// Gets the device catalog name.
        /// </summary>
        string CatalogName { get; }

        /// <summary>
        /// Gets the device type.
        /// </summary>
        string DeviceType { get; }

        /// <summary>
        /// Gets or sets device product code.
        /// </summary>
		ushort ProductCode { get; set; }

        /// <summary>
        /// Gets firmware revision.
        /// </summary>
        MajorMinorRevision FirmwareRevision { get; }

        /// <summary>
        /// Gets LC sw revision.
        /// </summary>
        MajorMinorRevision LcSwRevision { get; }

        /// <summary>
		/// Gets device details and its configure view.
		/// </summary>
        IDeviceDetailsCtrl DeviceDetailsCtrl { get; }

        /// <summary>
		/// Gets device configuration.
		/// </summary>
        IDeviceConfiguration DeviceConfiguration { get; }

        /// <summary>
        /// Gets online operation session.
        /// </summary>
        IOnlineSession OnlineSession { get; }

        /// <summary>
		/// Initializes device all data relevent model.
		/// </summary>
        void InitDataModel(bool isReopeningPersistence);

        /// <summary>
        /// Initializes device details and its configure view.
        /// </summary>
		void InitDeviceView();

        /// <summary>
        /// Initializes online session.
        /// </summary>
        void InitOnlineSession();

        /// <summary>
        /// Imports configuration.
        /// </summary>
        /// <param name="configuration">The configuration need to import.</param>
        void ImportConfiguration(IDeviceConfiguration configuration);

        /// <summary>
        /// Sets product code.
        /// </summary>
        /// <param name="productCode">The product code need to set.</param>
        void SetProductCode(ushort productCode);

        /// <summary>
        /// Returns true, if the current device FWRevision is greater than 3.0
        /// </summary>
        /// <returns>True, if supported for multi-hw-type, false otherwise</returns>
        bool CurrentFWRevMultiHwTypeSupported();
	}
}
