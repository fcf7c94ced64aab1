/*
 * Models a drive's DPI process display object as a class-level module holding numbered display
 * slots. Each slot exposes one combined read-full value plus separate parameter instance, scaling
 * factor and custom text values. The static constructor registers the DPI and IUXML adapters for
 * the object's GUID. Initialize, run per device, builds one slot per definition entry, sets the
 * scaling limits and wires live read and write sources from the registered factory. Live data
 * leaves through GetLiveData and returns through SetLiveData, and each slot's read-full value
 * pushes its fields into the three part values. Path ids of the form Instance_N_Suffix route
 * lookups from the class to a slot and then to one value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    internal class DpiProcessDisplayClass : DpiModuleData, IDpiProcessDisplayClass
    {
        internal const string IDpiProcessDisplayGuid = @"6385917D-9B57-4cd9-A44B-F1D56C77562A";
        ProcessDisplayDefinitionData m_definitionData = new ProcessDisplayDefinitionData();
        DpiProcessCommand m_processCommand;
        SortedList<byte, IDpiProcessDisplayItem> m_processDisplays;
        private const string s_InstancePrefix = "Instance_";
        /// <summary>
        /// Only the command and an empty slot list are created here; slots are filled by
        /// Initialize, so a fresh instance or a CloneWithoutData copy has none.
        /// </summary>
        public DpiProcessDisplayClass()
            : base(new Guid(IDpiProcessDisplayGuid))
        {
            m_processCommand = new DpiProcessCommand(this);
            m_processDisplays = new SortedList<byte, IDpiProcessDisplayItem>();
            // ProcessDisplays is a read-only view over the same SortedList, so it reflects slots
            // added later and enumerates them in ascending key order.
            ProcessDisplays = new ReadOnlyDictionary<byte, IDpiProcessDisplayItem>(m_processDisplays);
        }
        /// <summary>
        /// Runs once per type before first use, so the adapter tables hold this object's entries
        /// before any instance exists. The DPI-side tables are keyed by the object GUID paired with
        /// the DpiMessage type GUID, while the IUXML and live utility tables use the object GUID
        /// alone. Indexer assignment overwrites any earlier entry under the same key.
        /// </summary>
        static DpiProcessDisplayClass()
        {
            Guid key = Guid.Parse(IDpiProcessDisplayGuid);
            DataToConnectionId dataSourceKey = new DataToConnectionId(key, typeof(LORLEVEX.Utilities.Message.DpiMessage).GUID);

            ((IDictionary<DataToConnectionId, object>)Adapters.ChangingDataToSourceAdapterFactories)[dataSourceKey] = new ProcessDisplayDpiLiveAdapterFactory();
            Adapters.DefinitionConnectionAdapters[dataSourceKey] = new ProcessDisplayDefinitionDpiAdapter();
            // This upload/download adapter has no owning object; adapters bound to an instance are
            // added per device in Initialize.
            Adapters.RecordDownloadAdapters[dataSourceKey] = new ProcessDisplayUploadDownloadAdapter(null);

            IuxmlAdapters.IudxModuleDataDefinitionAdapters[key] = new ProcessDisplayDefinitionIuxmlAdapter();
            ProcessDisplayLiveIuxmlAdapter liveAdapter = new ProcessDisplayLiveIuxmlAdapter();
            IuxmlAdapters.IucxModuleDataLiveAdapters[key] = liveAdapter;
            Adapters.LiveUtilityAdapters[key] = new ProcessDisplayLiveUtilityAdapter();
        }

        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);

            // Support is checked after base.Initialize. An unsupported object returns
            // Math2.Version0 and registers no cache or upload adapters and builds no slots.
            if (!IsSupported)
                return Math2.Version0;

            // The same adapter type serves the record and compare caches, as two separate
            // instances.
            Owner.RecordCacheAdapters[DataGuid] = new ProcessDisplayLiveCacheAdapter(this);
            Owner.CompareCacheAdapters[DataGuid] = new ProcessDisplayLiveCacheAdapter(this);

            IsInternational = DpiInterpreter.IsUnicode(DeviceInfo.ExtendedSupportBits.Data.Value);

            // One adapter object is added to all four upload and download collections, so uploads
            // and downloads of this object share it.
            ProcessDisplayUploadDownloadAdapter uploadSource = new ProcessDisplayUploadDownloadAdapter(this);
            DeviceInfo.UploadPort.UploadAdapters.Add(uploadSource);
            DeviceInfo.DownloadPort.DownloadAdapters.Add(uploadSource);
            DeviceInfo.UploadPort.AllUploadAdapters.Add(DataGuid, uploadSource);
            DeviceInfo.DownloadPort.AllDownloadAdapters.Add(DataGuid, uploadSource);

            DpiProcessDisplayItem toAdd;
            // SortedList.Add throws ArgumentException on a key that is already present, so the
            // slots can be built only once per instance.
            for (int i = 0; i < DefinitionData.ProcessDisplays.Count; i++)
            {
                // Keys start at 1 while the path prefix uses the loop index, e.g. the first
                // definition entry becomes key 1 with prefix Instance_0. Each slot starts from
                // that entry's default parameter instance, scaling factor and custom text.
                toAdd = new DpiProcessDisplayItem(this, (byte)(i + 1), DefinitionData.ProcessDisplays[i].DefaultParameterInstanceNumber,
                    DefinitionData.ProcessDisplays[i].DefaultScalingFactorValue, DefinitionData.ProcessDisplays[i].DefaultCustomTextString,
                    s_InstancePrefix + Math2.ToDecString(i));
                if (toAdd != null)
                    m_processDisplays.Add((byte)(i + 1), toAdd);
            }

            // The limit is applied symmetrically: a limit of 100 gives ScaleFactorMax 100 and
            // ScaleFactorMin -100, the range DpiProcessDisplayReadFull.Validate checks.
            ScaleFactorMax = (short)DefinitionData.ScaleFactorLimits;
            ScaleFactorMin = (short)-DefinitionData.ScaleFactorLimits;
            object o;
            ((IDictionary<DataToConnectionId, object>)Adapters.ChangingDataToSourceAdapterFactories).TryGetValue(new DataToConnectionId(DataGuid, Connection.PrimaryConnectionType), out o);
            IProcessDisplayDpiLiveAdapterFactory writeSourceFactory = o as IProcessDisplayDpiLiveAdapterFactory;
            if (writeSourceFactory.IsNotNull())
            {
                m_processCommand.WriteSource = writeSourceFactory.GetProcessCommandWriter(ProcessCommand);
                // Every slot's read-full value takes its reader and writer from the same factory.
                foreach (var item in m_processDisplays.Values)
                {
                    ((DpiProcessDisplayItem)item).UpdateWriteReadSources(writeSourceFactory);
                }
            }

            return DefinitionData.Version;
        }

        /// <summary>
        /// Returns a new instance that has not been initialized: no slots, default definition data
        /// and none of this instance's values.
        /// </summary>
        protected override LORLEVEX.Model.Core.CacheableObject CloneWithoutData()
        {
            return new DpiProcessDisplayClass();
        }

        public override Result CanWrite(IChangingData writable)
        {
            // An unsupported object refuses every write with a plain "Not supported" result,
            // before the base checks run.
            if (!IsSupported)
                return new LORLEVEX.Utilities.Result(@"Not supported");

            return base.CanWrite(writable);
        }


        [SuppressMessage(@"Microsoft.Maintainability", @"CA1502:avoidexcessivecomplexity",
            Justification = @"A lot of conditions need to be met for this to be supported.  Factoring them out does not imrove readability when multible methods need to be used.")]
        public override bool IsSupported
        {
            get
            {
                // The checks run in order: boot mode, then the ProcessDisplayObj support option,
                // then an empty slot list after a successful initialization. The last rule means a
                // definition with no displays makes the object unsupported once initialization has
                // succeeded.
                if (DpiInterpreter.IsInBootMode(DeviceInfo.SupportBits.Data.Value))
                    return false;

                if (!DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.ProcessDisplayObj))
                    return false;

                if (InitResult.InitAmount == InitializedAmount.Succeeded && ProcessDisplays.Count == 0)
                    return false;

                return true;
            }
        }

        public bool IsInternational { get; private set; }

        public IDpiProcessCommand ProcessCommand { get { return m_processCommand; } }

        public ReadOnlyDictionary<byte, IDpiProcessDisplayItem> ProcessDisplays { get; private set; }

        public short ScaleFactorMax { get; private set; }

        public short ScaleFactorMin { get; private set; }

        /// <summary>
        /// The setter rejects null with ArgumentNullException. Slots are built from this data only
        /// in Initialize, so replacing it afterwards does not change existing slots.
        /// </summary>
        public ProcessDisplayDefinitionData DefinitionData { get { return m_definitionData; } set { if (value.IsNull()) throw new ArgumentNullException(); m_definitionData = value; } }

        /// <summary>
        /// Gets all of the objects contents in an single packet
        /// </summary>
        /// <param name="loadTypes">
        /// The current running flags
        /// </param>
        /// <param name="options">
        /// The options of how to get data
        /// </param>
        /// <returns>
        /// Live data packet
        /// </returns>
        public ProcessDisplayLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // An unsupported object yields null rather than an empty packet.
            if (!IsSupported)
                return null;

            ProcessDisplayLiveData toEncapsulate = new ProcessDisplayLiveData();
            toEncapsulate.RecordType = loadTypes;
            toEncapsulate.Version = ObjectVersion;
            List<ProcessDisplayItemLiveData> protocolCollection = new List<ProcessDisplayItemLiveData>();
            // Entries follow slot key order, because ProcessDisplays enumerates the SortedList.
            foreach (var item in ProcessDisplays.Values)
            {
                protocolCollection.Add(((DpiProcessDisplayItem)item).GetLiveData());
            }

            toEncapsulate.ProcessDisplays.AddRange(protocolCollection);

            return toEncapsulate;
        }

        public void SetLiveData(ProcessDisplayLiveData data, SetLiveDataOptions options,
            DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            //process commands do not need handled

            IDpiProcessDisplayItem toSet;
            // Entries are matched by position: packet entry i goes to slot key i+1. When the
            // packet is shorter, the remaining slots revert to their defaults, e.g. with four
            // slots and two entries, slots 3 and 4 are reset. Entries beyond the slot count are
            // ignored.
            for (int i = 0; i < m_processDisplays.Count; i++)
            {
                // The result is not checked; keys 1 to Count exist because Initialize adds them
                // without gaps.
                m_processDisplays.TryGetValue((byte)(i + 1), out toSet);
                if (data.ProcessDisplays.Count > i)
                {
                    ((DpiProcessDisplayItem)toSet).SetData(data.ProcessDisplays[i],
                        utcTimeStamp, updater);
                }
                else
                {
                    ((DpiProcessDisplayItem)toSet).OfflineReset(utcTimeStamp, updater);
                }

            }
        }

        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;

            byte instanceValue;
            // Only paths such as "Instance_3_ScalingFactor" reach a slot. The number before the next
            // underscore is the 0-based path index, while the dictionary is keyed 1-based.
            if (pathId.StartsWith(s_InstancePrefix, StringComparison.Ordinal) &&
                Math2.TryParseInteger(pathId.Substring(s_InstancePrefix.Length).Split('_')[0], out instanceValue))
            {
                DpiProcessDisplayItem toUse = null;
                // The byte cast wraps an index of 255 to key 0, which no slot uses, so such a path
                // finds nothing.
                byte instanceKey = (byte)(instanceValue + 1);
                if (ProcessDisplays.ContainsKey(instanceKey))
                    toUse = ProcessDisplays[instanceKey] as DpiProcessDisplayItem;
                // Inside the slot the whole path id must match exactly, so a bare "Instance_3"
                // parses as index 3 but resolves to nothing.
                if (toUse.IsNotNull())
                    return toUse.TryGetChangingData(pathId, out changingData);
            }
            // Reached only when no slot matched, so it returns false with changingData null.
            return changingData.IsNotNull();
        }

        public override string Description { get { return Resources.ProcessDisplay_Description; } }
    }

    /// <summary>
    /// One display slot. The read-full value is the combined record, and its SetData refreshes the
    /// three part values from it.
    /// </summary>
    internal class DpiProcessDisplayItem : IDpiProcessDisplayItem
    {
        internal object LockObject = new object();
        internal IDpiProcessDisplayClass m_owner;
        internal DpiProcessDisplayReadFull m_fullAllInfo;
        internal DpiParameterInstanceNumber m_parameterInstanceNumber;
        internal DpiScalingFactorValue m_scalingFactorValue;
        internal DpiCustomTextString m_customTextString;
        private const string s_ReadFullPath = "_ReadFull";
        private const string s_ParameterInstancePath = "_ParameterInstance";
        private const string s_ScalingFactorPath = "_ScalingFactor";
        private const string s_CustomTextPath = "_CustomText";
        private DpiProcessDisplayFullAllInfo m_defaultData;
        public DpiProcessDisplayItem(IDpiProcessDisplayClass owner, byte instance, ushort parameterInstanceNumber, short scalingFactorValue,
            string customTextString, string pathPrefix)
        {
            m_owner = owner;
            Instance = instance;
            // Each value's path id is the slot prefix plus a fixed suffix, e.g.
            // Instance_0_ScalingFactor; TryGetChangingData compares against these exactly.
            m_fullAllInfo = new DpiProcessDisplayReadFull(this, pathPrefix + s_ReadFullPath);
            m_parameterInstanceNumber = new DpiParameterInstanceNumber(this, pathPrefix + s_ParameterInstancePath);
            m_scalingFactorValue = new DpiScalingFactorValue(this, pathPrefix + s_ScalingFactorPath);
            m_customTextString = new DpiCustomTextString(this, pathPrefix + s_CustomTextPath);

            // The constructor arguments become the read-full value's default and its initial data.
            m_defaultData = new DpiProcessDisplayFullAllInfo(parameterInstanceNumber, scalingFactorValue, customTextString);
            m_fullAllInfo.Initialize(m_defaultData);
        }

        public void Initialize()
        {
            // True only when the device's constant options lack the ProcessDisplayBarGraph flag;
            // until this method runs the property keeps its default of false.
            SupportsBarGraphPosition = !((IDpiModuleData)m_owner).DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.ProcessDisplayBarGraph);
        }

        public bool SupportsBarGraphPosition { get; private set; }
        public byte Instance { get; private set; }

        public IDpiProcessDisplayClass Manager { get { return m_owner; } }

        public IDpiProcessDisplayReadFull FullAllInfo { get { return m_fullAllInfo; } }

        public IParameterInstanceNumber ParameterInstanceNumber { get { return m_parameterInstanceNumber; } }

        public IScalingFactorValue ScalingFactorValue { get { return m_scalingFactorValue; } }

        public ICustomTextString CustomTextString { get { return m_customTextString; } }

        public DpiProcessDisplayFullAllInfo DefaultData { get { return m_defaultData; } }


        public void UpdateWriteReadSources(IProcessDisplayDpiLiveAdapterFactory writeSourceFactory)
        {
            m_fullAllInfo.WriteSource = writeSourceFactory.GetProcessDisplayFullInfoReaderWriter(m_fullAllInfo);
            // ReadSource is the same object as WriteSource cast to IReadable; if the factory's
            // object does not implement IReadable, the cast throws InvalidCastException.
            m_fullAllInfo.ReadSource = (IReadable)m_fullAllInfo.WriteSource;
        }
        internal void OfflineReset(DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // The default is restamped with the given time and applied through SetData, which also
            // resets the three part values.
            m_fullAllInfo.SetData(m_fullAllInfo.Default.ChangeTime(utcTimeStamp), updater);
        }

        internal ProcessDisplayItemLiveData GetLiveData()
        {
            // Only the combined value is read; the part values are not consulted.
            DpiProcessDisplayFullAllInfo retrieved = FullAllInfo.Data.Value;

            ProcessDisplayItemLiveData result = new ProcessDisplayItemLiveData()
            {
                ParameterInstanceNumber = retrieved.ParameterNumber,
                ScalingFactorValue = retrieved.ScalingFactorValue,
                CustomTextString = retrieved.CustomTextString
            };
            return result;
        }

        internal void SetData(ProcessDisplayItemLiveData toLoad, DateTime utcTimeStamp,
            UpdatedDataSet updater)
        {
            DpiProcessDisplayFullAllInfo toSet = new DpiProcessDisplayFullAllInfo(toLoad.ParameterInstanceNumber,
                toLoad.ScalingFactorValue, toLoad.CustomTextString);
            // The combined value is applied through the read-full value, which then updates the
            // parts.
            m_fullAllInfo.SetData(m_fullAllInfo.GetData(toSet, utcTimeStamp), updater);
        }

        public bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;
            // Plain string equality, ordinal and case-sensitive, against each value's full path
            // id; no match leaves changingData null and returns false.
            if (pathId == m_fullAllInfo.PathId)
                changingData = m_fullAllInfo;
            else if (pathId == m_parameterInstanceNumber.PathId)
                changingData = m_parameterInstanceNumber;
            else if (pathId == m_scalingFactorValue.PathId)
                changingData = m_scalingFactorValue;
            else if (pathId == m_customTextString.PathId)
                changingData = m_customTextString;

            return changingData.IsNotNull();
        }
    }

    /// <summary>
    /// A slot's combined value. m_owner is the slot, while the base class's Manager is the
    /// class-level object used for validation and writes.
    /// </summary>
    internal class DpiProcessDisplayReadFull : BasicChangingData<DpiProcessDisplayFullAllInfo, IDpiProcessDisplayClass>, IDpiProcessDisplayReadFull
    {
        private IDpiProcessDisplayItem m_owner;
        private Datum<DpiProcessDisplayFullAllInfo> m_default;
        public DpiProcessDisplayReadFull(IDpiProcessDisplayItem owner, string path)
            : base(owner.Manager, path)
        {
            m_owner = owner;
        }

        public IDpiProcessDisplayItem Owner { get { return m_owner; } }
        public void Initialize(DpiProcessDisplayFullAllInfo defaultValue)
        {
            // The default datum carries DateTime.MinValue, and the current data starts as a copy
            // of it.
            m_default = GetData(defaultValue, DateTime.MinValue);
            Data = Default.ChangeTime(DateTime.MinValue);
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            bool result = base.SetData(data, updater);
            Datum<DpiProcessDisplayFullAllInfo> datum = (Datum<DpiProcessDisplayFullAllInfo>)data;
            // The parts are refreshed from the incoming datum even when the base SetData returns
            // false, each with the datum's timestamp. The cast throws InvalidCastException if the
            // datum is not a Datum<DpiProcessDisplayFullAllInfo>.
            Owner.ParameterInstanceNumber.SetData(Owner.ParameterInstanceNumber.GetData(datum.Value.ParameterNumber,
                data.UtcTimeStamp), updater);
            Owner.ScalingFactorValue.SetData(Owner.ScalingFactorValue.GetData(datum.Value.ScalingFactorValue,
                data.UtcTimeStamp), updater);
            Owner.CustomTextString.SetData(Owner.CustomTextString.GetData(datum.Value.CustomTextString,
                data.UtcTimeStamp), updater);
            // Only an accepted change notifies the device info of a configuration change; the cast
            // requires DeviceInfo to implement IStdDriveDeviceInfoClass.
            if (result)
                ((Model.StdDrive.DeviceInfo.IStdDriveDeviceInfoClass)((IDpiModuleData)Manager).DeviceInfo).ConfigValueChanged(updater, data.UtcTimeStamp);

            return result;
        }

        public override Datum<DpiProcessDisplayFullAllInfo> GetData(DpiProcessDisplayFullAllInfo value, DateTime utcTimeStamp)
        {
            // The display text comes from the value's ToString.
            return new Datum<DpiProcessDisplayFullAllInfo>(value, value.ToString(), utcTimeStamp);
        }

        public override string Description
        {
            get { return String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.Desc_ProcessDispXFullDescription, m_owner.Instance); }
        }

        public override Datum<DpiProcessDisplayFullAllInfo> Default { get { return m_default; } }
        public ValidateResponse<DpiProcessDisplayFullAllInfo> TryGetValue(string valueString)
        {
            // Always returns a failed response with a null value; no text is parsed.
            return new ValidateResponse<DpiProcessDisplayFullAllInfo>(null, new Result(@"can't parse read full"));
        }

        public IWritable<DpiProcessDisplayFullAllInfo> WriteSource { get; set; }

        public ValidateResponse<DpiProcessDisplayFullAllInfo> Validate(DpiProcessDisplayFullAllInfo value)
        {
            // A null value is checked as parameter 0, scaling 0 and empty text. The checks run in
            // order and return the first failure with the value: the parameter number must be a
            // key of the manager's Parameters.Items, the scaling factor must lie in
            // ScaleFactorMin..ScaleFactorMax inclusive, and the text may hold at most 8
            // characters. For example, with a limit of 100 a factor of 150 fails. Only when all
            // three pass does the manager's Validate decide.
            if (value == null)
                value = new DpiProcessDisplayFullAllInfo(0, 0, String.Empty);

            if (!m_owner.Manager.Parameters.Items.ContainsKey(value.ParameterNumber))
                return new ValidateResponse<DpiProcessDisplayFullAllInfo>(value, new Result("parameter number is missing",
                    Resources.InvalidResponse_Header, String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.OutOfRange_Message2, value.ParameterNumber)));
            if (value.ScalingFactorValue > m_owner.Manager.ScaleFactorMax || value.ScalingFactorValue < m_owner.Manager.ScaleFactorMin)
                return new ValidateResponse<DpiProcessDisplayFullAllInfo>(value, new Result("scaling factor is out of range",
                    Resources.InvalidResponse_Header, String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.OutOfRange_Message2, value.ScalingFactorValue)));
            if (value.CustomTextString.Length > 8)
                return new ValidateResponse<DpiProcessDisplayFullAllInfo>(value, new Result("custom text is too long",
                    DescriptionHelper.InvalidValueHeader(this), String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.StringTooLong_Message, 8)));

            return base.Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get { return Manager.CanWrite(this); }
        }
    }

    /// <summary>
    /// A slot's scaling factor as its own value; DpiProcessDisplayReadFull.SetData keeps it in step
    /// with the combined value.
    /// </summary>
    internal class DpiScalingFactorValue : BasicChangingData<short, IDpiProcessDisplayClass>, IScalingFactorValue
    {
        private IDpiProcessDisplayItem m_owner;
        public DpiScalingFactorValue(IDpiProcessDisplayItem owner, string path)
            : base(owner.Manager, path)
        {
            m_owner = owner;
        }

        public IDpiProcessDisplayItem Owner { get { return m_owner; } }
        public override Datum<short> GetData(short value, DateTime utcTimeStamp)
        {
            return new Datum<short>(value, value.ToString(System.Globalization.CultureInfo.CurrentCulture),
                value, utcTimeStamp);
        }


        public override string Description
        {
            get { return String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.Desc_ProcessDispXScalingFactor, Owner.Instance); }
        }

        public override Datum<short> Default
        {
            // Computed on each call from the read-full default, so it matches the default the slot
            // was built with.
            get { return GetData(Owner.FullAllInfo.Default.Value.ScalingFactorValue, DateTime.MinValue); }
        }


        public DatumVariantType DataUsage
        {
            // Reported as a 64-bit integer for trending; TryGetData narrows it back to short.
            get { return DatumVariantType.Int_64; }
        }

        public Datum Minimum
        {
            // Minimum and Maximum report the whole short range, -32768 to 32767.
            get { return GetData(short.MinValue, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get { return GetData(short.MaxValue, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Always succeeds. In an unchecked context the cast keeps the low 16 bits, so 70000
            // becomes 4464.
            data = GetData((short)trendValue.Int_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
    }
}
