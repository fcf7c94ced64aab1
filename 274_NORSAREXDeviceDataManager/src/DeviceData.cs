/*
 * Holds the state of one device window: catalog name, product code, firmware and tool revisions,
 * and the configuration, details view and online session that separate Init calls create. Until
 * InitDataModel has run, DeviceConfiguration is null, so DeviceType, ImportConfiguration and
 * SetProductCode depend on it being called first. When not reopening persisted data, InitDataModel
 * fills the configuration with one object per key that the metadata parser returns for the catalog
 * name, product code and firmware revision. SetProductCode reconciles the existing objects against
 * the key list for the new code. Going online copies the device's firmware revision into the light
 * curtain object.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using NORSAREX.Base;
using NORSAREX.Logger;
using NORSAREX.Enums;
using NORSAREX.CIPFactory;
using NORSAREX.Comms;
using NORSAREX.DeviceDetailsView;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.Services;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.LCDef;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Device.Interfaces.CIPFullName;


namespace NORSAREX.Device.DataManager
{
    public class DeviceData : IDeviceData
    {
        #region properties

        /// <summary>
        /// Unique Id for device
        /// </summary>
        public Int32 WindowId { get; private set; }

        /// <summary>
        /// Property to store state of the device properties in the deviceview
        /// </summary>
        public int ActivedConfigurationIndex { get; set; }

        /// <summary>
        /// Catalog Number of the devie.
        /// </summary>
        public String CatalogName { get; private set; }

        /// <summary>
        /// Type of device
        /// </summary>
        public String DeviceType
        {
            // The system information file is read again on every access, so the result follows the
            // current configuration; a missing file, or one that is not an ICIPFile, throws
            // instead of returning a value.
            get
            {
                var fileConfigObj = DeviceConfiguration.GetConfigObject(ConfigObjectKeys.SystemInfoFile) as ICIPFile;
                if (fileConfigObj == null) throw new LcException(ToString(), "Failed to get system information file.");
                var catNumber = Helper.GetCatalogNumber(fileConfigObj);
                // An empty catalog number yields an empty string rather than a stick type.
                if (!string.IsNullOrEmpty(catNumber)) return LcUtilities.GetStickType(catNumber);
                return string.Empty;
            }
        }

        /// <summary>
        /// ProductCode of the Device
        /// </summary>
        public UInt16 ProductCode { get; set; }

        /// <summary>
        /// With version of form Major.Minor
        /// This is read from the device and updated in the UI
        /// </summary>
        public MajorMinorRevision FirmwareRevision { get; private set; }

        /// <summary>
        /// With version of form Major.Minor
        /// This is the version of LC Tool
        /// </summary>
        public MajorMinorRevision LcSwRevision { get; private set; }
        
        /// <summary>
        /// Device Details View
        /// </summary>
        public IDeviceDetailsCtrl DeviceDetailsCtrl { get; private set; }

        /// <summary>
        /// Device Configuration
        /// </summary>
        public IDeviceConfiguration DeviceConfiguration { get; private set; }

        /// <summary>
        /// Online Session
        /// </summary>
        public IOnlineSession OnlineSession { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Device constructor
        /// </summary>
        /// <param name="catalogName">Device Catalog Name</param>
        /// <param name="productCode">Device Product Code</param>
        /// <param name="firmwareRevision">Device Firmware Revision</param>
        public DeviceData(Int32 windowId, String catalogName, UInt16 productCode, MajorMinorRevision firmwareRevision)
            : this(windowId, catalogName, productCode, firmwareRevision, new MajorMinorRevision(SoftwareConfig.LcSWVersion))
        {
        }

        /// <summary>
        /// Device constructor
        /// </summary>
        /// <param name="catalogName">Device Catalog Name</param>
        /// <param name="productCode">Device Product Code</param>
        /// <param name="firmwareRevision">Device Firmware Revision</param>
        /// <param name="swRevision">Device Software Revision</param>
        public DeviceData(Int32 windowId, String catalogName, UInt16 productCode, MajorMinorRevision firmwareRevision, MajorMinorRevision swRevision)
        {
            // Only plain values are set here; DeviceConfiguration, DeviceDetailsCtrl and
            // OnlineSession stay null until the matching Init method runs, and the active
            // configuration index starts at 1.
            LcSwRevision = swRevision;
            WindowId = windowId;
            CatalogName = catalogName;
            ProductCode = productCode;
            FirmwareRevision = firmwareRevision;
            ActivedConfigurationIndex = 1;
        }

        #endregion

        #region Methods

        public void InitDataModel(bool isReopeningPersistence)
        {
            // The property is assigned only after the objects are created, so if
            // InitializeDeviceConfiguration throws, DeviceConfiguration keeps its earlier value,
            // which is null on the first call.
            var deviceConfig = CreateDeviceConfiguration(WindowId);
            // When reopening persistence the new configuration is left without objects here.
            if (!isReopeningPersistence) InitializeDeviceConfiguration(deviceConfig);
            DeviceConfiguration = deviceConfig;
        }
        public void InitDeviceView()
        {
            var deviceCtrl = CreateDetailsCtrl(WindowId);
            DeviceDetailsCtrl = deviceCtrl;
        }

        public void InitOnlineSession()
        {
            var onlineSession = new OnlineSession(WindowId);
            OnlineSession = onlineSession;
            // Cleanup removes this subscription before it closes the session.
            OnlineSession.IsOnlineChanged += OnlineSession_IsOnlineChanged;
        }

        public void ImportConfiguration(IDeviceConfiguration configuration)
        {
            if (configuration == null) return;

            // The live name and description are first written into the imported identity object,
            // so the copy loop below writes them back unchanged and an import keeps this device's
            // own name and description; note that this changes the configuration passed in.
            var originalIdentityObj = configuration.GetConfigObject(ConfigObjectKeys.IdentityObj);
            var idObj = DeviceConfiguration.GetConfigObject(ConfigObjectKeys.IdentityObj);
            if (originalIdentityObj != null && idObj != null)
            {
                var assignedName = idObj.GetValue(IdentityObjFullNames.AssignedName);
                originalIdentityObj.SetValue(IdentityObjFullNames.AssignedName, assignedName);
                var assignedDescription = idObj.GetValue(IdentityObjFullNames.AssignedDescription);
                originalIdentityObj.SetValue(IdentityObjFullNames.AssignedDescription, assignedDescription);
            }

            // Imported objects whose key has no match here are skipped, and objects present only
            // in the current configuration are left as they were.
            foreach (IConfigObject importedConfigObj in configuration)
            {
                var configObj = DeviceConfiguration.GetConfigObject(importedConfigObj.Key);
                if (configObj == null) continue;
                importedConfigObj.CopyTo(configObj);
            }

            // The change notification is raised once, after every object has been copied.
            DeviceConfiguration.OnConfigurationChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Set the ProductCode of device.
        /// Refine the DeviceData now.
        /// </summary>
        /// <param name="productCode"></param>
        public void SetProductCode(UInt16 productCode)
        {
            IConfigObject idConfigObj = DeviceConfiguration.GetConfigObject(ConfigObjectKeys.IdentityObj);
            if (idConfigObj != null)
            {
                // The identity object gets the product code even when it equals the current one;
                // the early return below only skips the reconciliation of config objects.
                idConfigObj.SetValue(IdentityObjFullNames.ProductCode, productCode.ToString());
            }

            if (ProductCode == productCode) return;

            ProductCode = productCode;

            // Stale objects are removed before missing ones are added; both steps query the key
            // list with the ProductCode already updated.
            RemoveNotRequiredConfiselmeBex();
            AddRequiredConfiselmeBex();
        }

        public bool CurrentFWRevMultiHwTypeSupported()
        {
            // Only the major revision is compared. For example, with firmware 3.x and two device
            // identities that both list a supported major version of 3, the count is 2 and the
            // result is true; one match gives false.
            return DeviceServices.DevicesMetaData.MetaDataParser.DeviceIdentitiesList.Count(
                d => d.SupportedProjectVersion.ToList().Exists(
                    s => s.Major == FirmwareRevision.MajorRev)) > 1;
        }

        private void RemoveNotRequiredConfiselmeBex()
        {
            List<string> requiredConfigKeys = GetRequiredConfigObjKeys();
            List<string> configKeys = GetCurrentConfigKeys();
            foreach (string key in configKeys)
            {
                bool isRequired = false;
                // A current key is kept when any required key starts with it, so a current key
                // "AB" survives a required key "ABCD".
                foreach (string requiredConfigKey in requiredConfigKeys.Where(requiredConfigKey => requiredConfigKey.StartsWith(key)))
                {
                    isRequired = true;
                }
                if (!isRequired)
                {
                    // The object is fetched before it is removed so that it can still be cleaned
                    // up after the configuration has let go of it.
                    var configObj = DeviceConfiguration.GetConfigObject(key);
                    DeviceConfiguration.RemoveConfigObject(key);
                    configObj.Cleanup();
                }
            }
        }

        private List<string> GetCurrentConfigKeys()
        {
            // The keys are copied into a separate list, so the callers can remove or add objects
            // while they walk them without changing the collection being enumerated.
            var configKeys = new List<string>();
            var iter = DeviceConfiguration.GetEnumerator();
            while (iter.MoveNext())
            {
                var configObj = iter.Current as IConfigObject;
                if (configObj != null) configKeys.Add(configObj.Key);
            }

            return configKeys;
        }
        private List<string> GetRequiredConfigObjKeys()
        {
            // The query is run again on each call with the current ProductCode and
            // FirmwareRevision, so the result changes after SetProductCode updates the code.
            var requiredConfigKeys = DeviceServices.DevicesMetaData.MetaDataParser.GetConfigObjectKeys(CatalogName,
                ProductCode, FirmwareRevision);
            return requiredConfigKeys;
        }

        private void AddRequiredConfiselmeBex()
        {
            List<string> requiredConfigKeys = GetRequiredConfigObjKeys();
            List<string> configKeys = GetCurrentConfigKeys();
            foreach (string key in requiredConfigKeys)
            {
                var isRequired = true;
                foreach (string configHexKey in configKeys)
                {
                    // The prefix test here mirrors the one in the removal step. A required key is
                    // created only when no existing key is a prefix of it, so an existing "AB"
                    // stops "ABCD" from being added.
                    if (key.StartsWith(configHexKey)) isRequired = false;
                }
                if (isRequired)
                {
                    // Newly added objects get MajorRev and MinorRev set here, as in
                    // InitializeDeviceConfiguration.
                    IConfigObject configObj = ConfigObjectFactory.CreateConfigObject(key);
                    if (configObj == null)
                    {
                        throw new LcException(ToString(), string.Format("Failed to create the config object. Key={0}", key));
                    }
                    UInt16 major;
                    UInt16 minor;
                    // GetRevision throws for keys shorter than four characters. The first two of
                    // the last four characters give the major revision and the last two give the
                    // minor.
                    ConfigObjectKeyHelper.GetRevision(key, out major, out minor);
                    configObj.MajorRev = major;
                    configObj.MinorRev = minor;
                    DeviceConfiguration.AddConfigObject(configObj);
                }
            }
        }

        /// <summary>
        /// The protected virtual factory methods let a derived class supply other view or
        /// configuration types.
        /// </summary>
        protected virtual IDeviceDetailsCtrl CreateDetailsCtrl(int windowId)
        {
            return new DeviceDetailsCtrl(windowId);
        }

        protected virtual IDeviceConfiguration CreateDeviceConfiguration(int windowId)
        {
            var devConfig = new NORSAREX.Device.Configurations.DeviceConfiguration(windowId);
            return devConfig;
        }

        private void InitializeDeviceConfiguration(IDeviceConfiguration deviceConfig)
        {
            IDeviceMetaData md = DeviceServices.DevicesMetaData;
            // The first key that the factory cannot turn into an object throws an LcException,
            // which leaves deviceConfig only partly filled. InitDataModel then never assigns it.
            foreach (string configKey in md.MetaDataParser.GetConfigObjectKeys(CatalogName, ProductCode, FirmwareRevision))
            {
                IConfigObject configObj = ConfigObjectFactory.CreateConfigObject(configKey);
                if (configObj == null)
                {
                    string err = string.Format("Failed to create the config object. Key={0}", configKey);
                    throw new LcException(ToString(), err);
                }
                UInt16 major;
                UInt16 minor;
                ConfigObjectKeyHelper.GetRevision(configKey, out major, out minor);
                configObj.MajorRev = major;
                configObj.MinorRev = minor;
                deviceConfig.AddConfigObject(configObj);
            }
        }

        private void OnlineSession_IsOnlineChanged(object sender, IBoolEventArgs e)
        {
            // The handler acts only on the change to online; a null argument or a change to
            // offline is ignored.
            if (e == null || !e.Data) return;
            const int instance = (int)LightCurtainObjInstanceAttrEnum.FirmwareRevision;
            // Only the firmware revision attribute of the light curtain object is uploaded, not
            // the whole object.
            var fwRevObj = OnlineSession.UploadConfigObject(ConfigObjectKeys.LightCurtainObj, new[] { instance }) as ICIPObject;
            if (fwRevObj == null) return;

            var deviceLCObj = DeviceConfiguration.GetConfigObject(ConfigObjectKeys.LightCurtainObj);
            if (deviceLCObj == null) return;
            // The revision is copied only into a local light curtain object that has the
            // StructureIdentification feature.
            if (!deviceLCObj.FeatureCodes.Contains(CIPFeatureEnum.StructureIdentification)) return;
            deviceLCObj.SetValue(LcObjectFullNames.OIDFWMajorRevision, fwRevObj.GetCIPDataType(LcObjectFullNames.OIDFWMajorRevision).Value);
            deviceLCObj.SetValue(LcObjectFullNames.OIDFWMinorRevision, fwRevObj.GetCIPDataType(LcObjectFullNames.OIDFWMinorRevision).Value);
        }

        #region IClean members

        /// <summary>
        /// To clean up the instance when disposing it.
        /// </summary>
        public void Cleanup()
        {
            LcLogger.DebugFormat(ToString(), "Enter into Cleanup({0})", WindowId);
            if (DeviceDetailsCtrl != null) 
            {
                // Each member is set to null after cleanup, so calling Cleanup a second time does
                // nothing to it.
                DeviceDetailsCtrl.Cleanup(); 
                DeviceDetailsCtrl = null; 
            }

            if (DeviceConfiguration != null)
            {
                DeviceConfiguration.Cleanup();
                DeviceConfiguration = null;
            }
            if (OnlineSession != null)
            {
                // Unsubscribing before the disconnect and close keeps any IsOnlineChanged raised
                // during them from reaching the handler, which would otherwise run against a
                // configuration that is already null.
                OnlineSession.IsOnlineChanged -= OnlineSession_IsOnlineChanged;
                if (OnlineSession.IsOnline)
                {
                    OnlineSession.DisconnectFromDevice(false);
                }

                OnlineSession.Close();
                OnlineSession = null;
            }

            LcLogger.DebugFormat(ToString(), "Exit Cleanup({0})", WindowId);
        }

        #endregion //IClean members
        #endregion //Methods
    }
}
