using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// Cache for DPI Host Datalink I/O
    /// </summary>
    /// <seealso cref="LORLEVEX.Model.DPI.CommIo.DpiModuleData" />
    /// <seealso cref="IDpiHostIoClass" />
    internal class DpiHostIoClass : DpiModuleData, IDpiHostIoClass
    {
        #region Constants

        /// <summary>
        /// The IDpiHostCommunicationClass GUID for this class
        /// </summary>
        internal const string IDpiHostIoGuid = "857FC86F-D81E-4BDE-B47E-1B4CFC03CA7F";

        private const string s_ToDevicePathPrefix = "ToDeviceDatalink_";
        private const string s_ToNetworkPathPrefix = "ToNetworkDatalink_";

        private static readonly string[] s_DatalinkDescSuffix = { "A1", "A2", "B1", "B2", "C1", "C2", "D1", "D2" };

        #endregion Constants

        #region Statics

        /// <summary>
        /// Initializes class. Performs one time Registration
        /// </summary>
        static DpiHostIoClass()
        {
            // Register TypeId along with appropriate registration for corresponding node.
            Adapters.CatalogAdapters[typeof(DpiHostIoClass)] = new DpiHostIoCatalogAdapter();
            Adapters.LiveUtilityAdapters[typeof(IDpiHostIoClass).GUID] = new CommIoLiveUtilityAdapter();
        }

        #endregion Statics

        #region Data Members

        private DpiHostIoCatalogData m_catalogData = new DpiHostIoCatalogData();

        /// <summary>
        /// List of the Device Datalinks of this module
        /// </summary>
        private List<IDpiEnableDatalinkValue> m_toDeviceDatalinks = new List<IDpiEnableDatalinkValue>();

        /// <summary>
        /// List of the Network Datalinks of this module
        /// </summary>
        private List<IDpiEnableDatalinkValue> m_toNetworkDatalinks = new List<IDpiEnableDatalinkValue>();

        #endregion Data Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiHostIoClass" /> class.
        /// </summary>
        public DpiHostIoClass()
            : base(new Guid(IDpiHostIoGuid))
        {
            // The read-only wrappers are views of the lists filled by Initialize, so they show the
            // links added there.
            ToDeviceDatalinks = m_toDeviceDatalinks.AsReadOnly();
            ToNetworkDatalinks = m_toNetworkDatalinks.AsReadOnly();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the catalog data.
        /// </summary>
        /// <value>The catalog data.</value>
        public DpiHostIoCatalogData CatalogData
        {
            get
            {
                return m_catalogData;
            }

            set
            {
                Guard.ArgumentNotNull(value, "value");
                // The catalog data is frozen before it is stored, so the shared instance cannot be
                // changed through this cache.
                value.Freeze();
                m_catalogData = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is supported class.
        /// </summary>
        /// <value><c>true</c> if this instance is supported; otherwise, <c>false</c>.</value>
        public override bool IsSupported
        {
            get
            {
                return Parameters.IsSupported;
            }
        }

        /// <summary>
        /// Gets a value indicating whether all Datalinks enabled on this module are valid.
        /// </summary>
        /// <value><c>true</c> if this module has valid datalink values; otherwise, <c>false</c>.</value>
        public bool IsValidDatalinks
        {
            get
            {
                foreach (var toDevice in ToDeviceDatalinks)
                {
                    // Each link is checked against its own current value; a success result with
                    // side effects still counts as invalid because accepting it would change other
                    // data.
                    var validate = toDevice.Validate(toDevice.Data.Value);
                    if (validate.Result != Result.GetSuccessResult()
                        || validate.SideEffects.Count > 0)
                    {
                        return false;
                    }
                }

                foreach (var toNetwork in ToNetworkDatalinks)
                {
                    var validate = toNetwork.Validate(toNetwork.Data.Value);
                    if (validate.Result != Result.GetSuccessResult()
                        || validate.SideEffects.Count > 0)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Gets the byte size of datalinks.
        /// </summary>
        /// <value>The size of the datalinks.</value>
        public uint ByteSizeofDatalinks
        {
            get
            {
                return CatalogData.ByteSizeofDatalinks;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Initializes the specified token.
        /// </summary>
        /// <param name="token">The token.</param>
        protected override Version Initialize(TaskToken token)
        {
            // Call the base (doing this first).
            base.Initialize(token);

            // The extended-reference flag on the first to-network datalink alone selects the value
            // type for all sixteen links, so both blocks must use the same scheme.
            bool useFixedDatalinks = Parameters.Items[CatalogData.FirstToNetworkDatalink].ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.ExtendedParameterRef);
            int byteSizeDatalinks = (int)CatalogData.ByteSizeofDatalinks;
            List<IDpiBasicParameterItem> datalinkParameters = new List<IDpiBasicParameterItem>();

            // Builds eight pairs whose parameter numbers follow on from the catalog's first
            // to-device and first to-network numbers; a first number of 100 gives parameters 100
            // to 107.
            for (int offset = 0; offset < 8; offset++)
            {
                var isToDriveDesc = string.Format(CultureInfo.CurrentCulture, Resources.ToDriveDatalink_Description, s_DatalinkDescSuffix[offset]);
                var isToDrivePath = s_ToDevicePathPrefix + Math2.ToDecString(offset);
                var isToDriveDefinition = Parameters.Items[(ushort)(CatalogData.FirstToDeviceDatalink + offset)];
                var isToDrive = true;

                IDpiEnableDatalinkValue isToDriveValue;
                if (useFixedDatalinks)
                {
                    // Fixed links need the definition to implement the parameter-reference
                    // interface; otherwise this cast throws.
                    isToDriveValue = new Series750DatalinkValue(this, isToDrivePath, (IDpiParameterItemParRef)isToDriveDefinition, isToDriveDesc, isToDrive);
                }
                else
                {
                    isToDriveValue = new ParameterValueDatalinkValue(this, isToDrivePath, isToDriveDefinition, isToDriveDesc, offset, isToDrive, byteSizeDatalinks);
                }

                m_toDeviceDatalinks.Add(isToDriveValue);
                datalinkParameters.Add(isToDriveDefinition);

                var toNetworkDesc = string.Format(CultureInfo.CurrentCulture, Resources.ToNetworkDatalink_Description, s_DatalinkDescSuffix[offset]);
                var toNetworkPath = s_ToNetworkPathPrefix + Math2.ToDecString(offset);
                var toNetworkDefinition = Parameters.Items[(ushort)(CatalogData.FirstToNetworkDatalink + offset)];
                // False marks the to-network direction; the to-device block above passes true.
                var toNetwork = false;
                if (useFixedDatalinks)
                {
                    isToDriveValue = new Series750DatalinkValue(this, toNetworkPath, (IDpiParameterItemParRef)toNetworkDefinition, toNetworkDesc, toNetwork);
                }
                else
                {
                    isToDriveValue = new ParameterValueDatalinkValue(this, toNetworkPath, toNetworkDefinition, toNetworkDesc, offset, toNetwork, byteSizeDatalinks);
                }

                // The variable is reused from the to-device block, but this one now holds the
                // to-network value.
                m_toNetworkDatalinks.Add(isToDriveValue);
                datalinkParameters.Add(toNetworkDefinition);
            }

            // Holds all sixteen definitions in creation order, to-device then to-network for each
            // offset.
            DatalinkParameters = datalinkParameters;

            // The compare adapter is set up only after every module's data exists, so it can wrap
            // any adapter already registered under the parameters class.
            Owner.AllModuleDataInitialized += Owner_AllModuleDataInitialized;

            return ObjectVersion;
        }

        private void Owner_AllModuleDataInitialized(object sender, EventArgs e)
        {
            // When an adapter already exists it is wrapped rather than replaced, so the earlier
            // compare logic keeps running beneath this one.
            Owner.CompareCacheAdapters.AddOrUpdate(
                    typeof(IDpiParametersClass).GUID,
                    new CommIoLiveParameterCompareAdapter(this, null),
                    (Guid guid, ILiveCacheAdapter oldAdapter) =>
                    {
                        // Add a new wrapped adapter that exposes data rather than replace it
                        return new CommIoLiveParameterCompareAdapter(this, oldAdapter);
                    });
        }

        /// <summary>
        /// Tries to get changing data from the cache.
        /// </summary>
        /// <param name="pathId">The path identifier.</param>
        /// <param name="changingData">The changing data.</param>
        /// <returns><c>true</c> if the data is found; otherwise <c>false</c>.</returns>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            int index = -1;
            IReadOnlyList<IDpiEnableDatalinkValue> datalinks = null;

            // Path ids come from the prefixes above plus a decimal index, such as
            // "ToNetworkDatalink_3"; ordinal matching avoids culture-dependent prefix checks.
            if (pathId.StartsWith(s_ToDevicePathPrefix, StringComparison.Ordinal))
            {
                datalinks = ToDeviceDatalinks;
                if (!Math2.TryParseInteger(pathId.Substring(s_ToDevicePathPrefix.Length), out index))
                {
                    index = -1;
                }
            }
            else if (pathId.StartsWith(s_ToNetworkPathPrefix, StringComparison.Ordinal))
            {
                datalinks = ToNetworkDatalinks;
                if (!Math2.TryParseInteger(pathId.Substring(s_ToNetworkPathPrefix.Length), out index))
                {
                    index = -1;
                }
            }

            // A path that matches neither prefix keeps index -1 and fails here before the null
            // list is read.
            if (index < 0 || datalinks.Count <= index)
            {
                changingData = null;
                return false;
            }

            changingData = datalinks[index];

            return true;
        }

        /// <summary>
        /// Gets the description for this class
        /// </summary>
        /// <value>The description.</value>
        public override string Description
        {
            get
            {
                return Resources.Datalinks_Description;
            }
        }

        /// <summary>
        /// Clones itself with no data.
        /// </summary>
        /// <returns>A shallow cloned instance of itself.</returns>
        protected override CacheableObject CloneWithoutData()
        {
            return new DpiHostIoClass();
        }

        #region IDpiHostCommunicationClass

        /// <summary>
        /// Gets the to-device datalinks.
        /// </summary>
        /// <value>The to-device datalinks.</value>
        public IReadOnlyList<IDpiEnableDatalinkValue> ToDeviceDatalinks { get; private set; }

        /// <summary>
        /// Gets the to-network datalinks.
        /// </summary>
        /// <value>The to-network datalinks.</value>
        public IReadOnlyList<IDpiEnableDatalinkValue> ToNetworkDatalinks { get; private set; }

        #endregion IDpiHostCommunicationClass

        #region IDpiCommunicationClass

        private IoParameterSetType m_blockingSet;
        private Result m_blockResult;

        /// <summary>
        /// Gets the current block type.
        /// </summary>
        /// <value>The current block type.</value>
        public IoParameterSetType CurrentBlockType
        {
            [DebuggerStepThrough]
            get
            {
                return m_blockingSet;
            }
        }

        /// <summary>
        /// Enable/disables parameter blocking.<br />
        /// Set type to <see cref="IoParameterSetType.None"/> to turn off blocking.<br />
        /// Result defines conditions that override failures to block parameters.<br />
        /// For example sending write results to DryRun will not block them.
        /// </summary>
        /// <param name="blockType">Type of the block.</param>
        /// <param name="blockResult">The block result.</param>
        public void BlockParameters(IoParameterSetType blockType, Result blockResult)
        {
            m_blockingSet = blockType;
            m_blockResult = blockResult;

            // Cleanup to avoid duplicates
            Node.ValidateValue -= Node_ValidateValue;
            // Dispose removes both handlers, so neither stays on the node after this object is
            // disposed.
            Node.TestCanWrite -= TestCanWriteHandeler;

            if (m_blockingSet != IoParameterSetType.None)
            {
                // Subscribe to this event to allow us to look for port change attempts
                Node.ValidateValue += Node_ValidateValue;
            }

            // A successful block result adds no write handler, so writes go through; only a
            // failing result is handed back to writes of the blocked parameters.
            if (!blockResult.IsSuccess())
            {
                // every write/attempt to write is blocked
                Node.TestCanWrite += TestCanWriteHandeler;
            }
        }
        #endregion IDpiCommunicationClass

        /// <summary>
        /// Sets the live data from the changing cache
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="options">The options.</param>
        /// <param name="utcTimeStamp">The UTC time stamp.</param>
        /// <param name="updater">The updater.</param>
        public void SetLiveData(CommIoLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            bool needConfigParam = data.RecordType.HasFlag(RecordTypes.ConfigNvsData);
            bool needCommandCtrl = data.RecordType.HasFlag(RecordTypes.VolatileData);
            bool ignoreInvalidParameters = options.HasAnyFlag(SetLiveDataOptions.SkipMissingData);

            // With no safety class flag set, no parameters are returned and this method and
            // GetLiveData do nothing per parameter.
            foreach (IDpiParameterItem param in GetCommIoParameters(m_blockingSet))
            {
                // A parameter is processed only when the record asks for its kind, configuration
                // or command and control.
                if ((param.IsConfigParameter && needConfigParam)
                    || (!param.IsConfigParameter && needCommandCtrl))
                {
                    var key = new IoParameterKey(param.Manager.PortNumber, param.Instance, false, false, false);
                    uint dataValue;
                    // A missing value falls back to the parameter's offline default unless invalid
                    // entries are to be ignored, in which case the parameter is left as it is.
                    if (!data.ParameterValues.TryGetValue(key, out dataValue))
                    {
                        // Not found, default
                        if (ignoreInvalidParameters)
                        {
                            continue;
                        }

                        dataValue = param.DefaultInternalData.OfflineDefault.Value.GetUIntToWrite();
                    }

                    // param data is using internal representation
                    param.InternalValue.SetData(param.GetInternalValue(dataValue), utcTimeStamp, updater);
                }
            }
        }

        /// <summary>
        /// Gets the live data.
        /// </summary>
        /// <param name="loadTypes">The load types.</param>
        /// <param name="options">The options.</param>
        /// <returns>IDpiLiveDataCommon.</returns>
        public CommIoLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            bool needConfigParam = loadTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool needCommandCtrl = loadTypes.HasFlag(RecordTypes.VolatileData);
            bool omitDefaults = options.HasAnyFlag(GetLiveDataOptions.None);

            // The record type and version are set only on the supported path; an unsupported
            // module gives null instead of an empty record.
            if (!IsSupported)
            {
                return null;
            }

            var data = new CommIoLiveData();
            data.RecordType = loadTypes;
            data.Version = ObjectVersion;

            foreach (IDpiParameterItem param in GetCommIoParameters(m_blockingSet))
            {
                if ((param.IsConfigParameter && needConfigParam)
                    || (!param.IsConfigParameter && needCommandCtrl))
                {
                    uint value = param.InternalValue.Data.Value.GetUIntToWrite();
                    uint defValue = param.DefaultInternalData.Data.Value.GetUIntToWrite();

                    // Values equal to their defaults are skipped unless OmitDefaults is set, so
                    // with the flag on every value is kept.
                    if (!omitDefaults && defValue == value)
                    {
                        continue;
                    }

                    // Keys here always set the virtual-device flag to false, and SetLiveData
                    // reads keys the same way, so the two keys match.
                    var key = new IoParameterKey(param.Manager.PortNumber, param.Instance, false, false, false);
                    data.ParameterValues[key] = value;
                }
            }

            return data;
        }

        #region Safetyclass handling
        /// <summary>
        /// Wrap up the parameter group so it can be serialized as one object
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<IDpiBasicParameterItem> GetCommIoParameters(IoParameterSetType type)
        {
            // The set removes duplicates in case the to-device and to-network ranges overlap; the
            // order of the returned list is not defined.
            HashSet<IDpiBasicParameterItem> parameter = new HashSet<IDpiBasicParameterItem>();
            IDpiParametersClass Parameters = Owner.Parameters;

            if (type.HasAnyFlag(IoParameterSetType.Controller))
            {
                for (ushort i = 0; i < 8; i++)
                {
                    parameter.Add(Parameters.Items[(ushort)(CatalogData.FirstToDeviceDatalink + i)]);
                    parameter.Add(Parameters.Items[(ushort)(CatalogData.FirstToNetworkDatalink + i)]);
                }
            }

            return parameter.ToList();
        }

        /// <summary>
        /// Dispose of unmanaged resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> if disposing is occurring; otherwise set to <c>false</c> if called by the finalizer.</param>
        protected override void Dispose(bool disposing)
        {

            // make sure we unsubscribe
            if (Node.IsNotNull())
            {
                Node.ValidateValue -= Node_ValidateValue;
                Node.TestCanWrite -= TestCanWriteHandeler;
            }

            base.Dispose(disposing);
        }
        private void Node_ValidateValue(object sender, ValidateValueEventArgs e)
        {
            // Inject port check validation
            if (e.Element == Node.PortManagement)
            {
                ValidatePortChange(e, m_blockingSet, Port.Number, Owner.ModuleId, ToDeviceDatalinks.Concat(ToNetworkDatalinks));
            }
        }

        /// <summary>
        /// Called with the pending port arrangement; for every datalink that points at a parameter
        /// the new module type on this port does not define, it adds a side effect that writes the
        /// datalink's default. Returns early when more than one response is pending or blocking is
        /// off.
        /// </summary>
        internal static void ValidatePortChange(ValidateValueEventArgs e, IoParameterSetType blockType, byte portNumber, ModuleId ownerModuleId, IEnumerable<IDpiEnableDatalinkValue> allDatalinks)
        {
            // Keep it simple to know otherwise we needed to process the response order which isn't necessary.  For now.
            if (!e.ToValidate.AtMostXElements(1))
            {
                // Not expected to happen
                return;
            }

            if (blockType == IoParameterSetType.None)
            {
                return;
            }

            foreach (var toValidate in e.ToValidate)
            {
                // The cast assumes every response for the port management element carries a full
                // port arrangement; another response type throws here.
                var val = (ValidateResponse<FullPortArrangement>)toValidate;

                DraroVioId foundType;
                if (val.Data.Ports.TryGetValue(portNumber, out foundType))
                {
                    // only matters if the type is changing
                    if ((ModuleId)foundType != ownerModuleId)
                    {
                        RecordInfo moduleDefinition;
                        // With no database record for the new module type, no datalink is reset at
                        // all.
                        if (ModuleData.TryGetDatabaseInfo((ModuleId)foundType, typeof(IDpiParametersClass).GUID, out moduleDefinition))
                        {
                            var paramDefn = (ParameterDefinitionData)moduleDefinition;
                            foreach (var datalink in allDatalinks)
                            {
                                // port is gettting set to something new and is not 0
                                if (datalink.Data.Value != 0 && !paramDefn.Parameters.ContainsKey((ushort)datalink.Data.Value))
                                {
                                    // will be set to new value. It hasn't been corrected yet as the validate is also used as a query, also.  and the injected validate changes can occur simultaenously
                                    val.SideEffects.Add(datalink.WriteValueLine(datalink.Default));
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion Safetyclass handling
        #endregion Methods

        #region Members I don't care about
        /// <summary>
        /// Contains all parameters relevant to this object
        /// </summary>
        /// <value>The parameters.</value>
        public IReadOnlyCollection<IDpiBasicParameterItem> DatalinkParameters { get; private set; }

        /// <summary>
        /// Gets the datalink parameters blocked by the current block type.
        /// </summary>
        /// <value>The blocked parameters.</value>
        public IReadOnlyList<IDpiBasicParameterItem> CommIoParameters
        {
            get
            {
                var result = new List<IDpiBasicParameterItem>();
                var Parameters = Owner.Parameters;

                // Same parameters as GetCommIoParameters but kept in to-device, to-network pairs,
                // with duplicates left in; a new list is built on every read.
                if (m_blockingSet.HasAnyFlag(IoParameterSetType.Controller))
                {
                    for (ushort i = 0; i < 8; i++)
                    {
                        result.Add(Parameters.Items[(ushort)(CatalogData.FirstToDeviceDatalink + i)]);
                        result.Add(Parameters.Items[(ushort)(CatalogData.FirstToNetworkDatalink + i)]);
                    }
                }

                return result;
            }
        }


        /// <summary>
        /// Gets or sets the parameter set type for the compare class.
        /// </summary>
        /// <value>The parameter set type.</value>
        public IoParameterSetType CompareClassNotParameters { get; set; }

        private void TestCanWriteHandeler(object obj, TestCanWriteEventArgs args)
        {
            // The writable can be null when the path is not found, for instance before device
            // information has been read, so it is skipped.
            if (args.Writable.IsNull())
            {
                // sometimes the path doesn't exist. It's happened to me when GetDeviceInformation was not called prior to a potentially valid access
                return;
            }

            var parameterItemValue = args.Writable as IDpiBasicParameterItemValue;
            if (parameterItemValue.IsNull())
            {
                return;
            }

            // only those parameters in the lists will be blocked, all others are ignored
            if (CommIoParameters.Contains(parameterItemValue.ParameterItem))
            {
                args.CanWrite = m_blockResult;
            }
        }
        #endregion
    }
}
