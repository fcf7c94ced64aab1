/*
 * Exposes every new device in the default object catalog as drive data, with culture-specific text
 * always taken for en-US.
 */
using SELDALOR.AutomationInterface.Drive.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.Interfaces;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;

namespace SELDALOR.AutomationInterface.Drive.Catalog
{
    [Export(typeof(IDeviceCatalogProvider))]
    class UdcCatalogProvider: IDeviceCatalogProvider
    {
        /// <summary>
        /// Fixed to en-US, so every text lookup uses the "en" key.
        /// </summary>
        private readonly CultureInfo cultureInfo = new CultureInfo("en-US");

        private CultureInfo CultureInfo
        {
            get { return cultureInfo; }
        }

        public IEnumerable<T> GetDeviceDetailsOfType<T>() where T : IDeviceData
        {
            // Each call rebuilds the wrappers from the catalog. Every item becomes DriveData, so
            // OfType<T> yields all of them when DriveData implements T and none otherwise.
            return ObjectCatalog.Default.GetAllNewDevices().Select(x=>new DriveData(x,CultureInfo)).OfType<T>();
        }

        internal IEnumerable<IDriveData> GetDriveCatalogDetails()
        {
            return GetDeviceDetailsOfType<IDriveData>();
        }
    }
}
