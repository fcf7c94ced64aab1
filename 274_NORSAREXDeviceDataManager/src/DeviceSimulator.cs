/*
 * Stands in for a device during upload by filling configuration objects from an XML session file
 * in the project folder, never from hardware. Construction builds one configuration object for
 * each key the device metadata lists for this catalog, product code and revision. The public
 * UploadConfigObject goes through a private overload that checks the device id, reads the file
 * into the simulator's own object with the same key, and copies that object into the caller's.
 * After Cleanup releases the configuration, uploads fail and return false.
 */
using System.Collections.Generic;
using System.IO;
using NORSAREX.Base;
using NORSAREX.CIPFactory;
using NORSAREX.Comms;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.DataManager.SessionFileStore;
using NORSAREX.Enums;
using NORSAREX.Logger;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Device.Services;
using NORSAREX.Utilities;

namespace NORSAREX.Device.DataManager
{
    /// <summary>
    /// The device simulator is used to simulation the device communication, like upload or download. There are few major difference between  
    /// simulator and the real device.
    /// 1. The simulator reads and writes data directly or indirectly from session file, it never communicate with actual device. 
    /// 2. It carries the actual Configuration, Data, Input, Output and PCCC object.
    /// </summary>
    public class DeviceSimulator : IDeviceSimulator, ICleanable
    {
        #region Class constants
        /// <summary>
        /// Catalog and firmware revision are fixed; together with the product code passed in, they
        /// decide which config object keys the metadata returns.
        /// </summary>
        private const string Catalog = "450L";
        private const string Revision = "0.1";
        #endregion

        private int DeviceId { get; set; }
        private string CatalogName { get; set; }
        private MajorMinorRevision FirmwareRevision { get; set; }
        private ushort ProductCode { get; set; }
        private IDeviceConfiguration DeviceConfig { get; set; }

        #region Constructor
        public DeviceSimulator(int deviceId, ushort produceCode)
        {
            DeviceId = deviceId;
            CatalogName = Catalog;
            ProductCode = produceCode;
            FirmwareRevision = new MajorMinorRevision(Revision);
            // Must run last, because building the configuration reads CatalogName, ProductCode and
            // FirmwareRevision, which are set just above.
            CreateConfiguration();
        }
        #endregion

        private void CreateConfiguration()
        {
            var config = new DeviceConfiguration(DeviceId);
            var mngr = DeviceServices.DevicesMetaData;
            var keys = mngr.MetaDataParser.GetConfigObjectKeys(CatalogName, ProductCode, FirmwareRevision);

            foreach (var key in keys)
            {
                // Each key names one config object; its major and minor revision are parsed from
                // the key itself and copied onto the new object.
                var co = ConfigObjectFactory.CreateConfigObject(key);
                // A key the factory cannot build aborts construction of the whole simulator.
                if (co == null) throw new LcException(ToString(), string.Format("Failed to create configure object {0}", key));
                ushort majorRev;
                ushort minorRev;
                ConfigObjectKeyHelper.GetRevision(key, out majorRev, out minorRev);
                co.MajorRev = majorRev;
                co.MinorRev = minorRev;
                config.AddConfigObject(co);
            }

            // Assigned only after every object was added, so a failure above leaves DeviceConfig
            // unset rather than partly filled.
            DeviceConfig = config;
        }

        private string GetSimulatorFileName(int deviceId)
        {
            var deviceName = DeviceServices.GetDeviceName(deviceId);
            // The session file name is the device's name with "_SM.xml" appended, placed in the
            // project folder.
            deviceName += "_SM.xml";
            var projectPath = CCWSettings.GetProjectPath();
            var fileName = Path.Combine(projectPath, deviceName);
            return fileName;
        }

        private bool ReadFromSessionFile(string objectKey, int deviceId)
        {
            var fileName = GetSimulatorFileName(deviceId);
            var xmlPersist = new DeviceConfigXmlPersist(fileName);
            var fileStore = new SessionFileStore.SessionFileStore(xmlPersist);
            ushort classCode;
            ushort instanceId;
            ConfigObjectKeyHelper.GetClassCodeAndInstanceId(objectKey, out classCode, out instanceId);
            // Reads into the object DeviceConfig already holds under this key, not into a new one;
            // the flag tells whether the store read it.
            return fileStore.ReadConfigObject(classCode, instanceId, DeviceConfig.GetConfigObject(objectKey));
        }

        private IConfigObject UploadConfigObject(string objectKey, int deviceId)
        {
            // The simulator serves only the device id fixed at construction; any other id is
            // rejected.
            if (deviceId != DeviceId)
            {
                throw new LcException(ToString(), string.Format("The device Ids are not match, {0} - {1}", deviceId, DeviceId));
            }

            var success = ReadFromSessionFile(objectKey, deviceId);

            if (!success)
            {
                throw new LcException(ToString(), string.Format("Failed to read from session file for device Id {0}", deviceId));
            }

            var configObject = DeviceConfig.GetConfigObject(objectKey);

            return configObject;
        }

        /// <summary>
        /// Uploads the content of a config object.
        /// </summary>
        /// <param name="configObject"></param>
        /// <returns></returns>
        public bool UploadConfigObject(IConfigObject configObject, int deviceId)
        {
            if (configObject == null) throw new System.ArgumentNullException("configObject");
            try
            {
                var uploadedObj = UploadConfigObject(configObject.Key, deviceId);
                // The file is read again on every upload, and the result is copied out, so the
                // caller never holds the simulator's internal object.
                uploadedObj.CopyTo(configObject);
            }
            catch (System.Exception ex)
            {
                // Every failure, including an id mismatch, a failed file read or use after
                // Cleanup, is logged and turned into false; only a null argument escapes as an
                // exception.
                LcLogger.ErrorFormat(ToString(), "Failed to upload the configure object {0} - {1}", configObject.Key, ex.Message);
                return false;
            }
            return true;
        }

        #region ICleanable

        public void Cleanup()
        {
            if (DeviceConfig != null)
            {
                DeviceConfig.Cleanup();
                // Clearing the reference makes a second Cleanup do nothing.
                DeviceConfig = null;
            }
        }

        #endregion ICleanable
    }
}
