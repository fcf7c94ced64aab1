/*
 * Config-object module for a DPI device. The static constructor registers catalog, IUXML,
 * download, read-source, definition and live-utility adapters, keyed by the config GUID.
 * Initialize reads the definition data, builds default header blocks if there are none, parses
 * them and seeds empty live data. On a supported device it also registers cache and
 * upload/download adapters and wires the command and item read sources from a registered factory.
 * The remaining members expose items, parsed order-dependent data and the piecemeal-download
 * decision, and they delegate path lookup and live data to ConfigItemList.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Config
{
    internal class DpiConfigClass : DpiModuleData, IDpiConfigClass
    {
        /// <summary>
        /// Parsed into the Guid that is passed to the base constructor and used as the key for the
        /// adapters registered in the static constructor.
        /// </summary>
        internal const string IDpiConfigObjectGuid = "DAB390E8-43F1-4fc2-9118-40C7B66563E0";

        private readonly ConfigItemList m_instances;
        private ConfigCatalogData m_catalogData = new ConfigCatalogData();
        private ConfigDefinitionData m_definitionData = new ConfigDefinitionData();
        /// <summary>
        /// Raw order-dependent blocks, either taken from the definition data or built by
        /// InitNoOrderDependentBlocks. m_orderDependentParsed is their parsed form, which
        /// UpdateForRating may later replace.
        /// </summary>
        private DpiConfigBlockData m_orderDependentInfo;
        private DpiConfigParsedData m_orderDependentParsed;
        private readonly DpiConfigHelper m_helper;
        private readonly DpiCommandValue m_configCommand;

        public ConfigCatalogData CatalogData
        {
            [DebuggerStepThrough]
            get { return m_catalogData; }
            set
            {
                Guard.ArgumentNotNull(value, "value");
                m_catalogData = value;
            }
        }

        public ConfigDefinitionData DefinitionData
        {
            [DebuggerStepThrough]
            get { return m_definitionData; }
            set
            {
                Guard.ArgumentNotNull(value, "value");
                m_definitionData = value;
            }
        }

        public ILongReadable ItemsReadSource { get; private set; }

        /// <summary>
        /// Runs once per type, before first use. Indexer assignment overwrites any adapter already
        /// registered under the same key.
        /// </summary>
        static DpiConfigClass()
        {
            var IDpiConfigObjectGuid = new Guid(DpiConfigClass.IDpiConfigObjectGuid);
            Adapters.CatalogAdapters[typeof(DpiConfigClass)] = new ConfigCatalogDataAdapter();
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[IDpiConfigObjectGuid] = new ConfigDefinitionIuxmlAdapter();
            ConfigLiveIuxmlAdapter configLiveAdapters = new ConfigLiveIuxmlAdapter();
            IuxmlAdapters.IucxModuleDataLiveAdapters[IDpiConfigObjectGuid] = configLiveAdapters;

            // This key pairs the config GUID with the DpiMessage connection GUID. Download,
            // read-source-factory and definition adapters are registered under it.
            DataToConnectionId configToDpiId = new DataToConnectionId(IDpiConfigObjectGuid,
                typeof (DpiMessage).GUID);

            // The registry's download adapter has no owning config object; Initialize creates
            // per-instance adapters that are bound to this.
            Adapters.RecordDownloadAdapters[configToDpiId] = new ConfigUploadDownloadAdapter(null);
            Adapters.ChangingDataToSourceAdapterFactories[configToDpiId] = new DpiConfigReadSourceFactory();
            Adapters.DefinitionConnectionAdapters[configToDpiId] = new ConfigDefinitionDpiAdapter();
            Adapters.LiveUtilityAdapters[IDpiConfigObjectGuid] = new ConfigLiveUtilityAdapter();
        }

        public DpiConfigClass()
            : base(new Guid(IDpiConfigObjectGuid))
        {            
            m_instances = new ConfigItemList(this);
            m_helper = new DpiConfigHelper(this);
            m_configCommand = new DpiCommandValue(this);
        }

        /// <summary>
        /// Order matters: Descriptor is set here before IsPiecemealDownload reads it. Live data is
        /// seeded even when the device is unsupported.
        /// </summary>
        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);

            m_orderDependentInfo = DefinitionData.OrderDependentInfo;
            Descriptor = DefinitionData.Descriptor;

            // When the definition has no order-dependent blocks, a default pair of header blocks
            // is built before parsing.
            if (m_orderDependentInfo==null)
            {
                InitNoOrderDependentBlocks();
            }
            // Only the first parsed data store is kept.
            m_orderDependentParsed = DpiConfigParsedSet.TryParse(m_orderDependentInfo, true).GetIfValid(token).DataStores[0];

            // The updater is disposed as soon as the empty live data has been applied.
            using (UpdatedDataSet updater = new UpdatedDataSet(Node))
            {
                m_instances.SetLiveData(new ConfigLiveData(), SetLiveDataOptions.None, DateTime.MinValue, updater);
            }

            // An unsupported device returns Version0 before any adapter is registered, so
            // ItemsReadSource and the command read/write sources stay unset.
            if (!IsSupported)
            {
                return Math2.Version0;
            }

            Owner.RecordCacheAdapters[DataGuid] = new ConfigLiveConfigAdapter(this);
            Owner.CompareCacheAdapters[DataGuid] = new ConfigLiveConfigAdapter(this);

            // One adapter instance is added to all four upload and download collections.
            ConfigUploadDownloadAdapter adapter = new ConfigUploadDownloadAdapter(this);
            DeviceInfo.UploadPort.UploadAdapters.Add(adapter);
            DeviceInfo.DownloadPort.DownloadAdapters.Add(adapter);
            DeviceInfo.UploadPort.AllUploadAdapters.Add(DataGuid, adapter);
            DeviceInfo.DownloadPort.AllDownloadAdapters.Add(DataGuid, adapter);

            // The factory is found only if one is registered for this DataGuid and the primary
            // connection type. Otherwise, or if it is not an IConfigReadSourceFactory, the sources
            // stay unset.
            DataToConnectionId readFactoryId = new DataToConnectionId(DataGuid, Connection.PrimaryConnectionType);
            object objectRadFactory;

            if (Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(readFactoryId, out objectRadFactory))
            {
                IConfigReadSourceFactory srcFac = objectRadFactory as IConfigReadSourceFactory;

                if (srcFac != null)
                {
                    m_configCommand.WriteSource = srcFac.GetCommandReaderWriter(ConfigCommand);
                    // The writer object also serves as the reader, so the factory's writer must
                    // implement IReadable.
                    m_configCommand.ReadSource = (IReadable)m_configCommand.WriteSource;
                    ItemsReadSource = srcFac.GetInstanceSetReader(this);
                }
            }

            return DefinitionData.Version;
        }

        /// <summary>
        /// Builds two header blocks. Header one passes 2 as NumberOfBlocks, the owner module id as
        /// DeviceId, 0 as SeriesNumber, 1 as CharSetCode, 0 as RatingCode, and an empty UUID and
        /// name, matching the argument order used in UpdateForRating.
        /// </summary>
        private void InitNoOrderDependentBlocks()
        {
            DpiId dummyDpiId = new DpiId(new Version(), default(DraroVioBrandCode), 0, 0, 0, new Version());

            // A virtual device with a primary module uses that module's id. Otherwise an all-zero
            // DpiId is used.
            if (IsVirtualDevice && Node.PrimaryModule != null)
            {
                dummyDpiId = Node.PrimaryModule.ModuleId;
            }

            DpiConfigHeaderBlockOne headerOne = new DpiConfigHeaderBlockOne(2, Owner.ModuleId, 0, 1, 0, 
                                                                            Guid.Empty, string.Empty);
            // The source type is VirtualData on a virtual device and OriginalFormat otherwise,
            // tagged with this port's number.
            DpiConfigHeaderBlockTwo headerTwo = new DpiConfigHeaderBlockTwo(string.Empty,
                                                                            IsVirtualDevice ?
                                                                            DpiConfigSourceType.VirtualData :
                                                                            DpiConfigSourceType.OriginalFormat,
                                                                            Port.Number, 0, dummyDpiId, 0, string.Empty);
            // The two headers are assembled at block positions 0 and 1.
            DpiConfigBlock[] blocks = new[]
                                     {
                                         headerOne.TryAssemble(0).Data, headerTwo.TryAssemble(1).Data
                                     };

            m_orderDependentInfo = new DpiConfigBlockData(blocks);
        }

        /// <summary>Returns a <see cref="CacheableObject"/> of the same type.</summary>
        protected override CacheableObject CloneWithoutData()
        {
            return new DpiConfigClass();
        }

        public DpiConfigClassDescriptor Descriptor { get; private set; }

        /// <summary>
        /// Both conditions must hold. A device in boot mode is unsupported even if the
        /// ConfigurationObj bit is set, and without that bit it is unsupported anyway.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                DpiProductSupportOptions options = DeviceInfo.SupportBits.Data.Value;

                if (options.HasFlag(DpiProductSupportOptions.DeviceInBootMode))
                    return false;

                if (!options.HasFlag(DpiProductSupportOptions.ConfigurationObj))
                    return false;

                return true;
            }
        }

        public IConfigItemList Items
        {
            [DebuggerStepThrough]
            get { return m_instances; }
        }

        public DpiConfigBlockData OrderDependentBlocks
        {
            [DebuggerStepThrough]
            get { return m_orderDependentInfo; }
        }

        /// <summary>
        /// Reading this property can replace the parsed data via UpdateForRating.
        /// </summary>
        public DpiConfigParsedData OrderDependentData
        {
            get
            {
                UpdateForRating();
                return m_orderDependentParsed;
            }
        }

        /// <summary>
        /// Runs only when the rating table is supported and its rating code differs from header
        /// one's. It rebuilds the parsed data with the new rating code and copies every other
        /// header field, header two and the config data. The raw m_orderDependentInfo blocks are
        /// not changed.
        /// </summary>
        private void UpdateForRating()
        {
            IDpiRatingTableClass ratingClass = Owner.RatingTable;

            if (ratingClass.IsSupported)
            {
                if (ratingClass.RatingManagement.Data.Value.RatingCode !=
                    m_orderDependentParsed.HeaderBlock1.RatingCode)
                {
                    m_orderDependentParsed = 
                        new DpiConfigParsedData(new DpiConfigHeaderBlockOne(m_orderDependentParsed.HeaderBlock1.NumberOfBlocks,
                                                                            m_orderDependentParsed.HeaderBlock1.DeviceId,
                                                                            m_orderDependentParsed.HeaderBlock1.SeriesNumber,
                                                                            m_orderDependentParsed.HeaderBlock1.CharSetCode,
                                                                            ratingClass.RatingManagement.Data.Value.RatingCode,
                                                                            m_orderDependentParsed.HeaderBlock1.CustomFirmwareUuid,
                                                                            m_orderDependentParsed.HeaderBlock1.Name),
                                                m_orderDependentParsed.HeaderBlock2,
                                                m_orderDependentParsed.ConfigData);
                }
            }
        }

        public IDpiConfigHelper ConfigHelper
        {
            [DebuggerStepThrough]
            get { return m_helper; }
        }

        public IDpiCommandValue ConfigCommand
        {
            [DebuggerStepThrough]
            get { return m_configCommand; }
        }

        /// <summary>
        /// Piecemeal is chosen when any one of these holds: the device is unsupported, the catalog
        /// forces piecemeal, or the descriptor lacks SupportsFastDownload.
        /// </summary>
        public bool IsPiecemealDownload
        {
            get
            {
                bool piecemealDownload = false;

                if (!IsSupported || DeviceInfo.CatalogData.DownloadOptions.HasFlag(DpiXmlLoadOptions.ForcePiecemeal) ||
                    !Descriptor.HasFlag(DpiConfigClassDescriptor.SupportsFastDownload))
                {
                    piecemealDownload = true;
                }

                return piecemealDownload;
            }
        }

        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            // "CommandValue" is handled here; every other path id is resolved by the item list.
            if (pathId == "CommandValue")
            {
                changingData = ConfigCommand;
                return true;
            }
            return m_instances.TryGetChangingData(pathId, out changingData);
        }

        public override string Description
        {
            get { return Properties.Resources.Config_Description; }
        }

        public void SetLiveData(ConfigLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp,
                                UpdatedDataSet updater)
        {
            m_instances.SetLiveData(data, options, utcTimeStamp, updater);
        }

        /// <summary>
        /// Returns null on an unsupported device. Otherwise the item list's data is stamped with
        /// ConfigNvsData and this object's version.
        /// </summary>
        public ConfigLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            if (!IsSupported)
            {
                return null;
            }
            ConfigLiveData data = m_instances.GetLiveData();

            data.RecordType = RecordTypes.ConfigNvsData;
            data.Version = ObjectVersion;
            return data;
        }
    }
}
