/*
 * Presents a port's communication I/O datalinks for a DPI drive by wrapping the datalinks of the
 * node's primary (host) module. Initialize registers compare and upload/download adapters,
 * subscribes to port changes, builds the controller I/O config and actual values from catalog
 * parameter IDs, and links to the host. PortsUpdated and UpdateHostIoLink re-wrap the host
 * datalinks whenever the port arrangement changes. Write blocking, the compare mode, and live
 * get/set calls are applied locally and then forwarded to the host held in m_hostClass. Tag
 * generation reads the enabled A–D letters from ControllerIoConfig and maps each letter to a fixed
 * pair of datalink positions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// Wraps the host's datalinks and exposes them as device-side and network-side lists, together
    /// with the controller I/O configuration parameters that select which A–D letter groups are
    /// active.
    /// </summary>
    internal class ClassicCommIoClass : DpiModuleData, IDpiCommIoDLEnableClass, IDpiCommIoEnabledSetClass
    {
        /// <summary>
        /// Registers the type-wide adapters once per process. All entries except the catalog
        /// adapter are keyed by the IDpiCommIoClass GUID.
        /// </summary>
        static ClassicCommIoClass()
        {
            var type = typeof (IDpiCommIoClass).GUID;
            // The catalog adapter is keyed by this concrete type, not by the data GUID.
            Adapters.CatalogAdapters[typeof (ClassicCommIoClass)] = new ClassicCommIoCatalogAdapter();

            // The registered download adapter has no owning instance. Per-instance adapters are
            // added later in Initialize.
            Adapters.RecordDownloadAdapters[new DataToConnectionId(type, typeof (DpiMessage).GUID)] =
                new CommIoUploadDownloadAdapter(null);


            IuxmlAdapters.IucxModuleDataLiveAdapters[type] = new CommIoLiveIuxmlAdapter();

            Adapters.LiveUtilityAdapters[type] = new CommIoLiveUtilityAdapter();
        }

        /// <summary>
        /// Set by UpdateHostIoLink through TryGetValue and left null when the primary module has no
        /// host I/O data. Every forwarding call guards against null.
        /// </summary>
        private IDpiHostIoClass m_hostClass = null;
        /// <summary>
        /// Port-change subscription created in Initialize and closed in Dispose.
        /// </summary>
        private SingleSync m_portsSync;

        /// <summary>
        /// Backing field for CompareClassNotParameters. Its value is mirrored onto the host
        /// whenever either one is set.
        /// </summary>
        private StdDrive.CommIo.IoParameterSetType m_compareClassNotParameters = StdDrive.CommIo.IoParameterSetType.None;

        /// <summary>
        /// Provides the parameter IDs read by InitializeControllerIoConfig and
        /// InitializeControllerIoActual, so it must be assigned before Initialize runs.
        /// </summary>
        internal ClassicCommIoCatalogData CatalogData { get; set; }

        public bool HasSharedIoParameters
        {
            [DebuggerStepThrough]
            get { return true; }
        }

        /// <summary>
        /// Passes the same IDpiCommIoClass GUID that the static registrations use. CloneWithoutData
        /// also calls this constructor.
        /// </summary>
        public ClassicCommIoClass()
            : base
                (
                typeof (IDpiCommIoClass).GUID
                )
        {
        }

        /// <summary>
        /// Re-validates each link's current value against itself: device links first, then network
        /// links, then the I/O config. It returns false at the first failed result or the first
        /// validation that reports any side effect.
        /// </summary>
        public bool IsValidDatalinks
        {
            get
            {
                // check bad stuff
                foreach (var datalinkValue in ToDeviceDatalinks)
                {
                    var validation = datalinkValue.Validate(datalinkValue.Data.Value);
                    if (validation.Result != Result.GetSuccessResult() || validation.SideEffects.Count > 0)
                    {
                        return false;
                    }
                }

                foreach (var datalinkValue in ToNetworkDatalinks)
                {
                    var validation = datalinkValue.Validate(datalinkValue.Data.Value);
                    if (validation.Result != Result.GetSuccessResult() || validation.SideEffects.Count > 0)
                    {
                        return false;
                    }
                }
                var validationResponse = ControllerIoConfig.Validate(ControllerIoConfig.Data.Value);
                if ((validationResponse.Result != Result.GetSuccessResult()) || (validationResponse.SideEffects.Count > 0))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The order of steps matters: adapters, then the port subscription, then the config and
        /// actual values, then the host link. UpdateHostIoLink and BlockParameters depend on the
        /// node being set up by the base call.
        /// </summary>
        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);

            // In boot mode nothing below runs, so the adapters, datalink lists and ControllerIo
            // properties stay unset.
            if (!this.IsSupported)
            {
                return Math2.Version0;
            }

            // setup the comm I/O adapter.
            Owner.CompareCacheAdapters[DataGuid] = new CommIoLiveCompareAdapter(this);

            // set up upload and download adapters.
            var adapter = new CommIoUploadDownloadAdapter(this);
            // The same adapter instance is registered under all four SecondaryKeys, so lookups
            // through any of those interfaces reach this object.
            foreach (var key in SecondaryKeys)
            {
                DeviceInfo.UploadPort.AllUploadAdapters.Add(key, adapter);
                DeviceInfo.DownloadPort.AllDownloadAdapters.Add(key, adapter);
            }
            //***** When a port reconnects, but with a different device this class needs to be reinitilized.
            // If this class removes its self and reinitizes when a port changes, things become very 
            // complicated as other classes will need to be updated with the new classes. This is 
            // waaay too much work. It would be better to move the Re-parenting of a class to another method.
            m_portsSync = SingleSync.Create(Node.PortManagement, PortsUpdated);
                // Causes PortsUpdated to be called during init if the port is connected.

            // Initialize the IO configuration parameter.
            ControllerIoConfig = InitializeControllerIoConfig();
            ControllerIoActual = InitializeControllerIoActual();

            // Builds the datalink wrappers explicitly, because the port callback only re-links
            // when the port value actually changed.
            UpdateHostIoLink();

            // Deferred until every module's data exists, so the parameter compare adapter can wrap
            // any adapter another module already installed.
            Owner.AllModuleDataInitialized += Owner_AllModuleDataInitialized;

            return ObjectVersion;
        }

        /// <summary>
        /// AddOrUpdate chains adapters. With no existing entry, the new adapter gets null;
        /// otherwise it receives the previous adapter as oldAdapter.
        /// </summary>
        void Owner_AllModuleDataInitialized(object sender, EventArgs e)
        {
            Owner.CompareCacheAdapters.AddOrUpdate(typeof (IDpiParametersClass).GUID,
                new CommIoLiveParameterCompareAdapter(this, null),
                (guid, oldAdapter) => new CommIoLiveParameterCompareAdapter(this, oldAdapter));
        }

        /// <summary>
        /// Releases the port subscription and the write-test handler only on an explicit dispose.
        /// The Node check covers a node that was never set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                m_portsSync?.Close();
                if (Node.IsNotNull())
                {
                    Node.TestCanWrite -= TestCanWriteHandeler;
                }
            }
        }

        /// <summary>
        /// Callback from the port subscription. It ignores calls after disposal and any update in
        /// which the port arrangement did not change.
        /// </summary>
        private void PortsUpdated(Datum<FullPortArrangement> data, UpdatedDataSet updater)
        {
            if (IsDisposed)
            {
                return;
            }

            // only respond if the ports actually changed
            if (updater.DidValueChange(Node.PortManagement))
            {
                // Re-Init this class if the port changes.

                UpdateHostIoLink();
                // Reapplies an active block so the node handler and the newly linked host both
                // carry the stored failure result.
                if (m_blockingSet != StdDrive.CommIo.IoParameterSetType.None)
                {
                    BlockParameters(m_blockingSet, m_blockResult);
                }
            }
        }

        /// <summary>
        /// This method sets up the data links and their bindings to their ports.
        /// This works in both online and offline modes.
        /// When this class is changed from being hooked to one port to another, this
        /// method is called again to reset up the links. When this class is set
        /// with a different device in its place (change baseline), this class is
        /// removed and reinitialized to set up the right links.
        /// </summary>
        private void UpdateHostIoLink()
        {
            //This sets hostIO to the Masters host Io high level object
            if (!(this.Node.PrimaryModule.Data.TryGetValue(out m_hostClass)))
            {
                // There is no master. 
                ToDeviceDatalinks = new List<StdDrive.CommIo.IStdDriveDatalinkValue>().AsReadOnly();
                ToNetworkDatalinks = new List<StdDrive.CommIo.IStdDriveDatalinkValue>().AsReadOnly();
            }
            else
            {
                // Each host link at index i is wrapped with the path id prefix plus i. For
                // example, the fourth device link becomes "ToDeviceDatalink_3", which
                // TryGetChangingData later parses back to index 3.
                ToDeviceDatalinks = UpdateHostIoSide(s_ToDeviceDatalinkPathPrefix, m_hostClass.ToDeviceDatalinks, true);
                ToNetworkDatalinks = UpdateHostIoSide(s_ToNetworkDatalinkPathPrefix, m_hostClass.ToNetworkDatalinks,
                    false);

                // Move the Master Byte Size info to here.
                ByteSizeofDatalinks = m_hostClass.ByteSizeofDatalinks;
                
                //Sets the host Io object to be write blocked if the comm io is blocked
                m_hostClass.BlockParameters(m_blockingSet, m_blockResult);

                //Setting master to reflect comm io comparison method
                m_hostClass.CompareClassNotParameters = CompareClassNotParameters;
            }
        }

        /// <summary>
        /// Wraps host links in enumeration order with a zero-based decimal suffix and returns a
        /// read-only list, so callers cannot add or remove links.
        /// </summary>
        private IList<StdDrive.CommIo.IStdDriveDatalinkValue> UpdateHostIoSide(string pathPrefix,
            IEnumerable<IDpiEnableDatalinkValue> hostDatalinks, bool isToDeviceDatalink)
        {
            var index = 0;
            var datalinks = new List<StdDrive.CommIo.IStdDriveDatalinkValue>();
            foreach (var link in hostDatalinks)
            {
                datalinks.Add(new CommDatalinkWrapperValue(this, link, pathPrefix + Math2.ToDecString(index), isToDeviceDatalink));
                index++;
            }

            return datalinks.AsReadOnly();
        }

        /// <summary>
        /// The catalog's actual-I/O parameter must be an enum item, or the cast throws. Its
        /// description becomes the value's description.
        /// </summary>
        private IDpiAbcdNetworkEnableValue InitializeControllerIoActual()
        {
            var actualParams = (IDpiParameterItemEnum)Parameters.Items[CatalogData.DPIIOActualParameterID];
            return new DpiAbcdNetworkEnableValue(this, s_PathID_ControllerIOActual, actualParams, actualParams.InternalValue.Description);
        }

        private IDpiAbcdNetworkEnableValue InitializeControllerIoConfig()
        {
            var configParams = (IDpiParameterItemEnum)Parameters.Items[CatalogData.DPIIOConfigParameterID];
            IDpiParameterItemEnum masterInputParams = null;
            // A master/slave ID of zero or less means the parameter does not exist. The null that
            // results is later dropped by GetCommIoParametersForThisPort.
            if (CatalogData.MasterSlaveInputParameterID > 0)
            {
                masterInputParams = (IDpiParameterItemEnum)Parameters.Items[CatalogData.MasterSlaveInputParameterID];
            }
            IDpiParameterItemEnum masterOutputParams = null;
            if (CatalogData.MasterSlaveOutputParameterID > 0)
            {
                masterOutputParams = (IDpiParameterItemEnum)Parameters.Items[CatalogData.MasterSlaveOutputParameterID];
            }
            return new DpiAbcdNetworkEnableValue(this, s_PathID_ControllerIOConfig, configParams, masterInputParams, masterOutputParams, configParams.InternalValue.Description);
        }

        /// <summary>
        /// Resolves a path id to the matching value object. Datalink ids need a numeric suffix
        /// inside the current list bounds; "ToNetworkDatalink_2" with only two links, or a
        /// non-numeric suffix, gives false.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;

            if (pathId == s_PathID_ControllerIOActual)
            {
                changingData = ControllerIoActual;
            }
            else if (pathId == s_PathID_ControllerIOConfig)
            {
                changingData = ControllerIoConfig;
            }
            else if (pathId.StartsWith(s_ToDeviceDatalinkPathPrefix, StringComparison.Ordinal))
            {
                int index;
                if (Math2.TryParseInteger(pathId.Substring(s_ToDeviceDatalinkPathPrefix.Length), out index) && index >= 0 && index < ToDeviceDatalinks.Count)
                {
                    changingData = ToDeviceDatalinks[index];
                }
            }
            else
            {
                int index;
                // The device prefix is tested first, so only ids that don't start with it reach
                // the network-prefix check.
                if (pathId.StartsWith(s_ToNetworkDatalinkPathPrefix, StringComparison.Ordinal) && Math2.TryParseInteger(pathId.Substring(s_ToNetworkDatalinkPathPrefix.Length), out index) && index >= 0 && index < ToNetworkDatalinks.Count)
                {
                    changingData = ToNetworkDatalinks[index];
                }
            }

            return changingData.IsNotNull();
        }

        public override string Description { get { return Properties.Resources.Datalinks_Description; } }

        protected override CacheableObject CloneWithoutData()
        {
            return new ClassicCommIoClass();
        }

        /// <summary>
        /// These prefixes are shared by UpdateHostIoSide and TryGetChangingData. Changing one
        /// changes both the generated path ids and the ids that resolve.
        /// </summary>
        const string s_ToDeviceDatalinkPathPrefix = "ToDeviceDatalink_";
        const string s_ToNetworkDatalinkPathPrefix = "ToNetworkDatalink_";

        const string s_PathID_ControllerIOActual = "ControllerIOActual";
        const string s_PathID_ControllerIOConfig = "ControllerIOConfig";

        public IList<StdDrive.CommIo.IStdDriveDatalinkValue> ToDeviceDatalinks { get; private set; }
        public IList<StdDrive.CommIo.IStdDriveDatalinkValue> ToNetworkDatalinks { get; private set; }

        /// <summary>
        /// Current block state. The set stays None and the result stays a success or null until
        /// BlockParameters receives a failing result.
        /// </summary>
        private StdDrive.CommIo.IoParameterSetType m_blockingSet = StdDrive.CommIo.IoParameterSetType.None;
        private Result m_blockResult = null;

        public StdDrive.CommIo.IoParameterSetType CurrentBlockType
        {
            [DebuggerStepThrough]
            get { return m_blockingSet; }
        }

        /// <summary>
        /// A failing result records the set and result and hooks the write test. A successful
        /// result clears both and unhooks it. The call is always forwarded to the host, with the
        /// original arguments.
        /// </summary>
        public void BlockParameters(StdDrive.CommIo.IoParameterSetType blockType, Result blockResult)
        {
            if (!blockResult.IsSuccess())
            {
                m_blockingSet = blockType;
                m_blockResult = blockResult;
                // Removing the handler before adding it keeps repeated block calls from attaching
                // the handler twice.
                Node.TestCanWrite -= TestCanWriteHandeler;
                Node.TestCanWrite += TestCanWriteHandeler;
            }
            else
            {
                m_blockingSet = StdDrive.CommIo.IoParameterSetType.None;
                m_blockResult = Result.GetSuccessResult();
                Node.TestCanWrite -= TestCanWriteHandeler;
            }

            m_hostClass?.BlockParameters(blockType, blockResult);
        }

        public StdDrive.CommIo.IoParameterSetType CompareClassNotParameters
        {
            get { return m_compareClassNotParameters; }
            // Reads m_hostClass into a local once, so the null check and the assignment act on the
            // same host.
            set
            {
                m_compareClassNotParameters = value;

                var hostIO = m_hostClass;
                if (hostIO.IsNotNull())
                {
                    hostIO.CompareClassNotParameters = value;
                }
            }
        }

        /// <summary>
        /// Denies writes only for basic parameter items in the currently blocked set, by replacing
        /// CanWrite with the stored failure result. Every other write is left as it was.
        /// </summary>
        private void TestCanWriteHandeler(object obj, TestCanWriteEventArgs args)
        {
            var blockParam = args.Writable as IDpiBasicParameterItemValue;
            if (blockParam.IsNull())
            {
                return;
            }

            // Filter off the non-blocking params. Allow writes to the non blocking params.
            if (GetCommIoParametersForThisPort(m_blockingSet).Contains(blockParam.ParameterItem))
            {
                args.CanWrite = m_blockResult;
            }
        }

        /// <summary>
        /// Data going to the controller comes from the network-side links, and data coming from the
        /// controller comes from the device-side links.
        /// </summary>
        public IList<StdDrive.CommIo.IStdDriveCommIoTag> GenerateToControllerCommIoTagData()
        {
            return GenerateCommIoTagData(ToNetworkDatalinks);
        }

        public IList<StdDrive.CommIo.IStdDriveCommIoTag> GenerateFromControllerCommIoTagData()
        {
            return GenerateCommIoTagData(ToDeviceDatalinks);
        }

        public Response<IList<StdDrive.CommIo.IStdDriveCommIoTag>> GenerateEnglishToControllerCommIoTagData()
        {
            return GenerateEnglishCommIoTagData(ToNetworkDatalinks);
        }

        public Response<IList<StdDrive.CommIo.IStdDriveCommIoTag>> GenerateEnglishFromControllerCommIoTagData()
        {
            return GenerateEnglishCommIoTagData(ToDeviceDatalinks);
        }

        /// <summary>
        /// Each enabled letter reads the fixed positions 2k and 2k+1 (A=0/1 … D=6/7). For example,
        /// with A and C enabled, 2-byte links, and an Int32 in link 4, A yields two tags and C
        /// yields one DINT tag.
        /// </summary>
        private IList<StdDrive.CommIo.IStdDriveCommIoTag> GenerateCommIoTagData(IList<StdDrive.CommIo.IStdDriveDatalinkValue> datalinks)
        {
            var outTags = new List<StdDrive.CommIo.IStdDriveCommIoTag>();
            var selectedIO = ControllerIoConfig.Data.Value;

            // Set by the first link of each pair and read before the second link is generated, so
            // a 32-bit first link can consume the whole pair.
            bool skipNext;
            if (selectedIO.HasFlag(DpiAbcdIoEnable.DatalinkA))
            {
                outTags.Add(GenerateCommIoTagData(datalinks[0], "A", true, out skipNext));
                if (!skipNext)
                {
                    outTags.Add(GenerateCommIoTagData(datalinks[1], "A", false, out skipNext));
                }
            }
            if (selectedIO.HasFlag(DpiAbcdIoEnable.DatalinkB))
            {
                outTags.Add(GenerateCommIoTagData(datalinks[2], "B", true, out skipNext));
                if (!skipNext)
                {
                    outTags.Add(GenerateCommIoTagData(datalinks[3], "B", false, out skipNext));
                }
            }
            if (selectedIO.HasFlag(DpiAbcdIoEnable.DatalinkC))
            {
                outTags.Add(GenerateCommIoTagData(datalinks[4], "C", true, out skipNext));
                if (!skipNext)
                {
                    outTags.Add(GenerateCommIoTagData(datalinks[5], "C", false, out skipNext));
                }
            }
            if (selectedIO.HasFlag(DpiAbcdIoEnable.DatalinkD))
            {
                outTags.Add(GenerateCommIoTagData(datalinks[6], "D", true, out skipNext));
                if (!skipNext)
                {
                    outTags.Add(GenerateCommIoTagData(datalinks[7], "D", false, out skipNext));
                }
            }

            return outTags;
        }

        /// <summary>
        /// Resolves the primary module's parameter definition database and the English language
        /// database, failing with 617 or 636 when either is missing. It then builds tags per
        /// enabled letter pair, sharing recordBuffer across all lookups.
        /// </summary>
        private Response<IList<StdDrive.CommIo.IStdDriveCommIoTag>> GenerateEnglishCommIoTagData(IList<StdDrive.CommIo.IStdDriveDatalinkValue> datalinks)
        {
            var outTags = new List<StdDrive.CommIo.IStdDriveCommIoTag>();
            var recordBuffer = new Dictionary<Tuple<ModuleId, Guid>, Tuple<RecordInfo, RecordInfo>>();

            var selectedIO = ControllerIoConfig.Data.Value;
            ParameterDefinitionData definitionData;
            ParameterLanguageData languageData;
            RecordInfo info;
            UdcStoreHeader headerImport;
            ModuleDataStore storeImport;

            ModuleData.TryGetDatabaseInfo((ModuleId)Node.PrimaryModule.ModuleId, Parameters.DataGuid, out info);

            definitionData = info as ParameterDefinitionData;
            // Covers both a failed lookup and a record of another type, because the as-cast yields
            // null in either case.
            if (definitionData.IsNull())
            {
                return
                    new Response<IList<StdDrive.CommIo.IStdDriveCommIoTag>>(new Result(
                        "No database for ID", 617));
            }

            Node.PrimaryModule.DisplayLanguage.LanguageDataAccess.TryGetStore(
                StdDriveHelper.GetLanguageFileName(StdDriveLanguage.English), out storeImport);
            storeImport?.TryGetModuleData(Parameters.DataGuid, RecordTypes.Database, StdDriveAdapters.IudxLangAdapters[Parameters.DataGuid],
                out headerImport, out info);

            languageData = info as ParameterLanguageData;
            if (languageData.IsNull())
            {
                return
                    new Response<IList<StdDrive.CommIo.IStdDriveCommIoTag>>(new Result(
                        "No English database for ID", 636));
            }

            if (selectedIO.HasFlag(DpiAbcdIoEnable.DatalinkA))
            {
                outTags.AddRange(GenerateEnglishCommIoTagData(recordBuffer, datalinks[0], datalinks[1], definitionData, languageData, "A"));
            }

            if (selectedIO.HasFlag(DpiAbcdIoEnable.DatalinkB))
            {
                outTags.AddRange(GenerateEnglishCommIoTagData(recordBuffer, datalinks[2], datalinks[3], definitionData, languageData, "B"));
            }

            if (selectedIO.HasFlag(DpiAbcdIoEnable.DatalinkC))
            {
                outTags.AddRange(GenerateEnglishCommIoTagData(recordBuffer, datalinks[4], datalinks[5], definitionData, languageData, "C"));
            }

            if (selectedIO.HasFlag(DpiAbcdIoEnable.DatalinkD))
            {
                outTags.AddRange(GenerateEnglishCommIoTagData(recordBuffer, datalinks[6], datalinks[7], definitionData, languageData, "D"));
            }

            return new Response<IList<StdDrive.CommIo.IStdDriveCommIoTag>>(outTags, DateTime.MinValue);
        }

        /// <summary>
        /// Builds one letter pair. If either lookup fails, the whole letter is dropped, including a
        /// first tag already built, and an empty list is returned instead of an error, so other
        /// letters still get generated.
        /// </summary>
        private IList<StdDrive.CommIo.IStdDriveCommIoTag> GenerateEnglishCommIoTagData(Dictionary<Tuple<ModuleId, Guid>, Tuple<RecordInfo, RecordInfo>> recordBuffer, StdDrive.CommIo.IStdDriveDatalinkValue firstDatalink, StdDrive.CommIo.IStdDriveDatalinkValue secondDatalink, ParameterDefinitionData definitionData, ParameterLanguageData languageData, string datalinkLetter)
        {
            var output = new List<StdDrive.CommIo.IStdDriveCommIoTag>();
            Response<StdDrive.CommIo.IStdDriveCommIoTag> tag;
            bool skipNext;

            tag = GenerateEnglishCommIoTagData(firstDatalink, recordBuffer, definitionData, languageData, datalinkLetter, true, out skipNext);

            if (!tag.Result.IsSuccess())
            {
                return new List<StdDrive.CommIo.IStdDriveCommIoTag>();
            }
            output.Add(tag.Data);

            if (!skipNext)
            {
                tag = GenerateEnglishCommIoTagData(secondDatalink, recordBuffer, definitionData, languageData, datalinkLetter, false, out skipNext);
                if (!tag.Result.IsSuccess())
                {
                    return new List<StdDrive.CommIo.IStdDriveCommIoTag>();
                }
                output.Add(tag.Data);
            }

            return output;
        }

        /// <summary>
        /// Uses the parameter's default-language name, type and maximum. Without a DPI item, the
        /// name is null, the type falls back to Int16 and no enum text is passed; a zero link value
        /// becomes an undefined tag later.
        /// </summary>
        private StdDrive.CommIo.IStdDriveCommIoTag GenerateCommIoTagData(StdDrive.CommIo.IStdDriveDatalinkValue datalink, string datalinkLetter, bool isFirstInLetterGroup, out bool skipNext)
        {
            uint value = datalink.Data.Value;
            IStdDriveParameterItem item;

            datalink.TryGetParameter(value, out item);

            var dpiItem = item as IDpiParameterItem;
            string name = null;
            DpiParameterType type = DpiParameterType.Int16;
            uint maximum = 0;
            IDictionary<byte, string> enumText = null;

            if (dpiItem.IsNotNull())
            {
                name = dpiItem.Name.Default.Value;
                type = dpiItem.InternalValue.Data.Value.ParameterType;
                maximum = dpiItem.MaximumInternalData.Data.Value.GetUIntToWrite();
                enumText = (dpiItem as IDpiParameterItemEnum)?.EnumValues;
            }

            return GenerateCommIoTagData(datalink, name, type, maximum, enumText, datalinkLetter, isFirstInLetterGroup, out skipNext);
        }

        /// <summary>
        /// A parameter number of 0 skips the lookup, leaving the type Invalid and the name null.
        /// The tag builder then treats the zero value as undefined. On a failed lookup, skipNext is
        /// reset to false and only the failure is returned.
        /// </summary>
        private Response<StdDrive.CommIo.IStdDriveCommIoTag> GenerateEnglishCommIoTagData(StdDrive.CommIo.IStdDriveDatalinkValue datalink, Dictionary<Tuple<ModuleId, Guid>, Tuple<RecordInfo, RecordInfo>> recordBuffer, ParameterDefinitionData definitionData, ParameterLanguageData languageData, string datalinkLetter, bool isFirstInLetterGroup, out bool skipNext)
        {
            uint parameterNumber = datalink.Data.Value;
            IStdDriveParameterItem item;

            DpiParameterType type = DpiParameterType.Invalid;
            string name = null;
            uint maximum = 0;
            IDictionary<byte, string> enumText = null;

            if (parameterNumber > 0)
            {
                datalink.TryGetParameter(parameterNumber, out item);
                Result result = Series750CommIoClass.GetEnglishParameterTagInformation(item as IDpiBasicParameterItem, recordBuffer, out type, out name,
                    out maximum, out enumText);

                if (!result.IsSuccess())
                {
                    skipNext = false;
                    return new Response<StdDrive.CommIo.IStdDriveCommIoTag>(result);
                }
            }
            return
                new Response<StdDrive.CommIo.IStdDriveCommIoTag>(
                    GenerateCommIoTagData(datalink, name, type, maximum, enumText, datalinkLetter,
                        isFirstInLetterGroup, out skipNext), DateTime.MinValue);
        }

        /// <summary>
        /// Chooses the tag name and CIP type. Unassigned links (value 0) become placeholders such
        /// as "Undefined_B2", with the second argument set to true.
        /// </summary>
        private StdDrive.CommIo.IStdDriveCommIoTag GenerateCommIoTagData(StdDrive.CommIo.IStdDriveDatalinkValue datalink, string name, DpiParameterType type, uint maximum, IDictionary<byte, string> bitEnumerations, string datalinkLetter, bool isFirstInLetterGroup, out bool skipNext)
        {
            skipNext = false;
            String undefinedName = "Undefined_";
            if (isFirstInLetterGroup)
            {
                undefinedName += datalinkLetter + "1";
            }
            else
            {
                undefinedName += datalinkLetter + "2";
            }

            // With 4-byte links, each link carries a full 32-bit value, so every tag is DWORD,
            // REAL or DINT and skipNext stays false.
            if (ByteSizeofDatalinks == 4)
            {
                if (datalink.Data.Value == 0)
                {
                    return new StdDrive.CommIo.StdDriveCommIoTag(undefinedName, true, CipDataType.DINT, datalink);
                }
                switch (type)
                {
                    case DpiParameterType.Bool_8:
                    case DpiParameterType.Bool_16:
                    case DpiParameterType.Bool_32:
                        return new StdDrive.CommIo.StdDriveCommIoTag(name, false, CipDataType.DWORD, datalink, Series750CommIoClass.GetEnumText(maximum, bitEnumerations));
                    case DpiParameterType.Single:
                        return new StdDrive.CommIo.StdDriveCommIoTag(name, false, CipDataType.REAL, datalink);
                    default:
                        return new StdDrive.CommIo.StdDriveCommIoTag(name, false, CipDataType.DINT, datalink);
                }
            }

            if (datalink.Data.Value == 0)
            {
                return new StdDrive.CommIo.StdDriveCommIoTag(undefinedName, true, CipDataType.INT, datalink);
            }

            // With 2-byte links, a 32-bit type in the first link of a pair takes both words and
            // sets skipNext. In the second link, the same type gets a 16-bit WORD or INT tag.
            switch (type)
            {
                case DpiParameterType.Bool_8:
                case DpiParameterType.Bool_16:
                    return new StdDrive.CommIo.StdDriveCommIoTag(name, false, CipDataType.WORD, datalink, Series750CommIoClass.GetEnumText(maximum, bitEnumerations));
                case DpiParameterType.Bool_32:
                    if (isFirstInLetterGroup)
                    {
                        skipNext = true;
                        return new StdDrive.CommIo.StdDriveCommIoTag(name, false, CipDataType.DWORD, datalink, Series750CommIoClass.GetEnumText(maximum, bitEnumerations));
                    }
                    return new StdDrive.CommIo.StdDriveCommIoTag(name, false, CipDataType.WORD, datalink, Series750CommIoClass.GetEnumText(maximum, bitEnumerations));
                case DpiParameterType.Single:
                    if (isFirstInLetterGroup)
                    {
                        skipNext = true;
                        return new StdDrive.CommIo.StdDriveCommIoTag(name, false, CipDataType.REAL, datalink);
                    }
                    return new StdDrive.CommIo.StdDriveCommIoTag(name, false, CipDataType.INT, datalink);
                case DpiParameterType.Int32:
                    if (isFirstInLetterGroup)
                    {
                        skipNext = true;
                        return new StdDrive.CommIo.StdDriveCommIoTag(name, false, CipDataType.DINT, datalink);
                    }
                    return new StdDrive.CommIo.StdDriveCommIoTag(name, false, CipDataType.INT, datalink);
                default:
                    return new StdDrive.CommIo.StdDriveCommIoTag(name, false, CipDataType.INT, datalink);
            }
        }

        /// <summary>
        /// Copied from the host in UpdateHostIoLink. It stays 0 when there is no host, so tag
        /// generation uses the 2-byte rules.
        /// </summary>
        public uint ByteSizeofDatalinks { get; private set; }

        public IDpiAbcdNetworkEnableValue ControllerIoConfig { get; private set; }

        public IDpiAbcdNetworkEnableValue ControllerIoActual { get; private set; }

        /// <summary>
        /// Boot mode is the only condition that makes this class unsupported, and Initialize checks
        /// it first.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                return !DeviceInfo.SupportBits.Data.Value.HasFlag(DpiProductSupportOptions.DeviceInBootMode);
            }
        }

        /// <summary>
        /// Returns a new four-element array on each read. Initialize uses it to register the upload
        /// and download adapter.
        /// </summary>
        public IEnumerable<Guid> SecondaryKeys
        {
            get
            {
                return new[]
                {
                    typeof(IStdDriveCommIoClass).GUID,
                    typeof(IDpiCommIoDLEnableClass).GUID,
                    typeof(IDpiCommIoEnabledSetClass).GUID,
                    typeof(IDpiCommIoClass).GUID
                };
            }
        }

        /// <summary>
        /// Returns both links of every enabled letter in A–D order, with no 32-bit pair skipping.
        /// For example, with A and D enabled this yields positions 0, 1, 6 and 7.
        /// </summary>
        public IEnumerable<StdDrive.CommIo.IStdDriveDatalinkValue> EnabledToDeviceDatalinks
        {
            get
            {
                // first determine how many links are in use.
                var validLinks = ControllerIoConfig.Data.Value;
                var outputLinks = new List<StdDrive.CommIo.IStdDriveDatalinkValue>();

                var datalinks = ToDeviceDatalinks;
                if (validLinks.HasFlag(DpiAbcdIoEnable.DatalinkA))
                {
                    outputLinks.Add(datalinks[0]);
                    outputLinks.Add(datalinks[1]);
                }
                if (validLinks.HasFlag(DpiAbcdIoEnable.DatalinkB))
                {
                    outputLinks.Add(datalinks[2]);
                    outputLinks.Add(datalinks[3]);
                }
                if (validLinks.HasFlag(DpiAbcdIoEnable.DatalinkC))
                {
                    outputLinks.Add(datalinks[4]);
                    outputLinks.Add(datalinks[5]);
                }
                if (validLinks.HasFlag(DpiAbcdIoEnable.DatalinkD))
                {
                    outputLinks.Add(datalinks[6]);
                    outputLinks.Add(datalinks[7]);
                }
                return outputLinks;
            }
        }
        public IEnumerable<StdDrive.CommIo.IStdDriveDatalinkValue> EnabledToNetworkDatalinks
        {
            get
            {
                // first determine how many links are in use.
                var validLinks = ControllerIoConfig.Data.Value;
                var outputLinks = new List<StdDrive.CommIo.IStdDriveDatalinkValue>();
                var datalinks = ToNetworkDatalinks;
                if (validLinks.HasFlag(DpiAbcdIoEnable.DatalinkA))
                {
                    outputLinks.Add(datalinks[0]);
                    outputLinks.Add(datalinks[1]);
                }
                if (validLinks.HasFlag(DpiAbcdIoEnable.DatalinkB))
                {
                    outputLinks.Add(datalinks[2]);
                    outputLinks.Add(datalinks[3]);
                }
                if (validLinks.HasFlag(DpiAbcdIoEnable.DatalinkC))
                {
                    outputLinks.Add(datalinks[4]);
                    outputLinks.Add(datalinks[5]);
                }
                if (validLinks.HasFlag(DpiAbcdIoEnable.DatalinkD))
                {
                    outputLinks.Add(datalinks[6]);
                    outputLinks.Add(datalinks[7]);
                }
                return outputLinks;
            }
        }

        /// <summary>
        /// For each controller parameter of the requested record kind (config or volatile), writes
        /// the saved value. When the key is missing, the parameter is either skipped or reset to
        /// its offline default. The host then applies its own share of the data.
        /// </summary>
        public void SetLiveData(CommIoLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            var loadConfigs = data.RecordType.HasFlag(RecordTypes.ConfigNvsData);
            var loadOfflines = data.RecordType.HasFlag(RecordTypes.VolatileData);
            var loadFactoryDefaults = options.HasAnyFlag(SetLiveDataOptions.None);

            foreach (IDpiParameterItem param in GetCommIoParametersForThisPort(StdDrive.CommIo.IoParameterSetType.Controller))
            {
                if ((param.IsConfigParameter && loadConfigs) || (!param.IsConfigParameter && loadOfflines))
                {
                    // The key is built the same way as in GetLiveData, with the virtual-device
                    // flag false, so saved values match.
                    var key = new IoParameterKey(param.Manager.PortNumber, param.Instance, false,
                        false, false);

                    uint def;
                    if (!data.ParameterValues.TryGetValue(key, out def))
                    {
                        // When loadFactoryDefaults is true, a missing key leaves the parameter
                        // unchanged instead of resetting it.
                        if (loadFactoryDefaults)
                        {
                            continue;
                        }
                        def = param.DefaultInternalData.OfflineDefault.Value.GetUIntToWrite();
                    }

                    // Converts the stored raw uint back to the parameter's internal value and
                    // stamps it with the caller's time and updater.
                    param.InternalValue.SetData(param.GetInternalValue(def), utcTimeStamp, updater);
                }
            }

            m_hostClass?.SetLiveData(data, options, utcTimeStamp, updater);
        }

        /// <summary>
        /// Collects controller parameters of the requested record kinds, skipping values equal to
        /// their default unless loadFactoryDefaults is set, then appends the host's values to the
        /// same dictionary.
        /// </summary>
        public CommIoLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            var loadConfigs = loadTypes.HasFlag(RecordTypes.ConfigNvsData);
            var loadOfflines = loadTypes.HasFlag(RecordTypes.VolatileData);
            var loadFactoryDefaults = options.HasAnyFlag(GetLiveDataOptions.None);

            var hostClass = m_hostClass;
            var ioParams = GetCommIoParametersForThisPort(StdDrive.CommIo.IoParameterSetType.Controller);

            // Returns null when unsupported, with no host, or when there are no I/O parameters;
            // callers must handle null.
            if (!IsSupported || hostClass.IsNull() || (!hostClass.IsSupported) || ioParams.Count == 0)
            {
                return null;
            }

            var ourData = new CommIoLiveData();
            ourData.RecordType = loadTypes;
            ourData.Version = ObjectVersion;
            // Each parameter is keyed by port number and instance, so a value saved here is found
            // by SetLiveData under the same key.
            foreach (var param in ioParams)
            {
                if ((param.IsConfigParameter && loadConfigs) || (!param.IsConfigParameter && loadOfflines))
                {
                    var value = param.InternalValue.Data.Value.GetUIntToWrite();
                    var defaultValue = param.DefaultInternalData.Data.Value.GetUIntToWrite();

                    // don't send defaults unless sending them all.
                    if (loadFactoryDefaults || (value != defaultValue))
                    {
                        var key = new IoParameterKey(param.Manager.PortNumber, param.Instance, false, false, false);
                        ourData.ParameterValues[key] = value;
                    }
                }
            }

            // The host is asked with the same record types and options, so both sides apply the
            // same default filtering.
            var hostData = hostClass.GetLiveData(loadTypes, options);

            ourData.ParameterValues.AddRange(hostData.ParameterValues);

            return ourData;
        }

        /// <summary>
        /// Only the Controller set adds parameters; any other type gives an empty list. The HashSet
        /// drops duplicates when config and actual share a parameter.
        /// </summary>
        private List<IDpiBasicParameterItem> GetCommIoParametersForThisPort(StdDrive.CommIo.IoParameterSetType type)
        {
            var outputParameters = new HashSet<IDpiBasicParameterItem>();

            if (type.HasAnyFlag(StdDrive.CommIo.IoParameterSetType.Controller))
            {
                // add in the Io configuration values.
                outputParameters.Add(ControllerIoActual.ControllerIOParameter);
                outputParameters.Add(ControllerIoConfig.ControllerIOParameter);
                outputParameters.Add(ControllerIoConfig.MasterSlaveInputParameter);
                outputParameters.Add(ControllerIoConfig.MasterSlaveOutputParameter);
                // Drops the null entries left by master/slave parameters that are absent from the
                // catalog.
                outputParameters.Remove(null);
            }

            return outputParameters.ToList();
        }

        /// <summary>
        /// Returns this port's parameters first, then the host's. When the host is missing or not a
        /// communication class, only the local parameters are returned.
        /// </summary>
        public List<IDpiBasicParameterItem> GetCommIoParameters(StdDrive.CommIo.IoParameterSetType type)
        {
            return GetCommIoParametersForThisPort(type).Concat((m_hostClass as IDpiCommunicationClass)?.GetCommIoParameters(type) ?? new List<IDpiBasicParameterItem>()).ToList();
        }
    }
}
