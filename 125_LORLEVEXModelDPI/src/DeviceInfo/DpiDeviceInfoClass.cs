/*
 * Holds the device-information data for a DPI module and exposes it as value objects (support
 * bits, texts, checksums, serial number, ports) along with static text taken from definition and
 * catalog data. The static constructor registers this type's adapters once, keyed by the class
 * GUID. A new instance creates its value objects with no readers attached. PreInitialize resolves
 * the port, attaches reader and writer sources from the registered factory, and reads the support
 * bits. Initialize then checks that definition data or boot mode is present, registers the cache
 * and upload/download adapters, and copies text and codes from definition data, letting catalog
 * data override some of them. The port lookup and the device image are cached under a lock, and
 * the device description is built lazily from the stored texts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.DisplayLanguage;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.DeviceInfo.ClassTypes;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    /// <summary>
    /// Each value object is built with this instance as its owner, so the class acts as the shared
    /// owner for all device-info values. The IDeviceInfo-style interface members below mostly
    /// forward to those objects or to Owner.
    /// </summary>
    internal class DpiDeviceInfoClass : ModuleData, IDpiDeviceInfoClass
    {
        /// <summary>
        /// Parsed in three places: once as the key for the static adapter registrations, once as
        /// the data GUID passed to the base constructor, and once in PreInitialize to look up the
        /// read-source factory. The three must stay the same string.
        /// </summary>
        internal const string IDpiDeviceInfoGuid = "e8bbf14d-f7d3-4bdf-8a80-6099ef6f550b";
        /// <summary>
        /// The value fields are readonly and are created in the constructor, so they are never
        /// null. Their ReadSource and WriteSource stay unset until PreInitialize finds a
        /// read-source factory.
        /// </summary>
        private readonly DpiSupportBitsValue m_supportBits;
        private readonly DpiExtendedSupportBitsValue m_extSupportBits;
        private readonly DpiUserTextValue m_userText;
        private readonly DpiStatusTextValue m_statusText;
        private readonly DpiStatusBitsValue m_statusBits;
        private readonly StdDriveSeriesNumberValue m_seriesNumber;
        private readonly DpiNvsCrcValue m_nvsCrc;
        private readonly DpiDateOfManufactureValue m_dateOfManufacture;
        private readonly DpiSerialNumberValue m_serialNumber;
        private readonly DpiLgcStsRedefinitionValue m_bitRedef;
        /// <summary>
        /// Both tech-support texts share one type. They differ only by the name given in the
        /// constructor, which matches the path ids used in TryGetChangingData.
        /// </summary>
        private readonly DpiTechSupportTextValue m_techSupportText1;
        private readonly DpiTechSupportTextValue m_techSupportText2;
        private readonly DpiAdcConfigSignatureValue m_adcConfigSignature;
        private readonly DpiDeviceDetailsValue m_deviceDetails;
        private readonly DpiProtectionModeValue m_protectionMode;
        private readonly DpiUploadPort m_uploadPort;
        private readonly DpiDownloadPort m_downloadPort;
        /// <summary>
        /// Filled on the first read of Image under lock(this); a null result is fetched again on
        /// the next read.
        /// </summary>
        private Image m_image;
        /// <summary>
        /// Not readonly because UpdateDeviceDescriptionForRatingChange swaps in a new Lazy that
        /// holds a fixed string.
        /// </summary>
        private Lazy<string> m_deviceDescription;
        private readonly DpiPowerCycleDeviceValue m_powerCycle;
        /// <summary>
        /// Assigned only in PreInitialize, and only when a matching factory is found;
        /// TestConnection calls it whenever the connection is not offline.
        /// </summary>
        private ITestConnectionAdapter m_testConnectionAdapter;
        /// <summary>
        /// Null until RefreshPortNumber looks it up. MovedInNodeTree resets it to null so the next
        /// access looks it up again.
        /// </summary>
        private IDpiPort m_port;
        /// <summary>
        /// Set in the same locked step as m_port; true when the port lookup reported failure.
        /// </summary>
        private bool? m_isVirtual;

        /// <summary>
        /// Starts non-null and the setter rejects null, so Initialize and GetDeviceDefinition can
        /// read its members without null checks.
        /// </summary>
        private DeviceInfoCatalogData m_catalogData = new DeviceInfoCatalogData();

        private DeviceInfoDefinitionData m_definitionData = new DeviceInfoDefinitionData();

        /// <summary>
        /// Stamped onto every DeviceInfoLiveData that GetLiveData builds.
        /// </summary>
        protected override Version ObjectVersion => DpiModuleData.Version1;
        public DeviceInfoCatalogData CatalogData
        {
            get
            {
                return m_catalogData;
            }

            set
            {
                // A null catalog is rejected so the property can never be read back as null.
                if (value.IsNull())
                    throw new ArgumentNullException();
                m_catalogData = value;
            }
        }
        public DeviceInfoDefinitionData DefinitionData
        {
            get
            {
                return m_definitionData;
            }

            set
            {
                Guard.ArgumentNotNull(value, nameof(value));
                m_definitionData = value;
            }
        }
        /// <summary>
        /// AsReadOnly wraps the catalog's list without copying it, and each call reads the current
        /// CatalogData. Later changes to that list, or a new CatalogData, show through on the next
        /// call.
        /// </summary>
        public IReadOnlyList<DpiId> CompatibleTypes { get { return CatalogData.CompatibleTypes.AsReadOnly(); } }

        /// <summary>
        /// Runs once per type before the first instance is made. Each registration uses indexer
        /// assignment, so a later registration under the same key replaces the earlier one instead
        /// of throwing.
        /// </summary>
        static DpiDeviceInfoClass()
        {
            var key = Guid.Parse(IDpiDeviceInfoGuid);
            Adapters.CatalogAdapters[typeof(DpiDeviceInfoClass)] = new DeviceInfoCatalogAdapter();
            
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[key] = new DeviceInfoDefinitionIuxmlAdapter();
            
            // The composite key pairs the data GUID with the DpiMessage type GUID. PreInitialize
            // looks this dictionary up with Connection.PrimaryConnectionType in the second slot,
            // so it finds the DpiReadSourceFactory registered here when that connection type is
            // the DpiMessage GUID.
            var getDpiId = new DataToConnectionId(key, typeof(DpiMessage).GUID);
            Adapters.ChangingDataToSourceAdapterFactories[getDpiId] = new DpiReadSourceFactory();
            Adapters.DefinitionConnectionAdapters[getDpiId] = new DeviceInfoDefinitionDpiAdapter();
            // This shared registration has no owner. Initialize creates per-instance
            // upload/download adapters bound to this instance.
            Adapters.RecordDownloadAdapters[getDpiId] = new DeviceInfoUploadDownloadAdapter(null);
            
            IuxmlAdapters.IucxModuleDataLiveAdapters[key] = new DeviceInfoLiveIuxmlAdapter();
            Adapters.LiveUtilityAdapters[key] = new DeviceInfoLiveUtilityAdapter();
        }

        /// <summary>
        /// Only creates objects; nothing is read from the device here. The Lazy calls
        /// GetDeviceDefinition on the first DeviceDescription read and keeps that result. A read
        /// before initialization therefore keeps the empty string until
        /// UpdateDeviceDescriptionForRatingChange replaces it.
        /// </summary>
        public DpiDeviceInfoClass()
            : base(Guid.Parse(IDpiDeviceInfoGuid))
        {
            SyncRoot = new object();
            m_supportBits = new DpiSupportBitsValue(this);
            m_extSupportBits = new DpiExtendedSupportBitsValue(this);
            m_userText = new DpiUserTextValue(this);
            m_statusText = new DpiStatusTextValue(this);
            m_statusBits = new DpiStatusBitsValue(this);
            m_seriesNumber = new StdDriveSeriesNumberValue(this);
            m_nvsCrc = new DpiNvsCrcValue(this);
            m_dateOfManufacture = new DpiDateOfManufactureValue(this);
            m_serialNumber = new DpiSerialNumberValue(this);
            m_bitRedef = new DpiLgcStsRedefinitionValue(this);
            m_techSupportText1 = new DpiTechSupportTextValue(this, "TechSupportText1");
            m_techSupportText2 = new DpiTechSupportTextValue(this, "TechSupportText2");
            m_adcConfigSignature = new DpiAdcConfigSignatureValue(this);
            m_deviceDetails = new DpiDeviceDetailsValue(this);
            m_uploadPort = new DpiUploadPort(this);
            m_downloadPort = new DpiDownloadPort(this);
            m_powerCycle = new DpiPowerCycleDeviceValue(this);
            m_protectionMode = new DpiProtectionModeValue(this);
            m_deviceDescription = new Lazy<string>(GetDeviceDefinition);
        }

        /// <summary>
        /// Returns a fresh instance with its own value objects and default, empty catalog and
        /// definition data.
        /// </summary>
        protected override CacheableObject CloneWithoutData()
        {
            return new DpiDeviceInfoClass();
        }

        /// <summary>
        /// Order matters: the port is resolved first, then sources are attached, then the opening
        /// reads of the support bits are done. Initialize tests those support bits for boot mode,
        /// so this runs before it.
        /// </summary>
        internal void PreInitialize(TaskToken token)
        {
            RefreshPortNumber();
            DataToConnectionId id = new DataToConnectionId(Guid.Parse(IDpiDeviceInfoGuid), Connection.PrimaryConnectionType);
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(
                id,
                out object factoryObj);
            // When no factory is registered for the primary connection type, or it is not an
            // IReadSourceFactory, no sources are attached and m_testConnectionAdapter stays null.
            if (factoryObj is IReadSourceFactory readerWriterSourceFactory)
            {
                m_supportBits.ReadSource = readerWriterSourceFactory.GetSupportBitsReader(m_supportBits);
                m_extSupportBits.ReadSource = readerWriterSourceFactory.GetExtSupportBitsReader(m_extSupportBits);
                m_userText.WriteSource = readerWriterSourceFactory.GetUserTextReaderWriter(m_userText);
                // Read-write values use one object for both roles. The writer the factory returns
                // is cast to IReadable, so it must implement that interface or the cast throws
                // InvalidCastException.
                m_userText.ReadSource = (IReadable)m_userText.WriteSource;
                m_adcConfigSignature.WriteSource = readerWriterSourceFactory.GetAdcConfigSigReaderWriter(AdcConfigSignature);
                m_adcConfigSignature.ReadSource = (IReadable)m_adcConfigSignature.WriteSource;
                m_dateOfManufacture.ReadSource = readerWriterSourceFactory.GetDateOfManufactureReader(DateOfManufacture);
                m_deviceDetails.ReadSource = readerWriterSourceFactory.GetDeviceDetailsReader(DeviceDetails);
                m_bitRedef.ReadSource = readerWriterSourceFactory.GetLgcStsRedefinitionReader(LogicStatusRedefinition);
                m_nvsCrc.ReadSource = readerWriterSourceFactory.GetNvsCrcReader(m_nvsCrc);
                m_serialNumber.ReadSource = readerWriterSourceFactory.GetSerialNumberReader(SerialNumber);
                m_statusText.ReadSource = readerWriterSourceFactory.GetStatusTextReader(StatusText);
                m_statusBits.ReadSource = readerWriterSourceFactory.GetStatusBitsReader(m_statusBits);
                m_seriesNumber.ReadSource = readerWriterSourceFactory.GetSeriesNumberReader(SeriesNumber);
                m_techSupportText1.WriteSource = readerWriterSourceFactory.GetTechSupportText1Reader(TechSupportText1);
                m_techSupportText1.ReadSource = (IReadable)m_techSupportText1.WriteSource;
                m_techSupportText2.WriteSource = readerWriterSourceFactory.GetTechSupportText2Reader(TechSupportText2);
                m_techSupportText2.ReadSource = (IReadable)m_techSupportText2.WriteSource;
                // The power-cycle value only gets a writer, and device details, serial number and
                // the other read-only values only get readers.
                m_powerCycle.WriteSource = readerWriterSourceFactory.GetPowerCycleWriter(PowerCycle);
                m_protectionMode.ReadSource = readerWriterSourceFactory.GetProtectionModeValueReader(ProtectionMode);
                m_testConnectionAdapter = readerWriterSourceFactory.GetTestConnection(this);
            }

            // Extended support bits are read from the device only when IsSupported says so, but
            // their PreInitialize runs in both cases.
            SupportBits.OpeningRead(token);
            m_supportBits.PreInitialize();
            if (ExtendedSupportBits.IsSupported)
                ExtendedSupportBits.OpeningRead(token);
            m_extSupportBits.PreInitialize();
        }

        /// <summary>
        /// Returns the definition data's version as the initialized version. Version0 means no
        /// definition data was loaded.
        /// </summary>
        protected override Version Initialize(TaskToken token)
        {
            var moduleId = Owner.ModuleId;
            // Without definition data, a device that is not in boot mode cannot be described. The
            // token then receives a failure result whose header and message include the port
            // number.
            if (DefinitionData.Version == Math2.Version0 &&
                !DpiInterpreter.IsInBootMode(SupportBits.Data.Value))
            {
                token.ThrowIfEnding(new Result("DpiDeviceInfoClass must be able to initialize from something, but no " +
                        "DB or connection exist to get info from.",
                    string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        Properties.Resources.NoLoadDevInfo_Header,
                        Port.Number),
                    string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        Properties.Resources.NoLoadDevInfo_Message,
                        Port.Number),
                    350));
            }

            ((IModuleNode)Owner).RecordCacheAdapters[DataGuid] =
                new DeviceInfoLiveCacheAdapter(this);
            ((IModuleNode)Owner).CompareCacheAdapters[DataGuid] =
                new DeviceInfoLiveCacheAdapter(this);

            // One adapter instance serves both upload and download. It is filed under the data
            // GUID and under the IStdDriveDeviceInfoClass GUID so that lookups by either key find
            // it.
            var uploadDownloadAdapter = new DeviceInfoUploadDownloadAdapter(this);
            DeviceInfo.UploadPort.UploadAdapters.Add(uploadDownloadAdapter);
            DeviceInfo.DownloadPort.DownloadAdapters.Add(uploadDownloadAdapter);
            DeviceInfo.UploadPort.AllUploadAdapters.Add(
                DataGuid,
                uploadDownloadAdapter);
            DeviceInfo.UploadPort.AllUploadAdapters.Add(
                typeof(IStdDriveDeviceInfoClass).GUID,
                uploadDownloadAdapter);
            DeviceInfo.DownloadPort.AllDownloadAdapters.Add(
                DataGuid,
                uploadDownloadAdapter);
            DeviceInfo.DownloadPort.AllDownloadAdapters.Add(
                typeof(IStdDriveDeviceInfoClass).GUID,
                uploadDownloadAdapter);

            // Text and codes are copied from definition data. Both byte lists are copied into new
            // lists, so later edits to the definition data do not show through these collections.
            FamilyText = DefinitionData.FamilyText;
            CustomizationText = DefinitionData.CustomizationText;
            ConfigText = DefinitionData.ConfigText;
            CompatibleFamilyCodes = new ReadOnlyCollection<byte>(new List<byte>(DefinitionData.CompatibleFamilyCodes));
            SupportedVirtualPorts = new ReadOnlyCollection<byte>(new List<byte>(DefinitionData.SupportedVirtualPorts));
            LogicCommandParameter = DefinitionData.LogicCommandParameter;
            LogicStatusParameter = DefinitionData.LogicStatusParameter;
            SiDriverCode = DefinitionData.SiDriverCode;

            // Catalog data overrides definition data. A non-empty catalog family-code list
            // replaces the definition's list, and is wrapped without a copy. An
            // OverrideSiDriverCode of -1 means keep the definition value; for example, 12 replaces
            // the definition code with 12.
            if (CatalogData.CompatibleFamilyCodes.Count > 0)
                CompatibleFamilyCodes = new ReadOnlyCollection<byte>(CatalogData.CompatibleFamilyCodes);
            if (CatalogData.OverrideSiDriverCode != -1)
                SiDriverCode = (ushort)CatalogData.OverrideSiDriverCode;

            // Support bits and extended support bits start from the definition data's values. The
            // series number is initialized with the product series number.
            m_supportBits.Initialize(DefinitionData.SupportBits);
            m_extSupportBits.Initialize(DefinitionData.ExtendedSupportBits);
            m_userText.Initialize();
            m_statusText.Initialize();
            m_adcConfigSignature.Initialize();
            SeriesNumber.Initialize(DefinitionData.ProductSeriesNumber);

            // The serial number is read from the device only when IsSupported reports it;
            // otherwise it is left unread.
            if (m_serialNumber.IsSupported)
                m_serialNumber.OpeningRead(token);

            var deviceLang = DeviceLanguage;

            // The NVS CRC value receives the catalog's known-good checksum to hold.
            m_nvsCrc.KnownGoodChecksum = CatalogData.KnownGoodChecksum;

            // Subscribes only when both Hz parameters are set. The handler reads both with .Value
            // and depends on this check.
            if (CatalogData.HzConfigParameter.HasValue && CatalogData.HzActualParameter.HasValue)
                ((IModuleNode)Owner).AllModuleDataInitialized += Owner_AllModuleDataInitialized;

            return DefinitionData.Version;
        }

        /// <summary>
        /// Runs after every module data object is initialized, so Parameters is ready. If no
        /// adapter exists under the parameters GUID, it adds one with a null predecessor; if one
        /// exists, it wraps the existing adapter inside the new one.
        /// </summary>
        private void Owner_AllModuleDataInitialized(object sender, EventArgs e)
        {
            ((IModuleNode)Owner).ConfigActualAdapters.AddOrUpdate(
                typeof(IDpiParametersClass).GUID,
                new HzRpmLiveParameterConfigActualAdapter(
                    Parameters,
                    null,
                    CatalogData.HzConfigParameter.Value,
                    CatalogData.HzActualParameter.Value),
                (guid, oldAdapter) => new HzRpmLiveParameterConfigActualAdapter(
                    Parameters,
                    oldAdapter,
                    CatalogData.HzConfigParameter.Value,
                    CatalogData.HzActualParameter.Value));
        }

        /// <summary>
        /// Builds the description as up to three parts separated by single spaces: customization
        /// text or, if that is empty, family text; then config text or the catalog default; then
        /// the active rating text if rating tables are supported. Example: empty customization,
        /// family "Fam", empty config, catalog default "Cfg", rating "R1" gives "Fam Cfg R1".
        /// </summary>
        private string GetDeviceDefinition()
        {
            // Returns an empty string before any initialization, since the text fields have not
            // been copied yet.
            if (InitResult.InitAmount == InitializedAmount.None)
                return string.Empty;

            StringBuilder definition = new StringBuilder();
            string customizationText = CustomizationText.TrimNullWhite();
            if (!string.IsNullOrEmpty(customizationText))
            {
                definition.Append(customizationText);
            }
            else
            {
                if (!string.IsNullOrEmpty(FamilyText))
                    definition.Append(FamilyText.TrimNullWhite());
            }
            string configText = ConfigText.TrimNullWhite();
            if (string.IsNullOrEmpty(configText))
            {
                configText = CatalogData.DefaultConfigText;
            }
            if (!string.IsNullOrEmpty(configText))
            {
                if (definition.Length > 0)
                    definition.Append(" ");
                definition.Append(configText);
            }

            // Add rating table data to the end of the definition.
            if (RatingTable.DpiRatingTableClass.IsRatingTableSupported(ExtendedSupportBits.ConstantOptions))
            {
                string ratingText = Owner.RatingTable.ActiveRatingText.Data.Value;
                if (!string.IsNullOrEmpty(ratingText))
                {
                    if (definition.Length > 0)
                        definition.Append(" ");
                    definition.Append(ratingText.TrimNullWhite());
                }
            }

            return definition.ToString();
        }

        /// <summary>
        /// Looks for family codes in the catalog first, then falls back to the definition record
        /// stored in the module database. Each failed step returns a new empty list. The caller
        /// always gets a new list it can change without affecting the catalog or database data.
        /// </summary>
        public static List<byte> GetCompatibleFamilyCodes(DpiId id)
        {
            var guid = typeof(IDpiDeviceInfoClass).GUID;
            Response<object> response = ObjectCatalog.Default.GetCatalogData(id, guid);
            if (!response.Result.IsSuccess())
                return new List<byte>();

            var data = response.Data as DeviceInfoCatalogData;
            if (data.IsNull())
                return new List<byte>();
            // Non-empty catalog codes take precedence here, just as in Initialize.
            if (data.CompatibleFamilyCodes.Count > 0)
                return new List<byte>(data.CompatibleFamilyCodes);

            ModuleStore moduleDb;
            if (!DatabasesV2.TryGetExistingModuleDb(id, out moduleDb))
                return new List<byte>();
            UdcStoreHeader header;
            RecordInfo info;
            IBaseIuxmlAdapter moduleDataDefinitionAdapter = IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid];
            bool success = moduleDb.TryGetModuleData(
                guid,
                RecordTypes.Database,
                moduleDataDefinitionAdapter,
                out header,
                out info);
            if (!success)
                return new List<byte>();
            DeviceInfoDefinitionData definitionData = info as DeviceInfoDefinitionData;
            if (definitionData.IsNull())
                return new List<byte>();

            return new List<byte>(definitionData.CompatibleFamilyCodes);
        }

        #region IDataManager members
        /// <summary>
        /// Returns a new array on each call with two GUIDs: the DPI and the StdDrive device-info
        /// interfaces.
        /// </summary>
        public IEnumerable<Guid> SecondaryKeys
        {
            get
            {
                return new Guid[] { typeof(IDpiDeviceInfoClass).GUID, typeof(IStdDriveDeviceInfoClass).GUID };
            }
        }
        #endregion IDataManager members

        /// <summary>
        /// Only the port is cleared. m_isVirtual is recomputed by the next RefreshPortNumber,
        /// because that method queries whenever m_port is null.
        /// </summary>
        protected override void MovedInNodeTree()
        {
            base.MovedInNodeTree();
            lock (this)
            {
                // Clear port info so it will need to be requeried from the new node tree.
                m_port = null;
            }
        }
        /// <summary>
        /// Looks up the port once and caches it under lock(this). A failed lookup marks the device
        /// as virtual. If GetPort returns null, the next call tries again.
        /// </summary>
        private void RefreshPortNumber()
        {
            lock (this)
            {
                if (m_port.IsNull())
                {
                    m_port = Node.GetPort(Owner, out bool success);
                    m_isVirtual = !success;
                }
            }
        }

        #region ICacheableObject members
        public object SyncRoot { get; private set; }
        #endregion ICacheableObject members

        #region IDeviceInfoClass members
        /// <summary>
        /// Ignored unless initialization succeeded. Any configuration change marks the NVS CRC and
        /// the ADC config signature invalid, unless this same update already carries a new value
        /// for them. The lock order is SyncRoot first, then each value's SyncRoot, and callers that
        /// take these locks must keep that order.
        /// </summary>
        public void ConfigValueChanged(UpdatedDataSet updater, DateTime utcTimeStamp)
        {
            if (base.InitResult.InitAmount != InitializedAmount.Succeeded)
                return;
            lock (SyncRoot)
            {
                lock (NvsCrc.SyncRoot)
                {
                    if (!updater.ContainsKey(NvsCrc))
                        m_nvsCrc.UpdateIsValid(false, utcTimeStamp, updater);
                }
                lock (AdcConfigSignature.SyncRoot)
                {
                    if (!updater.ContainsKey(AdcConfigSignature))
                        m_adcConfigSignature.UpdateIsValid(false, utcTimeStamp, updater);
                }
            }
            // The node is marked dirty even when neither value needed to be invalidated.
            updater.MakeNodeDirty = true;
        }
        /// <summary>
        /// The image is fetched on the first read and cached; reads are serialized by lock(this),
        /// the same lock the port cache uses.
        /// </summary>
        public Image Image
        {
            get
            {
                lock (this)
                {
                    if (m_image == null)
                        m_image = Node.Utility.GetImage(Owner.ModuleId);
                    return m_image;
                }
            }
        }
        /// <summary>
        /// Looked up on every read; nothing is cached.
        /// </summary>
        public string DeviceHelpPath
        {
            get
            {
                return Node.GetDeviceHelpLocation(Owner.ModuleId);
            }
        }

        /// <summary>
        /// RefreshPortNumber sets m_isVirtual whenever it does a lookup, so .Value is not null here
        /// once the port has been queried.
        /// </summary>
        public bool IsRealDevice
        {
            get
            {
                RefreshPortNumber();
                return !m_isVirtual.Value;
            }
        }
        public bool IsVirtualDevice
        {
            get
            {
                RefreshPortNumber();
                return m_isVirtual.Value;
            }
        }


        /// <summary>
        /// These explicit members expose the DPI-typed objects through the StdDrive interfaces.
        /// PortNumber reads Port, which triggers a port lookup.
        /// </summary>
        IStdDriveModule IStdDriveModuleData.Owner { get { return Owner; } }
        IStdDriveDeviceInfoClass IStdDriveModuleData.DeviceInfo { get { return DeviceInfo; } }
        byte IStdDriveModuleData.PortNumber { get { return Port.Number; } }
        IStdDriveNode IStdDriveModuleData.Node { get { return Node; } }


        /// <summary>
        /// Casts the base owner, so the owner must be an IDpiModule or the cast fails.
        /// </summary>
        public IDpiModule Owner
        {
            get
            {
                return (IDpiModule)base.Owner;
            }
        }
        /// <summary>
        /// Reads the current Lazy, which UpdateDeviceDescriptionForRatingChange may have replaced.
        /// </summary>
        public string DeviceDescription
        {
            get
            {
                return m_deviceDescription.Value;
            }
        }
        public string FamilyText { get; private set; }

        public string ConfigText { get; private set; }
        public IDpiExtendedSupportBitsValue ExtendedSupportBits { get { return m_extSupportBits; } }
        public IStdDriveSeriesNumber SeriesNumber { get { return m_seriesNumber; } }
        public IStdDriveDeviceDetailsValue DeviceDetails { get { return m_deviceDetails; } }
        public IDpiUserTextValue UserText { get { return m_userText; } }
        public IDpiStatusTextValue StatusText { get { return m_statusText; } }
        public IDpiStatusBitsValue StatusBits { get { return m_statusBits; } }
        public IDpiNvsCrcValue NvsCrc { get { return m_nvsCrc; } }
        public IDpiSupportBitsValue SupportBits { get { return m_supportBits; } }
        public IDpiDateOfManufactureValue DateOfManufacture { get { return m_dateOfManufacture; } }
        /// <summary>
        /// True when the extended support bits include the InternationalStrings flag.
        /// </summary>
        public bool IsUnicode { get { return ExtendedSupportBits.Data.Value.HasFlag(DpiProductExtendedSupportOptions.InternationalStrings); } }
        public IDpiSerialNumberValue SerialNumber { get { return m_serialNumber; } }
        public IDpiProtectionModeValue ProtectionMode { get { return m_protectionMode; } }
        public IDpiLgcStsRedefinitionValue LogicStatusRedefinition { get { return m_bitRedef; } }
        public IDpiTechSupportTextValue TechSupportText1 { get { return m_techSupportText1; } }
        public IDpiTechSupportTextValue TechSupportText2 { get { return m_techSupportText2; } }
        public ReadOnlyCollection<byte> CompatibleFamilyCodes { get; private set; }
        public ReadOnlyCollection<byte> SupportedVirtualPorts { get; private set; }
        public ushort LogicCommandParameter { get; private set; }
        public ushort LogicStatusParameter { get; private set; }
        public IStdDriveAdcConfigSignatureValue AdcConfigSignature { get { return m_adcConfigSignature; } }
        public ushort SiDriverCode { get; private set; }
        public string CustomizationText { get; private set; }
        public IDpiUploadPort UploadPort { get { return m_uploadPort; } }
        public IDpiDownloadPort DownloadPort { get { return m_downloadPort; } }
        IStdDriveUploadPort IStdDriveDeviceInfoClass.UploadPort { get { return m_uploadPort; } }
        IStdDriveDownloadPort IStdDriveDeviceInfoClass.DownloadPort { get { return m_downloadPort; } }
        public IStdDrivePowerCycleDevice PowerCycle { get { return m_powerCycle; } }

        /// <summary>
        /// An offline connection counts as success without sending anything. Online, the call goes
        /// to the adapter that PreInitialize set up.
        /// </summary>
        public Result TestConnection()
        {
            if (Connection.IsOffline())
                return Result.GetSuccessResult();

            return m_testConnectionAdapter.SendTest();
        }

        /// <summary>
        /// Each record-type flag controls its own values: metadata sets the user text, and NVS data
        /// sets the CRC and the ADC signature. A valid ADC signature is also applied on its own, so
        /// with NVS data and a valid signature it is set twice with the same value.
        /// </summary>
        public void SetLiveData(DeviceInfoLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if (data.RecordType.HasFlag(RecordTypes.ConfigMetadata))
            {
                UserText.SetDataOrDefault(data.UserText, options, utcTimeStamp, updater);
            }
            if (data.RecordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                NvsCrc.SetData(new CrcValue(data.NvsCrc, data.NvsCrcIsValid), utcTimeStamp, updater);
                AdcConfigSignature.SetData(new AdcConfigSigValue(data.AdcConfigSignature, data.AdcConfigSignatureIsValid), utcTimeStamp, updater);
            }
            if (data.AdcConfigSignatureIsValid)
            {
                AdcConfigSignature.SetData(new AdcConfigSigValue(data.AdcConfigSignature, data.AdcConfigSignatureIsValid), utcTimeStamp, updater);
            }
        }
        /// <summary>
        /// Returns null when none of the requested flags match. For example, ConfigMetadata alone
        /// fills only UserText. RecordType echoes the requested flags exactly as given.
        /// </summary>
        public DeviceInfoLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            if (!IsSupported)
                return null;

            DeviceInfoLiveData liveData = new DeviceInfoLiveData();
            liveData.RecordType = loadTypes;
            liveData.Version = ObjectVersion;            
            bool hasData = false;
            if (loadTypes.HasFlag(RecordTypes.ConfigMetadata))
            {
                liveData.UserText = UserText.Data.Value;
                hasData = true;
            }
            if (loadTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                // Each value's Data is read once into a local, so the number and its IsValid flag
                // come from the same snapshot.
                var data = NvsCrc.Data;
                liveData.NvsCrc = data.Value.Value;
                liveData.NvsCrcIsValid = data.Value.IsValid;

                var data2 = AdcConfigSignature.Data;
                liveData.AdcConfigSignature = data2.Value.Value;
                liveData.AdcConfigSignatureIsValid = data2.Value.IsValid;

                hasData = true;
            }
            if (!hasData)
                return null;
            return liveData;
        }
        #endregion IDeviceInfoClass members

        #region IHasDeviceInfoClass members
        /// <summary>
        /// Returns this instance, so callers holding only IHasDeviceInfoClass reach the same
        /// object.
        /// </summary>
        public IDpiDeviceInfoClass DeviceInfo
        {
            get
            {
                return this;
            }
        }
        #endregion IHasDeviceInfoClass members

        #region IHasDisplayLanguageClass members
        /// <summary>
        /// Returns the same object as DisplayLanguageClass, typed for the StdDrive interface.
        /// </summary>
        public IStdDriveDisplayLanguageClass DeviceDisplayLanguage
        {
            get
            {
                return Owner.DisplayLanguage;
            }
        }
        #endregion IHasDisplayLanguageClass members

        #region IHasParametersClass members
        public IDpiParametersClass Parameters
        {
            get
            {
                return Owner.Parameters;
            }
        }
        #endregion IHasParametersClass members

        #region IHasDpiDisplayLanguageClass members
        public IDpiDisplayLanguageClass DisplayLanguageClass
        {
            get
            {
                return Owner.DisplayLanguage;
            }
        }
        #endregion IHasDpiDisplayLanguageClass members

        #region IHasdpiDeviceLanguageClass members
        public DeviceLanguage.IDpiDeviceLanguageClass DeviceLanguage
        {
            get
            {
                return Owner.DeviceLanguage;
            }
        }
        #endregion IHasdpiDeviceLanguageClass members

        #region IsDpiDeviceInfoClass members
        /// <summary>
        /// Can be null when GetPort finds no port; a later access looks it up again.
        /// </summary>
        public IDpiPort Port
        {
            get
            {
                RefreshPortNumber();
                return m_port;
            }
        }
        public IDpiNode Node
        {
            get
            {
                return base.Node as IDpiNode;
            }
        }
        /// <summary>
        /// Comes from catalog data; it is never read from the device.
        /// </summary>
        public bool IsSafetyCard { get { return CatalogData.IsSafetyCard; } }
        public bool IsTemporaryDevice { get { return CatalogData.IsTemporaryDevice; } }
        /// <summary>
        /// Reads the support bits as last loaded, so it reflects the opening read done in
        /// PreInitialize.
        /// </summary>
        public bool IsInBootMode
        {
            get
            {
                return SupportBits.Data.Value.HasAnyFlag(DpiProductSupportOptions.DeviceInBootMode);
            }
        }
        #endregion IsDpiDeviceInfoClass members
        #region IModulueData members
        /// <summary>
        /// Always true, so the IsSupported check in GetLiveData never returns early.
        /// </summary>
        public override bool IsSupported { get { return true; } }

        /// <summary>
        /// Rebuilds the description with the given rating text and stores it as a fixed value. It
        /// skips GetDeviceDefinition's catalog default for config text, its rating-support check
        /// and its initialization check. Example: customization "Cust", empty config, rating "R2"
        /// gives "Cust R2".
        /// </summary>
        internal void UpdateDeviceDescriptionForRatingChange(string newRatingText)
        {
            StringBuilder definition = new StringBuilder();
            string customizationText = CustomizationText.TrimNullWhite();
            if (!string.IsNullOrEmpty(customizationText))
            {
                definition.Append(customizationText);
            }
            else
            {
                if (!string.IsNullOrEmpty(FamilyText))
                    definition.Append(FamilyText.TrimNullWhite());
            }
            string configText = ConfigText.TrimNullWhite();
            if (!string.IsNullOrEmpty(configText))
            {
                if (definition.Length > 0)
                    definition.Append(" ");
                definition.Append(configText);
            }

            if (!string.IsNullOrEmpty(newRatingText))
            {
                if (definition.Length > 0)
                    definition.Append(" ");
                definition.Append(newRatingText.TrimNullWhite());
            }

            string definitionFinal = definition.ToString();
            // We have overridden the accessor to compute this value on demand, so this just caches
            // the new value we want to be the new value for this instance of the object.
            m_deviceDescription = new Lazy<string>(() => definitionFinal);
        }

        /// <summary>
        /// Maps a path id to one of the value objects. Unknown ids return false with changingData
        /// set to null. Logic status redefinition uses the id "LgcStsRedef", not its property name.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            switch (pathId)
            {
                case "UserText":
                    changingData = m_userText;
                    break;
                case "SupportBits":
                    changingData = SupportBits;
                    break;
                case "ExtendedSupportBits":
                    changingData = ExtendedSupportBits;
                    break;
                case "StatusText":
                    changingData = StatusText;
                    break;
                case "StatusBits":
                    changingData = StatusBits;
                    break;
                case "SeriesNumber":
                    changingData = SeriesNumber;
                    break;
                case "NvsCrc":
                    changingData = NvsCrc;
                    break;
                case "DateOfManufacture":
                    changingData = DateOfManufacture;
                    break;
                case "SerialNumber":
                    changingData = SerialNumber;
                    break;
                case "LgcStsRedef":
                    changingData = LogicStatusRedefinition;
                    break;
                case "TechSupportText1":
                    changingData = TechSupportText1;
                    break;
                case "TechSupportText2":
                    changingData = TechSupportText2;
                    break;
                case "AdcConfigSignature":
                    changingData = AdcConfigSignature;
                    break;
                case "DeviceDetails":
                    changingData = DeviceDetails;
                    break;
                case "PowerCycle":
                    changingData = PowerCycle;
                    break;
                default:
                    changingData = null;
                    break;
            }
            return changingData.IsNotNull();
        }
        public override string Description
        {
            get
            {
                return StdDrive.Properties.Resources.UserText_Description;
            }
        }
        #endregion IModulueData members

        #region Connection overloads
        /// <summary>
        /// Builds the message path from the port number and the virtual flag, both of which go
        /// through RefreshPortNumber.
        /// </summary>
        public byte[] GetMessagePath()
        {
            return DpiParsing.GetMessagePath(Port.Number, IsVirtualDevice);
        }
        #endregion
    }
}
