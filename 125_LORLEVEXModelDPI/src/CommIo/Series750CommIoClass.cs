/*
 * Models the datalink configuration of a communication adapter on a drive node: the ordered
 * parameter references the drive receives from the network and sends to it. Initialization builds
 * those datalink values from catalog data, registers adapters for upload, download and compare,
 * and hooks node events. The event handlers reset datalinks when port management removes a port or
 * changes a module identity, and block writes to datalink parameters while a controller-owned
 * block has failed. Tag generation turns each datalink into a controller I/O tag, named from live
 * parameter items or from the English language database. Live-data methods copy the blocked
 * parameter set to and from a CommIoLiveData record.
 */
using System;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using System.Collections.Generic;
using LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.DPI.CommIo
{
    internal class Series750CommIoClass : DpiModuleData, IDpiCommIoClass
    {
        /// <summary>
        /// Prefix of the PathId given to each to-device datalink; the datalink's index is appended
        /// so TryGetChangingData can find it again.
        /// </summary>
        private const string s_ToDeviceDatalinkPathPrefix = "ToDeviceDatalink_";
        /// <summary>
        /// Prefix of the PathId given to each to-network datalink, with the index appended in the
        /// same way.
        /// </summary>
        private const string s_ToNetworkDatalinkPathPrefix = "ToNetworkDatalink_";

        /// <summary>
        /// Composite format for a bit that has no enumeration text; the bit number fills the
        /// placeholder.
        /// </summary>
        private const string s_BitEnum = "Bit {0}";

        /// <summary>
        /// Each datalink is reported as four bytes through ByteSizeofDatalinks.
        /// </summary>
        private const uint s_ByteSizeOfSequentialDatalink = 4;

        /// <summary>
        /// Parameter set most recently passed to BlockParameters; None means no block, and it also
        /// selects which parameters the live-data methods copy.
        /// </summary>
        private IoParameterSetType m_blockingSet;
        /// <summary>
        /// Result handed to the write test for blocked parameters; only read while the controller
        /// block is attached.
        /// </summary>
        private Result m_blockingResult;

        /// <summary>
        /// Registers the class-wide adapters, all keyed by the IDpiCommIoClass GUID; the download
        /// adapter made here has no instance, while Initialize makes instance-bound ones.
        /// </summary>
        static Series750CommIoClass()
        {
            var baseGuid = typeof(IDpiCommIoClass).GUID;

            Adapters.CatalogAdapters[typeof(Series750CommIoClass)] =
                new Series750CommIoCatalogAdapter();

            Adapters.RecordDownloadAdapters[new DataToConnectionId(
                baseGuid, typeof(Utilities.Message.DpiMessage).GUID)] = 
                new CommIoUploadDownloadAdapter(null);

            IuxmlAdapters.IucxModuleDataLiveAdapters[baseGuid] =
                new CommIoLiveIuxmlAdapter();

            Adapters.LiveUtilityAdapters[baseGuid] = new CommIoLiveUtilityAdapter();
        }

        /// <summary>
        /// The datalink lists and parameter set start empty and writable; InitDataLinks fills and
        /// then wraps them.
        /// </summary>
        public Series750CommIoClass()
            : base(typeof(IDpiCommIoClass).GUID)
        {
            this.ToDeviceDatalinks = new List<IStdDriveDatalinkValue>();
            this.ToNetworkDatalinks = new List<IStdDriveDatalinkValue>();
            this.DatalinkParameters = new HashSet<ushort>();

        }


        public Series750CommIoCatalogData CatalogData { get; set; }

        public IList<IStdDriveDatalinkValue> ToDeviceDatalinks { get; private set; }

        public IList<IStdDriveDatalinkValue> ToNetworkDatalinks { get; private set; }

        public ISet<ushort> DatalinkParameters { get; set; }

        public bool HasSharedIoParameters { get { return false; } }

        /// <summary>
        /// A device in boot mode is never supported; otherwise support requires a virtual device or
        /// this module being the node's primary module.
        /// </summary>
        public override bool IsSupported
        {
            get 
            {
                if (DeviceInfo.SupportBits.Data.Value.HasFlag(DpiProductSupportOptions.DeviceInBootMode))
                {
                    return false;
                }
                else
                {
                    return DeviceInfo.IsVirtualDevice || Node.PrimaryModule == Owner;
                }
            }
        }

        public IoParameterSetType CurrentBlockType { get { return m_blockingSet; } }

        /// <summary>
        /// Fails as soon as one datalink's own current value does not validate to the success
        /// result (compared by reference) or validation proposes any side effect; to-device links
        /// are checked before to-network links.
        /// </summary>
        public bool IsValidDatalinks
        {
            get
            {
                foreach (var datalink in this.ToDeviceDatalinks)
                {
                    var response = datalink.Validate(datalink.Data.Value);
                    if (!ReferenceEquals(response.Result, Result.GetSuccessResult()) || response.SideEffects.Count > 0)
                    {
                        return false;
                    }
                }
                foreach (var datalink in this.ToNetworkDatalinks)
                {
                    var response = datalink.Validate(datalink.Data.Value);
                    if (!ReferenceEquals(response.Result, Result.GetSuccessResult()) || response.SideEffects.Count > 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Always four, from the constant, regardless of how many datalinks exist.
        /// </summary>
        public uint ByteSizeofDatalinks { get { return s_ByteSizeOfSequentialDatalink; } }

        /// <summary>
        /// Base initialization runs first; an unsupported module stops there and reports
        /// Math2.Version0 with no datalinks, adapters or event hooks.
        /// </summary>
        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);

            //return early if not supported
            if (!this.IsSupported)
            {
                return Math2.Version0;
            }
            this.InitDataLinks();

            // The compare adapter is keyed by this module's own data GUID so comparisons of this
            // data go through it.
            Owner.CompareCacheAdapters[DataGuid] = new CommIoLiveCompareAdapter(this);


            // One shared upload/download adapter is registered under every secondary key, so the
            // generic std-drive key and the DPI key both reach this instance.
            var commIoUpDownAdapter = new CommIoUploadDownloadAdapter(this);
            foreach (var secondaryKey in this.SecondaryKeys)
            {
                this.DeviceInfo.UploadPort.AllUploadAdapters.Add(secondaryKey, commIoUpDownAdapter);
                this.DeviceInfo.DownloadPort.AllDownloadAdapters.Add(secondaryKey, commIoUpDownAdapter);
            }

            // Both handlers stay attached for the object's lifetime; Dispose removes the
            // ValidateValue and TestCanWrite handlers.
            this.Node.ValidateValue += this.Node_ValidateValue;
            ((IModuleNode)this.Owner).AllModuleDataInitialized += this.Owner_AllModuleDataInitialized;

            return base.ObjectVersion;
        }

        /// <summary>
        /// Runs once every module's data exists, so a parameters compare adapter may already be
        /// present; if so it is wrapped by a new adapter that receives the old one, otherwise a new
        /// one is added with no predecessor.
        /// </summary>
        private void Owner_AllModuleDataInitialized(object sender, EventArgs e)
        {
            Owner.CompareCacheAdapters.AddOrUpdate(
                        typeof(IDpiParametersClass).GUID,
                        new CommIoLiveParameterCompareAdapter(this, null),
                        (guid, oldAdapter) => new CommIoLiveParameterCompareAdapter(this, oldAdapter));
        }

        /// <summary>
        /// Only port-management validations of at most one proposed arrangement are handled, and
        /// only while a parameter block is active; anything else returns without side effects.
        /// </summary>
        private void Node_ValidateValue(object sender, ValidateValueEventArgs e)
        {
            if (e.Element != Node.PortManagement)
            {
                return;
            }

            if (!e.ToValidate.AtMostXElements(1))
            {
                return;
            }

            if (m_blockingSet == IoParameterSetType.None)
            {
                return;
            }

            // Maps each port slot to the datalinks whose value points at a parameter on that slot;
            // disabled values are left out, so a port no datalink uses is skipped below.
            var portUsage = new Dictionary<byte, List<Series750DatalinkValue>>();

            foreach (var d in this.ToDeviceDatalinks.Concat(this.ToNetworkDatalinks).Cast<Series750DatalinkValue>())
            {
                var data = new DpiIndirect(null, d.Data.Value, false, String.Empty);
                if (!data.IsDisabled)
                {
                    List<Series750DatalinkValue> resultList;
                    if (!portUsage.TryGetValue(data.Slot, out resultList))
                    {
                        resultList = new List<Series750DatalinkValue>();
                        portUsage[data.Slot] = resultList;
                    }

                    resultList.Add(d);
                }
            }
            // Caches the sorted parameter numbers per new module identity so several changes to
            // the same identity read the database once.
            var validParameterLists = new Dictionary<DraroVioId, List<ushort>>();

            //Fix invalid data
            foreach (ValidateResponse<FullPortArrangement> cheValidateArrange in e.ToValidate)
            {

                //Based on this port change see if were changing too
                foreach (PortChange change in cheValidateArrange.Data.Changes)
                {
                    // Adding a port cannot invalidate an existing datalink, so added ports are
                    // ignored.
                    if (change.IsAdd)
                    {
                        continue;
                    }

                    List<Series750DatalinkValue> resultList;

                    if (!portUsage.TryGetValue(change.OriginalPort.Value, out resultList))
                    {
                        continue;
                    }
                    //Delete case
                    if (change.IsDelete)
                    {
                        foreach (var changingData in resultList)
                        {
                            cheValidateArrange.SideEffects.Add(changingData.WriteValueLine(0U));
                        }
                        continue;
                    }

                    //Id change case
                    if (!change.HasIdChange)
                    {
                        continue;
                    }

                    List<ushort> supportedParameters;
                    if (!validParameterLists.TryGetValue(change.NewId, out supportedParameters))
                    {
                        RecordInfo record;
                        // If no parameter definition exists for the new identity, the datalinks on
                        // that port are left unchanged.
                        if (!ModuleData.TryGetDatabaseInfo((ModuleId)change.NewId,
                            typeof(IDpiParametersClass).GUID, out record))
                        {
                            continue;   //This is actually probley a bad thing
                        }
                        var dbData = (ParameterDefinitionData)record;
                        supportedParameters = new List<ushort>(dbData.Parameters.Keys);
                        // Sorted so BinarySearch below can test membership; a negative result
                        // means the new module has no such parameter number.
                        supportedParameters.Sort();
                        validParameterLists[change.NewId] = supportedParameters;
                    }
                    foreach (var datalink in resultList)
                    {
                        var dpiIndirect = new DpiIndirect(null, datalink.Data.Value, false, String.Empty);
                        // Example: a datalink pointing at parameter 12 of a slot whose new module
                        // defines parameters 1 to 10 gets a side effect writing its default value
                        // instead.
                        if (supportedParameters.BinarySearch(dpiIndirect.Parameter) < 0)
                        {
                            cheValidateArrange.SideEffects.Add(datalink.WriteValueLine(
                                datalink.Default));
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Returns a fresh instance with empty lists; datalinks are only built when Initialize runs
        /// on it.
        /// </summary>
        protected override CacheableObject CloneWithoutData()
        {
            return new Series750CommIoClass();
        }

        /// <summary>
        /// Order matters: the lists are filled before being replaced with read-only wrappers, and
        /// CatalogData must already be set because it is read directly.
        /// </summary>
        private void InitDataLinks()
        {
            this.ToDeviceDatalinks.AddRange(
                this.CreateDataLinks(
                    this.CatalogData.ToDeviceDatalinks,
                    s_ToDeviceDatalinkPathPrefix,
                    Resources.ToDriveDatalink_Description,
                    true));
            this.ToNetworkDatalinks.AddRange(
                this.CreateDataLinks(
                    this.CatalogData.ToNetworkDatalinks,
                    s_ToNetworkDatalinkPathPrefix,
                    Resources.ToNetworkDatalink_Description,
                    false));

            // Both directions feed one HashSet, so a parameter listed in both or listed twice
            // appears once in DatalinkParameters.
            foreach (var param in this.CatalogData.ToDeviceDatalinks)
            {
                this.DatalinkParameters.Add(param);
            }
            foreach (var param in this.CatalogData.ToNetworkDatalinks)
            {
                this.DatalinkParameters.Add(param);
            }

            this.ToDeviceDatalinks = this.ToDeviceDatalinks.AsReadOnly();
            this.ToNetworkDatalinks = this.ToNetworkDatalinks.AsReadOnly();
            this.DatalinkParameters = this.DatalinkParameters.AsReadOnly();
        }

        /// <summary>
        /// Creates one datalink per catalog parameter number, in catalog order; the index i becomes
        /// both the PathId suffix and the argument of the description format.
        /// </summary>
        private IEnumerable<IStdDriveDatalinkValue> CreateDataLinks(
            IList<ushort> list, string pathPrefix, string descriptionStringFormat, bool isToDeviceDatalink)
        {
            var i = 0;
            var items = new List<IStdDriveDatalinkValue>();
            foreach (ushort param in list)
            {
                // The parameter item comes through an "as" cast, so an item that is not
                // IDpiParameterItemParRef is passed on as null.
                var value = new Series750DatalinkValue(this,
                    pathPrefix + Math2.ToDecString(i),
                    Parameters.Items[param] as IDpiParameterItemParRef,
                    string.Format(CultureInfo.CurrentCulture, descriptionStringFormat, i),
                    isToDeviceDatalink);
                items.Add(value);
                i++;
            }

            return items;
        }

        /// <summary>
        /// Searches to-device datalinks before to-network ones and returns the first PathId match;
        /// the result is true only when a datalink was found.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;

            changingData = this.ToDeviceDatalinks.FirstOrDefault(item => item.PathId == pathId);

            if (changingData.IsNull())
            {
                changingData = this.ToNetworkDatalinks.FirstOrDefault(item => item.PathId == pathId);
            }

            return changingData.IsNotNull();
        }

        public override string Description
        {
            get
            {
                return Resources.Datalinks_Description;
            }
        }

        /// <summary>
        /// Stores the block for both the write test and the live-data methods; removing before
        /// adding keeps the handler attached at most once when a failed controller block is set
        /// repeatedly.
        /// </summary>
        public void BlockParameters(IoParameterSetType blockType, Result blockResult)
        {
            m_blockingSet = blockType;
            m_blockingResult = blockResult;
            if (blockType == IoParameterSetType.Controller
                && !blockResult.IsSuccess())
            {
                this.Node.TestCanWrite -= this.TestCanWriteHandeler;
                this.Node.TestCanWrite += this.TestCanWriteHandeler;
            }
            // Only None detaches the handler; any other type with a successful result keeps the
            // attachment state it already had.
            if (blockType == IoParameterSetType.None)
            {
                this.Node.TestCanWrite -= this.TestCanWriteHandeler;
            }
        }

        public IoParameterSetType CompareClassNotParameters { get; set; }

        /// <summary>
        /// Non-DPI writables are ignored; a DPI value whose parameter item is in the blocked set
        /// has its CanWrite replaced with the stored block result.
        /// </summary>
        private void TestCanWriteHandeler(object obj, TestCanWriteEventArgs args)
        {
            var dpiWritable = args.Writable as IDpiBasicParameterItemValue;

            //If not dpi value we don't care
            if (dpiWritable.IsNull())
            {
                return;
            }

            if (this.GetCommIoParameters(m_blockingSet).Contains(dpiWritable.ParameterItem))
            {
                args.CanWrite = m_blockingResult;
            }
        }

        /// <summary>
        /// Only a set containing the Controller flag yields parameters: every to-device and
        /// to-network catalog parameter, deduplicated through the HashSet; any other set yields an
        /// empty list.
        /// </summary>
        public List<IDpiBasicParameterItem> GetCommIoParameters(IoParameterSetType type)
        {
            var commIoParameterSet = new HashSet<IDpiBasicParameterItem>();

            if (type.HasAnyFlag(IoParameterSetType.Controller))
            {
                commIoParameterSet.AddRange(this.CatalogData.ToDeviceDatalinks.Select(a => this.Parameters.Items[a]));
                commIoParameterSet.AddRange(this.CatalogData.ToNetworkDatalinks.Select(a => this.Parameters.Items[a]));
            }

            return commIoParameterSet.ToList();
        }

        /// <summary>
        /// The ValidateValue and TestCanWrite handlers are removed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.Node.IsNotNull())
            {
                this.Node.ValidateValue -= this.Node_ValidateValue;
                this.Node.TestCanWrite -= this.TestCanWriteHandeler;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tags sent to the controller come from the to-network datalinks.
        /// </summary>
        public IList<IStdDriveCommIoTag> GenerateToControllerCommIoTagData()
        {
            List<IStdDriveCommIoTag> result = new List<IStdDriveCommIoTag>();
            if (!this.ToNetworkDatalinks.IsNullOrEmpty())
            {
                result.AddRange(GenerateDatalinkCommIoTagData(this.ToNetworkDatalinks));
            }
            return result;
        }

        /// <summary>
        /// Tags received from the controller feed the to-device datalinks.
        /// </summary>
        public IList<IStdDriveCommIoTag> GenerateFromControllerCommIoTagData()
        {
            List<IStdDriveCommIoTag> result = new List<IStdDriveCommIoTag>();
            if (!this.ToDeviceDatalinks.IsNullOrEmpty())
            {
                result.AddRange(GenerateDatalinkCommIoTagData(ToDeviceDatalinks));
            }
            return result;
        }

        /// <summary>
        /// With no to-network datalinks, an empty successful response stamped DateTime.MinValue is
        /// returned without touching the database.
        /// </summary>
        public Response<IList<IStdDriveCommIoTag>> GenerateEnglishToControllerCommIoTagData()
        {
            if (this.ToNetworkDatalinks.IsNullOrEmpty())
            {
                return new Response<IList<IStdDriveCommIoTag>>(new List<IStdDriveCommIoTag>(), DateTime.MinValue);
            }
            return this.GenerateEnglishDatalinkCommIoTagData(this.ToNetworkDatalinks);
        }

        /// <summary>
        /// Same empty-response rule as the to-controller variant, using the to-device datalinks.
        /// </summary>
        public Response<IList<IStdDriveCommIoTag>> GenerateEnglishFromControllerCommIoTagData()
        {
            if (this.ToDeviceDatalinks.IsNullOrEmpty())
            {
                return new Response<IList<IStdDriveCommIoTag>>(new List<IStdDriveCommIoTag>(), DateTime.MinValue);
            }
            return this.GenerateEnglishDatalinkCommIoTagData(this.ToDeviceDatalinks);
        }

        /// <summary>
        /// Produces one tag per datalink up to the last non-zero one; zero or unresolved datalinks
        /// in between still get unnamed placeholder tags so positions keep their offsets.
        /// </summary>
        private ICollection<IStdDriveCommIoTag> GenerateDatalinkCommIoTagData(
            IList<IStdDriveDatalinkValue> dataLinks)
        {
            List<IStdDriveCommIoTag> retTags = new List<IStdDriveCommIoTag>();

            //Optimize for many empty tags at any end
            int lastIndex = this.FindLastDataLinkIndex(dataLinks);

            //No datalinks
            if (lastIndex < 0)
            {
                return retTags;
            }

            //Things should have names and a maximum if 0 inject a fake tag
            for (int i = 0; i <= lastIndex; i++)
            {
                uint parameterData = dataLinks[i].Data.Value;

                IStdDriveParameterItem stdItem;
                // The success flag is not checked; an item that is missing or not an
                // IDpiParameterItem reaches GenerateCommIoTagData as null and becomes a
                // placeholder.
                dataLinks[i].TryGetParameter(parameterData, out stdItem);
                var item = stdItem as IDpiParameterItem;

                retTags.Add(this.GenerateCommIoTagData(item, dataLinks[i]));

            }

            return retTags;
        }

        /// <summary>
        /// Like GenerateDatalinkCommIoTagData but names tags from the English language database;
        /// the first lookup failure aborts the whole list and returns that failure result.
        /// </summary>
        private Response<IList<IStdDriveCommIoTag>> GenerateEnglishDatalinkCommIoTagData(
            IList<IStdDriveDatalinkValue> dataLinks)
        {
            List<IStdDriveCommIoTag> result = new List<IStdDriveCommIoTag>();

            //Optimize for many empty tags at any end
            int lastIndex = this.FindLastDataLinkIndex(dataLinks);

            //No datalinks
            if (lastIndex < 0)
            {
                return new Response<IList<IStdDriveCommIoTag>>(new List<IStdDriveCommIoTag>(), DateTime.MinValue);
            }

            // Shared across the loop so each module and data-class pair loads its definition and
            // language records once.
            Dictionary<Tuple<ModuleId, Guid>, Tuple<RecordInfo, RecordInfo>> recordBuffer =
                new Dictionary<Tuple<ModuleId, Guid>, Tuple<RecordInfo, RecordInfo>>();

            //Things should have names and a maximum if 0 inject a fake tag
            for (int i = 0; i <= lastIndex; i++)
            {
                uint parameterData = dataLinks[i].Data.Value;

                IStdDriveParameterItem stdItem;
                IStdDriveDatalinkValue datalink = dataLinks[i];

                //Null parameter can leave fake data in, just pass null on
                DpiParameterType type = DpiParameterType.Invalid;
                string name = null;
                uint offlineMaximum = 0;
                IDictionary<byte, string> bitEnumerations = null;
                // A zero datalink skips the lookup, so name stays null and GetEnglishTag emits a
                // placeholder tag.
                if (parameterData > 0)
                {
                    datalink.TryGetParameter(parameterData, out stdItem);
                    //Returning null should handled fine
                    var resultEnglish = Series750CommIoClass.GetEnglishParameterTagInformation(
                        (IDpiBasicParameterItem)stdItem, recordBuffer, out type, out name, out offlineMaximum,
                        out bitEnumerations);

                    if (!resultEnglish.IsSuccess())
                    {
                        return new Response<IList<IStdDriveCommIoTag>>(resultEnglish);
                    }
                }
                IStdDriveCommIoTag tag = GetEnglishTag(datalink, type, name, offlineMaximum, bitEnumerations);

                result.Add(tag);
            }

            return new Response<IList<IStdDriveCommIoTag>>(result, DateTime.MinValue);
        }

        /// <summary>
        /// Resets every out value, then fills them from the parameter or diagnostic database and
        /// English language records of the item's module, using recordBuffer as the cache.
        /// </summary>
        public static Result GetEnglishParameterTagInformation(IDpiBasicParameterItem item,
            Dictionary<Tuple<ModuleId, Guid>, Tuple<RecordInfo, RecordInfo>> recordBuffer,
            out DpiParameterType type, out string name, out uint offlineMaximum,
            out IDictionary<byte, string> bitEnumerations)
        {
            name = null;
            type = DpiParameterType.Invalid;
            offlineMaximum = 0;
            bitEnumerations = null;

            if (item is IDpiParameterItem)
            {
                ParameterDefinitionData databaseRecord;
                ParameterLanguageData languageRecord;
                var result = GetRecordInfo(recordBuffer, (IDpiParameterItem)item,
                    out databaseRecord, out languageRecord);

                if (!result.IsSuccess())
                {
                    return result;
                }
                // Both records are indexed by the item's instance; a missing entry in either
                // record fails the lookup.
                ParameterDefinitionItemData databaseItem = databaseRecord.Parameters.TryGetValueOrDefault(item.Instance);
                ParameterLanguageItemData languageItem = languageRecord.Parameters.TryGetValueOrDefault(item.Instance);

                if (databaseItem.IsNull() || languageItem.IsNull())
                {
                    return new Result("Unable to get database information");
                }

                type = databaseItem.Descriptor.ParameterType();
                name = languageItem.Name;
                offlineMaximum = databaseItem.OfflineMaximum;
                // Only enumerated language entries supply bit texts; others leave bitEnumerations
                // null.
                var dpiParsEnglish = languageItem as ParameterLanguageItemEnumData;
                if(dpiParsEnglish!= null)
                {
                    bitEnumerations = dpiParsEnglish.Enumerations;
                }

            }
            if (item is IDpiDiagnosticItem)
            {
                DiagnosticDefinitionData databaseRecord;
                DiagnosticLanguageData languageRecord;
                var result = GetRecordInfo(recordBuffer, (IDpiDiagnosticItem)item,
                    out databaseRecord, out languageRecord);

                if (!result.IsSuccess())
                {
                    return result;
                }
                DiagnosticDefinitionItemData databaseItem = databaseRecord.Diagnostics.TryGetValueOrDefault(item.Instance);
                DiagnosticLanguageItemData languageItem = languageRecord.Diagnostics.TryGetValueOrDefault(item.Instance);

                if (databaseItem.IsNull() || languageItem.IsNull())
                {
                    return new Result("Unable to get database information");
                }

                type = databaseItem.DpiDiagnosticDescriptor.ParameterType();
                name = languageItem.Name;
                offlineMaximum = databaseItem.Maximum;
                var dpiDiagEnglish = languageItem as DiagnosticLanguageItemEnumData;
                if (dpiDiagEnglish != null)
                {
                    bitEnumerations = dpiDiagEnglish.Enumerations;
                }
            }

            // A null name here means the item was neither branch's type (or was null), so no
            // information was gathered.
            if (name.IsNull())
            {
                return new Result("Unknown parameter type - not diagnostic or parameter");
            }
            // Bit-typed values must have bit texts, because GetEnglishTag passes them to
            // GetEnumText for the DWORD tag.
            switch (type)
            {
                case DpiParameterType.Bool_8:
                case DpiParameterType.Bool_16:
                case DpiParameterType.Bool_32:
                    if (bitEnumerations.IsNull())
                    {
                        return new Result("Missing bit enumerations for bit parameter");
                    }
                    break;
                default:
                    break;
            }

            return Result.GetSuccessResult();
        }

        /// <summary>
        /// A null name gives an unnamed DINT placeholder with no datalink; otherwise bit types map
        /// to DWORD with per-bit text, Single to REAL and every other type to DINT.
        /// </summary>
        private IStdDriveCommIoTag GetEnglishTag(IStdDriveDatalinkValue currentDatalink,
            DpiParameterType type, string name, uint offlineMaximum, IDictionary<byte, string> bitEnumerations)
        {
            IStdDriveCommIoTag tag;
            if (name.IsNull())
            {
                tag = new StdDriveCommIoTag(
                    string.Empty, true, CipDataType.DINT);
            }
            else
            {
                switch (type)
                {
                    case DpiParameterType.Bool_8:
                    case DpiParameterType.Bool_16:
                    case DpiParameterType.Bool_32:
                        tag = new StdDriveCommIoTag(
                            name, false, CipDataType.DWORD, currentDatalink,
                            GetEnumText(offlineMaximum, bitEnumerations));
                        break;
                    case DpiParameterType.Single:
                        tag = new StdDriveCommIoTag(
                            name, false, CipDataType.REAL, currentDatalink);
                        break;
                    default:
                        tag = new StdDriveCommIoTag(
                            name, false, CipDataType.DINT, currentDatalink);
                        break;
                }
            }
            return tag;
        }

        /// <summary>
        /// Cache key is the module id plus the item's data-class GUID, so parameter and diagnostic
        /// records of one module are cached separately in the same buffer.
        /// </summary>
        public static Result GetRecordInfo<TDatabase, TLanguage>(
            Dictionary<Tuple<ModuleId, Guid>, Tuple<RecordInfo, RecordInfo>> idToData,
            IStdDriveParameterItem item, out TDatabase databaseRecord, out TLanguage languageRecord)
            where TDatabase : RecordInfo
            where TLanguage : RecordInfo
        {
            var dpiClassGuid = item.Manager.DataGuid;
            var id = item.Manager.Owner.ModuleId;

            var checkKey = new Tuple<ModuleId, Guid>(id, dpiClassGuid);
            Tuple<RecordInfo, RecordInfo> data;

            //First just check if the databse ia already in file
            if (idToData.TryGetValue(checkKey, out data))
            {
                // Cached entries are cast directly to the requested types.
                databaseRecord = (TDatabase)data.Item1;
                languageRecord = (TLanguage)data.Item2;
                return Result.GetSuccessResult();
            }
            else
            {
                databaseRecord = null;
                languageRecord = null;

                //Get database record just out of database collection
                RecordInfo checkDatabase;
                // The return value is ignored; a missing record or one of another type leaves
                // databaseRecord null and fails below.
                ModuleData.TryGetDatabaseInfo(id, dpiClassGuid, out checkDatabase);
                databaseRecord = checkDatabase as TDatabase;

                if (databaseRecord.IsNull())
                {
                    return new Result("No database for ID");
                }

                ModuleDataStore languageFile;
                //Retreive this bad boy it aint cheap
                item.Manager.Owner.DisplayLanguage.LanguageDataAccess.TryGetStore(
                    StdDriveHelper.GetLanguageFileName(StdDriveLanguage.English), out languageFile);

                UdcStoreHeader storeHeader;
                RecordInfo checkLanguage = null;
                // If the English store cannot be obtained, languageFile is null, the call is
                // skipped and checkLanguage stays null, so the lookup fails.
                languageFile?.TryGetModuleData(dpiClassGuid, RecordTypes.Database,
                   StdDriveAdapters.IudxLangAdapters[dpiClassGuid], out storeHeader, out checkLanguage);

                languageRecord = checkLanguage as TLanguage;

                //Hard fail here no language support
                if (languageRecord.IsNull())
                {
                    return new Result("No English database for ID");
                }

                // Only a complete pair is cached, so a failed lookup is retried on the next
                // request.
                data = new Tuple<RecordInfo, RecordInfo>(databaseRecord, languageRecord);
                idToData.Add(checkKey, data);

                return Result.GetSuccessResult();
            }
        }

        /// <summary>
        /// A zero datalink value or a null item gives an unnamed DINT placeholder; otherwise the
        /// type comes from the parameter's current internal value and the name from its default
        /// name text.
        /// </summary>
        private IStdDriveCommIoTag GenerateCommIoTagData(IDpiParameterItem param, IStdDriveDatalinkValue datalink)
        {
            if (datalink.Data.Value == 0 || param.IsNull())
            {
                return new StdDriveCommIoTag(
                    string.Empty, true, CipDataType.DINT);
            }

            var paramType = param.InternalValue.Data.Value.ParameterType;
            switch (paramType)
            {
                case DpiParameterType.Bool_8:
                case DpiParameterType.Bool_16:
                case DpiParameterType.Bool_32:
                    return new StdDriveCommIoTag(
                        param.Name.Default.Value, false, CipDataType.DWORD, datalink,
                        GetEnumText((IDpiParameterItemEnum)param));
                case DpiParameterType.Single:
                    return new StdDriveCommIoTag(
                        param.Name.Default.Value, false, CipDataType.REAL, datalink);
                default:
                    return new StdDriveCommIoTag(
                        param.Name.Default.Value, false, CipDataType.DINT, datalink);
            }

        }

        /// <summary>
        /// Walks back past trailing zero datalinks. Example: values 5, 0, 7, 0, 0 give index 2; all
        /// zeros or an empty list give -1.
        /// </summary>
        private int FindLastDataLinkIndex(IList<IStdDriveDatalinkValue> dataLinks)
        {
            var lastIndex = dataLinks.Count - 1;
            while (lastIndex >= 0 && dataLinks[lastIndex].Data.Value == 0)
            {
                lastIndex--;
            }
            return lastIndex;
        }

        /// <summary>
        /// Bit count comes from the parameter's maximum internal value; a null parameter yields
        /// null instead of a list.
        /// </summary>
        public static List<string> GetEnumText(IDpiParameterItemEnum param)
        {
            if (param.IsNull())
            {
                return null;
            }

            return GetEnumText(param.MaximumInternalData.Data.Value.GetUIntToWrite(), param.EnumValues);
        }

        /// <summary>
        /// Builds one text per bit up to the most significant bit set in maximum, with "Bit n" for
        /// bits lacking an enumeration; a maximum of zero is passed straight to
        /// Math2.MostSignificantBitSet.
        /// </summary>
        public static List<string> GetEnumText(uint maximum, IDictionary<byte, string> enumerations)
        {
            List<string> result = new List<string>();

            //Need to do this for info unavailable
            string bitText;
            var mostSigBit = Math2.MostSignificantBitSet(maximum) + 1;
            for (byte i = 0; i < mostSigBit; i++)
            {
                if (!enumerations.TryGetValue(i, out bitText))
                {
                    bitText = string.Format(CultureInfo.CurrentCulture, s_BitEnum, i.ToString(CultureInfo.CurrentCulture));
                }

                result.Add(bitText);
            }


            //Handle text multiplicity
            var resultsGroupCount = (from t in result.Select((t, i) => new { Index = i, Text = t })
                                     group t by t.Text into g
                                     where g.Count() > 1
                                     select g);

            // Within each duplicate group the first occurrence keeps its text and later ones get a
            // counter appended. Example: Run, Run, Fault, Run becomes Run, Run1, Fault, Run2.
            foreach (var groupGeneric in resultsGroupCount)
            {
                //Reiterate the group the first occurence stays as is
                int count = 0;
                foreach (var element in groupGeneric)
                {
                    if (count > 0)
                    {
                        result[element.Index] += Math2.ToDecString(count);
                    }
                    count++;
                }
            }

            return result;
        }

        /// <summary>
        /// Writes live values into the parameters of the current blocked set; config parameters are
        /// loaded only for Database records and online parameters only for VolatileData records.
        /// </summary>
        public void SetLiveData(CommIoLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            var loadConfig = data.RecordType.HasFlag(RecordTypes.Database);
            var loadOnline = data.RecordType.HasFlag(RecordTypes.VolatileData);
            var onlyWriteChangedValues = options.HasAnyFlag(SetLiveDataOptions.None);

            var commIoParameters = this.GetCommIoParameters(m_blockingSet);
            foreach (IDpiParameterItem value in commIoParameters)
            {
                if (value.IsConfigParameter && loadConfig || !value.IsConfigParameter && loadOnline)
                {
                    // Key is port number, instance and virtual-device flag, matching the keys
                    // GetLiveData writes.
                    var key = new IoParameterKey(
                        value.Manager.PortNumber, value.Instance,
                        value.Manager.IsVirtualDevice, false, false);
                    uint intData;
                    // A parameter missing from the record is skipped when onlyWriteChangedValues
                    // holds and otherwise reset to its default internal value.
                    if (!data.ParameterValues.TryGetValue(key, out intData))
                    {
                        if (onlyWriteChangedValues)
                        {
                            continue;
                        }
                        intData = value.DefaultInternalData.Data.Value.GetUIntToWrite();
                    }

                    value.InternalValue.SetData(value.GetInternalValue(intData), utcTimeStamp, updater);
                }
            }
        }

        /// <summary>
        /// Returns null when the module is unsupported or the blocked set yields no parameters,
        /// which happens unless the set contains Controller.
        /// </summary>
        public CommIoLiveData GetLiveData(RecordTypes loadTypes,
            GetLiveDataOptions options)
        {
            var loadConfig = loadTypes.HasFlag(RecordTypes.Database);
            var loadOnline = loadTypes.HasFlag(RecordTypes.VolatileData);
            var onlyWriteChangedValues = options.HasAnyFlag(GetLiveDataOptions.None);

            var commIoParameters = this.GetCommIoParameters(m_blockingSet);
            if (!this.IsSupported || commIoParameters.Count == 0)
            {
                return null;
            }

            var data = new CommIoLiveData();
            data.RecordType = loadTypes;
            data.Version = this.ObjectVersion;

            foreach (IDpiParameterItem value in commIoParameters)
            {
                if (value.IsConfigParameter && loadConfig || !value.IsConfigParameter && loadOnline)
                {
                    var intData = value.InternalValue.Data.Value.GetUIntToWrite();
                    var defaultData = value.DefaultInternalData.Data.Value.GetUIntToWrite();
                    // A value equal to its default is left out unless onlyWriteChangedValues
                    // holds, so SetLiveData restores such values from defaults.
                    if (onlyWriteChangedValues || intData != defaultData)
                    {
                        var key = new IoParameterKey(
                            value.Manager.PortNumber, value.Instance,
                            value.Manager.IsVirtualDevice, false, false);
                        data.ParameterValues[key] = intData;
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// A new array on each read, holding the generic std-drive GUID and the DPI GUID under
        /// which Initialize registers the upload and download adapter.
        /// </summary>
        public IEnumerable<Guid> SecondaryKeys { get { return new Guid[] { typeof(IStdDriveCommIoClass).GUID, typeof(IDpiCommIoClass).GUID }; } }
    }
}
