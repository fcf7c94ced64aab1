/*
 * Holds the identity and capability data of one DSI module, and exposes it through both the DSI
 * interfaces and the standard-drive interfaces. The constructor creates a child changing-data
 * object for each value, and each child gets this instance as its owner. The static constructor
 * registers catalog, IUXML definition, read-source factory and definition adapters under this
 * type's GUID. PreInitialize must run before Initialize: it clears the cached port, wires read and
 * write sources from the registered factory into the children, and does the opening support-bit
 * reads. Initialize then applies the definition data and subscribes to the owner's event, after
 * which ConfigValueChanged starts invalidating the NVS CRC and ADC signature on offline edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DSI.DeviceLanguage;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.DeviceInfo.ClassTypes;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    internal class DsiDeviceInfoClass : ModuleData, IDsiDeviceInfoClass
    {
        /// <summary>
        /// The base class uses this GUID as the module data id, and the static constructor and
        /// PreInitialize build their adapter keys and connection ids from it.
        /// </summary>
        internal const string IDsiDeviceInfoGuid = "28b56e22-1679-4f27-807c-65a59dde6a33";
        /// <summary>
        /// Becomes true only when the owner raises AllModuleDataInitialized, and ConfigValueChanged
        /// ignores every change until then.
        /// </summary>
        private bool m_isModuleInitialized = false;

        /// <summary>
        /// Cached port number; null means PortNumber will ask the node again on its next read.
        /// </summary>
        private byte? m_port;
        private Image m_image = null;

        private IDsiParametersClass m_parameters;
        private DsiConfigHelper m_helper;
        private IStdDriveDisplayLanguageClass m_deviceDisplayLanguage;
        private DsiStatusText m_statusText;
        private StdDriveSeriesNumberValue m_seriesNumber;
        private DeviceDetailsValue m_deviceDetails;
        private DsiSupportBitsRead m_supportBits;
        private DsiExtendedSupportBitsValue m_extendedSupportBits;
        private DsiResetToDefaults m_reset;
        private DsiUploadPort m_uploadPort;
        private DsiDownloadPort m_downloadPort;
        private DsiAdcConfigSignatureValue m_adcConfigSig;
        private DsiNVSCRC m_nvsCRC;
        private DsiPowerCycleDeviceValue m_powerCycle;
        /// <summary>
        /// Starts as an empty instance so that CatalogData, whose setter rejects null, is never
        /// null.
        /// </summary>
        private DeviceInfoCatalogData m_catalogData = new DeviceInfoCatalogData();
        /// <summary>
        /// Starts as an empty instance, so Initialize can read DefinitionData before any definition
        /// has been assigned.
        /// </summary>
        private DeviceInfoDefinitionData m_defData = new DeviceInfoDefinitionData();
        private ITestConnectionAdapter m_testConnectionAdapter;

        #region Constructors

        public DsiDeviceInfoClass()
            : base(new Guid(IDsiDeviceInfoGuid))
        {
            // ConfigValueChanged takes this lock first and then the locks of the NVS CRC and ADC
            // signature values, so any other code that takes them should keep the same order.
            SyncRoot = new object();

            // Each child is built with this instance as its owner; PreInitialize later gives most
            // of them their read or write sources.
            m_statusText = new DsiStatusText(this);
            m_seriesNumber = new StdDriveSeriesNumberValue(this);
            m_deviceDetails = new DeviceDetailsValue(this);
            m_supportBits = new DsiSupportBitsRead(this);
            m_extendedSupportBits = new DsiExtendedSupportBitsValue(this);
            m_reset = new DsiResetToDefaults(this);
            m_uploadPort = new DsiUploadPort(this);
            m_downloadPort = new DsiDownloadPort(this);
            m_adcConfigSig = new DsiAdcConfigSignatureValue(this);
            m_nvsCRC = new DsiNVSCRC(this);
            m_helper = new DsiConfigHelper(this);
            m_powerCycle = new DsiPowerCycleDeviceValue(this);

            // this must be last
            DeviceDescription = string.Empty;
            FamilyText = string.Empty;
            ConfigText = string.Empty;
        }

        static DsiDeviceInfoClass()
        {
            var iguid = Guid.Parse(IDsiDeviceInfoGuid);
            // Pairs this module's GUID with the DpiMessage type GUID; PreInitialize looks the
            // factory up again by the same GUID and the connection's primary connection type.
            var connectionId = new DataToConnectionId(iguid, typeof(DpiMessage).GUID);

            // built in connection ids
            Adapters.CatalogAdapters[typeof(DsiDeviceInfoClass)] = new DeviceInfoCatalogAdapter();
            // The static constructor runs once per type, so each registration is made once and
            // replaces any earlier entry under the same key.
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[iguid] = new DeviceInfoDefinitionIuxmlAdapter();
            Adapters.ChangingDataToSourceAdapterFactories[connectionId] = new DpiReadSourceFactory();
            Adapters.DefinitionConnectionAdapters[connectionId] = new DeviceInfoDefinitionDpiAdapter();
        }

        #endregion

        public override bool IsSupported
        {
            get { return true; }
        }

        public IDsiConfigHelper ConfigHelper
        {
            get { return m_helper; }
        }

        public IStdDriveSeriesNumber SeriesNumber
        {
            get { return m_seriesNumber; }
        }

        public bool IsUnicode
        {
            // Reads the current support bits, so the answer depends on the opening read or on the
            // definition value that Initialize supplies.
            get { return SupportBits.Data.Value.HasFlag(DsiSupportBits.Unicode); }
        }

        public Result TestConnection()
        {
            // An offline connection reports success without sending anything; otherwise the
            // adapter that PreInitialize got from the read factory sends the test.
            if (Connection.IsOffline()) { return Result.GetSuccessResult(); }
            return m_testConnectionAdapter.SendTest();
        }

        /// <summary>
        /// this method returns the HILS setting only if the connected comm supports it..
        /// because of this, all commbased code should use this instead of DsiHelper.IsHSDsi();
        /// </summary>
        public bool ConnectedCommSupportsHsDsi
        {
            get
            {
                IDsiNode node = Node;
                // With a connected module, the answer depends on that module's HS DSI flag and on
                // the offline state. Without one, it is true only when offline.
                if (node.ConnectedModule.IsNotNull())
                {
                    // true if this is part of the call to init, since by definition the ConnectedModule.IsHs == this module
                    if (!node.ConnectedModule.DeviceInfo.ExtendedSupportBits.Data.Value.HasFlag(DsiExtendedSupportBits.IsHsDsiDevice) &&
                        !node.ConnectedModule.RefEquals(Owner))
                    {
                        // The connected module lacks the HS DSI flag and is not this info's owner,
                        // so HS DSI is not available through it.
                        return false;
                    }

                    // write is ok because sending a value of -1 do not change the IgnoreOfflineComm
                    if (node.Connection.IsOffline())
                    {
                        // When offline, HS DSI counts as supported only if IgnoreOfflineComm can
                        // currently be written.
                        return node.IgnoreOfflineComm.CanWrite.IsSuccess();
                    }
                    return true;
                }
                else
                {
                    return node.Connection.IsOffline();
                }
            }
        }

        public IDsiStatusText StatusText
        {
            get { return m_statusText; }
        }

        public IStdDriveDeviceDetailsValue DeviceDetails
        {
            get { return m_deviceDetails; }
        }

        public Parameters.IDsiParametersClass Parameters
        {
            get
            {
                // The owner's parameters are fetched on first access and cached; later changes to
                // Owner.Parameters are not picked up.
                if (m_parameters.IsNull())
                {
                    m_parameters = Owner.Parameters;
                }
                return m_parameters;
            }
        }

        public IDsiResetToDefaults ResetToDefaults
        {
            get { return m_reset; }
        }

        public IDsiUploadPort UploadPort
        {
            get { return m_uploadPort; }
        }

        public IDsiDownloadPort DownloadPort
        {
            get { return m_downloadPort; }
        }

        /// <summary>
        /// This explicit interface member returns the same object as the DSI-typed UploadPort.
        /// </summary>
        IStdDriveUploadPort IStdDriveDeviceInfoClass.UploadPort
        {
            get { return m_uploadPort; }
        }

        IStdDriveDownloadPort IStdDriveDeviceInfoClass.DownloadPort
        {
            get { return m_downloadPort; }
        }

        public IDsiDeviceLanguageClass Language
        {
            get { return Owner.DeviceLanguage; }
        }

        public IStdDriveDisplayLanguageClass DeviceDisplayLanguage
        {
            get
            {
                // The owner's display language is fetched lazily and cached, in the same way as
                // Parameters.
                if (m_deviceDisplayLanguage.IsNull())
                {
                    m_deviceDisplayLanguage = Owner.DisplayLanguage;
                }
                return m_deviceDisplayLanguage;
            }
        }

        public Image Image
        {
            get
            {
                // image lazy loading!
                lock (this)
                {
                    // The lock is on this instance, so concurrent first reads load the image once;
                    // if GetImage returns null, the next read tries again.
                    if (m_image.IsNull())
                    {
                        m_image = Node.Utility.GetImage(Owner.ModuleId);
                    }
                    return m_image;
                }
            }
        }

        public string DeviceHelpPath
        {
            // Not cached: each read asks the node for the help location of the owner's module id.
            get { return Node.GetDeviceHelpLocation(Owner.ModuleId); }
        }

        public IDsiNode Node
        {
            get { return (IDsiNode)base.Node; }
        }

        /// <summary>
        /// Empty from the constructor until Initialize fills it from Node.Utility.GetDescription.
        /// </summary>
        public string DeviceDescription { get; private set; }
        // used when building the Title/Tab descriptions

        /// <summary>
        /// this is ParameterSetFamilyText.
        /// </summary>
        public string FamilyText { get; private set; }

        /// <summary>
        /// this is a crc based calculation that is unique per build since the only 
        /// module paramtershavethis unique.
        /// created to support URIBox file saving
        ///  this is ParameterSetFamilyUniqueID.
        /// </summary>
        public string ConfigText { get; private set; }

        IStdDriveModule IStdDriveModuleData.Owner
        {
            get { return Owner; }
        }

        public new IDsiModule Owner
        {
            // Hides the base Owner with a DSI-typed cast, which throws if the base owner is not an
            // IDsiModule.
            get { return (IDsiModule)base.Owner; }
        }

        public IDsiSupportBits SupportBits
        {
            get { return m_supportBits; }
        }

        public IDsiExtendedSupportBits ExtendedSupportBits
        {
            get { return m_extendedSupportBits; }
        }

        public IStdDriveAdcConfigSignatureValue AdcConfigSignature
        {
            get { return m_adcConfigSig; }
        }

        public IDsiNVSCRC NVSCRC
        {
            get { return m_nvsCRC; }
        }

        public IStdDrivePowerCycleDevice PowerCycle
        {
            get { return m_powerCycle; }
        }

        public bool IsTemporaryDevice
        {
            get { return CatalogData.IsTemporaryDevice; }
        }

        protected override CacheableObject CloneWithoutData()
        {
            // The clone has fresh child objects and empty catalog and definition data; the copy
            // carries none of this instance's values.
            return new DsiDeviceInfoClass();
        }

        protected override void MovedInNodeTree()
        {
            base.MovedInNodeTree();
            // A move in the node tree can change the port, so the cached port is cleared and
            // looked up again on the next PortNumber read.
            RefreshPortNumber();
        }

        protected override Version ObjectVersion
        {
            get { return DsiModuleData.Version2_PF520; }
        }

        public DeviceInfoCatalogData CatalogData
        {
            get { return m_catalogData; }
            set
            {
                // CatalogData can never be set to null, so IsTemporaryDevice can read it without a
                // null check.
                if (value.IsNull())
                {
                    throw new ArgumentNullException();
                }
                m_catalogData = value;
            }
        }

        public DeviceInfoDefinitionData DefinitionData
        {
            get { return m_defData; }
            set
            {
                if (value.IsNull())
                {
                    throw new ArgumentNullException();
                }
                m_defData = value;
            }
        }

        public IDsiDeviceInfoClass DeviceInfo
        {
            get { return this; }
        }

        internal void PreInitialize(TaskToken token)
        {
            // the port needs to be setup before the preinit!
            RefreshPortNumber();

            // this is where our initial reads go!
            DataToConnectionId connId = new DataToConnectionId(new Guid(IDsiDeviceInfoGuid), Connection.PrimaryConnectionType);
            object factory;
            // TryGetValue leaves factory null when nothing is registered for this connection type;
            // the as-cast then yields null and all source wiring is skipped.
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(connId, out factory);
            IReadSourceFactory readfactory = factory as IReadSourceFactory;
            if (readfactory.IsNotNull())
            {
                m_adcConfigSig.WriteSource = readfactory.GetAdcConfigSigReaderWriter(AdcConfigSignature);
                // The ADC signature's reader-writer serves as its read source too, so reads and
                // writes go through one adapter.
                m_adcConfigSig.ReadSource = (IReadable)m_adcConfigSig.WriteSource;

                m_extendedSupportBits.ReadSource = readfactory.GetExtSupportBitsReader(ExtendedSupportBits);
                m_nvsCRC.ReadSource = readfactory.GetNvsCrcReader(NVSCRC);
                m_reset.WriteSource = readfactory.GetResetToDefaultsReaderWriter(ResetToDefaults);
                m_statusText.ReadSource = readfactory.GetStatusTextReader(StatusText);
                m_seriesNumber.ReadSource = readfactory.GetSeriesNumberReader(SeriesNumber);
                m_supportBits.ReadSource = readfactory.GetSupportBitsReader(SupportBits);
                m_deviceDetails.ReadSource = readfactory.GetDeviceDetailsReader(DeviceDetails);
                m_powerCycle.WriteSource = readfactory.GetPowerCycleWriter(PowerCycle);
                // The test connection adapter is only set here; without a factory, TestConnection
                // on an online connection has no adapter.
                m_testConnectionAdapter = readfactory.GetTestConnection(this);
            }

            // Support bits are always read at open. PreInitialize on the value then keeps the read
            // result as its constant options until Initialize replaces them.
            SupportBits.OpeningRead(token);
            m_supportBits.PreInitialize();

            // The extended bits are read only when they report support, so devices without them
            // keep their default data.
            if (ExtendedSupportBits.IsSupported)
            {
                ExtendedSupportBits.OpeningRead(token);
                m_extendedSupportBits.PreInitialize();
            }
        }

        protected override Version Initialize(TaskToken token)
        {
            // Formatting the progress text reads PortNumber, which caches the port that
            // RefreshPortNumber cleared in PreInitialize.
            token.Progress.Report(0, string.Format(CultureInfo.CurrentCulture, Properties.Resources.UploadingConfig, PortNumber));
            FamilyText = DefinitionData.FamilyText.TrimNullWhite();
            ConfigText = DefinitionData.ConfigText.TrimNullWhite();

            // The definition data's support bits replace the values captured at PreInitialize, and
            // fill Data only if no real read has set it.
            m_supportBits.Initialize(DefinitionData.SupportBits);
            m_extendedSupportBits.Initialize(DefinitionData.ExtendedSupportBits);
            m_reset.Initialize();
            SeriesNumber.Initialize(DefinitionData.ProductSeriesNumber);

            DeviceDescription = Node.Utility.GetDescription(Owner);

            // From now on, ConfigValueChanged can act once the owner reports that all of its
            // module data has been initialized.
            Owner.AllModuleDataInitialized += Owner_AllModuleDataInitialized;

            return DefinitionData.Version;
        }

        void Owner_AllModuleDataInitialized(object sender, EventArgs e)
        {
            m_isModuleInitialized = true;
        }

        // this isn' accessed until the Initialize() has finished, which means that this model is inited!
        public IEnumerable<Guid> SecondaryKeys
        {
            get
            {
                // A new array is returned on each read, and its two keys let lookups by either
                // interface type find this object.
                return new Guid[]
                {
                    typeof(IDsiDeviceInfoClass).GUID, 
                    typeof(IStdDriveDeviceInfoClass).GUID
                }; 
            }
        }

        private void RefreshPortNumber()
        {
            // Only clears the cache; the port is looked up lazily in PortNumber.
            m_port = null;
        }

        public object SyncRoot { get; private set; }
        
        public void ConfigValueChanged(UpdatedDataSet updater, DateTime utcTimeStamp)
        {
            // Changes are ignored until initialization has fully succeeded, so values loaded
            // during init do not invalidate the checksums.
            if (InitResult.InitAmount != InitializedAmount.Succeeded)
            {
                // do nothing during the normal init process.
                // we only do the datachanges on normal offline edits
                return;
            }

            if (!m_isModuleInitialized)
            {
                // if the module is already loaded before the node is able to connect
                return;
            }

            lock (SyncRoot)
            {
                lock ((NVSCRC).SyncRoot)
                {
                    // The NVS CRC is marked invalid only if this update set does not already carry
                    // a new value for it, so a freshly read CRC is kept.
                    if (!updater.ContainsKey(NVSCRC))
                    {
                        ((DsiNVSCRC)NVSCRC).UpdateIsValid(false, utcTimeStamp, updater);
                    }
                }
                // dont think this is required for the ADC because the  ADC module is read on attach in 
                //  the recovery phase
                lock((AdcConfigSignature).SyncRoot)
                {
                    // The ADC signature gets the same rule as the CRC: it is invalidated unless
                    // the update set already holds it.
                    if (!updater.ContainsKey(AdcConfigSignature))
                    {
                        ((DsiAdcConfigSignatureValue)AdcConfigSignature).UpdateIsValid(false, utcTimeStamp, updater);
                    }
                }
            }

            // Once both guards pass, every config change marks the node dirty, even when both
            // values were already in the update set.
            updater.MakeNodeDirty = true;
        }

        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            // Only the status text and series number can be found by path id; any other id returns
            // false with null data.
            if (pathId == StatusText.PathId)
            {
                changingData = StatusText;
                return true;
            }
            else if (pathId == SeriesNumber.PathId)
            {
                changingData = SeriesNumber;
                return true;
            }

            changingData = null;
            return false;
        }

        public override string Description
        {
            get { return Properties.Resources.DeviceInfo_Description; }
        }

        IStdDriveDeviceInfoClass IStdDriveModuleData.DeviceInfo
        {
            get { return DeviceInfo; }
        }

        public byte PortNumber
        {
            // The first read asks the node for the owner's port and caches it, and later reads
            // reuse that value until RefreshPortNumber clears it.
            get { return (m_port ?? (m_port = Node.GetPort(Owner).Value)).Value; }
        }

        IStdDriveNode IStdDriveModuleData.Node
        {
            get { return Node; }
        }

        public byte[] GetMessagePath()
        {
            // The message path is derived from the cached port number alone.
            return DpiParsing.GetMessagePath(PortNumber);
        }

        public bool IsInBootMode
        {
            // Like IsUnicode, this reads the current support-bits value, so it reflects the latest
            // read or the definition default.
            get { return SupportBits.Data.Value.HasAnyFlag(DsiSupportBits.BootMode); }
        }
    }
}
