/*
 * Models a DSI device module's network-address settings. It decides whether the device supports
 * them from its boot-mode support bit and the catalog's parameter lists, and registers adapters
 * for catalog, download, compare, live and upload/download work. It builds either an IPv4 value or
 * a single-byte address value, chosen by the catalog's network type, plus config and actual
 * address-source values. Live records come in through SetLiveData and go out through GetLiveData,
 * and TryGetChangingData maps path IDs to the built values. CatalogData must be set before
 * Initialize reads it. While BlockRouterParameters holds a failing result, a Node.TestCanWrite
 * handler blocks writes to the router's config parameter numbers. RouterCatalogData and
 * IPAddressParametersData hold those parameter numbers and are editable until frozen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Model.DSI.DeviceInfo;

namespace LORLEVEX.Model.DSI.Router
{
    public class DsiRouterClass : DsiModuleData, IDsiRouterClass
    {
        #region Pattern
        /// <summary>
        /// Parsed in the static constructor as the key for global adapter registration, and passed
        /// to the base constructor on each new instance.
        /// </summary>
        internal const string IDsiRouterGuid = "BE96FD39-B32B-4543-B526-53DB1174F974";
        /// <summary>
        /// Runs once, before the type is first used, and fills the shared Adapters tables by
        /// indexer, so an existing entry under the same key is replaced. The keys are this type,
        /// the pair of router GUID and DpiMessage GUID, and the router GUID alone.
        /// </summary>
        static DsiRouterClass()
        {
            Guid routerGuid = Guid.Parse(IDsiRouterGuid);

            // CatalogAdapters
            Adapters.CatalogAdapters[typeof(DsiRouterClass)] = new RouterCatalogAdapter();

            // RecordDownloadAdapter's
            DataToConnectionId ids = new DataToConnectionId(routerGuid, typeof(DpiMessage).GUID);
            // This shared adapter is built without a router instance. Each supported router
            // registers its own adapter with the device ports in Initialize.
            Adapters.RecordDownloadAdapters[ids] = new RouterUploadDownloadAdapter(null);

            // LiveUtilityAdapters
            Adapters.LiveUtilityAdapters[routerGuid] = new RouterLiveUtilityAdapter();
        }

        public DsiRouterClass()
            : base(new Guid(IDsiRouterGuid))
        {
        }

        /// <summary>
        /// Returns a new instance built by the public constructor, so it starts with an empty
        /// catalog and no address values.
        /// </summary>
        protected override CacheableObject CloneWithoutData()
        {
            return new DsiRouterClass();
        }
        #endregion

        #region DsiModuleData

        /// <summary>
        /// False when the device's support bits include BootMode, or when the catalog lists neither
        /// IP address parameters nor config single-byte parameters. For example, a device outside
        /// boot mode with one IP address parameter number is supported. The default empty catalog
        /// is never supported.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                return !((IChangingData<DsiSupportBits>)DeviceInfo.SupportBits).Data.Value.HasFlag(DsiSupportBits.BootMode)
                    && (CatalogData.IPAddressParameters.Parameters.Count > 0 || CatalogData.ConfigSingleByteParameter.Parameters.Count > 0);
            }
        }

        /// <summary>
        /// Base initialization always runs first. An unsupported router returns Version0 at once,
        /// so it registers no adapters and builds no values. SetLiveData, GetLiveData and
        /// TryGetChangingData therefore check IsSupported before touching those values.
        /// </summary>
        protected override Version Initialize(TaskToken token)
        {
            Guard.ArgumentNotNull(token, "token");

            base.Initialize(token);

            if (!IsSupported)
                return Math2.Version0;

            // Init caches --------------------------------
            // -- CompareCacheAdapters
            Owner.CompareCacheAdapters[DataGuid] = new RouterLiveCompareAdapter(this);
            // -- ConfigActualAdapters
            Owner.ConfigActualAdapters[DataGuid] = new RouterLiveConfigActualDpiAdapter(this);

            // Register Upload/Download Adapters ---------
            RouterUploadDownloadAdapter adapter = new RouterUploadDownloadAdapter(this);
            // One adapter instance serves upload and download under both the DSI and the StdDrive
            // router interface GUIDs, the same two keys listed by SecondaryKeys.
            DeviceInfo.UploadPort.AllUploadAdapters[typeof(IDsiRouterClass).GUID] = adapter;
            DeviceInfo.DownloadPort.AllDownloadAdapters[typeof(IDsiRouterClass).GUID] = adapter;
            // make it work with the StdRouter download and upload
            DeviceInfo.UploadPort.AllUploadAdapters[typeof(IStdDriveRouterClass).GUID] = adapter;
            DeviceInfo.DownloadPort.AllDownloadAdapters[typeof(IStdDriveRouterClass).GUID] = adapter;

            // Create Dsi Values --------------------------
            if (Network == NetworkType.EthernetIP)
            {
                // Only one of Ipv4 and SingleByte is built. A network type other than these three
                // leaves both null, and the network branches in SetLiveData and GetLiveData then
                // do nothing.
                Ipv4 = new DsiIpv4(this, CatalogData);
            }
            else if (Network == NetworkType.DeviceNet || Network == NetworkType.ControlNet)
            {
                // DeviceNet and ControlNet share the single-byte address form.
                SingleByte = new DsiSingleByte(this, CatalogData);
            }

            // -- AddressSourceConfig
            AddressSourceConfig = new DsiAddressSourceValue(this, s_PathID_AddressSource, Resources.Desc_Router_Source, CatalogData.AddressSourceConfigParameterNumber,
                CatalogData.AddressSourceConfigSelections);
            // -- AddressSourceActual
            AddressSourceActual = new DsiAddressSourceValue(this, s_PathID_ActualAddressSource, Resources.Desc_Router_SourceActual, CatalogData.AddressSourceActualParameterNumber,
                CatalogData.AddressSourceActualSelections);

            // Update Caches when all ModuleData is initialized
            Owner.AllModuleDataInitialized += Owner_AllModuleDataInitialized;

            // Reached only on the supported path. The subscription above defers the parameter
            // compare adapter until every module has initialized.
            return ObjectVersion;
        }

        /// <summary>
        /// AddOrUpdate installs a parameter compare adapter under the DSI parameters class GUID. It
        /// passes null when no adapter exists under that key, or the existing adapter otherwise,
        /// into the new one.
        /// </summary>
        void Owner_AllModuleDataInitialized(object sender, EventArgs e)
        {
            // you don't get the live data until all the ModuleData have finished their Initialization
            Owner.CompareCacheAdapters.AddOrUpdate(typeof(IDsiParametersClass).GUID,
                new RouterLiveParameterCompareAdapter(this, null),
                (guid, oldAdapter) => new RouterLiveParameterCompareAdapter(this, oldAdapter)
            );
        }

        /// <summary>
        /// Resolves each parameter number in the set to an item by indexing Parameters.Items. A
        /// diagnostic set uses Owner.Diagnostics instead, and returns an empty list when that
        /// collection has no items. For example, a non-diagnostic set holding 10 and 11 yields the
        /// items at 10 and 11 from Parameters.
        /// </summary>
        private List<IDsiParameterItem> GetParItems(IPAddressParametersData set)
        {
            List<IDsiParameterItem> items = new List<IDsiParameterItem>();
            IDsiParametersClass parameters = Parameters;
            if (set.IsDiagnostic)
            {
                parameters = Owner.Diagnostics;
                
                if( parameters.Items.Count == 0)
                {
                    return items;
                }
            }

            foreach (ushort par in set.Parameters)
            {
                items.Add(parameters.Items[par]);
            }

            return items;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter rejects null with ArgumentNullException. The field starts as an empty catalog
        /// with network type Unknown.
        /// </summary>
        public RouterCatalogData CatalogData
        {
            get
            {
                return m_catalogData;
            }
            set
            {
                if (value.IsNull())
                    throw new ArgumentNullException();
                m_catalogData = value;
            }
        }

        /// <summary>
        /// Read from the catalog on every access, so replacing CatalogData after Initialize changes
        /// which branch later calls take. It does not change which value object was built.
        /// </summary>
        public NetworkType Network => CatalogData.Network;

        public IStdDriveIpv4 Ipv4 { get; private set; }

        public IStdDriveSingleByte SingleByte { get; private set; }

        public IStdDriveAddressSourceValue AddressSourceActual { get; private set; }

        public IStdDriveAddressSourceValue AddressSourceConfig { get; private set; }
        
        
        /// <summary>
        /// Setting a non-success result attaches TestCanWriteHandeler to Node.TestCanWrite, and a
        /// success result detaches it. The handler then reports the stored result as CanWrite for
        /// the router's config parameters.
        /// </summary>
        public Result BlockRouterParameters
        {
            get
            {
                return m_blockParameters;
            }
            set { 
                m_blockParameters = value;
                if( !m_blockParameters.IsSuccess())
                {
                    // Removing before adding keeps the handler attached only once when failing
                    // results are set several times in a row.
                    Node.TestCanWrite -= TestCanWriteHandeler;
                    Node.TestCanWrite += TestCanWriteHandeler;
                }
                else
                {

                    Node.TestCanWrite -= TestCanWriteHandeler;
                }
            }
        }

        public bool CompareClassNotParameters { get; set; }

        #region Live Data

        /// <summary>
        /// Called When The MasterModuleData Has New Data
        /// </summary>
        public void SetLiveData(RouterLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // An unsupported router ignores the record. Which address-source values change depends
            // on the record-type flags, and both flags may be set in one record.
            if (!IsSupported)
                return;

            // This RecordTypes State
            bool isConfig = data.RecordType.HasFlag(RecordTypes.ConfigNvsData);
            bool isActual = data.RecordType.HasFlag(RecordTypes.VolatileData);

            // Set Config Data

            if (isConfig && (!options.HasAnyFlag(SetLiveDataOptions.SkipMissingData) || data.ConfigAddressSource.HasValue))
            {
                // With SkipMissingData set and no config address source in the record, the current
                // config value is left as it is. Without that option, the record's value, present
                // or not, is passed on.
                AddressSourceConfig.SetDataOrDefault(data.ConfigAddressSource, options, utcTimeStamp, updater);
            }

            // Set Actual Data
            if (isActual)
            {
                // Unlike the config side, the actual value is passed on whenever the record has
                // the volatile flag, whatever the options are.
                AddressSourceActual.SetDataOrDefault(data.ActualAddressSource, options, utcTimeStamp, updater);
            }

            // The casts hold because Initialize builds DsiIpv4 or DsiSingleByte for the same
            // network type. The network value gets the whole record and the options on every call,
            // without the flag check used above.
            if (Network == NetworkType.EthernetIP)
            {
                ((DsiIpv4)Ipv4).SetLiveData(data, options, utcTimeStamp, updater);
            }
            else if (Network == NetworkType.DeviceNet || Network == NetworkType.ControlNet)
            {
                ((DsiSingleByte)SingleByte).SetLiveData(data, options, utcTimeStamp, updater);
            }
        }

        /// <summary>
        /// Called To Get the Live Data
        /// </summary>
        public RouterLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // Returns null when unsupported, and also when the actual address source comes out as
            // -1 (see below).
            if (!IsSupported)
                return null;

            // The record carries the requested load types and the current ObjectVersion, so a
            // receiver can check both.
            RouterLiveData data = new RouterLiveData();

            data.RecordType = loadTypes;
            data.Version = ObjectVersion;
            bool config = loadTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool actual = loadTypes.HasFlag(RecordTypes.VolatileData);

            if (Network == NetworkType.EthernetIP)
            {
                ((DsiIpv4)Ipv4).GetLiveData(data, loadTypes, options);
            }
            else if (Network == NetworkType.DeviceNet || Network == NetworkType.ControlNet)
            {
                ((DsiSingleByte)SingleByte).GetLiveData(data, loadTypes, options);
            }

            // The config address source is written only when that value reports itself supported.
            // Otherwise the field is left as the new record set it.
            if (config)
            {
                if (((IChangingData)AddressSourceConfig).IsSupported)
                    data.ConfigAddressSource = AddressSourceConfig.GetDataOrNullIfDefaultStruct(options);
            }

            if (actual)
            {
                // When the actual source value is unsupported, the config source value fills the
                // actual field instead.
                if (((IChangingData)AddressSourceActual).IsSupported)
                    data.ActualAddressSource = AddressSourceActual.GetDataOrNullIfDefaultStruct(options);
                else
                    data.ActualAddressSource = AddressSourceConfig.GetDataOrNullIfDefaultStruct(options);

                // A record whose actual address source equals -1 cast to AddressSource is dropped
                // in full. The address fields the network value has already filled are discarded
                // with it.
                if (data.ActualAddressSource == (AddressSource)(-1))
                    return null;
            }

            return data;
        }

        #endregion

        /// <summary>
        /// Builds a new list on each read from all ten parameter sets, whatever the network type.
        /// The order is config then actual source, then IP, subnet, gateway, their actual forms,
        /// and then the single-byte config and actual sets. Empty sets add nothing, and a number
        /// listed in two sets appears twice.
        /// </summary>
        public IReadOnlyList<IStdDriveParameterItem> RouterParamaters
        {
            get
            {
                List<IStdDriveParameterItem> items = new List<IStdDriveParameterItem>();

                items.AddRange(GetParItems(CatalogData.AddressSourceConfigParameterNumber));
                items.AddRange(GetParItems(CatalogData.AddressSourceActualParameterNumber));
                items.AddRange(GetParItems(CatalogData.IPAddressParameters));
                items.AddRange(GetParItems(CatalogData.SubnetAddressParameters));
                items.AddRange(GetParItems(CatalogData.GatewayAddressParameters));
                items.AddRange(GetParItems(CatalogData.ActualIPAddressParameters));
                items.AddRange(GetParItems(CatalogData.ActualSubnetAddressParameters));
                items.AddRange(GetParItems(CatalogData.ActualGatewayAddressParameters));
                items.AddRange(GetParItems(CatalogData.ConfigSingleByteParameter));
                items.AddRange(GetParItems(CatalogData.ActualSingleByteParameter));

                return items;
            }
        }

        /// <summary>
        /// Path IDs accepted by TryGetChangingData.
        /// </summary>
        internal const string s_PathID_IPAddress = "IPAddress";
        internal const string s_PathID_ActualIPAddress = "ActualIPAddress";
        internal const string s_PathID_SingleByteAddress = "SingleByteAddress";
        internal const string s_PathID_ActualSingleByteAddress = "ActualSingleByteAddress";
        internal const string s_PathID_Gateway = "Gateway";
        internal const string s_PathID_ActualGateway = "ActualGateway";
        internal const string s_PathID_SubnetMask = "SubnetMask";
        internal const string s_PathID_ActualSubnetMask = "ActualSubnetMask";
        internal const string s_PathID_AddressSource = "AddressSource";
        /// <summary>
        /// Its text is ActualIpSource, not the constant's own wording, so callers must use the
        /// constant.
        /// </summary>
        internal const string s_PathID_ActualAddressSource = "ActualIpSource";

        /// <summary>
        /// Returns false, with changingData null, when the router is unsupported.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;

            if (!IsSupported)
                return false;

            // Only one of Ipv4 and SingleByte is created for a given network type. A path of the
            // other kind, like an unknown path ID, leaves changingData null and returns false.
            switch (pathId)
            {
                case s_PathID_ActualGateway:
                    changingData = Ipv4?.GatewayAddressActual;
                    break;
                case s_PathID_ActualIPAddress:
                    changingData = Ipv4?.IPAddressActual;
                    break;
                case s_PathID_ActualSubnetMask:
                    changingData = Ipv4?.SubnetMaskActual;
                    break;
                case s_PathID_Gateway:
                    changingData = Ipv4?.GatewayAddressConfig;
                    break;
                case s_PathID_IPAddress:
                    changingData = Ipv4?.IPAddressConfig;
                    break;
                case s_PathID_SingleByteAddress:
                    changingData = SingleByte?.SingleByteAddressConfig;
                    break;
                case s_PathID_ActualSingleByteAddress:
                    changingData = SingleByte?.SingleByteAddressActual;
                    break;
                case s_PathID_SubnetMask:
                    changingData = Ipv4?.SubnetMaskConfig;
                    break;
                case s_PathID_ActualAddressSource:
                    changingData = AddressSourceActual;
                    break;
                case s_PathID_AddressSource:
                    changingData = AddressSourceConfig;
                    break;
            }


            // Success means only that a value was found for the path.
            return changingData.IsNotNull();
        }

        /// <summary>
        /// Uses the shared StdDrive router description text.
        /// </summary>
        public override string Description
        {
            get
            {
                return LORLEVEX.Model.StdDrive.Properties.Resources.Router_Description;
            }
        }

        #endregion

        /// <summary>
        /// Builds a new set on every read. It holds the config-side parameter numbers of the active
        /// network: IP, gateway, subnet and address source for EthernetIP, or the single-byte
        /// address and address source for DeviceNet and ControlNet. Actual-value parameters are not
        /// in it, and any other network type yields an empty set.
        /// </summary>
        private ISet<ushort> RouterParameters
        {
            get
            {
                ISet<ushort> parameters = new BlockingSet<ushort>();

                if (Network == NetworkType.EthernetIP)
                {
                    parameters.AddRange(CatalogData.IPAddressParameters.Parameters);
                    parameters.AddRange(CatalogData.GatewayAddressParameters.Parameters);
                    parameters.AddRange(CatalogData.SubnetAddressParameters.Parameters);
                    parameters.AddRange(CatalogData.AddressSourceConfigParameterNumber.Parameters);
                }
                else if (Network == NetworkType.DeviceNet || Network == NetworkType.ControlNet)
                {
                    parameters.AddRange(CatalogData.ConfigSingleByteParameter.Parameters);
                    parameters.AddRange(CatalogData.AddressSourceConfigParameterNumber.Parameters);
                }
                return parameters;
            }
        }

        /// <summary>
        /// Leaves CanWrite unchanged when the writable is null or carries no parameter item. It
        /// also leaves it unchanged when the parameter instance is not a router config number.
        /// </summary>
        private void TestCanWriteHandeler(object obj, TestCanWriteEventArgs e)
        {
            if (e.Writable.IsNull())
                return;
            
            IDsiParameterItem par = null;    
            var scaledData = e.Writable as IDsiParameterScaledValue;
            var intenalData = e.Writable as IDsiParameterInternalValue;
            
            if( scaledData.IsNotNull())
            {
                par = scaledData.ParameterItem;
            }
            // Checked second, so a writable that is both a scaled and an internal value takes its
            // parameter from the internal view.
            if( intenalData.IsNotNull())
            {
                par = intenalData.ParameterItem;
            }
            

            if( par.IsNull())
            {
                return;
            }

            // Matches on the instance number alone. For example, on EthernetIP with IP address
            // parameter 120, a write to parameter 120 gets the blocking result, while a write to
            // 121 is left alone.
            if(RouterParameters.Contains(par.Instance))
            {
                e.CanWrite = BlockRouterParameters;
            }
           
        }
    
        /// <summary>
        /// The same two interface GUIDs under which Initialize registers the upload/download
        /// adapter.
        /// </summary>
        public IEnumerable<Guid> SecondaryKeys
        {
            get
            {
                return new Guid[] {typeof(IDsiRouterClass).GUID, typeof(IStdDriveRouterClass).GUID};
            }
        }

        private RouterCatalogData m_catalogData = new RouterCatalogData();
        /// <summary>
        /// Starts as success, so the write handler is not attached until a failing result is set.
        /// </summary>
        private Result m_blockParameters = Result.GetSuccessResult();
    }

    #region ModuleData

    /// <summary>
    /// contains a list of ushort that reflects the parameters that we need the network setting config from.
    /// also the set knows if the list should be diagnostic or not
    /// </summary>
    public class IPAddressParametersData : FreezableBase
    {
        /// <summary>
        /// The setter fails once the object is frozen. It decides whether GetParItems looks up
        /// numbers in the diagnostics collection.
        /// </summary>
        public bool IsDiagnostic
        {
            get { return m_isDiagnostic; }
            set { FailIfImmutable(); m_isDiagnostic = value; }
        }

        /// <summary>
        /// Replaces the list with its read-only form before base freezing. From then on, Parameters
        /// can't be changed through Add.
        /// </summary>
        protected override void OnFrozen()
        {
            Parameters = Parameters.AsReadOnly();
            base.OnFrozen();
        }

        /// <summary>
        /// Copies the flag and builds a new list, so the clone is unfrozen and editing it leaves
        /// this object untouched.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            return new IPAddressParametersData() { IsDiagnostic = IsDiagnostic, Parameters = new List<ushort>(Parameters) };
        }

        /// <summary>
        /// Filled in place through this list while unfrozen. The setter is private so that only
        /// freezing can swap the list.
        /// </summary>
        public IList<ushort> Parameters { get; private set; } = new List<ushort>();
        private bool m_isDiagnostic = false;

    }


    /// <summary>
    /// Catalog description of a router: its network type, parameter-number sets for each address
    /// kind in config and actual form, and the address-source parameters. Each address-source
    /// selection map links an AddressSource to a ushort value.
    /// </summary>
    public class RouterCatalogData : FreezableBase
    {
        public IPAddressParametersData ConfigSingleByteParameter => m_configSingleByteParameter;
        public IPAddressParametersData ActualSingleByteParameter => m_actualSingleByteParameter;
        public IPAddressParametersData IPAddressParameters => m_ipAddressParameters;
        public IPAddressParametersData ActualIPAddressParameters => m_actualIPAddressParameters;
        public IPAddressParametersData SubnetAddressParameters => m_subnetAddressParameters;
        public IPAddressParametersData ActualSubnetAddressParameters => m_actualSubnetAddressParameters;
        public IPAddressParametersData GatewayAddressParameters => m_gatewayAddressParameters;
        public IPAddressParametersData ActualGatewayAddressParameters => m_actualGatewayAddressParameters;

        public NetworkType Network
        {
            get { return m_network; }
            // Fails once frozen. Initialize and the later network branches all read this value
            // through DsiRouterClass.Network.
            set { FailIfImmutable(); m_network = value; }
        }

        public IPAddressParametersData AddressSourceConfigParameterNumber => m_addressSourceConfigParameterNumber;
        public IDictionary<AddressSource, ushort> AddressSourceConfigSelections => m_addressSourceConfigSelections;
        public IPAddressParametersData AddressSourceActualParameterNumber => m_addressSourceActualParameterNumber;
        public IDictionary<AddressSource, ushort> AddressSourceActualSelections => m_addressSourceActualSelections;

        /// <summary>
        /// Clones each parameter set through its own CloneUnfrozen and copies the selection entries
        /// into the clone's fresh dictionaries. The clone shares no collections with this catalog
        /// and stays editable.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            var clone = new RouterCatalogData();
            clone.m_addressSourceActualParameterNumber = (IPAddressParametersData)AddressSourceActualParameterNumber.CloneUnfrozen();
            clone.AddressSourceActualSelections.AddRange(AddressSourceActualSelections);
            clone.m_addressSourceConfigParameterNumber = (IPAddressParametersData)AddressSourceConfigParameterNumber.CloneUnfrozen();
            clone.AddressSourceConfigSelections.AddRange(AddressSourceConfigSelections);
            clone.m_gatewayAddressParameters = (IPAddressParametersData)GatewayAddressParameters.CloneUnfrozen();
            clone.Network = Network;
            clone.m_subnetAddressParameters = (IPAddressParametersData)SubnetAddressParameters.CloneUnfrozen();
            clone.m_actualGatewayAddressParameters = (IPAddressParametersData)ActualGatewayAddressParameters.CloneUnfrozen();
            clone.m_actualSubnetAddressParameters = (IPAddressParametersData)ActualSubnetAddressParameters.CloneUnfrozen();
            clone.m_actualIPAddressParameters = (IPAddressParametersData)ActualIPAddressParameters.CloneUnfrozen();
            clone.m_ipAddressParameters = (IPAddressParametersData)IPAddressParameters.CloneUnfrozen();
            clone.m_configSingleByteParameter = (IPAddressParametersData)ConfigSingleByteParameter.CloneUnfrozen();
            clone.m_actualSingleByteParameter = (IPAddressParametersData)ActualSingleByteParameter.CloneUnfrozen();

            return clone;
        }
        /// <summary>
        /// After base freezing, freezes the config and actual IP, gateway and subnet sets. It then
        /// swaps both selection dictionaries for read-only wrappers, which the properties return
        /// from then on.
        /// </summary>
        protected override void OnFrozen()
        {
            base.OnFrozen();

            IPAddressParameters.Freeze();
            ActualIPAddressParameters.Freeze();
            GatewayAddressParameters.Freeze();
            ActualGatewayAddressParameters.Freeze();
            SubnetAddressParameters.Freeze();
            ActualSubnetAddressParameters.Freeze();
            // Must Be Frozen Before Used
            m_addressSourceActualSelections = m_addressSourceActualSelections.AsReadOnly();
            m_addressSourceConfigSelections = m_addressSourceConfigSelections.AsReadOnly();
        }

        /// <summary>
        /// Used only for DeviceNet and ControlNet routers, where they also decide IsSupported
        /// through the config set.
        /// </summary>
        private IPAddressParametersData m_configSingleByteParameter = new IPAddressParametersData();
        private IPAddressParametersData m_actualSingleByteParameter = new IPAddressParametersData();

        // These Can Only Be Ipv4
        private IPAddressParametersData m_ipAddressParameters = new IPAddressParametersData();
        private IPAddressParametersData m_actualIPAddressParameters = new IPAddressParametersData();
        private IPAddressParametersData m_subnetAddressParameters = new IPAddressParametersData();
        private IPAddressParametersData m_actualSubnetAddressParameters = new IPAddressParametersData();
        private IPAddressParametersData m_gatewayAddressParameters = new IPAddressParametersData();
        private IPAddressParametersData m_actualGatewayAddressParameters = new IPAddressParametersData();

        /// <summary>
        /// Used on every network type for the address-source values built in Initialize.
        /// </summary>
        private IPAddressParametersData m_addressSourceConfigParameterNumber = new IPAddressParametersData();
        private IDictionary<AddressSource, ushort> m_addressSourceConfigSelections = new Dictionary<AddressSource, ushort>();
        private IPAddressParametersData m_addressSourceActualParameterNumber = new IPAddressParametersData();
        private IDictionary<AddressSource, ushort> m_addressSourceActualSelections = new Dictionary<AddressSource, ushort>();
        /// <summary>
        /// Unknown is matched by none of the network branches, so a router with this default builds
        /// neither address form.
        /// </summary>
        private NetworkType m_network = NetworkType.Unknown;
    }
    #endregion

}
