/*
 * Keeps a drive's parameter table: it builds one item per parameter from the definition data,
 * tracks which parameters link to or reference others, and moves parameter values and links in and
 * out of records. The static constructor registers the adapters for this data GUID once per type.
 * Initialize then builds the items, cross-reference maps, rating-table sync and read/write
 * sources, in that order. After that, SetLiveData and GetLiveData move values in and out under
 * SyncRoot, and port changes re-sync indirects, links and write-mask bits. Initialize creates the
 * port sync and the ValidateValue subscription only under some conditions, and Dispose tears down
 * only what exists.
 */
namespace LORLEVEX.Model.DPI.Parameters
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.Core.Iuxml;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Model.DPI.File;
    using LORLEVEX.Model.DPI.Node;
    using LORLEVEX.Model.DPI.RatingTable;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Model.StdDrive.DeviceInfo;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Model.StdDrive.Parameters;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.DeviceLogix;
    using LORLEVEX.Utilities.Message;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents the model class for DC Drive parameters.
    /// </summary>
    internal partial class DpiParametersClass : DpiModuleData, IDpiParametersClass
    {
        /// <summary>
        /// Parsed in the static constructor and passed to the base constructor, so this string keys
        /// both the adapter registries and the data GUID of every instance.
        /// </summary>
        internal const string IDpiParameterClassGuid = "e7e01320-e8b3-45c8-aba4-2882ab5f5650";
        /// <summary>
        /// Lock object exposed as SyncRoot; SetLiveData and SetLanguageData hold it for their whole
        /// update.
        /// </summary>
        private readonly object m_syncRoot = new object();
        /// <summary>
        /// Every parameter item is stored here and in the three interface-typed lists below under
        /// the same instance key. SortedList.Add throws on a duplicate instance, so the definition
        /// must not repeat one.
        /// </summary>
        private readonly SortedList<ushort, DpiParameterItem> m_parameters = new SortedList<ushort, DpiParameterItem>();
        private readonly SortedList<ushort, IDpiParameterItem> m_dpiParameters = new SortedList<ushort, IDpiParameterItem>();
        private readonly SortedList<ushort, IDpiBasicParameterItem> m_basicParameters = new SortedList<ushort, IDpiBasicParameterItem>();
        private readonly SortedList<ushort, IStdDriveParameterItem> m_stdParameters = new SortedList<ushort, IStdDriveParameterItem>();
        /// <summary>
        /// Link source instance mapped to every sink instance that links to it. For example, if
        /// parameters 10 and 12 both link to 5, the entry for 5 holds {10, 12}.
        /// </summary>
        private readonly Dictionary<ushort, HashSet<ushort>> m_currentLinkSrcToSink = new Dictionary<ushort, HashSet<ushort>>();
        /// <summary>
        /// Reverse of the map above: a sink instance mapped to its single link source, such as 10 →
        /// 5 and 12 → 5.
        /// </summary>
        private readonly Dictionary<ushort, ushort> m_currentLinkSinkToSrc = new Dictionary<ushort, ushort>();
        /// <summary>
        /// Referenced parameter instance mapped to the value objects (default, minimum, maximum,
        /// base, multiplier, divisor, offset) of other items whose value depends on it.
        /// </summary>
        private readonly Dictionary<ushort, HashSet<IDpiBasicParameterItemValue>> m_parInstRef = new Dictionary<ushort, HashSet<IDpiBasicParameterItemValue>>();
        private DpiLinkCommandValue m_linkCommand;
        private DpiNvsCommandValue m_nvsCommand;
        private DpiNvsParameterChecksumValue m_nvsParChecksum;
        private DpiNvsLinkChecksumValue m_nvsLinkChecksum;
        private DpiDatalinksFromNetValue m_datalinksFromNet;
        private DpiDatalinksToNetValue m_datalinksToNet;
        private ReadOnlySortedList<ushort, IDpiParameterItem> m_readOnlyDpiParameters;
        private ReadOnlySortedList<ushort, IDpiBasicParameterItem> m_readOnlyBasicParameters;
        private ReadOnlySortedList<ushort, IStdDriveParameterItem> m_readOnlyStdParameters;
        private ParameterDefinitionData m_definitionData = new ParameterDefinitionData();
        private DpiWriteProtectPasswordValue m_password;
        private bool m_hasIndirects;
        private List<IDpiParameterItemParRef> m_parRefs = new List<IDpiParameterItemParRef>();
        /// <summary>
        /// Created only by CreateRatingTableSync, so it stays null when no usable rating table
        /// exists.
        /// </summary>
        private MultiSync m_ratingSync;
        private IDpiRatingTableClass m_ratingTable;
        private IDpiFileClass m_file;
        private PeripheralFrameRatingTable m_peripheralFrameRatingTable;
        /// <summary>
        /// Created in Initialize only when links, par-ref items or security awareness apply;
        /// Dispose checks it for null before closing it.
        /// </summary>
        private SingleSync m_portSync;

        /// <summary>
        /// Runs once before the type is first used. It registers the factories and adapters under
        /// the DPI message connection key and under the bare GUID, and the other adapter code finds
        /// them by those keys.
        /// </summary>
        static DpiParametersClass()
        {
            Guid guid = Guid.Parse(IDpiParameterClassGuid);
            DataToConnectionId dataConnectionId = new DataToConnectionId(
                guid,
                typeof(DpiMessage).GUID);


            // Initialize looks this factory up again with the node's primary connection type, so
            // read and write sources come from it only when that type matches this message GUID.
            Adapters.ChangingDataToSourceAdapterFactories[dataConnectionId] = new DpiReadSourceFactory();
            Adapters.DefinitionConnectionAdapters[dataConnectionId] = new ParametersDefinitionDpiAdapter();
            StdDrive.StdDriveAdapters.ConnectionLangAdapters[dataConnectionId] = new ParametersLanguageDpiAdapter();

            // Registered with a null owner; Initialize adds separate per-instance adapters bound
            // to this object to the device's upload and download ports.
            Adapters.RecordDownloadAdapters[dataConnectionId] = new ParametersUploadDownloadAdapter(null);
            
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid] = new ParametersDefinitionIuxmlAdapter();
            StdDrive.StdDriveAdapters.IudxLangAdapters[guid] = new ParametersLanguageIuxmlAdapter();
            ParametersLiveIuxmlAdapter liveAdapter = new ParametersLiveIuxmlAdapter();
            IuxmlAdapters.IucxModuleDataLiveAdapters[guid] = liveAdapter;

            Adapters.LiveUtilityAdapters[guid] = new ParametersLiveUtilityAdapter();
        }

        /// <summary>
        /// Creates the command, checksum, datalink and password value objects with a back reference
        /// to this instance. The parameter lists stay empty until Initialize fills them from the
        /// definition data.
        /// </summary>
        public DpiParametersClass()
            : base(new Guid(IDpiParameterClassGuid))
        {
            DisabledText = string.Empty;

            m_linkCommand = new DpiLinkCommandValue(this);
            m_nvsCommand = new DpiNvsCommandValue(this);
            m_nvsParChecksum = new DpiNvsParameterChecksumValue(this);
            m_nvsLinkChecksum = new DpiNvsLinkChecksumValue(this);
            m_datalinksFromNet = new DpiDatalinksFromNetValue(this);
            m_datalinksToNet = new DpiDatalinksToNetValue(this);
            // Items and the explicit IDpiBasicParametersClass.Items return these wrappers;
            // Initialize fills the underlying lists after this point and then iterates through
            // Items.
            m_readOnlyDpiParameters = new ReadOnlySortedList<ushort, IDpiParameterItem>(m_dpiParameters);
            m_readOnlyBasicParameters = new ReadOnlySortedList<ushort, IDpiBasicParameterItem>(m_basicParameters);
            m_readOnlyStdParameters = new ReadOnlySortedList<ushort, IStdDriveParameterItem>(m_stdParameters);

            m_password = new DpiWriteProtectPasswordValue(this);

        }

        public object SyncRoot { get { return m_syncRoot; } }

        public override bool IsSupported
        {
            get
            {
                // A device reporting boot mode through its support bits is treated as unsupported;
                // GetLiveData then returns null.
                return !DpiInterpreter.IsInBootMode(DeviceInfo.SupportBits.Data.Value);
            }
        }

        #region IModuleData

        /// <summary>
        /// Returns a fresh, uninitialized instance with empty parameter lists; no data is carried
        /// over.
        /// </summary>
        protected override CacheableObject CloneWithoutData()
        {
            return new DpiParametersClass();
        }

        /// <summary>
        /// The port sync and the ValidateValue handler exist only when Initialize's link, par-ref
        /// or security condition held, hence the null checks.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                if (RefEqualityExtensions.IsNotNull(m_portSync))
                {
                    m_portSync.Close();
                }

                if (RefEqualityExtensions.IsNotNull(Node))
                {
                    Node.ValidateValue -= Node_ValidateValue;
                }
            }
        }

        /// <summary>
        /// True only when the file class exists, is supported, and contains the peripheral frame
        /// rating table item; Initialize uses it as a fallback when the module's own rating table
        /// is unsupported.
        /// </summary>
        private bool IsPeripheralFrameRatingTableSupported
        {
            get
            {
                return RefEqualityExtensions.IsNotNull(m_file)
                    && m_file.IsSupported
                    && m_file.FileItems.ContainsKey(FileInstance.PeripheralFRT);
            }
        }

        /// <summary>
        /// Returns Math2.Version0 for a boot-mode device and otherwise the definition data's
        /// version. The steps below depend on order: items must exist before cross references,
        /// rating sync and the default reset, and read sources are attached to the items only after
        /// the reset.
        /// </summary>
        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);

            // Set before the boot-mode check, so IsUnicode is valid even when initialization stops
            // early.
            IsUnicode = DpiInterpreter.IsUnicode(DeviceInfo.ExtendedSupportBits.Data.Value);

            if (DpiInterpreter.IsInBootMode(DeviceInfo.SupportBits.Data.Value))
            {
                return Math2.Version0;
            }

            // Init these to enable restrictions
            m_nvsCommand.Initialize(DeviceInfo.ExtendedSupportBits);

            // init
            Owner.RecordCacheAdapters[DataGuid] = new ParametersLiveCacheAdapter(this);
            // A separate instance from the record cache adapter on the line above. One
            // upload/download adapter is then shared by both ports and added to each port's
            // GUID-keyed table.
            Owner.CompareCacheAdapters[DataGuid] = new ParametersLiveCacheAdapter(this);
            var downloadUploadAdapter = new ParametersUploadDownloadAdapter(this);
            DeviceInfo.UploadPort.UploadAdapters.Add(downloadUploadAdapter);
            DeviceInfo.DownloadPort.DownloadAdapters.Add(downloadUploadAdapter);
            DeviceInfo.UploadPort.AllUploadAdapters.Add(DataGuid, downloadUploadAdapter);
            DeviceInfo.DownloadPort.AllDownloadAdapters.Add(DataGuid, downloadUploadAdapter);

            // These three values are copied once from the definition data; replacing
            // DefinitionData afterwards does not update them.
            IndirectLists = DefinitionData.IndirectLists;
            MaximumPasswordValue = DefinitionData.MaximumPasswordValue;
            NumberSiDatalinks = DefinitionData.NumberOfSiDatalinks;

            var resStrings = new DpiParameterItem.StandardResourceStrings(IsVirtualDevice);
            foreach (var kvp in DefinitionData.Parameters)
            {
                var instance = kvp.Key;
                var definition = kvp.Value;

                // Each item is a DpiParameterItem, because it is also stored in m_parameters. The
                // later casts from Items.Values to DpiParameterItem rely on this.
                var item = DpiParameterItem.Create(this, instance, definition, resStrings);

                m_parameters.Add(instance, item);
                // interfaces
                m_dpiParameters.Add(instance, item);
                m_basicParameters.Add(instance, item);
                m_stdParameters.Add(instance, item);
            }


            // Needs the completed item set, since links and references are resolved by instance
            // number across all items.
            InitCrossRefSet();



            m_file = Owner.File;
            m_ratingTable = Owner.RatingTable;

            // Uses the module's own rating table when supported. Otherwise it falls back to the
            // primary module's rating table, paired with the parsed peripheral frame rating table
            // file. If neither is supported, no rating sync is created.
            if (m_ratingTable.IsSupported)
            {
                CreateRatingTableSync();
            }
            else if (IsPeripheralFrameRatingTableSupported)
            {
                m_ratingTable = Owner.Node.PrimaryModule.RatingTable;

                if (m_ratingTable.IsSupported)
                {
                    var item = m_file.FileItems[FileInstance.PeripheralFRT];
                    // The as-cast leaves m_peripheralFrameRatingTable null if the parsed file item
                    // is of another type.
                    m_peripheralFrameRatingTable = item.FileParser.ParsedItem as PeripheralFrameRatingTable;
                    CreateRatingTableSync();
                }
            }

            // Uses a DateTime.MinValue timestamp, so these defaults are older than any later live
            // data.
            using (var update = new UpdatedDataSet(Node))
            {
                ResetToDefaultsWithRating(DateTime.MinValue, update, SetLiveDataOptions.None);
            }




            // Build Adapters
            object adapterObject;
            // Keyed by the node's primary connection type. When no factory is registered for it,
            // the value and parameter objects get no read or write sources at all.
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(
                new DataToConnectionId(new Guid(IDpiParameterClassGuid), Connection.PrimaryConnectionType),
                out adapterObject);

            IReadSourceFactory readSourceFactory = adapterObject as IReadSourceFactory;
            if (RefEqualityExtensions.IsNotNull(readSourceFactory))
            {
                m_datalinksFromNet.ReadSource = readSourceFactory.GetDatalinksFromNetReader(DatalinkFromNet);
                m_datalinksToNet.ReadSource = readSourceFactory.GetDatalinksToNetReader(DatalinkToNet);
                m_nvsLinkChecksum.ReadSource = readSourceFactory.GetLinkChecksumReader(LinkChecksum);

                m_linkCommand.WriteSource = readSourceFactory.GetLinkCommandWriter(LinkCommand);
                m_nvsCommand.WriteSource = readSourceFactory.GetNvsCommandWriter(NvsCommandWrite);
                m_nvsParChecksum.ReadSource = readSourceFactory.GetParameterChecksumReader(ParameterChecksum);

                // The password's read source is taken from its write source by a direct cast,
                // which throws if the writer returned by the factory is not also IReadable.
                m_password.WriteSource = readSourceFactory.GetPasswordWriter(Password);

                // PW read adapter assignment is done here because the read and write objects are the same.
                // Take special care if the assignment is NOT the same in the future.

                //  A similar assignment logic exists in DPIM, but it uses WriteSource always and 
                //  that's a problem when the live data comes back in.
                m_password.ReadSource = (IReadable)m_password.WriteSource;



                // Update the Parameter read adapters
                foreach (IDpiParameterItem par in Items.Values)
                {
                    // None of this actually AUTO UPDATES, the Read Sources have to be refreshed manually.
                    // Parameter changes in a node end on the Module device info when, after the whole transfer,
                    // the device info is refreshed and all the parameter read adapters are updated.
                    ((DpiParameterItem)par).UpdateReadSources(readSourceFactory);
                }

            }



            // Par-ref items, together with link support and the security-aware product option,
            // decide whether port changes must be tracked.
            m_parRefs = Items.Values.Where(a => a is IDpiParameterItemParRef).Cast<IDpiParameterItemParRef>().ToList();
            // since external tree has actually done a setlivedata on the parameters
            // we don't need to worry about getting them into sync with live (no locks, etc)
            if (IsLinksSupported || m_parRefs.Count > 0 || Node.PrimaryModule.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.SecurityAware))
            {
                // Node_PortsChanged then re-syncs indirects, links and write-mask bits whenever
                // the node's port arrangement changes.
                m_portSync = SingleSync.Create(Node.PortManagement, Node_PortsChanged);

                Node.ValidateValue += Node_ValidateValue;
            }

            // Feeds IsIndirectListSupported for non-virtual devices.
            m_hasIndirects = Items.Values.Any(item => item is IDpiParameterItemIndirect);

            return DefinitionData.Version;
        }

        /// <summary>
        /// Rating_Update fires through this MultiSync when the chosen rating table's rating
        /// management changes.
        /// </summary>
        private void CreateRatingTableSync()
        {

            m_ratingSync = new MultiSync(Node);
            m_ratingSync.Update += Rating_Update;

            m_ratingSync.Items.Add(m_ratingTable.RatingManagement);

        }

        /// <summary>
        /// A link value of 0 means the parameter is not linked and adds nothing to the link maps.
        /// Each link that is set records the sink both under its source and in the reverse map.
        /// </summary>
        private void InitCrossRefSet()
        {

            foreach (var parItem in Items.Values)
            {
                ushort linkSrc = parItem.Link.Data.Value;
                if (linkSrc != 0)
                {
                    HashSet<ushort> linkSinks;
                    if (!m_currentLinkSrcToSink.TryGetValue(linkSrc, out linkSinks))
                    {
                        linkSinks = new HashSet<ushort>();

                        m_currentLinkSrcToSink[linkSrc] = linkSinks;
                    }

                    linkSinks.Add(parItem.Instance);

                    m_currentLinkSinkToSrc[parItem.Instance] = linkSrc;
                }

                InitSingleRefSet(parItem.DefaultInternalData, parItem.DefaultInternalData.RefParameterInstance);
                InitSingleRefSet(parItem.MinimumInternalData, parItem.MinimumInternalData.RefParameterInstance);
                InitSingleRefSet(parItem.MaximumInternalData, parItem.MaximumInternalData.RefParameterInstance);
                // A parameter whose current value is its default depends on itself: its default
                // value object is registered under its own instance.
                if (parItem.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.CurrentValueIsDefault))
                {
                    InitSingleRefSet(parItem.DefaultInternalData, parItem.Instance);
                }
                
                InitSingleRefSet(parItem.Base, parItem.Base.RefParameterInstance);
                InitSingleRefSet(parItem.Multiplier, parItem.Multiplier.RefParameterInstance);
                InitSingleRefSet(parItem.Divisor, parItem.Divisor.RefParameterInstance);
                InitSingleRefSet(parItem.Offset, parItem.Offset.RefParameterInstance);
            }
        }

        /// <summary>
        /// Instance 0 means no reference. The HashSet ignores a value object already registered for
        /// the same instance.
        /// </summary>
        private void InitSingleRefSet(IDpiBasicParameterItemValue changingData, ushort referencedPar)
        {
            if (referencedPar == 0)
            {
                return;
            }

            m_parInstRef.GetOrAddNew(referencedPar).Add(changingData);
        }


        #endregion

        #region ParameterLiveData

        /// <summary>
        /// Unless SkipMissingData is set, every parameter is reset to its rating-adjusted default
        /// first, so parameters absent from data end at defaults. Record-type flags then decide
        /// which parts are applied. Links are taken only from config records. A value is taken from
        /// config records for config parameters and from volatile records for the rest. Instances
        /// unknown to Items are skipped.
        /// </summary>
        public void SetLiveData(ParameterLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            bool isConfig = data.RecordType.HasFlag(RecordTypes.ConfigNvsData);
            bool isRuntime = data.RecordType.HasFlag(RecordTypes.VolatileData);

            lock (SyncRoot)
            {
                // if it's a clear
                if (!options.HasAnyFlag(SetLiveDataOptions.SkipMissingData))
                {
                    // this will also encompass a rating change prior to our update
                    ResetToDefaultsWithRating(utcTimeStamp, updater, options);
                }

                if (isConfig)
                {
                    if (Password.IsSupported)
                    {
                        // A missing password in the record is written as 0.
                        ushort pw = data.Password.GetValueOrDefault(); // init to 0
                        Password.SetData(pw, utcTimeStamp, updater);
                    }
                }

                var prop = new PropagateData(utcTimeStamp, updater);
                BasePropagateVisitor propVisitor;
                // Offline connections use a visitor that does its own online-to-offline value
                // handling; online ones use a visitor that applies rating.
                if (Connection.IsOffline())
                {
                    // manual because we are going to do online->offline ourselves
                    propVisitor = new DpiParametersClass.OfflineValuePropagationVisitor(prop, this);

                }
                else
                {
                    propVisitor = new DpiParametersClass.OnlineRatingPropagationVisitor(prop, this);
                }
                prop.Visitor = propVisitor;

                foreach (var kvp in data.Parameters)
                {
                    // hopefully faster
                    IDpiParameterItem par;
                    if (Items.TryGetValue(kvp.Key, out par))
                    {
                        var itemData = kvp.Value;

                        if (itemData.Link.HasValue && isConfig)
                        {
                            // The visitor only queues these changes; UpdateAll applies them and
                            // propagates them to dependent values.
                            propVisitor.SetLink(par, itemData.Link.Value);
                        }
                        if (itemData.Value.HasValue && (par.IsConfigParameter && isConfig || !par.IsConfigParameter && isRuntime))
                        {
                            propVisitor.SetInternalValue(par, itemData.Value.Value);
                        }
                    }
                }

                prop.UpdateAll();

                // The device info is told of config changes once per call, after all parameters
                // are applied.
                if (prop.ConfigValueChanged)
                {
                    DeviceInfo.ConfigValueChanged(updater, prop.TimeStamp);
                }

                // Each updated instance's items are notified with the propagation timestamp, after
                // the propagation has finished.
                foreach (var kvp in prop.UpdatedInstances)
                {
                    IDpiParameterItem parItem;
                    if (Items.TryGetValue(kvp.Key, out parItem))
                    {
                        parItem.AnyInstanceData.InstanceValueUpdated(kvp.Value, prop.TimeStamp, updater);
                    }

                }
            }
        }

        /// <summary>
        /// Returns null for a boot-mode device. Otherwise a parameter appears in the result only
        /// when something differs from its default, or when SaveDefaultDataAlso is set. For
        /// example, an unlinked config parameter holding 100 with an offline default of 100 is left
        /// out of a config record unless getAll is true.
        /// </summary>
        public ParameterLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            if (!IsSupported)
            {
                return null;
            }

            ParameterLiveData data = new ParameterLiveData();
            data.RecordType = loadTypes;
            data.Version = ObjectVersion;

            bool isConfig = loadTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool isRuntime = loadTypes.HasFlag(RecordTypes.VolatileData);
            bool getAll = options.HasAnyFlag(GetLiveDataOptions.SaveDefaultDataAlso);

            foreach (var par in Items.Values)
            {
                bool save = false;
                ushort? link = null;
                uint? value = null;

                // Stays 0 when links are unsupported, so such parameters always go through the
                // value check below.
                ushort workLink = 0;
                if (par.Link.IsSupported)
                {
                    var dataLink = par.Link.Data;
                    workLink = dataLink.Value;

                    // The current link is stored even when it is 0, as long as it differs from the
                    // default link.
                    if (isConfig && (dataLink.Value != par.Link.Default.Value || getAll))
                    {
                        link = dataLink.Value;
                        save = true;
                    }
                }

                // probably should be a different visitor, but keep it simple for this one :)
                // we don't handle the AND Bitfield or ENUM or anything at this level
                // we only handle the base case, which is *wrong*
                // if a link is there and they specified a level/value that's AND as a value
                // the value is effectively ignored as far as we can tell. The push from this 
                // data to a module device should not allow anything but the default non linked
                // value as the value part of the equation....


                if (workLink == 0)
                {
                    // don't write a value when the point is a link
                    if (par.IsConfigParameter && isConfig || !par.IsConfigParameter && isRuntime)
                    {
                        uint writtenValue = par.InternalValue.Data.Value.GetUIntToWrite();
                        // Compared as the encoded value to write, against the offline default
                        // rather than a rating-adjusted one.
                        if (writtenValue != par.DefaultInternalData.OfflineDefault.Value.GetUIntToWrite() || getAll)
                        {
                            value = writtenValue;
                            save = true;
                        }
                    }
                }




                if (save)
                {
                    // An entry may carry only a link, only a value, or both; a null part stays
                    // null in the record.
                    data.Parameters[par.Instance] = new ParameterLiveItemData()
                    {
                        Value = value,
                        Link = link,
                    };
                }
            }

            if (isConfig)
            {
                if (Password.IsSupported)
                {
                    data.Password = Password.Data.Value;
                }
            }

            return data;
        }

        #endregion

        #region Write Protect Password

        /// <summary>
        ///     Gets the setting for the password.
        /// </summary>
        public IDpiWriteProtectPasswordValue Password { get { return m_password; } }

        /// <summary>
        /// Copied from DefinitionData in Initialize; 0 until then.
        /// </summary>
        public ushort MaximumPasswordValue { get; private set; }

        #endregion

        #region Commands

        /// <summary>
        ///     Gets the setting for the link command.
        /// </summary>
        public IDpiLinkCommandValue LinkCommand { get { return m_linkCommand; } }

        /// <summary>
        ///     Gets the setting for the NVS command (write).
        /// </summary>
        public IDpiNvsCommandValue NvsCommandWrite { get { return m_nvsCommand; } }

        /// <summary>
        ///     Gets the setting for the parameter checksum (read).
        /// </summary>
        public IDpiNvsParameterChecksumValue ParameterChecksum { get { return m_nvsParChecksum; } }

        /// <summary>
        ///     Gets the setting for the link checksum (read).
        /// </summary>
        public IDpiNvsLinkChecksumValue LinkChecksum { get { return m_nvsLinkChecksum; } }

        #endregion

        #region DefinitionParameterData

        /// <summary>
        ///     Gets the definition parameter data of this model.
        /// </summary>
        public ParameterDefinitionData DefinitionData
        {
            get { return m_definitionData; }
            // Throws ArgumentNullException for null, so DefinitionData is never null for
            // Initialize.
            set
            {
                if (value.IsNull())
                {
                    throw new ArgumentNullException();
                }

                m_definitionData = value;
            }
        }

        /// <summary>
        /// Copied from DefinitionData in Initialize; 0 until then.
        /// </summary>
        public ushort NumberSiDatalinks { get; private set; }

        #endregion

        public ReadOnlySortedList<ushort, IDpiParameterItem> Items { get { return m_readOnlyDpiParameters; } }

        ReadOnlySortedList<ushort, IDpiBasicParameterItem> IDpiBasicParametersClass.Items { get { return m_readOnlyBasicParameters; } }

        public IDpiDatalinksFromNetValue DatalinkFromNet { get { return m_datalinksFromNet; } }

        public IDpiDatalinksToNetValue DatalinkToNet { get { return m_datalinksToNet; } }

        public bool IsUnicode { get; private set; }

        /// <summary>
        /// Read from the primary device's constant support options each time; Initialize uses it to
        /// decide whether port changes are tracked.
        /// </summary>
        public bool IsLinksSupported { get { return this.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.ParmSupportsLinks); } }

        /// <summary>
        /// Virtual devices always report support; other devices report it only when Initialize
        /// found at least one indirect parameter.
        /// </summary>
        public bool IsIndirectListSupported { get { return this.IsVirtualDevice || this.m_hasIndirects; } }

        public IDictionary<DpiIndirectTypeSpecificInstances, IList<ushort>> IndirectLists { get; private set; }

        /// <summary>
        /// Empty from construction until SetLanguageData supplies the language's disabled text.
        /// </summary>
        public string DisabledText { get; private set; }

        /// <summary>
        /// Sets the parameter language.
        /// </summary>
        /// <param name="langData">The language data</param>
        public void SetLanguageData(ParameterLanguageData langData)
        {
            // Guard.ArgumentNotNull checks langData before any state changes.
            Guard.ArgumentNotNull(langData, "langData");
            lock (SyncRoot)
            {
                DisabledText = langData.DisabledText;

                ParameterLanguageItemData item;
                // One frozen, empty language item is shared by every parameter that has no entry
                // in langData.
                var noText = new ParameterLanguageItemData();
                noText.Freeze();
                foreach (DpiParameterItem parameter in Items.Values)
                {
                    if (!langData.Parameters.TryGetValue(parameter.Instance, out item))
                    {
                        item = noText;
                    }
                    parameter.SetLanguageData(item);
                }

                // Kept as a separate loop, so every parameter already holds the new language data
                // when any link language is reloaded.
                foreach (var parameterItem in Items.Values)
                {
                    ((DpiParameterItem)parameterItem).ReloadLinkLanguage();
                }
            }
        }

        /// <summary>
        /// Subscribed only after Initialize meets its port-tracking condition; calls arriving after
        /// disposal are ignored.
        /// </summary>
        private void Node_PortsChanged(Datum<FullPortArrangement> datum, UpdatedDataSet updater)
        {
            if (IsDisposed)
            {
                return;
            }

            // All three syncs receive the same port arrangement, timestamp and updater, in this
            // order.
            SyncIndirects(datum.Value, datum.UtcTimeStamp, updater);
            SyncLinks(datum.Value, datum.UtcTimeStamp, updater);
            SyncWriteMaskBits(datum.Value, datum.UtcTimeStamp, updater);
        }
    }
}
