/*
 * Models the router object of a DPI drive module: the network it serves, and its configured and
 * actual address settings. The static constructor registers the shared adapters once. If the
 * device supports routing, Initialize builds the network-specific address object (IPv4 for
 * EtherNet/IP, single byte for DeviceNet and ControlNet), the address-source values and the
 * network-status reader, and registers per-owner compare and upload/download adapters. GetLiveData
 * and SetLiveData move data between these objects and a RouterLiveData record.
 * BlockRouterParameters can veto writes to the router's parameters through the node's TestCanWrite
 * event.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace LORLEVEX.Model.DPI.Router
{
    internal class DpiRouterClass : DpiModuleData, IDpiRouterClass
    {
        /// <summary>
        /// The static constructor and the instance constructor both parse this string, so the
        /// registrations and DataGuid share one key.
        /// </summary>
        internal const string IDpiRouterGuid = "87845762-FB32-44dd-8335-DAC850329735";
        /// <summary>
        /// Created in the constructor with this instance as its owner; Initialize may later attach
        /// a live read source to it.
        /// </summary>
        DpiNetworkStatusBits m_networkStatus;

        /// <summary>
        ///  NetworkStatus adapter(Network Status Message)
        /// </summary>
        internal const string s_PathID_NetworkStatus = "NetworkStatus";

        // ## Configured data
        /// <summary>
        /// IP Address adapter(Configured, Net Address 1-4)
        /// </summary>
        internal const string s_PathID_IPAddress = "IPAddress";

        /// <summary>
        /// Actual Ip Address(Actual, Net Addr 1-4)
        /// </summary>
        internal const string s_PathID_ActualIPAddress = "ActualIPAddress";

        /// <summary>
        /// Single Byte address(Configured, Net Address 3)
        /// </summary>
        internal const string s_PathID_SingleByteAddress = "SingleByteAddress";

        /// <summary>
        /// Actual single byte address(Actual, Net Address 3)
        /// </summary>
        internal const string s_PathID_ActualSingleByteAddress = "ActualSingleByteAddress";

        /// <summary>
        /// Gateway Address Adapter(Configure, Net Address 2)
        /// </summary>
        internal const string s_PathID_Gateway = "Gateway";        

        /// <summary>
        /// Actual gateway address
        /// </summary>
        internal const string s_PathID_ActualGateway = "ActualGateway";

        /// <summary>
        /// Subnet mask adapter(Configured, Net Addr 3)
        /// </summary>
        internal const string s_PathID_SubnetMask = "SubnetMask";

        /// <summary>
        /// Actual subnet mask
        /// </summary>
        internal const string s_PathID_ActualSubnetMask = "ActualSubnetMask";

        /// <summary>
        /// Address source adapter(Configurable, Net Addr Src)
        /// </summary>
        internal const string s_PathID_AddressSource = "AddressSource";

        /// <summary>
        /// Address source actual
        /// </summary>
        internal const string s_PathID_ActualAddressSource = "ActualAddressSource";

        /// <summary>
        /// Returns a fresh instance with no catalog or definition data; its constructor still
        /// builds a new network-status object.
        /// </summary>
        protected override CacheableObject CloneWithoutData()
        {
            return new DpiRouterClass();
        }

        /// <summary>
        /// Runs once per type before first use, so every registry entry here is shared by all
        /// instances. The download adapter is created without an owning instance, unlike the
        /// per-instance one built in Initialize.
        /// </summary>
        static DpiRouterClass()
        {
            var routerGuid = Guid.Parse(IDpiRouterGuid);
            var dataId = new DataToConnectionId(routerGuid, typeof(DpiMessage).GUID);
            Adapters.ChangingDataToSourceAdapterFactories[dataId] = new RouterDpiLiveAdapterFactory();
            Adapters.DefinitionConnectionAdapters[new DataToConnectionId(routerGuid, typeof(DpiMessage).GUID)] = new RouterDefinitionDpiAdapter();
            Adapters.RecordDownloadAdapters[new DataToConnectionId(routerGuid, typeof(DpiMessage).GUID)] = new RouterUploadDownloadAdapter(null);
            // The IUXML registries are keyed by the router GUID alone, while the Adapters
            // registries above pair it with the DpiMessage connection GUID.
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[routerGuid] = new RouterDefinitionIuxmlAdapter();

            Adapters.CatalogAdapters[typeof(DpiRouterClass)] = new RouterCatalogAdapter();
            IuxmlAdapters.IucxModuleDataLiveAdapters[routerGuid] = new RouterLiveIuxmlAdapter();
            Adapters.LiveUtilityAdapters[routerGuid] = new RouterLiveUtilityAdapter();
        }

        /// <summary>
        /// These defaults keep CatalogData and DefinitionData non-null before they are assigned;
        /// both setters also reject null.
        /// </summary>
        RouterCatalogData m_catalogData = new RouterCatalogData();
        RouterDefinitionData m_definitionData = new RouterDefinitionData();
        /// <summary>
        /// Starts as success, meaning router parameters are not blocked and no write handler is
        /// hooked.
        /// </summary>
        Result m_blockParameters = Result.GetSuccessResult();

        public DpiRouterClass() :  base(new Guid(IDpiRouterGuid))
        {
            m_networkStatus = new DpiNetworkStatusBits(this);
        }

        /// <summary>
        /// True only when the product reports the routing option, the catalog supports the current
        /// kind of device (real or virtual), and the device is not in boot mode. Example: a virtual
        /// device whose catalog has IsVirtualSupported false is unsupported even with the option
        /// bit set.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                if (DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.RouterObj_Routing))
                {
                    if ((IsRealDevice && CatalogData.IsRealSupported)
                        || (IsVirtualDevice && CatalogData.IsVirtualSupported))
                    {
                        return !DpiInterpreter.IsInBootMode(DeviceInfo.SupportBits.Data.Value);
                    }
                }
                return false;
            }
        }

        protected override Version Initialize(TaskToken token)
        {
            var moduleId = Owner.ModuleId;
            base.Initialize(token);

            // Is this supported in the virtual device
            if (!IsSupported)
            {
                // Unsupported routers stop here with version zero. Ipv4, SingleByte and the
                // address-source values then stay null, and the public methods below return early
                // through IsSupported.
                return Math2.Version0;
            }
            Owner.CompareCacheAdapters[DataGuid] = new RouterLiveCompareAdapter(this);
            Owner.ConfigActualAdapters[DataGuid] = new RouterLiveConfigActualAdapter(this);
            var downUpAdapter = new RouterUploadDownloadAdapter(this);
            // One adapter instance serves both uploads and downloads. It is registered under both
            // router interface GUIDs, the same pair that SecondaryKeys returns.
            DeviceInfo.UploadPort.AllUploadAdapters[typeof(IDpiRouterClass).GUID] = downUpAdapter;
            DeviceInfo.DownloadPort.AllDownloadAdapters[typeof(IDpiRouterClass).GUID] = downUpAdapter;
            DeviceInfo.UploadPort.AllUploadAdapters[typeof(IStdDriveRouterClass).GUID] = downUpAdapter;
            DeviceInfo.DownloadPort.AllDownloadAdapters[typeof(IStdDriveRouterClass).GUID] = downUpAdapter;

            // The catalog descriptor is the default; when the catalog says descriptors are
            // supported, the definition data's value replaces it. Assigning CatalogData later
            // resets it to the catalog descriptor.
            NetworkDescriptor = CatalogData.Descriptor;
            if (CatalogData.IsDescriptorSupported)
            {
                NetworkDescriptor = DefinitionData.NetworkDescriptor;
            }

            // At most one of Ipv4 and SingleByte is created. For other network types both stay
            // null, so TryGetChangingData finds no address data and GetRouterParameters returns an
            // empty set.
            if (Network == NetworkType.EthernetIP)
            {
                Ipv4 = new DpiIpv4(this, CatalogData);
            }
            else if (Network == NetworkType.DeviceNet
                || Network == NetworkType.ControlNet)
            {
                SingleByte = new DpiSingleByte(this, CatalogData);
            }

            AddressSourceConfig = new DpiAddressSourceValue(this, s_PathID_AddressSource, Resources.Desc_RouterSource,
                CatalogData.AddressSourceConfigParameterNumber, CatalogData.AddressSourceConfigSelections);
            AddressSourceActual = new DpiAddressSourceValue(this, s_PathID_ActualAddressSource, Resources.Desc_RouterSourceActual,
                CatalogData.AddressSourceActualParameterNumber, CatalogData.AddressSourceActualSelections);

            // The factory is looked up by the primary connection type; if it is missing or is not
            // a router factory, the network status gets no read source.
            object liveAdapterFactory;
            Adapters.ChangingDataToSourceAdapterFactories
                .TryGetValue(new DataToConnectionId(DataGuid, Connection.PrimaryConnectionType), out liveAdapterFactory);
            var liveFactory = liveAdapterFactory as IRouterDpiLiveAdapterFactory;
            if(liveFactory.IsNotNull())
            {
                m_networkStatus.ReadSource = liveFactory.GetNetworkStatusReader(NetworkStatus);
            }

            // subscribe to end of module data initialization so we can cross-reference the DPI Configuration parameters
            Owner.AllModuleDataInitialized += Owner_AllModuleDataInitialized;

            return DefinitionData.Version;
        }

        /// <summary>
        /// All of the module data has been initialized.  Use this chance to make the compare adapter for PCCC to compare against parameters.
        /// </summary>
        void Owner_AllModuleDataInitialized(object sender, EventArgs e)
        {
            // AddOrUpdate lets the router adapter wrap a parameter compare adapter that is already
            // registered, by passing that adapter in as the previous one; when none is registered,
            // it is built with null.
            Owner.CompareCacheAdapters.AddOrUpdate(typeof(IDpiParametersClass).GUID, 
                new RouterLiveParameterCompareAdapter(this, null),
                (guid, oldAdapter) => { return new RouterLiveParameterCompareAdapter(this, oldAdapter); });
        }

        public NetworkType Network
        {
            get { return m_catalogData.Network; }
        }

        public RouterCatalogData CatalogData
        {
            [DebuggerStepThrough]
            get { return m_catalogData; }
            // Replacing the catalog also resets NetworkDescriptor to the new catalog descriptor,
            // whatever IsDescriptorSupported says.
            set
            {
                if (value.IsNull())
                {
                    throw new ArgumentNullException();
                }
                m_catalogData = value;
                NetworkDescriptor = value.Descriptor;
            }
        }

        public RouterDefinitionData DefinitionData
        {
            [DebuggerStepThrough]
            get { return m_definitionData; }
            set
            {
                if (value.IsNull())
                {
                    throw new ArgumentNullException();
                }
                m_definitionData = value;
            }
        }

        public IDpiNetworkStatusBits NetworkStatus
        {
            [DebuggerStepThrough]
            get { return m_networkStatus; }
        }

        public DpiNetworkDescriptorOptions NetworkDescriptor
        {
            get;
            private set;
        }

        public bool IsDescriptorSupported
        {
            get { return CatalogData.IsDescriptorSupported; }
        }

        public IStdDriveIpv4 Ipv4
        {
            get;
            private set;
        }

        public IStdDriveSingleByte SingleByte
        {
            get;
            private set;
        }

        public IStdDriveAddressSourceValue AddressSourceActual
        {
            get;
            private set;
        }

        public IStdDriveAddressSourceValue AddressSourceConfig
        {
            get;
            private set;
        }

        /// <summary>
        /// A failure result hooks TestCanWriteHandeler, so writes to router parameters are answered
        /// with that result. Removing the handler before adding it keeps a single subscription when
        /// the setter runs with failures several times. A success result unhooks it.
        /// </summary>
        public Result BlockRouterParameters
        {
            get { return m_blockParameters; }
            set
            {
                m_blockParameters = value;

                // if we are blocking, then subscribe
                if (!m_blockParameters.IsSuccess())
                {
                    this.Node.TestCanWrite -= TestCanWriteHandeler;
                    this.Node.TestCanWrite += TestCanWriteHandeler;
                }
                else
                {
                    this.Node.TestCanWrite -= TestCanWriteHandeler;
                }
            }
        }
        
        public bool CompareClassNotParameters { get; set; }

        public LORLEVEX.Model.DPI.Parameters.IDpiParameterItem NetAddressConfigParameter
        {
            get;
            private set;
        }

        public LORLEVEX.Model.DPI.Parameters.IDpiParameterItem NetAddressActualParameter
        {
            get;
            private set;
        }

        /// <summary>
        /// Unknown path IDs leave changingData null and return false, as do address paths whose
        /// network object was never created. Example: asking a DeviceNet router for "IPAddress"
        /// finds Ipv4 null, so the result is false.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;
            if(!IsSupported)
            {
                return false;
            }
            switch (pathId)
            {
                case s_PathID_NetworkStatus:
                    changingData = NetworkStatus;
                    break;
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

            return changingData.IsNotNull();
        }

        public override string Description
        {
            get
            {
                return LORLEVEX.Model.StdDrive.Properties.Resources.Router_Description;
            }
        }

        /// <summary>
        /// Built fresh on each call from catalog parameter numbers. EtherNet/IP gathers the IP,
        /// gateway, subnet and address-source configuration parameters; DeviceNet and ControlNet
        /// gather the single-byte address and address-source configuration parameters; any other
        /// network gives an empty set. Because it is a set, a parameter number shared by two groups
        /// appears once.
        /// </summary>
        private ISet<ushort> GetRouterParameters()
        {
            ISet<ushort> set = new BlockingSet<ushort>();
            if (Network == NetworkType.EthernetIP)
            {
                set.AddRange(CatalogData.IPAddressParameters.Parameters);
                set.AddRange(CatalogData.GatewayAddressParameters.Parameters);
                set.AddRange(CatalogData.SubnetAddressParameters.Parameters);
                set.AddRange(CatalogData.AddressSourceConfigParameterNumber.Parameters);
            }
            else if (Network == NetworkType.DeviceNet
                || Network == NetworkType.ControlNet)
            {
                set.AddRange(CatalogData.ConfigSingleByteParameter.Parameters);
                set.AddRange(CatalogData.AddressSourceConfigParameterNumber.Parameters);
            }
            return set;
        }

        
        /// <summary>
        /// Acts only on DPI basic parameter values whose manager belongs to the same owner as this
        /// router, so writes on other objects or other drives are left alone. For a parameter
        /// instance in the router set, CanWrite receives the current blocking result.
        /// </summary>
        void TestCanWriteHandeler(object obj, TestCanWriteEventArgs args)
        {
            if (args.Writable.IsNull())
            {
                return;
            }

            var checker = args.Writable as LORLEVEX.Model.DPI.BasicParameters.IDpiBasicParameterItemValue;
            if (checker.IsNull())
            {
                return;
            }

            if ((checker.Manager as IDpiModuleData).Owner.RefNotEquals(this.Owner))
            {
                return;
            }

            if (GetRouterParameters().Contains(checker.ParameterItem.Instance))
            {
                args.CanWrite = BlockRouterParameters;
            }
        }

        /// <summary>
        /// Maps each router parameter number to the item with that key in Parameters.Items, and
        /// builds a new list on each access.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<LORLEVEX.Model.StdDrive.Parameters.IStdDriveParameterItem> RouterParamaters
        {
            get 
            {
                return GetRouterParameters().Select(a => Parameters.Items[a]).ToList();
            }
        }

        /// <summary>
        /// The network-specific object applies its part of the record first; the address source and
        /// network status then follow the record's flags. The config address source is written only
        /// for ConfigNvsData records, and then only when the record holds a value or options fail
        /// the HasAnyFlag(None) test. The actual address source and network status are written for
        /// VolatileData records.
        /// </summary>
        public void SetLiveData(RouterLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if (!IsSupported)
            {
                return;
            }
            // The casts rely on Initialize having created the concrete object that matches this
            // network.
            if (Network == NetworkType.EthernetIP)
            {
                ((DpiIpv4)Ipv4).SetLiveData(data, options, utcTimeStamp, updater);
            }
            else if (Network == NetworkType.DeviceNet
                || Network == NetworkType.ControlNet)
            {
                ((DpiSingleByte)SingleByte).SetLiveData(data, options, utcTimeStamp, updater);
            }

            bool hasConfig = data.RecordType.HasFlag(RecordTypes.ConfigNvsData);
            bool hasActual = data.RecordType.HasFlag(RecordTypes.VolatileData);

            if(hasConfig)
            {
                if((!options.HasAnyFlag(SetLiveDataOptions.None)) || data.ConfigAddressSource.HasValue)
                {
                    AddressSourceConfig.SetDataOrDefault(data.ConfigAddressSource, options, utcTimeStamp, updater);
                }
            }

            if (hasActual)
            {
                AddressSourceActual.SetDataOrDefault(data.ActualAddressSource, options, utcTimeStamp, updater);
                NetworkStatus.SetDataOrDefault(data.NetworkStatus, options, utcTimeStamp, updater);
            }
        }

        /// <summary>
        /// Returns null when unsupported; otherwise it returns a new record tagged with the
        /// requested types and this object's version. When the actual address source is
        /// unsupported, the configured value is reported in its place. Example: loadTypes holding
        /// only VolatileData, with no actual parameter, takes ActualAddressSource from
        /// AddressSourceConfig and leaves ConfigAddressSource unset.
        /// </summary>
        public RouterLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            if(!IsSupported)
            {
                return null;
            }
            RouterLiveData retVal = new RouterLiveData();
            retVal.RecordType = loadTypes;
            retVal.Version = ObjectVersion;

            bool hasConfig = loadTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool hasActual = loadTypes.HasFlag(RecordTypes.VolatileData);

            
            if (Network == NetworkType.EthernetIP)
            {
                ((DpiIpv4)Ipv4).GetLiveData(retVal, loadTypes, options);
            }
            else if (Network == NetworkType.DeviceNet
                || Network == NetworkType.ControlNet)
            {
                ((DpiSingleByte)SingleByte).GetLiveData(retVal, loadTypes, options);
            }

            // The config address source is left unset when ConfigNvsData is absent or the config
            // value is unsupported.
            if (hasConfig 
                && AddressSourceConfig.IsSupported)
            {
                retVal.ConfigAddressSource = AddressSourceConfig.GetDataOrNullIfDefaultStruct(options);
            }

            if (hasActual)
            {
                if (AddressSourceActual.IsSupported)
                {
                    retVal.ActualAddressSource = AddressSourceActual.GetDataOrNullIfDefaultStruct(options);
                }
                else
                {
                    retVal.ActualAddressSource = AddressSourceConfig.GetDataOrNullIfDefaultStruct(options);
                }
                retVal.NetworkStatus = NetworkStatus.GetDataOrNullIfDefaultStruct(options);
            }

            return retVal;
        }

        /// <summary>
        /// Returns a new array on each access; these GUIDs match the keys under which Initialize
        /// registers the upload/download adapter.
        /// </summary>
        public IEnumerable<Guid> SecondaryKeys
        {
            get { return new[] { typeof(IDpiRouterClass).GUID, typeof(IStdDriveRouterClass).GUID }; }
        }
    }
}
