namespace LORLEVEX.Model.DPI.CommIo
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.Parameters;
    using LORLEVEX.Model.StdDrive.CommIo;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// An IO Class for a module with parameter links
    /// </summary>
    internal class ParameterLinkHostIoClass : DpiModuleData, IDpiHostIoClass, IDpiCommunicationClass
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ParameterLinkHostIoClass class
        /// </summary>
        public ParameterLinkHostIoClass() : base(Guid.Parse("857FC86F-D81E-4BDE-B47E-1B4CFC03CA7F"))
        {
            // Create the read-only wrappers of the datalink collections (the underlying collections are populated during initialization)
            ToDeviceDatalinks = m_toDeviceDatalinks.AsReadOnly();
            ToNetworkDatalinks = m_toNetworkDatalinks.AsReadOnly();
        }
        #endregion Constructors.

        #region Overrides

        /// <summary>
        /// Gets a value indicating whether or not the whole I/O Class is supported, meaning that there is at least one supported parameter in the class.
        /// </summary>
        /// <value>A value indicating whether or not the node is supported.</value>
        public override bool IsSupported
        {
            get { return this.Parameters.IsSupported; }
        }

        /// <summary>
        /// Whether or not the host IO Class has valid datalink assignments.
        /// </summary>
        /// <returns>True if the datalinks are all set properly, false otherwise.</returns>
        public bool IsValidDatalinks
        {
            get
            {
                foreach (var datalink in this.ToDeviceDatalinks)
                {
                    var validationResponse = datalink.Validate(datalink.Data.Value);
                    if (validationResponse.Result != Result.GetSuccessResult() || validationResponse.SideEffects.Count > 0)
                    {
                        return false;
                    }
                }

                foreach (var datalink in this.ToNetworkDatalinks)
                {
                    var validationResponse = datalink.Validate(datalink.Data.Value);
                    if (validationResponse.Result != Result.GetSuccessResult() || validationResponse.SideEffects.Count > 0)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Initialize cached module state.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>A taskable state which will signal completion or stop.</returns>
        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);

            InitDatalinks();

            // The compare adapter is registered only after every module data class has
            // initialized, because it is keyed to the parameters class, which must already exist.
            this.Owner.AllModuleDataInitialized += this.Owner_AllModuleDataInitialized;

            return this.ObjectVersion;
        }

        /// <summary>
        /// Occurs when all module data classes have been initialized.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Owner_AllModuleDataInitialized(object sender, EventArgs e)
        {
            // If an adapter is already registered under this GUID, it is passed to the new adapter
            // rather than dropped.
            this.Owner.CompareCacheAdapters.AddOrUpdate(
                typeof(IDpiParametersClass).GUID,
                new CommIoLiveParameterLinkCompareAdapter(this, null),
                (guid, oldAdapter) => new CommIoLiveParameterLinkCompareAdapter(this, oldAdapter));
        }

        /// <summary>
        /// Populate the datalinkParameters collection.
        /// </summary>
        private void InitDatalinks()
        {
            // An InDataType of 0 means there is no to-device data type parameter, so
            // m_dataTypeParameterIn stays null and every reader has to check it for null.
            // OutDataType, by contrast, is always looked up.
            if (this.CatalogData.InDataType != 0)
            {
                this.m_dataTypeParameterIn = this.Parameters.Items[this.CatalogData.InDataType] as IDpiParameterItemBit;
            }
            this.m_dataTypeParameterOut = this.Parameters.Items[this.CatalogData.OutDataType] as IDpiParameterItemBit;

            // The to-device list must be filled before the shared reader is set up below, because
            // that step reads element 0 and would throw if the list were empty.
            this.m_toDeviceDatalinks.AddRange(this.PopulateParameters(this.CatalogData.FirstToDeviceDatalinkInt, this.CatalogData.FirstToDeviceDatalinkReal, Properties.Resources.ToDriveDatalink_Description, s_ToDevicePathPrefix, true));
            // A shared reader is only installed when the first datalink already has one. The casts
            // assume that PopulateParameters only ever creates DpiLinkEnableDatalinkValue
            // instances.
            if (this.m_toDeviceDatalinks[0].ReadSource.IsNotNull())
            {
                DpiLinkToDeviceProxyReader toDeviceReader = new DpiLinkToDeviceProxyReader((DpiLinkEnableDatalinkValue)this.m_toDeviceDatalinks[0]);
                foreach (var datalink in this.m_toDeviceDatalinks)
                {
                    ((DpiLinkEnableDatalinkValue)datalink).ReadSource = toDeviceReader;  // linked parameters must use the same reader instance so scaled values update properly on page change
                }
            }

            this.m_toNetworkDatalinks.AddRange(this.PopulateParameters(this.CatalogData.FirstToNetworkDatalinkInt, this.CatalogData.FirstToNetworkDatalinkReal, Properties.Resources.ToNetworkDatalink_Description, s_ToNetworkPathPrefix, false));

            // The read-only view is only assigned here, so DatalinkParameters stays null until
            // initialization has run, and ValidateLink depends on it.
            this.DatalinkParameters = this.m_datalinkParameters.AsReadOnly();
        }

        /// <summary>
        /// Populates the parameters.
        /// </summary>
        /// <param name="firstIntParameterID">The first int parameter ID.</param>
        /// <param name="firstRealParameterID">The first real parameter ID.</param>
        /// <param name="descriptionFormat">The description format.</param>
        /// <param name="pathPrefix">The path prefix.</param>
        /// <param name="isToDeviceDatalink">if set to <c>true</c> [is to device datalink].</param>
        /// <returns></returns>
        private IList<IDpiEnableDatalinkValue> PopulateParameters(ushort firstIntParameterID, ushort firstRealParameterID, string descriptionFormat, string pathPrefix, bool isToDeviceDatalink)
        {
            // Two datalink layouts are supported: when the first real parameter immediately
            // follows the first int parameter, int and real IDs interleave, so each datalink steps
            // by 2; otherwise each list is contiguous and steps by 1. Example: int 10, real 11
            // gives pairs (10,11), (12,13) ... (24,25); int 10, real 30 gives (10,30), (11,31) ...
            // (17,37).
            var datalinkList = new List<IDpiEnableDatalinkValue>();
            var assumedIntRealDistance = firstRealParameterID - firstIntParameterID;
            ushort parameterIDIncrement = 1;
            if (assumedIntRealDistance == 1) // linked params
            {
                parameterIDIncrement = 2;
            }

            for (ushort index = 0; index < s_NumberOfDatalinks; index++)
            {
                // The sum is cast back to ushort, so an ID near 65535 wraps around rather than
                // failing; the catalog IDs must leave room for 8 datalinks.
                var intParameterID = (ushort)(firstIntParameterID + (index * parameterIDIncrement));
                var realParameterID = (ushort)(firstRealParameterID + (index * parameterIDIncrement));

                // The indexer is used rather than TryGetValue, so every computed int and real ID
                // must exist in the parameter list.
                var intParameter = this.Parameters.Items[intParameterID];
                var realParameter = this.Parameters.Items[realParameterID];

                // The description format receives one suffix per datalink index, so
                // s_DatalinkDescSuffix must have at least s_NumberOfDatalinks entries.
                var itemDescription = string.Format(CultureInfo.CurrentCulture, descriptionFormat, s_DatalinkDescSuffix[index]);
                // Path IDs take the form prefix plus index, such as "ToDeviceDatalink_0" up to
                // "ToDeviceDatalink_7". TryGetChangingData relies on these prefixes to pick which
                // list to search.
                var pathId = pathPrefix + index;

                var datalink = new DpiLinkEnableDatalinkValue(this, pathId, itemDescription)
                {
                    IntParameter = intParameter,
                    RealParameter = realParameter,
                    DatalinkIndex = index,
                    IsToDeviceDatalink = isToDeviceDatalink,
                    DatalinkTypeParameter = isToDeviceDatalink ? this.m_dataTypeParameterIn : this.m_dataTypeParameterOut
                };
                datalink.Initialize();

                datalinkList.Add(datalink);
                // tracking the consumed parameter Ids so we don't fail their corresponding I/O
                this.m_datalinkParameters.Add(intParameter);
                this.m_datalinkParameters.Add(realParameter);
            }

            return datalinkList;
        }
        #endregion Overrides

        #region Datalink Parameter List

        /// <summary>
        /// Gets a read only list of the To Device datalinks.
        /// </summary>
        public IReadOnlyList<IDpiEnableDatalinkValue> ToDeviceDatalinks { get; private set; }
        /// <summary>
        /// Gets a read only list of the To Network datalinks.
        /// </summary>
        public IReadOnlyList<IDpiEnableDatalinkValue> ToNetworkDatalinks { get; private set; }
        #endregion Datalink Parameter List

        #region Communication and IO State
        /// <summary>
        /// Block Parameter for communication or IO
        /// </summary>
        /// <param name="blockType">The blocking type. Use .Null to turn all blocking off</param>
        /// <param name="blockResult">Result to return when a blockType parameter is set. Use null for no block write. Will be overriden by a 
        /// Validat result if the blockType is null</param>
        public void BlockParameters(IoParameterSetType blockType, Result blockResult)
        {
            // Both handlers are detached first so that repeated calls never subscribe them twice.
            // After that, each handler is reattached only when its condition holds.
            this.m_blockingSet = blockType;
            this.m_blockResult = blockResult;

            this.Node.ValidateValue -= this.Node_ValidateValue;
            this.Node.TestCanWrite -= this.TestCanWriteHandeler;

            switch (m_blockingSet)
            {
                case IoParameterSetType.None:
                    break;
                // Any blocking type other than Null turns on validation of port changes and links.
                default:        // else is > any set then NULL, assign a validate even handler so we can allow or not allow certain parameters (null := nothing)
                    this.Node.ValidateValue += this.Node_ValidateValue;
                    break;
            }

            // A write block is installed only when blockResult is not a success, and blockResult
            // must not be null here. Validation (above) and write blocking (here) are controlled
            // independently.
            if (!blockResult.IsSuccess())
            {
                this.Node.TestCanWrite += this.TestCanWriteHandeler;
            }
        }

        /// <summary>
        /// List of all Parameters that have been blocked due to communication or IO.
        /// </summary>
        public ISet<IDpiBasicParameterItem> BlockedIoItems
        {
            get
            {
                // A fresh set is built on every call, so callers can change it without altering
                // this object's state.
                var ret = new HashSet<IDpiBasicParameterItem>(this.m_datalinkParameters);

                if (this.m_dataTypeParameterIn.IsNotNull())
                {
                    ret.Add(this.m_dataTypeParameterIn);
                }
                ret.Add(this.m_dataTypeParameterOut);

                return ret;
            }
        }

        /// <summary>
        /// Gets a list of the links to parameters that have been blocked due to communication or IO.
        /// </summary>
        public ISet<IDpiParameterItem> BlockedIoLinks
        {
            get
            {
                var ret = new HashSet<IDpiParameterItem>();

                foreach (var datalink in this.ToDeviceDatalinks)
                {
                    uint parameterNumber = datalink.Data.Value;
                    // A link value of 0 means "not linked". The value is truncated to ushort
                    // before lookup, and numbers with no matching parameter are skipped.
                    if (parameterNumber != 0 && this.Parameters.Items.TryGetValue((ushort)parameterNumber, out IDpiParameterItem parameter))
                    {
                        ret.Add(parameter);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Gets the communication parameters.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public List<IDpiBasicParameterItem> GetCommIoParameters(IoParameterSetType type)
        {
            if (type == IoParameterSetType.Controller)
            {
                return BlockedIoItems.Union(BlockedIoLinks).ToList();
            }

            return new List<IDpiBasicParameterItem>();
        }
        #endregion Communication and IO State

        /// <summary>
        /// Consume live data returned from a read call on the driver.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="options"></param>
        /// <param name="utcTimeStamp">The UTC time stamp.</param>
        /// <param name="updater">The updated data set to be updated.</param>
        public void SetLiveData(CommIoLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            bool loadConfig = data.RecordType.HasFlag(RecordTypes.ConfigNvsData);
            bool loadRuntime = data.RecordType.HasFlag(RecordTypes.VolatileData);
            bool ignoreMissingParameters = options.HasAnyFlag(SetLiveDataOptions.SkipMissingData);

            #region Load Link Values
            if (loadConfig)
            {
                // Link values are restored only from config records, for both datalink items and
                // the parameters they point to. When a key is missing, the link falls back to its
                // default unless IgnoreMissingData is set, in which case it is left unchanged.
                foreach (IDpiParameterItem parameter in BlockedIoItems.Concat(BlockedIoLinks))
                {
                    if (parameter.Link.IsSupported)
                    {
                        var parameterKey = new IoParameterKey(parameter.Manager.PortNumber, parameter.Instance, false, false, true);
                        if (!data.ParameterValues.TryGetValue(parameterKey, out uint link))
                        {
                            if (ignoreMissingParameters)
                            {
                                continue;
                            }
                            link = parameter.Link.Default.Value; // fall back to default
                        }
                        parameter.Link.SetData((ushort)link, utcTimeStamp, updater);
                    }
                }
            }
            #endregion Load Link Values
            #region Load Parameter Internal Values
            // This loop runs after the links are loaded, so a parameter that has just become
            // linked (link not 0) keeps its internal value, since the link supplies it.
            foreach (IDpiParameterItem parameter in BlockedIoItems)
            {
                if (parameter.Link.Data.Value == 0)
                {
                    // Config parameters load only from config records and run-time parameters only
                    // from run-time records.
                    if ((parameter.IsConfigParameter && loadConfig) ||
                        (!parameter.IsConfigParameter && loadRuntime))
                    {
                        var parameterKey = new IoParameterKey(parameter.Manager.PortNumber, parameter.Instance, false, false, false);
                        if (!data.ParameterValues.TryGetValue(parameterKey, out uint value))
                        {
                            if (ignoreMissingParameters)
                            {
                                continue;
                            }
                            value = parameter.DefaultInternalData.OfflineDefault.Value.GetUIntToWrite(); // fall back to default
                        }
                        parameter.InternalValue.SetData(parameter.GetInternalValue(value), utcTimeStamp, updater);
                    }
                }
            }
            #endregion Load Parameter Internal Values
        }

        /// <summary>
        /// Returns live data to be written to the driver.
        /// </summary>
        /// <param name="loadTypes">The types of data to load.</param>
        /// <param name="options"></param>
        /// <returns>The data that is to be written to be driver</returns>
        public CommIoLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            bool loadConfig = loadTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool loadRuntime = loadTypes.HasFlag(RecordTypes.VolatileData);
            bool loadNotAtDefault = options.HasAnyFlag(GetLiveDataOptions.SaveDefaultDataAlso);

            // Returns null, not empty data, when no parameter in the class is supported.
            if (!this.IsSupported)
            {
                return null;
            }

            var liveData = new CommIoLiveData { RecordType = loadTypes, Version = ObjectVersion};

            // Load all parameters - persisted via INI
            foreach (IDpiParameterItem parameter in this.BlockedIoItems)
            {
                bool isConfigParameter = parameter.IsConfigParameter;
                // A linked parameter is treated as run-time, so its value is saved only with
                // run-time records and never with the configuration.
                if (parameter.Link.Data.Value != 0)
                {
                    isConfigParameter = false; // when using a datalink run-time values are useless
                }
                #region Link Values
                if (parameter.Link.IsSupported && loadConfig)
                {
                    var currentValue = parameter.Link.Data.Value; // persist link as unsigned int 16bits
                    // Values that equal their default are left out unless LoadValuesNotAtDefault
                    // is set. The keys' last flag (true) separates a link entry from an internal
                    // value entry (false).
                    if (loadNotAtDefault || currentValue != parameter.Link.Default.Value)
                    {
                        var parameterKey = new IoParameterKey(parameter.Manager.PortNumber, parameter.Instance, false, false, true);
                        liveData.ParameterValues[parameterKey] = currentValue;
                    }
                }
                #endregion Link Values
                #region Internal Values
                if ((isConfigParameter && loadConfig) || (!isConfigParameter && loadRuntime))
                {
                    var writeValue = parameter.InternalValue.Data.Value.GetUIntToWrite();
                    var defaultValue = parameter.DefaultInternalData.Data.Value.GetUIntToWrite();
                    if (loadNotAtDefault || writeValue != defaultValue)
                    {
                        var parameterKey = new IoParameterKey(parameter.Manager.PortNumber, parameter.Instance, false, false, false);
                        liveData.ParameterValues[parameterKey] = writeValue;
                    }
                }
                #endregion Internal Values
            }
            // Load parameter links
            if (loadConfig)
            {
                var linkedParameters = this.BlockedIoLinks;
                // This adds the datalink items to the linked-parameter set. The link keys can
                // overlap with those written in the loop above, but the dictionary assignment
                // simply overwrites them with the same value.
                linkedParameters.AddRange(this.BlockedIoItems.Select(a => (IDpiParameterItem)a));
                foreach (var parameter in linkedParameters)
                {
                    var currentValue = parameter.Link.Data.Value;
                    if (loadNotAtDefault || currentValue != parameter.Link.Default.Value)
                    {
                        var parameterKey = new IoParameterKey(parameter.Manager.PortNumber, parameter.Instance, false, false, true);
                        liveData.ParameterValues[parameterKey] = currentValue;
                    }
                }
            }
            return liveData;
        }

        #region CommIo Datalinks
        /// <summary>
        /// Gets the byte size of enabled datalinks for comm I/O
        /// </summary>
        public uint ByteSizeofDatalinks => this.CatalogData.ByteSizeofDatalinks;
        #endregion CommIo Datalinks

        #region Datalink Parameter List
        /// <summary>
        /// Attempts to retrieve the specified changing data by path.
        /// </summary>
        /// <param name="pathId">The path id of the changing data.</param>
        /// <param name="changingData">The changing data if found.</param>
        /// <returns>
        /// True if changing data of the correct type was found to match the specified path, otherwise false.
        /// </returns>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;
            // The prefixes select which list to search. An unknown prefix or an unmatched path
            // returns false with a null output.
            if (pathId.StartsWith(s_ToDevicePathPrefix, StringComparison.Ordinal))
            {
                foreach (var datalink in this.ToDeviceDatalinks)
                {
                    if (datalink.PathId == pathId)
                    {
                        changingData = datalink;
                        break;
                    }
                }
            }
            else if (pathId.StartsWith(s_ToNetworkPathPrefix, StringComparison.Ordinal))
            {
                foreach (var datalink in this.ToNetworkDatalinks)
                {
                    if (datalink.PathId == pathId)
                    {
                        changingData = datalink;
                        break;
                    }
                }
            }

            return changingData.IsNotNull();
        }
        #endregion Datalink Parameter List

        #region Description override
        /// <summary>
        /// Gets the description for this IO Class.
        /// </summary>
        /// <value>The description for this IO Class.</value>
        public override string Description => Properties.Resources.Datalinks_Description;
        #endregion

        #region Cloning
        /// <summary>
        /// Copy the module data, without child data.
        /// </summary>
        /// <returns>
        /// <para>A clone of the module data without child data.</para>
        /// </returns>
        protected override CacheableObject CloneWithoutData()
        {
            return new ParameterLinkHostIoClass();
        }
        #endregion Cloning
        #region IDisposable Support
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> if disposing from the <see cref="IDisposable.Dispose()" /> method and not if
        /// cleaning up the object after it goes out of scope. If <c>false</c> is being passed in
        /// then manage resources will not be worried with as it is assumed they are already
        /// picked up to be disposed of along with the class if needed.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (this.Node.IsNotNull())
            {
                // Both the validation handler and the TestCanWrite handler that BlockParameters
                // attaches are detached here.
                this.Node.ValidateValue -= Node_ValidateValue;
                this.Node.TestCanWrite -= this.TestCanWriteHandeler;
            }
            base.Dispose(disposing);
        }
        #endregion IDisposable Support

        #region IO parameter and link validation
        /// <summary>
        /// Respond to Validte value for parameters.
        /// </summary>
        /// <param name="sender">The moudle</param>
        /// <param name="e">The event.</param>
        private void Node_ValidateValue(object sender, ValidateValueEventArgs e)
        {
            // Reference equality on the elements detects a port management change and defers to
            // the shared port-change validation with every datalink in both directions.
            if (((object)e.Element) == ((object)this.Node.PortManagement))
            {
                DpiHostIoClass.ValidatePortChange(e, this.m_blockingSet, this.Port.Number, this.Owner.ModuleId, this.ToDeviceDatalinks.Concat(this.ToNetworkDatalinks));
            }

            if (e.Element is IDpiLinkValue) // params are validated via IDpiLinkValue
            {
                ValidateLink(e);
            }
        }

        /// <summary>
        /// Validate a Link as a whole, only allowed links are 0 or non-datalinks.
        /// </summary>
        /// <param name="e">The <see cref="ValidateValueEventArgs"/> instance containing the event data.</param>
        private void ValidateLink(ValidateValueEventArgs e)
        {
            // The link is validated only when its owning module has a host I/O class.
            if (!((IDpiLinkValue)e.Element).Manager.Owner.Data.TryGetValue<IDpiHostIoClass>(out var ioClass))
            {
                return;
            }

            // Datalinks Parameters are not allowed to be linked via parameter list
            ISet<ushort> datalinkIds = new HashSet<ushort>(DatalinkParameters.Select(a => a.Instance));

            foreach (var validationResponse in e.ToValidate)
            {
                // This assumes every pending value for a link is a ValidateResponse<ushort>, where
                // the value is the target parameter number. Any target that is a datalink
                // parameter gets a failed result.
                ValidateResponse<ushort> validateResponse = (ValidateResponse<ushort>)validationResponse;
                if (datalinkIds.Contains(validateResponse.Data))
                {
                    validateResponse.Result = new Result("Cannot set link to datalink parameter via parameter list");
                }
            }
        }
        /// <summary>
        /// Gets a read only list of all datalink parameters on the object
        /// </summary>
        public IReadOnlyCollection<IDpiBasicParameterItem> DatalinkParameters { get; private set; }
        #endregion IO parameter and link validation

        #region Testing Write Access
        /// <summary>
        /// Handles the Test CanWrite event. Used to fail Writes on parameters assigned to IO or Communication when
        /// a fault occurs.
        /// </summary>
        /// <remarks>
        /// For validating a device change, see ValidatePortChange
        /// </remarks>
        /// <param name="obj">Parameter List</param>
        /// <param name="args">The <see cref="TestCanWriteEventArgs"/> instance containing the event data.</param>
        private void TestCanWriteHandeler(object obj, TestCanWriteEventArgs args)
        {
            var param = args.Writable as IDpiBasicParameterItemValue;
            if (param.IsNull())
            {
                return;
            }

            var pval = param as IDpiBasicParameterItemValue;
            // Writes are blocked only for datalink and data type parameters; linked targets are
            // not blocked. The configured block result becomes the CanWrite outcome.
            if (this.BlockedIoItems.Contains(pval.ParameterItem))
            {
                args.CanWrite = this.m_blockResult;
            }
        }

        #endregion

        /// <summary>
        /// Catalog data describing the host.
        /// </summary>
        public ParameterLinkHostIoCatalogData CatalogData
        {
            get
            {
                return this.m_catalogData;
            }
            set
            {
                Guard.ArgumentNotNull(value, "value");
                // Catalog data is frozen on assignment so it cannot change after the datalinks
                // have been built from it.
                value.Freeze();
                this.m_catalogData = value;
            }
        }
        private ParameterLinkHostIoCatalogData m_catalogData = new ParameterLinkHostIoCatalogData();

        /// <summary>
        /// Gets Block type.
        /// </summary>
        public IoParameterSetType CurrentBlockType
        {
            [DebuggerStepThrough]
            get { return this.m_blockingSet; }
        }

        /// <summary>
        /// Gets or Sts communication block set, to allow for certain classes to be blocked for comparing
        /// </summary>
        public IoParameterSetType CompareClassNotParameters { get; set; }
        #region Initialization and constants
        static ParameterLinkHostIoClass()
        {
            // The static constructor registers the catalog and live utility adapters once per
            // type, before any instance is used.
            Adapters.CatalogAdapters[typeof(ParameterLinkHostIoClass)] = new ParameterLinkHostIoCatalogAdapter();
            Adapters.LiveUtilityAdapters[typeof(IDpiHostIoClass).GUID] = new CommIoLiveUtilityAdapter();
        }

        private const string s_ToDevicePathPrefix = "ToDeviceDatalink_";
        private const string s_ToNetworkPathPrefix = "ToNetworkDatalink_";
        /// <summary>
        /// The datalink count must match the length of s_DatalinkDescSuffix, which is 8 entries, A1
        /// to D2.
        /// </summary>
        private const ushort s_NumberOfDatalinks = 8;
        private static readonly string[] s_DatalinkDescSuffix = new string[] { "A1", "A2", "B1", "B2", "C1", "C2", "D1", "D2" };
        #endregion Initialization and constants

        /// <summary>
        /// Blocking control
        /// Will block a group of parameters from being written
        /// </summary>
        private IoParameterSetType m_blockingSet;
        /// <summary>
        /// Result value to give when blocking write
        /// </summary>
        private Result m_blockResult;

        #region Dpi Datalink parameter list
        private IDpiParameterItemBit m_dataTypeParameterOut;
        private IDpiParameterItemBit m_dataTypeParameterIn;
        private ISet<IDpiBasicParameterItem> m_datalinkParameters = new HashSet<IDpiBasicParameterItem>();
        private IList<IDpiEnableDatalinkValue> m_toDeviceDatalinks = new List<IDpiEnableDatalinkValue>();
        private IList<IDpiEnableDatalinkValue> m_toNetworkDatalinks = new List<IDpiEnableDatalinkValue>();
        #endregion Dpi Datalink parameter list
    }
}
