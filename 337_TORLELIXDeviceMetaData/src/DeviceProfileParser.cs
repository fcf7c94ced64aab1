using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;
using TORLELIX.SLE.Interfaces;
using TORLELIX.ServicesProvider;

namespace TORLELIX.DeviceMetaData
{
    public class GSRDeviceProfileManager : IDeviceProfileManager
    {
        #region Private Consts

        private readonly IDeviceCollectionParser deviceCollectionParser_ = new DeviceCollectionParser();
        private readonly Dictionary<string, DeviceProfile> deviceProfileList_ = new Dictionary<string, DeviceProfile>();
        private static GSRLogger logger_;

        #endregion

        #region Private methods

        private static GSRLogger Logger
        {
            // The logger is created lazily and cached in a static field. Concurrent first use may
            // create it twice, and one of them is kept.
            get { return logger_ ?? (logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType)); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets all supported devices' collection.
        /// </summary>
        /// <returns>Returns TORLELIX.ModelInterface.Common.DeviceUniqueKey collection.</returns>
        public List<DeviceUniqueKey> GetSupportedDevices()
        {
            return deviceCollectionParser_.GetSupportedDevices();
        }

        /// <summary>
        /// Get device profile for a specifie firmware revision
        /// </summary>
        /// <param name="venderID"></param>
        /// <param name="productType"></param>
        /// <param name="productCode"></param>
        /// <returns></returns>
        public IDeviceProfile GetDeviceProfile(UInt16 venderID, UInt16 productType, UInt16 productCode)
        {
            // The vendor, product type and code triple is mapped to a catalog ID first, so this
            // overload shares the catalog-keyed cache. An unknown triple ends in the null or
            // whitespace check of the catalog overload.
            var catalogID = deviceCollectionParser_.GetDeviceCatalog(venderID, productType, productCode);
            return GetDeviceProfile(catalogID);
        }

        /// <summary>
        /// Gets the specified device's profile throgh catalog ID. The[CatalogNumber] is corresponding to CLX query the value of 
        ///OBJ_HI_PRODUCT_CATALOG_STRING class=4,instance = 1,attribute=11 (Product Catalog String)
        /// </summary>
        /// <param name="catalogID"></param>
        /// <returns></returns>
        public IDeviceProfile GetDeviceProfile(string catalogID)
        {
            // Null, empty or whitespace-only IDs return null instead of throwing. Callers such as
            // CreateMetaData turn that null into an exception.
            if (string.IsNullOrWhiteSpace(catalogID))
            {
                Logger.Debug("Catalog ID should not be null");
                return null;
            }

            // Profiles are cached per catalog ID for the life of this manager, so each profile is
            // built and initialized once. The Dictionary is not locked, so concurrent first
            // requests for one catalog can reach Add twice and throw.
            if (deviceProfileList_.Keys.Contains(catalogID))
            {
                return deviceProfileList_[catalogID];
            }

            var parser = deviceCollectionParser_.GetDeviceProfileParser(catalogID);
            if (parser == null)
            {
                Logger.Debug(string.Format("No such device. Catalog ID:{0}", catalogID));
                return null;
            }

            // The profile is cached only after Initialize returns. If Initialize throws, nothing
            // is cached and the next call tries again.
            DeviceProfile profile = new DeviceProfile();
            profile.Initialize(parser);
            deviceProfileList_.Add(catalogID, profile);
            return profile;
        }

        /// <summary>
        /// Create a device metadata object for a specified device(CatalogID)
        /// </summary>
        /// <param name="catalogID"></param>
        /// <param name="deviceGuid"></param>
        /// <param name="rev"></param>
        /// <returns></returns>
        public IDeviceMetaData CreateMetaData(string catalogID, string deviceGuid, MajorMinorRevision rev)
        {
            // Unlike GetDeviceProfile, a missing profile is an error here, because metadata cannot
            // be built without one.
            var profile = GetDeviceProfile(catalogID);
            if (profile == null)
            {
                var errorInfo = String.Format("No such device in system. Catalog ID:{0}", catalogID);
                Logger.Error(errorInfo);
                throw new Exception(errorInfo);
            }
            
            return profile.CreateDeviceMetaData(deviceGuid, rev);
        }

        public List<string> GetDependencyKeys(string catalogId)
        {
            var profile = GetDeviceProfile(catalogId);
            if (profile == null)
            {
                var errorInfo = String.Format("No such device in system. Catalog ID:{0}", catalogId);
                Logger.Error(errorInfo);
                throw new Exception(errorInfo);
            }

            return profile.GetDependencyKeys();
        }

        #endregion
    }

