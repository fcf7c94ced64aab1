/*
 * Holds a drive's communication-I/O datalink lists and exposes them as live data, controller tag
 * lists and parameter-blocking hooks. A static constructor registers type-level adapters.
 * Initialize registers per-instance compare and upload/download adapters, then binds a host I/O
 * object. At port 0 or on a multi-drive node the host comes from the owner's own data and the
 * drive-side lists are copied. Otherwise the host comes from the node's primary module, with
 * option-side lists that are refreshed whenever the port arrangement changes. Live data, tag
 * generation and parameter blocking all go through that host, so most members do little or nothing
 * while Host is null.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.DPI;
using LORLEVEX.Utilities;
using System.Linq;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Model.DSI.Parameters;
using System.Globalization;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.DSI.CommIo
{
    internal class HsDsiCommIoClass : DsiModuleData, IHsDsiCommIoClass, IMultiKeyModuleData
    {
        internal const string IHsDsiCommIoGuid = "980366FF-77CF-453D-8990-3C384BD92E57";

        /// <summary>
        /// Runs once per type before first use. The download adapter here is built with a null
        /// module, unlike the per-instance adapter that Initialize creates with this object.
        /// </summary>
        static HsDsiCommIoClass()
        {
            Adapters.RecordDownloadAdapters[new DataToConnectionId(typeof(IHsDsiCommIoClass).GUID, typeof(DpiMessage).GUID)] = new HsDsiCommIoUploadDownloadAdapter(null);
            Adapters.LiveUtilityAdapters[typeof(IHsDsiCommIoClass).GUID] = new HsDsiCommIoLiveUtilityAdapter();
        }


        /// <summary>
        /// Every instance shares the same data identity, because the base receives the GUID from
        /// IHsDsiCommIoGuid.
        /// </summary>
        public HsDsiCommIoClass() :
            base(new Guid(IHsDsiCommIoGuid))
        { }
        #region ILiveObject Members

        #region IModuleData Members

        protected override Version ObjectVersion
        {
            // Returned by Initialize on success and stamped into every record built by
            // GetLiveData.
            get { return Version2_PF520; }
        }


        /// <summary>
        /// CommIo has no shared parameters, it's a list of datalinks
        /// </summary>
        public bool HasSharedIoParameters => false;

        /// <summary>
        /// Checked by Initialize and GetLiveData before any other work, so a boot-mode drive gets
        /// no adapters and no live data.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                //BootMode drives that don't contain a valid instance type don't support a CommIo File.
                if (DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.BootMode))
                    return false;
                return true;
            }
        }

        #region Schema Definitions

        /// <summary>
        /// Validate that the DL values in this IO object are valid (net -> device DLs, device -> net DLs are valid).
        /// </summary>
        public bool IsValidDatalinks
        {
            // Each datalink validates its own current value. The first one that gives a
            // non-success result, or reports any side effect, makes the whole set invalid. Two
            // empty lists count as valid.
            get
            {
                // Check to-device DLs.
                foreach (var dl in ToDeviceDatalinks)
                {
                    var check = dl.Validate(dl.Data.Value);
                    if (check.Result != Result.GetSuccessResult() || check.SideEffects.Count > 0)
                        return false;
                }

                // Check to-network DLs.
                foreach (var dl in ToNetworkDatalinks)
                {
                    var check = dl.Validate(dl.Data.Value);
                    if (check.Result != Result.GetSuccessResult() || check.SideEffects.Count > 0)
                        return false;
                }

                return true;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Created only on the branch for a non-zero port on a single-drive node, so Dispose must
        /// check it for null.
        /// </summary>
        SingleSync m_portSync;

        /// <summary>
        /// The order matters. The base is initialized first, and an unsupported drive returns
        /// Version0 before any adapter is registered. A successful run returns ObjectVersion. A
        /// non-zero single-drive port also returns Version0 when the primary module has no host.
        /// </summary>
        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);
            if (!IsSupported)
                return Math2.Version0;

            Owner.CompareCacheAdapters[DataGuid] = new HsDsiCommIoLiveCompareAdapter(this);

            // One adapter instance, bound to this object, serves both the upload and the download
            // port under DataGuid.
            var hsDlUploadAdapter = new HsDsiCommIoUploadDownloadAdapter(this);
            DeviceInfo.UploadPort.AllUploadAdapters.Add(DataGuid, hsDlUploadAdapter);
            DeviceInfo.DownloadPort.AllDownloadAdapters.Add(DataGuid, hsDlUploadAdapter);

            // Here the host is the owner's own host object, and the drive-side (Drv) lists and
            // byte size are taken from it. If the owner has no host, Host and both lists stay null
            // and ByteSizeofDatalinks keeps its default of 0, yet Initialize still succeeds.
            if (Port == 0 || Node.IsMultiDrive)
            {
                IHsDsiHostIoClass host;
                if (Owner.Data.TryGetValue(out host))
                {
                    Host = host;
                    // ToList takes a snapshot, so later changes to the host's enumerables are not
                    // seen until the lists are read again.
                    ToDeviceDatalinks = Host.ToDriveDrvDatalinks.ToList();
                    ToNetworkDatalinks = Host.ToNetworkDrvDatalinks.ToList();
                    ByteSizeofDatalinks = Host.CatalogData.ByteSizeofDatalinks;
                }
            }
            else
            {
                // The sync is created before the first UpdateHostDL call. Each later
                // port-arrangement change runs Node_PortsChanged, which rebinds the host and the
                // option-side lists.
                m_portSync = SingleSync.Create(Node.PortManagement, Node_PortsChanged);
                if (!UpdateHostDL())
                    return Math2.Version0;
            }
            // Subscribed only on success paths; an early return of Version0 leaves the event
            // untouched.
            Owner.AllModuleDataInitialized += Owner_AllModuleDataInitialized;

            return ObjectVersion;
        }

        private void Owner_AllModuleDataInitialized(object sender, EventArgs e)
        {
            // If no compare adapter exists yet for the parameters class, a new one wrapping null
            // is added. Otherwise the existing adapter is wrapped by the new one, so both stay in
            // the chain.
            Owner.CompareCacheAdapters.AddOrUpdate(typeof(IDsiParametersClass).GUID,
                new CommIoLiveParameterCompareAdapter(this, null),
                (guid, oldAdapter) => new CommIoLiveParameterCompareAdapter(this, oldAdapter));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && m_portSync.IsNotNull())
            {
                m_portSync.Close();
            }
        }

        private void Node_PortsChanged(Datum<FullPortArrangement> data, UpdatedDataSet updater)
        {
            // The bool result is ignored here. A failed rebind still clears Host and both lists.
            UpdateHostDL();
        }

        /// <summary>
        /// Uses the primary module's option-side (Opt) lists, unlike the Drv lists used at port 0.
        /// A missing primary module, or one without host data, leaves Host and both lists null and
        /// returns false. ByteSizeofDatalinks is never changed here.
        /// </summary>
        private bool UpdateHostDL()
        {
            IHsDsiHostIoClass host;
            if (Node.PrimaryModule.IsNull() || Node.PrimaryModule.Data.TryGetValue(out host) == false)
            {
                ToDeviceDatalinks = null;
                ToNetworkDatalinks = null;
                Host = null;
                return false;
            }

            Host = host;
            ToDeviceDatalinks = Host.ToDriveOptDatalinks.ToList();
            ToNetworkDatalinks = Host.ToNetworkOptDatalinks.ToList();

            return true;
        }

        protected override CacheableObject CloneWithoutData()
        {
            return new HsDsiCommIoClass();
        }

        /// <summary>
        /// Only parameters from the currently blocked set are touched. The record's type flags pick
        /// config parameters, non-config parameters or both.
        /// </summary>
        public void SetLiveData(HsDsiCommIoLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            var isConfig = (data.RecordType & RecordTypes.ConfigNvsData) == RecordTypes.ConfigNvsData;
            var isOperating = (data.RecordType & RecordTypes.VolatileData) == RecordTypes.VolatileData;
            // With this flag set, parameters missing from the record are left as they are. With it
            // clear, they are reset to their stored default.
            var defaultToData = options.HasAnyFlag(SetLiveDataOptions.None);
            foreach (var param in GetCommIoParameters(m_blockingSet))
            {
                // A parameter passes only when it is a config parameter and the record is
                // ConfigNvsData, or a non-config parameter and the record is VolatileData. A
                // config-only record therefore skips every operating parameter.
                if (!(param.IsConfigParameter && isConfig) && !(!param.IsConfigParameter && isOperating))
                    continue;
                ushort value;
                if (!data.ParameterValues.TryGetValue(param.Instance, out value))
                {
                    if (defaultToData)
                        continue;
                    value = (ushort)param.DefaultInternalData.Data.Value.Value;
                }
                // The stored 16-bit value is converted to the parameter's internal form before
                // being set with the caller's options, timestamp and updater.
                param.InternalValue.SetDataOrDefault(param.GetInternalValue(value), options, utcTimeStamp, updater);
            }
        }


        /// <summary>
        /// Builds the mirror of SetLiveData's input. Parameters are filtered by the same
        /// config/volatile rule and keyed by instance. Returns null for an unsupported drive.
        /// </summary>
        public HsDsiCommIoLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            if (!IsSupported)
                return null;
            var data = new HsDsiCommIoLiveData();
            data.RecordType = loadTypes;
            data.Version = ObjectVersion;
            var isConfig = loadTypes.HasFlag(RecordTypes.ConfigNvsData);
            var isOperating = loadTypes.HasFlag(RecordTypes.VolatileData);
            var defaultToData = options.HasAnyFlag(GetLiveDataOptions.None);

            foreach (var param in GetCommIoParameters(m_blockingSet))
            {
                if (!(param.IsConfigParameter && isConfig) && !(!param.IsConfigParameter && isOperating))
                    continue;
                var value = param.InternalValue.Data.Value.Value;
                var defaultValue = param.DefaultInternalData.Data.Value.Value;
                // Without the flag, values equal to their default are left out. SetLiveData with
                // the flag clear restores those defaults, so the round trip keeps them.
                if (!defaultToData && value == defaultValue)
                    continue;
                // Each value is stored as a ushort under the parameter's instance number. A later
                // parameter with the same instance replaces the earlier one.
                data.ParameterValues[param.Instance] = (ushort)value;
            }
            return data;
        }
        /// <summary>
        /// Set by Initialize or UpdateHostDL; null when no host was found.
        /// </summary>
        public IHsDsiHostIoClass Host { get; private set; }

        /// <summary>
        /// Changing data is looked up in the host; without a host nothing is found.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            // A local copy keeps the null check and the call on the same reference, even if a port
            // change rebinds Host in between.
            var host = Host;
            if (host.IsNull())
            {
                changingData = null;
                return false;
            }
            return host.TryGetChangingData(pathId, out changingData);
        }

        public override string Description => Properties.Resources.Datalinks_Description;

        public IList<IStdDriveDatalinkValue> ToDeviceDatalinks { get; private set; }
        public IList<IStdDriveDatalinkValue> ToNetworkDatalinks { get; private set; }
        public uint ByteSizeofDatalinks { get; private set; }

        /// <summary>
        /// Returta a list of the defined CommIoTag Datalinks
        /// </summary>
        public IList<IStdDriveCommIoTag> GenerateToControllerCommIoTagData()
        {
            // Tags for the controller's input come from the to-network datalinks. Null or empty
            // lists give an empty tag list.
            var tags = new List<IStdDriveCommIoTag>();
            if (!ToNetworkDatalinks.IsNullOrEmpty())
            {
                tags.AddRange(GenerateDatalinkCommIoTagData(ToNetworkDatalinks));
            }
            return tags;
        }

        /// <summary>
        /// Returta a list of the defined CommIoTag Datalinks
        /// </summary>
        public IList<IStdDriveCommIoTag> GenerateFromControllerCommIoTagData()
        {
            // Tags for the controller's output come from the to-device datalinks. Null or empty
            // lists give an empty tag list.
            var tags = new List<IStdDriveCommIoTag>();
            if (!ToDeviceDatalinks.IsNullOrEmpty())
            {
                tags.AddRange(GenerateDatalinkCommIoTagData(ToDeviceDatalinks));
            }
            return tags;
        }

        /// <summary>
        /// Returta a list of the defined English CommIoTag Datalinks
        /// </summary>
        public Response<IList<IStdDriveCommIoTag>> GenerateEnglishToControllerCommIoTagData()
        {
            // No datalinks is a success with an empty list, not a failure.
            var tags = new List<IStdDriveCommIoTag>();
            if (ToNetworkDatalinks.IsNullOrEmpty())
            {
                return new Response<IList<IStdDriveCommIoTag>>(tags);
            }
            else
                return GenerateEnglishDatalinkCommIoTagData(ToNetworkDatalinks);
        }

        /// <summary>
        /// Returta a list of the defined English CommIoTag Datalinks
        /// </summary>
        public Response<IList<IStdDriveCommIoTag>> GenerateEnglishFromControllerCommIoTagData()
        {
            // No datalinks is a success with an empty list, not a failure.
            var tags = new List<IStdDriveCommIoTag>();
            if (ToDeviceDatalinks.IsNullOrEmpty())
            {
                return new Response<IList<IStdDriveCommIoTag>>(tags);
            }
            else
                return GenerateEnglishDatalinkCommIoTagData(ToDeviceDatalinks);
        }

        /// <summary>
        /// Tags stop at the last non-zero datalink, but zero datalinks before it still produce
        /// placeholder tags. For example, values [5, 0, 7, 0, 0] give lastIndex 2 and three tags,
        /// the middle one a placeholder.
        /// </summary>
        private ICollection<IStdDriveCommIoTag> GenerateDatalinkCommIoTagData(IList<IStdDriveDatalinkValue> dataLinks)
        {
            var tags = new List<IStdDriveCommIoTag>();

            int lastIndex = FindLastDataLinkIndex(dataLinks);
            if (lastIndex < 0)
                return tags;

            for (int i = 0; i <= lastIndex; i++)
            {
                var dlValue = dataLinks[i].Data.Value;
                IStdDriveParameterItem paramBase;
                // If the lookup gives nothing that is an IDsiParameterItem, param becomes null and
                // GenerateCommIoTagData returns a placeholder tag.
                dataLinks[i].TryGetParameter(dlValue, out paramBase);
                var param = paramBase as IDsiParameterItem;
                tags.Add(GenerateCommIoTagData(param, dataLinks[i]));
            }
            return tags;
        }

        /// <summary>
        /// Same trailing-zero rule, but names and types come from the primary module's parameter
        /// database and its English language store. A missing database, or the first tag that
        /// fails, ends the call with that failure and discards any tags already built.
        /// </summary>
        private Response<IList<IStdDriveCommIoTag>> GenerateEnglishDatalinkCommIoTagData(IList<IStdDriveDatalinkValue> dataLinks)
        {
            var tags = new List<IStdDriveCommIoTag>();

            int lastIndex = FindLastDataLinkIndex(dataLinks);
            if (lastIndex < 0)
                return new Response<IList<IStdDriveCommIoTag>>(tags);

            ParametersDefinitionData dbParams;
            ParametersLanguageData parallelparams;
            RecordInfo baseDB;

            // Requires Node.PrimaryModule to be present. Both lookups use its ModuleId and the
            // parameters data GUID.
            ModuleData.TryGetDatabaseInfo((ModuleId)Node.PrimaryModule.ModuleId, Parameters.DataGuid, out baseDB);
            dbParams = baseDB as ParametersDefinitionData;
            if (dbParams.IsNull())
                return new Response<IList<IStdDriveCommIoTag>>(new
                    Result("No database for ID"));

            ModuleDataStore cache;
            Node.PrimaryModule.DisplayLanguage.LanguageDataAccess.TryGetStore(StdDriveHelper.GetLanguageFileName(StdDriveLanguage.English), out cache);
            UdcStoreHeader header;
            // When no English store is found, the null-conditional skips this lookup.
            cache?.TryGetModuleData(Parameters.DataGuid, RecordTypes.Database, StdDriveAdapters.IudxLangAdapters[Parameters.DataGuid], out header, out baseDB);
            parallelparams = baseDB as ParametersLanguageData;
            if (parallelparams.IsNull())
                return new Response<IList<IStdDriveCommIoTag>>(new
                    Result("No English database for ID"));

            for (int i = 0; i <= lastIndex; i++)
            {
                // The datalink value is the parameter number that keys both dictionaries. Missing
                // entries become the default, which GenerateEnglishCommIoTagData reports as
                // "missing data".
                var dlValue = (ushort)dataLinks[i].Data.Value;
                var result = GenerateEnglishCommIoTagData(dbParams.Parameters.TryGetValueOrDefault(dlValue), parallelparams.Parameters.TryGetValueOrDefault(dlValue), dataLinks[i]);
                if (!result.Result.IsSuccess())
                    return new Response<IList<IStdDriveCommIoTag>>(result.Result);
                tags.Add(result.Data);
            }
            return new Response<IList<IStdDriveCommIoTag>>(tags);
        }

        /// <summary>
        /// A zero datalink or a null parameter gives an unnamed UINT placeholder whose second
        /// argument is true. BitEnum maps to WORD with per-bit names, Boolean and SignedShort map
        /// to INT, and UnsignedShort and any other type fall through to UINT.
        /// </summary>
        private IStdDriveCommIoTag GenerateCommIoTagData(IDsiParameterItem param, IStdDriveDatalinkValue datalink)
        {
            if (datalink.Data.Value == 0 || param.IsNull())
            {
                return new StdDriveCommIoTag(String.Empty, true, CipDataType.UINT);
            }
            else
            {
                DsiParameterType paramType = param.Descriptor.Data.Value.ParameterType;
                switch (param.Descriptor.Data.Value.ParameterType)
                {
                    case DsiParameterType.BitEnum:
                        return new StdDriveCommIoTag(param.Name.Data.Value, false, CipDataType.WORD, datalink, GetEnumText((IDsiParameterItemEnum)param));
                    case DsiParameterType.Boolean:
                    case DsiParameterType.SignedShort:
                        return new StdDriveCommIoTag(param.Name.Data.Value, false, CipDataType.INT, datalink);
                    case DsiParameterType.UnsignedShort:
                    default:
                        break;
                }
                return new StdDriveCommIoTag(param.Name.Data.Value, false, CipDataType.UINT, datalink);
            }
        }

        /// <summary>
        /// Same type mapping as GenerateCommIoTagData, but returns failures instead of
        /// placeholders. A zero datalink still gives the placeholder. A missing definition or
        /// language item fails, and a BitEnum fails unless its language item carries enumerations.
        /// The bit count comes from the definition's Maximum.
        /// </summary>
        private Response<IStdDriveCommIoTag> GenerateEnglishCommIoTagData(ParametersDefinitionItemData databaseData, ParametersLanguageItemData languageData, IStdDriveDatalinkValue datalink)
        {
            if (datalink.Data.Value == 0)
            {
                return new Response<IStdDriveCommIoTag>(new StdDriveCommIoTag(String.Empty, true, CipDataType.UINT));
            }
            else if (databaseData.IsNull() || languageData.IsNull())
            {
                return new Response<IStdDriveCommIoTag>(new
                    Result("missing data"));
            }

            switch (databaseData.Descriptor.ParameterType)
            {
                case DsiParameterType.BitEnum:
                    if (!(languageData is ParametersLanguageItemEnumData))
                    {
                        return new Response<IStdDriveCommIoTag>(new
                            Result("Missing Bit information for parameter"));
                    }
                    return new Response<IStdDriveCommIoTag>(new StdDriveCommIoTag(languageData.Name, false, CipDataType.WORD, datalink, GetEnumText((int)databaseData.Maximum, ((ParametersLanguageItemEnumData)languageData).Enumerations)));

                case DsiParameterType.Boolean:
                case DsiParameterType.SignedShort:
                    return new Response<IStdDriveCommIoTag>(new StdDriveCommIoTag(languageData.Name, false, CipDataType.INT, datalink));
                case DsiParameterType.UnsignedShort:
                default:
                    break;
            }
            return new Response<IStdDriveCommIoTag>(new StdDriveCommIoTag(languageData.Name, false, CipDataType.UINT, datalink));
        }

        /// <summary>
        /// Walks back from the end past zero values. Returns -1 for an empty list or a list of all
        /// zeros.
        /// </summary>
        private int FindLastDataLinkIndex(IList<IStdDriveDatalinkValue> dataLinks)
        {
            int lastIndex = dataLinks.Count - 1;
            while (lastIndex >= 0 && dataLinks[lastIndex].Data.Value == 0)
            {
                --lastIndex;
            }
            return lastIndex;
        }

        private List<string> GetEnumText(IDsiParameterItemEnum param)
        {
            // A null parameter gives null text rather than an empty list.
            if (param.IsNull())
                return null;
            else
                return GetEnumText(param.MaximumInternalData.Data.Value.Value, param.EnumValues);
        }

        /// <summary>
        /// Produces one name per bit position, from 0 up to and including the value
        /// MostSignificantBitSet returns for the maximum. If that value is 3, four names are
        /// produced, for bits 0 to 3. A bit without an enumeration entry gets the Bit_Enum resource
        /// text formatted with its number.
        /// </summary>
        private List<string> GetEnumText(int maxInternalValue, IDictionary<byte, string> enumerations)
        {
            var values = new List<string>();
            string value;
            int bits = ((uint)maxInternalValue).MostSignificantBitSet() + 1;
            for (byte i = 0; i < bits; i++)
            {
                if (!enumerations.TryGetValue(i, out value))
                {
                    value = String.Format(CultureInfo.CurrentCulture, Properties.Resources.Bit_Enum, i.ToString(CultureInfo.CurrentCulture));
                }
                values.Add(value);
            }

            // Texts are grouped while each keeps its original index, and only groups with more
            // than one member are kept.
            var duplicatesKeys = from g in values
                                    .Select((t, i) => new { Index = i, Text = t })
                                    .GroupBy(g => g.Text)
                                 where g.Count() > 1
                                 select g;

            // Within each duplicate group the first text stays unchanged. The second gets count 1
            // appended, the third count 2, and so on, in list order.
            foreach (var duplicateKey in duplicatesKeys)
            {
                int count = 0;
                foreach (var index in duplicateKey)
                {
                    if (count > 0)
                    {
                        values[index.Index] += count.ToDecString();
                    }
                    ++count;
                }
            }

            return values;
        }
        #endregion

        #region Secondary Keys

        /// <summary>
        /// Lets this object also be found under the IStdDriveCommIoClass GUID.
        /// </summary>
        public IEnumerable<Guid> SecondaryKeys => new[] { typeof(IStdDriveCommIoClass).GUID };

        #region ICommIo Members

        #region Parameter Synchronization

        /// <summary>
        /// Selects the parameter set that GetLiveData and SetLiveData read and write.
        /// </summary>
        private IoParameterSetType m_blockingSet;

        public IoParameterSetType CurrentBlockType => m_blockingSet;

        /// <summary>
        /// The new set is stored locally and then passed on. When this object belongs to the
        /// connected module on a multi-drive node, the set goes to the comm I/O of every other
        /// port; the port-key check skips this port. Last, it goes to the host together with this
        /// port.
        /// </summary>
        public void BlockParameters(IoParameterSetType blockType, Result blockResult)
        {
            m_blockingSet = blockType;
            m_blockResult = blockResult;

            if (ReferenceEquals(Node.ConnectedModule, Owner) && Node.IsMultiDrive)
            {
                foreach (var port in Node.Ports)
                {
                    IStdDriveCommIoClass commIo;
                    if (port.Value.TryGetCommIo(out commIo) && port.Key != Port)
                        commIo.BlockParameters(m_blockingSet, blockResult);
                }
            }
            Host?.BlockParameters(m_blockingSet, blockResult, Port);
        }

        #endregion

        #region CompareClassNotParameters

        private IoParameterSetType m_compareClassNotParameters;
        private Result m_blockResult;

        /// <summary>
        /// Reading returns the local value only. Writing also pushes the value to the host when one
        /// is bound.
        /// </summary>
        public IoParameterSetType CompareClassNotParameters
        {
            get { return m_compareClassNotParameters; }
            set
            {
                m_compareClassNotParameters = value;
                var host = Host;
                if (host.IsNotNull())
                    host.CompareClassNotParameters = value;
            }
        }

        #endregion

        /// <summary>
        /// On a multi-drive node where this object belongs to the connected module, each other
        /// port's host is asked for its parameters under that port's key. This host's parameters
        /// are added last. The HashSet lists a parameter reported by several hosts only once, and
        /// the order of the returned list is not guaranteed.
        /// </summary>
        public List<IDsiParameterItem> GetCommIoParameters(IoParameterSetType type)
        {
            var @params = new HashSet<IDsiParameterItem>();
            if (ReferenceEquals(Node.ConnectedModule, Owner) && Node.IsMultiDrive)
            {
                foreach (var port in Node.Ports)
                {
                    IStdDriveCommIoClass commIo;
                    if (port.Value.TryGetCommIo(out commIo) && port.Key != Port)
                        @params.AddRange(((IHsDsiCommIoClass)commIo).Host?.GetCommIoParameters(type, port.Key));
                }
            }
            if (Host.IsNotNull())
                @params.AddRange(Host.GetCommIoParameters(type, Port));
            return @params.ToList();
        }
        #endregion

        #endregion
    }
}
