using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.ServiceProvider;
using NORSAREX.Globalization;

namespace NORSAREX.Device.Services
{
    /// <summary>
    /// Contains static methods and properties for managing the service layer of BI device.
    /// </summary>
    public static class DeviceServices
    {
        #region Properties

        /// <summary>
        /// Gets BI device's data manager.
        /// </summary>
        public static IDevicesDataManager DevicesDataMgr
        {
            get
            {
                // A test double set here wins over the registered service, so tests can run
                // without the service provider.
                if (null != FakeDevicesDataManager)
                {
                    return FakeDevicesDataManager;
                }

                var service = LcServicesProvider.Instance.GetServiceProvider<IDevicesDataManager>();
                return service;
            }
        }

        /// <summary>
        /// Gets BI device's metadata.
        /// </summary>
        public static IDeviceMetaData DevicesMetaData
        {
            get
            {
                if (null != FakeDeviceMetaData)
                {
                    return FakeDeviceMetaData;
                }
                var service = LcServicesProvider.Instance.GetServiceProvider<IDeviceMetaData>();
                return service;
            }
        }

        /// <summary>
        /// Stays set until reset to null, so tests should clear it.
        /// </summary>
        public static IDevicesDataManager FakeDevicesDataManager { get; set; }

        public static IDeviceMetaData FakeDeviceMetaData { get; set; }

        #endregion Properties

        #region Public Methods
        /// <summary>
        /// Gets the N32 Devices' name.
        /// </summary>
        /// <param name="deviceId">The device ID</param>
        /// <returns>Return the device name</returns>
        public static string GetDeviceName(int deviceId)
        {
            IDevicesDataManager dataMgr = DeviceServices.DevicesDataMgr;
            // The provider lookup can return null when nothing is registered, so this throws an
            // LcException rather than failing later with a null reference.
            if (null == dataMgr)
            {
                throw new LcException(typeof(DeviceServices).ToString(),
                                      "Failed to get the device data manager instance.");
            }
            // A null configuration for this ID throws instead of returning an empty name; the
            // message carries the device number.
            IDeviceConfiguration devConfig = dataMgr.GetDeviceConfiguration(deviceId);
            if (null == devConfig)
            {
                throw new LcException(typeof(DeviceServices).ToString(),
                                      string.Format("Failed to get the device configuration for device #{0}.", deviceId));
            }
            return devConfig.DeviceName;
        }

        /// <summary>
        /// Gets Device warning name
        /// </summary>
        /// <param name="deviceId">The device ID</param>
        /// <returns>Return the warning device name</returns>
        public static string GetWarningDeviceName(int deviceId)
        {
            string deviceName = GetDeviceName(deviceId);
            // A null, empty or whitespace-only name yields null instead of a label, so callers
            // must handle a null result.
            if (!string.IsNullOrWhiteSpace(deviceName))
            {
                // Builds the label from three localized resources plus the device name;
                // GeneralRes.WarningDeviceName must hold placeholders {0} to {2} in that order, or
                // string.Format drops parts or throws.
                string warningDeviceName = string.Format(GeneralRes.WarningDeviceName, GeneralRes.LightCurtainCatalogName, GeneralRes.CatalogDeviceName, deviceName);
                return warningDeviceName;
            }
            return null;
        }
        #endregion Public Methods
    }
}