    public class GSRMetaData : IDeviceMetaData
    {
        private static GSRLogger logger_;
        private string deviceIdentity_;

        private static GSRLogger Logger
        {
            get { return logger_ ?? (logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType)); }
        }

        private ISLEDataManager SLEDataMgr
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof (ISLEDataManager)) as ISLEDataManager; }
        }
        #region Public Methods
        
        /// <summary>
        /// Gets the device identity  which identify the the device is unique in the system or not.
        /// </summary>
        public string DeviceId
        {
            get
            {
                // A null or empty identity is replaced by a new GUID on first read and kept. An
                // unset device therefore gets a unique ID that stays stable for this instance.
                if (string.IsNullOrEmpty(deviceIdentity_))
                {
                    deviceIdentity_ = Guid.NewGuid().ToString();
                }
                return deviceIdentity_;
            }

            set { deviceIdentity_ = value; }
        }

        /// <summary>
        /// This is the catlog number which directly show on the light page of visualization
        /// </summary>
        public string CatalogId
        {
            get { return DeviceProfile.CatalogID; }
        }

        /// <summary>
        /// Gets the total instance number of SMF.
        /// </summary>
        public UInt16 SMFMaxInstanceCount { get; private set; }

        /// <summary>
        /// Gets the total instance number of LLA
        /// </summary>
        public UInt16 LLAMaxInstanceCount { get; private set; }

        /// <summary>
        /// Gets the total instance number of LLB
        /// </summary>
        public UInt16 LLBMaxInstanceCount { get; private set; }

        /// <summary>
        /// Gets the total instance number of SOF.
        /// </summary>
        public UInt16 SOFMaxInstanceCount { get; private set; }

        /// <summary>
        /// Gets the FQCN of the device view model implementation. ie. TORLELIX.VisualModule.GSRViewModel.
        /// </summary>
        public string SLEViewModelClassName { get; private set; }

        /// <summary>
        /// Gets the FQCN of the device data model implementation. Default is 
        /// TORLELIX.ModelInterface.ViewModel.GSRDataNode
        /// </summary>
        public string SLEDataModelClassName { get; private set; }

        /// <summary>
        /// Gets the file name of device function block definition. 
        /// </summary>
        public string FunctionBlockDefinitionFileName { get; private set; }

        public ISafetyFunctionDefinition FunctionBlockDefinition { get; private set; }

        /// <summary>
        /// Gets the supported feature list of current device
        /// </summary>
        public FeatureMatrix SupportedFeatures { get; private set; }

        public bool IsFeatureSupported(FeatureMatrix feature)
        {
            // True only when every flag in the argument is set. An argument with no flags always
            // returns true.
            return ((SupportedFeatures & feature) == feature);
        }
        /// <summary>
        /// Gets the GSR firmware revision.
        /// </summary>
        public MajorMinorRevision GsrFWRevision { get; private set; }

        /// <summary>
        /// Gets the revision of CCW.
        /// </summary>
        public MajorMinorRevision CCWRevision { get; private set; }

        /// <summary>
        /// Gets the revision of GSR
        /// </summary>
        public MajorMinorRevision GsrSWRevision { get; private set; }


        /// <summary>
        /// Gets the parser object which can read all device information from the xml file.
        /// </summary>
        private DeviceProfile DeviceProfile { get; set; }

        public int SlotCount { 
            get{
                // Reads the profile's slot list on every call, so it throws if that list is null.
                return Slots.Count;
            }
        }

        public List<ModelInterface.Module.PluginSlotInfo> Slots
        {
            get { return DeviceProfile.Slots; }
        }

        #endregion

        #region private method

        /// <summary>
        /// The private constructor to create meta data object.
        /// </summary>
        /// <param name="oldMetadata"></param>
        private GSRMetaData(GSRMetaData oldMetadata)
        {
            if (oldMetadata == null)
            {
                var errorInfo = "Null argument input";
                Logger.Error(errorInfo);
                throw new ArgumentException(errorInfo);
            }

            DeviceProfile = oldMetadata.DeviceProfile;
            // Reads the DeviceId property, not the field, so a source without an identity gets one
            // generated first. The copy then carries the same ID and compares equal to the source.
            deviceIdentity_ = oldMetadata.DeviceId;
            GsrFWRevision = oldMetadata.GsrFWRevision;
            CCWRevision = oldMetadata.CCWRevision;
            GsrSWRevision = oldMetadata.GsrSWRevision;
            // The lists are copied into new List instances, so adding or removing entries on the
            // copy does not change the source. The list elements themselves are shared.
            ConfigData = new List<CipObjInfoStruct>(oldMetadata.ConfigData);
            AllConfigObjIDs = new List<string>(oldMetadata.AllConfigObjIDs);
            WorkingConfigObjIDs = new List<string>(oldMetadata.WorkingConfigObjIDs);

            SMFMaxInstanceCount = oldMetadata.SMFMaxInstanceCount;
            LLAMaxInstanceCount = oldMetadata.LLAMaxInstanceCount;
            LLBMaxInstanceCount = oldMetadata.LLBMaxInstanceCount;
            SOFMaxInstanceCount = oldMetadata.SOFMaxInstanceCount;
            SLEViewModelClassName = oldMetadata.SLEViewModelClassName;
            SLEDataModelClassName = oldMetadata.SLEDataModelClassName;
            FunctionBlockDefinitionFileName = oldMetadata.FunctionBlockDefinitionFileName;

            // The function block definition is fetched again from the service provider rather than
            // taken from the source. It stays unset when no ISLEDataManager is registered.
            if (SLEDataMgr != null)
                this.FunctionBlockDefinition = SLEDataMgr.GetSafetyFunctionDefs(FunctionBlockDefinitionFileName);

            SupportedFeatures = oldMetadata.SupportedFeatures;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The constructor to create meta data object.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="deviceIdentity"></param>
        /// <param name="firmwareMajorRev"></param>
        /// <param name="firmwareMinorRev"></param>
        public GSRMetaData(DeviceProfile profile, string deviceIdentity, UInt16 firmwareMajorRev, UInt16 firmwareMinorRev)
        {
            DeviceProfile = profile;
            deviceIdentity_ = deviceIdentity;
            GsrFWRevision = new MajorMinorRevision(firmwareMajorRev, firmwareMinorRev);
            // The CCW revision is taken from the installed product at construction time, so it is
            // part of equality and can differ between machines.
            CCWRevision = new MajorMinorRevision(CCWRegUtilities.GetCCWProductVersion());
            GsrSWRevision = SoftwareConfig.SoftwareVersion;
        }

        /// <summary>
        /// Must be called after the public constructor. Until then the lists, instance counts,
        /// class names and features are unset. Every value is read for the firmware revision given
        /// at construction.
        /// </summary>
        public void Initialize()
        {
            var parser = DeviceProfile.DevProfileParser;
            if (parser == null)
            {
                var errorInfo = string.Format("The profile parser is NULL. CatalogID={0}", CatalogId);
                Logger.Error(errorInfo);
                throw new Exception(errorInfo);
            }
            try
            {
                // Parse failures are logged with the catalog ID and rethrown with the original
                // stack. Properties assigned before the failing call keep their new values.
                ConfigData = parser.GetConfigStructs(GsrFWRevision);
                AllConfigObjIDs = parser.GetAllConfigObjectKeys(GsrFWRevision);
                WorkingConfigObjIDs = parser.GetWorkingConfigObjectKeys(GsrFWRevision);
                SMFMaxInstanceCount = parser.GetSMFMaxInstanceCount(GsrFWRevision);
                LLAMaxInstanceCount = parser.GetLLAMaxInstanceCount(GsrFWRevision);
                LLBMaxInstanceCount = parser.GetLLBMaxInstanceCount(GsrFWRevision);
                SOFMaxInstanceCount = parser.GetSOFMaxInstanceCount(GsrFWRevision);
                SLEDataModelClassName = parser.GetSLEDataModelClass(GsrFWRevision);
                SLEViewModelClassName = parser.GetSLEViewModelClass(GsrFWRevision);
                FunctionBlockDefinitionFileName = parser.GetFunctionBlockDefinitionFileName(GsrFWRevision);

                // The definition file name must be read before this lookup. Without a registered
                // ISLEDataManager, FunctionBlockDefinition stays null.
                if (SLEDataMgr != null)
                    this.FunctionBlockDefinition = SLEDataMgr.GetSafetyFunctionDefs(FunctionBlockDefinitionFileName);

                SupportedFeatures = parser.GetSupportedFeatures(GsrFWRevision);
            }
            catch (Exception e)
            {
                var errorInfo = string.Format("Failed to parse profile file :{0}, Error: {1}", CatalogId,e.Message);
                Logger.Error(errorInfo);
                throw;
            }
        }
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <returns></returns>
        public GSRMetaData Copy()
        {
            var newMetadata = new GSRMetaData(this);
            return newMetadata;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Profile filter
        /// </summary>
        public List<string> AllConfigObjIDs { get; private set; }
        public List<string> WorkingConfigObjIDs { get; private set; }


        /// <summary>
        /// Devie config parameters for SCADA purpose
        /// </summary>
        public List<CipObjInfoStruct> ConfigData { get; private set; }

        public string GetConfigObjID(string partialKey)
        {
            // Single throws when no ID starts with the prefix, and also when more than one does,
            // so a prefix must match exactly one configuration object ID. A null AllConfigObjIDs,
            // before Initialize or the copy constructor has set it, throws as well.
            var key = AllConfigObjIDs.Single(str => str.StartsWith(partialKey));
            return key;
        }

        public string GetConfigObjDefinition(string partialKey)
        {
            var key = GetConfigObjID(partialKey);
            // Resource names are the full object ID with a leading underscore, for example ID
            // 003700010100 reads resource _003700010100. GetString returns null when no such
            // resource exists.
            var definition = GSRDefinitionRes.ResourceManager.GetString("_" + key, GSRDefinitionRes.Culture);
            return definition;
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var metadata = obj as GSRMetaData;
            if (metadata == null)
            {
                return false;
            }

            // Two instances are equal only when catalog, device ID and all three revisions match.
            // Config data, object IDs, instance limits and features are not compared, so metadata
            // built for the same device and firmware compares equal even if its lists differ.
            return (string.Compare(CatalogId, metadata.CatalogId, StringComparison.Ordinal) == 0)
                   && (string.Compare(DeviceId, metadata.DeviceId, StringComparison.Ordinal) == 0)
                   && (GsrFWRevision.Equals(metadata.GsrFWRevision))
                   && (CCWRevision.Equals(metadata.CCWRevision))
                   && (GsrSWRevision.Equals(metadata.GsrSWRevision));

        }
        public override int GetHashCode()
        {
            // Hashes the same five values Equals compares, so equal instances always hash alike.
            // Reading DeviceId here can assign a new GUID when the identity is empty.
            return (CatalogId.GetHashCode())
                ^ (DeviceId.GetHashCode())
                ^ (GsrFWRevision.GetHashCode())
                ^ (CCWRevision.GetHashCode())
                ^ (GsrSWRevision.GetHashCode());
        }
        #endregion
    }
}
