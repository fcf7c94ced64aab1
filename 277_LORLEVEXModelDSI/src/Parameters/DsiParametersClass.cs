/*
 * Holds the parameter collection of a DSI device module and the per-parameter data objects its
 * items are built from. A static constructor registers this module's adapters into shared
 * registries once. Initialize then builds one item per definition entry, stores each in two
 * parallel sorted lists, and attaches live read sources. LoadLanguage, SetLiveData and GetLiveData
 * walk those items to apply texts or move values in and out. The smaller classes hold a change
 * counter, a full-record read that fans out into per-field data, internal values and descriptors,
 * and the last two report each write to the item's counter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

using CoreTypes = LORLEVEX.Model.Core.RecordTypes;

namespace LORLEVEX.Model.DSI.Parameters
{
    /// <summary>
    /// Parameter collection keyed by parameter number, exposed both as DSI items and as standard
    /// drive items over the same objects.
    /// </summary>
    internal class DsiParametersClass : DsiModuleData, IDsiParametersClass
    {
        #region Internal Members

        /// <summary>
        /// Identifies this module's data; the static constructor keys adapter registrations with it
        /// and the parameterless constructor uses it as the data GUID.
        /// </summary>
        internal const string IDsiParametersGuid = "e7e0131f-e8b3-45c8-aba4-2882ab5f5650";

        #endregion

        #region Static Constructors

        /// <summary>
        /// Runs once per process before first use of the type. Indexer assignment replaces any
        /// earlier adapter under the same key. Connection-specific adapters are keyed by the data
        /// GUID paired with the DpiMessage type GUID, format adapters by the data GUID alone, and
        /// the catalog adapter by this type.
        /// </summary>
        static DsiParametersClass()
        {
            var dataGuid = Guid.Parse(IDsiParametersGuid);
            // Initialize later looks up the factory registry with DataGuid and the connection's
            // PrimaryConnectionType, so the factory is found only for a matching connection key.
            var key = new DataToConnectionId(dataGuid, typeof(DpiMessage).GUID);
            IParametersLiveAdapterFactory factory = new ParametersDpiLiveAdapterFactory();
            Adapters.ChangingDataToSourceAdapterFactories[key] = factory;
            Adapters.DefinitionConnectionAdapters[key] = new ParametersDefinitionDpiAdapter();
            StdDriveAdapters.ConnectionLangAdapters[key] = new ParametersLanguageDpiAdapter();
            // Registered with a null owner; Initialize adds a separate upload/download adapter
            // bound to each instance.
            Adapters.RecordDownloadAdapters[key] = new ParametersUploadDownloadAdapter(null);
            Adapters.CatalogAdapters[typeof(DsiParametersClass)] = new ParametersCatalogAdapter();
            LORLEVEX.Model.Core.Iuxml.IuxmlAdapters.IudxModuleDataDefinitionAdapters[dataGuid] = new ParametersDefinitionIuxmlAdapter();
            StdDriveAdapters.IudxLangAdapters[dataGuid] = new ParametersLanguageIuxmlAdapter();
            var iucxLiveAdapter = new ParametersLiveIuxmlAdapter();
            LORLEVEX.Model.Core.Iuxml.IuxmlAdapters.IucxModuleDataLiveAdapters[dataGuid] = iucxLiveAdapter;
            Adapters.LiveUtilityAdapters[dataGuid] = new ParametersLiveUtilityAdapter();
        }

        #endregion

        #region Constructors And Initializers

        /// <summary>
        /// Used by CloneWithoutData, so every clone carries the fixed GUID.
        /// </summary>
        public DsiParametersClass()
            : this(new Guid(IDsiParametersGuid))
        {
        }

        #region Data Members

        /// <summary>
        /// Lock object returned by SyncRoot; LoadLanguage holds it while reloading texts.
        /// </summary>
        private object m_syncRoot = new object();
        private ParametersCatalogData m_catalogData = new ParametersCatalogData();

        public ParametersCatalogData CatalogData
        {
            [DebuggerStepThrough]
            get { return m_catalogData; }
            // Rejecting null here, together with the field initializer, keeps CatalogData, and so
            // HideHidden, from reading a null.
            set
            {
                if (value.IsNull())
                    throw new ArgumentNullException();
                m_catalogData = value;
            }
        }

        private ParametersDefinitionData m_definitionData = new ParametersDefinitionData();

        public ParametersDefinitionData DefinitionData
        {
            [DebuggerStepThrough]
            get { return m_definitionData; }
            // Initialize enumerates DefinitionData.Parameters, so a null here would fail there;
            // the setter rejects it.
            set
            {
                if (value.IsNull())
                    throw new ArgumentNullException();
                m_definitionData = value;
            }
        }

        private ParametersLanguageData m_languageData = new ParametersLanguageData();

        public ParametersLanguageData LanguageData
        {
            [DebuggerStepThrough]
            get { return m_languageData; }
            // Same null rule as the other data properties.
            set
            {
                if (value.IsNull())
                    throw new ArgumentNullException();
                m_languageData = value;
            }
        }

        /// <summary>
        /// Catalog setting for whether to display hidden parameters
        /// </summary>
        public bool HideHidden { get { return CatalogData.HideHidden; } }

        public object SyncRoot
        {
            [DebuggerStepThrough]
            get { return m_syncRoot; }
        }

        #endregion
        public ISet<ushort> BlockedItems { get; } = new BlockingSet<ushort>();
        /// <summary>
        /// Both lists start empty and are filled together by Initialize; the read-only wrappers are
        /// what Items and IStdDriveParameterClass.Items expose.
        /// </summary>
        internal DsiParametersClass(Guid dataGuid)
            : base(dataGuid)
        {
            m_parameters = new SortedList<ushort, IDsiParameterItem>();
            m_readonlyParameters = new ReadOnlySortedList<ushort, IDsiParameterItem>(m_parameters);
            m_stdParameters = new SortedList<ushort, IStdDriveParameterItem>();
            m_readonlyStdParameters = new ReadOnlySortedList<ushort, IStdDriveParameterItem>(m_stdParameters);
        }

        #endregion

        #region Properties

        public ReadOnlySortedList<ushort, IDsiParameterItem> Items { get { return m_readonlyParameters; } }

        #endregion

        #region Base Overrides

        /// <summary>
        /// Creates an instance through the parameterless constructor, so it has the fixed GUID and
        /// no items until initialized.
        /// </summary>
        protected override CacheableObject CloneWithoutData()
        {
            return new DsiParametersClass();
        }
        protected virtual String SettingUpPar()
        {
            return Properties.Resources.SettingUpParameter;
        }
        /// <summary>
        /// Order matters: support check, cache adapters, upload/download adapter, items, then read
        /// sources. SortedList.Add throws on a duplicate key, so the lists must be empty when this
        /// runs. Returns the definition version on success and Version0 when unsupported.
        /// </summary>
        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);
            // Example: offline with 40 definitions skips the support check and proceeds even in
            // boot mode; online, or offline with none, an unsupported device returns Version0 with
            // nothing registered or built.
            if (this.Connection.IsOffline() && DefinitionData.Parameters.Count > 0 )
            {
                //Offline Diagnostics
            }
            else if (!IsSupported)
            {
                return Math2.Version0;
            }

            // Record and compare caches get separate adapter instances, each replacing any earlier
            // entry under DataGuid.
            Owner.RecordCacheAdapters[DataGuid] = new ParametersLiveCacheAdapter(this);
            Owner.CompareCacheAdapters[DataGuid] = new ParametersLiveCacheAdapter(this);

            var upDownAdapter = new ParametersUploadDownloadAdapter(this);
            DeviceInfo.UploadPort.UploadAdapters.Add(upDownAdapter);
            DeviceInfo.DownloadPort.DownloadAdapters.Add(upDownAdapter);

            foreach (var pair in DefinitionData.Parameters)
            {
                var par = CreateItem(this, pair.Key, pair.Value);
                m_parameters.Add(pair.Key, par);
                // CreateItem's result must also implement IStdDriveParameterItem, or this cast
                // throws and the two lists end up out of step.
                m_stdParameters.Add(pair.Key, (IStdDriveParameterItem)par);
            }

            object factoryObj;
            // When no factory is registered, factoryObj stays null; the as-cast also yields null
            // for another type, and either way read sources are left unset.
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(new DataToConnectionId(DataGuid, Connection.PrimaryConnectionType), out factoryObj);
            var liveAdapterFactory = factoryObj as IParametersLiveAdapterFactory;
            if (liveAdapterFactory.IsNotNull())
            {
                // The foreach cast requires every item to be a DsiParameterItem or a subclass of
                // it.
                foreach (DsiParameterItem par in Items.Values)
                    par.UpdateReadSources(liveAdapterFactory);
            }

            return DefinitionData.Version;
        }

        #endregion

        #region Other Members
        /// <summary>
        /// Reports unsupported exactly when the device's support bits include BootMode.
        /// </summary>
        public override Boolean IsSupported
        {
            get
            {
                if (DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.BootMode))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Chooses the item class by parameter type: Boolean and BitEnum get the bit-enum item,
        /// ValueEnum the value-enum item, and every other type the base item.
        /// </summary>
        protected virtual IDsiParameterItem CreateItem(DsiParametersClass manager, ushort parameterNumber, ParametersDefinitionItemData definitionData)
        {
            DsiParameterItem item;
            if (definitionData.Descriptor.ParameterType == DsiParameterType.Boolean ||
                definitionData.Descriptor.ParameterType == DsiParameterType.BitEnum)
                item = new DsiParameterItemBitEnum(manager, parameterNumber, definitionData);
            else if (definitionData.Descriptor.ParameterType == DsiParameterType.ValueEnum)
                item = new DsiParameterItemValueEnum(manager, parameterNumber, definitionData);
            else
                item = new DsiParameterItem(manager, parameterNumber, definitionData);
            return item;
        }

        /// <summary>
        /// Throws when langData is null. Every item is reloaded: a parameter with no entry in
        /// langData gets one shared, frozen, empty language item, so earlier texts are replaced
        /// instead of kept.
        /// </summary>
        public void LoadLanguage(ParametersLanguageData langData)
        {
            Guard.ArgumentNotNull(langData, "langData");
            lock (SyncRoot)
            {
                ParametersLanguageItemData itemLang;
                var defItemLang = new ParametersLanguageItemData();
                defItemLang.Freeze();
                foreach (DsiParameterItem par in Items.Values)
                {
                    if (!langData.Parameters.TryGetValue(par.Instance, out itemLang))
                        itemLang = defItemLang;
                    par.ReloadLanguageData(itemLang);
                }
            }
        }

        /// <summary>
        /// A parameter with no entry, or an entry without a value, is skipped under SkipMissingData
        /// and otherwise reset to its default internal value. A value is written only when the
        /// record type covers the parameter's kind: config parameters need ConfigNvsData, the
        /// others VolatileData.
        /// </summary>
        public void SetLiveData(ParametersLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            var hasConfigs = data.RecordType.HasFlag(CoreTypes.ConfigNvsData);
            var hasDiags = data.RecordType.HasFlag(CoreTypes.VolatileData);
            var skipMissing = options.HasAnyFlag(SetLiveDataOptions.SkipMissingData);
            foreach (var par in Items.Values)
            {
                ushort value;
                ParametersLiveItemData liveParData;
                if (!data.Parameters.TryGetValue(par.Instance, out liveParData) || !liveParData.Value.HasValue)
                {
                    if (skipMissing)
                        continue;
                    value = (ushort)par.DefaultInternalData.Data.Value.Value;
                }
                else
                    value = liveParData.Value.Value;

                // Example: a record typed only ConfigNvsData that carries diagnostic parameter 5
                // leaves parameter 5 unchanged.
                if ((par.IsConfigParameter && hasConfigs) || (!par.IsConfigParameter && hasDiags))
                    par.InternalValue.SetData(par.GetInternalValue(value), utcTimeStamp, updater);
            }
        }

        /// <summary>
        /// Returns null when the device is unsupported, or when the collection is diagnostic and
        /// VolatileData is not requested. Values equal to their defaults are left out unless
        /// SaveDefaultDataAlso is set.
        /// </summary>
        public virtual ParametersLiveData GetLiveData(CoreTypes loadTypes, GetLiveDataOptions options)
        {
            if (!IsSupported)
                return null;
            if (!loadTypes.HasAnyFlag(CoreTypes.VolatileData) && IsDiagnostics)
                return null;

            var liveData = new ParametersLiveData();
            liveData.RecordType = loadTypes;
            liveData.Version = ObjectVersion;
            var hasConfigs = loadTypes.HasFlag(CoreTypes.ConfigNvsData);
            var hasDiags = loadTypes.HasFlag(CoreTypes.VolatileData);
            var loadAll = options.HasAnyFlag(GetLiveDataOptions.SaveDefaultDataAlso);

            foreach (var par in Items.Values)
            {
                var value = (ushort)par.InternalValue.Data.Value.Value;
                // Example: parameter 12 holding its default 0 is omitted; a later SetLiveData
                // without SkipMissingData sets it back to that default, so the round trip keeps
                // the value.
                if (value == par.DefaultInternalData.Data.Value.Value && !loadAll)
                    continue;
                // The same config/volatile split as SetLiveData decides which parameters enter the
                // record.
                if ((par.IsConfigParameter && hasConfigs) || (!par.IsConfigParameter && hasDiags))
                    liveData.Parameters.Add(par.Instance, new ParametersLiveItemData { Value = value });
            }

            return liveData;
        }

        /// <summary>
        /// Splits pathId into a parameter number and a remaining path, then lets that item resolve
        /// the path. An unknown number returns false. When pathId does not parse, changingData is
        /// still null, so the last line returns false.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;
            ushort instance;
            string path;
            if (DsiParameterItem.TryGetInstance(pathId, out instance, out path))
            {
                IDsiParameterItem par;
                if (!Items.TryGetValue(instance, out par))
                {
                    changingData = null;
                    return false;
                }
                return ((DsiParameterItem)par).TryGetChangingData(path, out changingData);
            }
            return changingData.IsNotNull();
        }

        public override string Description => Properties.Resources.Parameters_Description;
        public IDsiControlIoClass ControlIO => Owner.ControlIo;

        /// <summary>
        /// Plain parameters are not diagnostic; GetLiveData uses this to refuse records that lack
        /// VolatileData.
        /// </summary>
        public virtual Boolean IsDiagnostics => false;

        #region INTERNAL STUFF

        /// <summary>
        /// Initialize adds the same item object under the same key to both lists, so they hold the
        /// same keys.
        /// </summary>
        SortedList<ushort, IDsiParameterItem> m_parameters;
        ReadOnlySortedList<ushort, IDsiParameterItem> m_readonlyParameters;

        SortedList<ushort, IStdDriveParameterItem> m_stdParameters;
        ReadOnlySortedList<ushort, IStdDriveParameterItem> m_readonlyStdParameters;

        /// <summary>
        /// Picks the resource format string for the requested description kind and inserts the
        /// parameter number using the current culture. Any other kind throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public virtual string GetDescription(ushort item, DescriptionType type)
        {
            string msgFormat;
            switch (type)
            {
                case DescriptionType.InternalDefault:
                    msgFormat = Properties.Resources.ParInternalDflt_Desc;
                    break;
                case DescriptionType.InternalMaximum:
                    msgFormat = Properties.Resources.ParInternalMax_Desc;
                    break;
                case DescriptionType.InternalMinimum:
                    msgFormat = Properties.Resources.ParInternalMin_Desc;
                    break;
                case DescriptionType.InternalValue:
                    msgFormat = Properties.Resources.ParInternalVal_Desc;
                    break;
                case DescriptionType.Descriptor:
                    msgFormat = Properties.Resources.ParDescriptor_Desc;
                    break;
                case DescriptionType.Name:
                    msgFormat = Properties.Resources.ParName_Desc;
                    break;
                case DescriptionType.Units:
                    msgFormat = Properties.Resources.ParUnits_Desc;
                    break;
                case DescriptionType.ScaledDefault:
                    msgFormat = Properties.Resources.ParScaledDflt_Desc;
                    break;
                case DescriptionType.ScaledMaximum:
                    msgFormat = Properties.Resources.ParScaledMax_Desc;
                    break;
                case DescriptionType.ScaledMinimum:
                    msgFormat = Properties.Resources.ParScaledMin_Desc;
                    break;
                case DescriptionType.ScaledValue:
                    msgFormat = Properties.Resources.ParScaledVal_Desc;
                    break;
                case DescriptionType.FullData:
                    msgFormat = Properties.Resources.ParFull_Desc;
                    break;
                case DescriptionType.AnyData:
                    msgFormat = Properties.Resources.ParAnyData_Desc;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return string.Format(CultureInfo.CurrentCulture, msgFormat, item);
        }

        /// <summary>
        /// The interface's Items is implemented explicitly so the public Items property can return
        /// the DSI-typed view.
        /// </summary>
        ReadOnlySortedList<ushort, IStdDriveParameterItem> IStdDriveParameterClass.Items { get { return m_readonlyStdParameters; } }
        #endregion

        #endregion
    }

    /// <summary>
    /// Change counter for one parameter: its value is the number of updates that reported a change,
    /// with text being that number in the current culture.
    /// </summary>
    internal class ItemAnyData : BasicChangingData<UInt32, IDsiParametersClass>, IItemAnyData
    {
        string m_description;
        IDsiParameterItem m_owner;
        public IDsiParameterItem Owner { [DebuggerStepThrough]get { return m_owner; } }
        
        /// <summary>
        /// Changed only through Interlocked.Increment inside InstanceValueUpdated.
        /// </summary>
        int m_updateCount = 0;
        public ItemAnyData(IDsiParameterItem owner, string description, string path)
            : base(owner.Manager, path)
        {
            m_owner = owner;
            m_description = description;
        }

        public override string Description { get { return m_description; } }

        public override Datum<UInt32> GetData(UInt32 value, DateTime utcTimeStamp)
        {
            return new Datum<UInt32>(value, value.ToString(CultureInfo.CurrentCulture), utcTimeStamp);
        }

        /// <summary>
        /// Zero at DateTime.MinValue, matching a counter that has not counted yet.
        /// </summary>
        public override Datum<UInt32> Default { get { return GetData(0, DateTime.MinValue); } }
        /// <summary>
        /// A changed update bumps the counter and stores the new count; an unchanged one keeps the
        /// value and only moves its time stamp. Example: three changed updates and one unchanged
        /// leave the value 3 at the fourth time stamp.
        /// </summary>
        public void InstanceValueUpdated(bool changed, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            lock (SyncRoot)
            {
                Datum value;
                if (changed)
                {
                    UInt32 count = (UInt32)Interlocked.Increment(ref m_updateCount);
                    value = GetData(count, utcTimeStamp);
                }
                else value = Data.ChangeTime(utcTimeStamp);
                SetData(value, updater);
            }
        }
    }

    /// <summary>
    /// Holds one full read of a parameter (name, units, descriptor, default, limits, value);
    /// writing it spreads each field into the item's own data objects.
    /// </summary>
    internal class DsiOnlineReadFull : BasicChangingData<DsiOnlineFull, IDsiParametersClass>, IDsiOnlineReadFull
    {
        string m_description;
        IDsiParameterItem m_owner;
        public IDsiParameterItem ParameterItem { [DebuggerStepThrough]get { return m_owner; } }
        DsiOnlineFull m_default;

        public DsiOnlineReadFull(IDsiParameterItem owner, string description, String path)
            : base(owner.Manager, path)
        {
            m_owner = owner;
            m_description = description;
        }

        /// <summary>
        /// Reads the item's current default, limits, descriptor, name and units, so those must be
        /// set before this is called. The built default uses the default value as its value, and
        /// Data starts at that default with the minimum time stamp.
        /// </summary>
        public void Initialize()
        {
            m_default = new DsiOnlineFull()
            {
                Default = ParameterItem.DefaultInternalData.Data.Value.Value,
                Descriptor = ParameterItem.Descriptor.Data.Value,
                Maximum = ParameterItem.MaximumInternalData.Data.Value.Value,
                Minimum = ParameterItem.MinimumInternalData.Data.Value.Value,
                Name = ParameterItem.Name.Data.Value,
                Units = ParameterItem.Units.Data.Value,
                Value = ParameterItem.DefaultInternalData.Data.Value.Value
            };
            Data = Default.ChangeTime(DateTime.MinValue);
        }

        public override Datum<DsiOnlineFull> GetData(DsiOnlineFull value, DateTime utcTimeStamp)
        {
            // The record has no display text, so the datum carries an empty string.
            return new Datum<DsiOnlineFull>(value, String.Empty, utcTimeStamp);
        }

        public override string Description { get { return m_description; } }
        public override Datum<DsiOnlineFull> Default { get { return GetData(m_default, DateTime.MinValue); } }
        /// <summary>
        /// Runs under the item's lock so the fields are updated together. The record itself is
        /// stored first and its change result is what is returned; field changes go through
        /// updater. Name, units and descriptor come before the internal values, and each value is
        /// built with the incoming descriptor's parameter type.
        /// </summary>
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            var value = ((Datum<DsiOnlineFull>)data).Value;
            lock (ParameterItem.ItemSyncRoot)
            {
                var changed = base.SetData(data, updater);
                ParameterItem.Name.SetData(ParameterItem.Name.GetData(value.Name, data.UtcTimeStamp), updater);
                ParameterItem.Units.SetData(ParameterItem.Units.GetData(value.Units, data.UtcTimeStamp), updater);
                ParameterItem.Descriptor.SetData(ParameterItem.Descriptor.GetData(value.Descriptor, data.UtcTimeStamp), updater);
                var intVal = ParameterItem.DefaultInternalData.GetData(new DsiInternalValue(value.Default, value.Descriptor.ParameterType), data.UtcTimeStamp);
                ParameterItem.DefaultInternalData.SetData(intVal, updater);
                // Scaled default is derived from the internal value just built, with false as the
                // second argument; the limits below pass true.
                ParameterItem.DefaultScaledData.SetData(ParameterItem.ConvertInternalToScaled(intVal, false), updater);
                intVal = ParameterItem.MinimumInternalData.GetData(new DsiInternalValue(value.Minimum, value.Descriptor.ParameterType), data.UtcTimeStamp);
                ParameterItem.MinimumInternalData.SetData(intVal, updater);
                ParameterItem.MinimumScaledData.SetData(ParameterItem.ConvertInternalToScaled(intVal, true), updater);
                intVal = ParameterItem.MaximumInternalData.GetData(new DsiInternalValue(value.Maximum, value.Descriptor.ParameterType), data.UtcTimeStamp);
                ParameterItem.MaximumInternalData.SetData(intVal, updater);
                ParameterItem.MaximumScaledData.SetData(ParameterItem.ConvertInternalToScaled(intVal, true), updater);
                intVal = ParameterItem.InternalValue.GetData(new DsiInternalValue(value.Value, value.Descriptor.ParameterType), data.UtcTimeStamp);
                // Only the internal current value is written here; no scaled current value is set
                // in this method.
                ParameterItem.InternalValue.SetData(intVal, updater);
                return changed;
            }
        }
    }


    /// <summary>
    /// One internal value of a parameter (value, default or a limit) that reports every write to
    /// the item's change counter and can serve as a trend source.
    /// </summary>
    internal class DsiParameterInternalData : BasicChangingData<DsiInternalValue, IDsiParametersClass>, IDsiParameterData<DsiInternalValue>, ITrendData
    {
        Datum<DsiInternalValue> m_default;
        string m_description;
        bool m_isMinMax;

        public DsiParameterInternalData(IDsiParameterItem owner, DsiInternalValue @default, string pathID, string description, bool isMinMax)
            : base(owner.Manager, pathID)
        {
            ParameterItem = owner;
            // ParameterItem is assigned first because GetData calls into it; the default goes
            // through the same path so it carries the item's formatting.
            m_default = GetData(@default, DateTime.MinValue);
            Data = m_default;
            m_description = description;
            m_isMinMax = isMinMax;
        }

        /// <summary>
        /// The item builds the full datum, with isMinMax telling it whether this value is a limit.
        /// </summary>
        public override Datum<DsiInternalValue> GetData(DsiInternalValue value, DateTime utcTimeStamp)
        {
            return ParameterItem.GetFullInternalData(value, m_isMinMax, utcTimeStamp);
        }

        public override string Description { get { return m_description; } }
        public override Datum<DsiInternalValue> Default { get { return m_default; } }
        /// <summary>
        /// Passes the change flag on, so the counter grows only on real changes while unchanged
        /// writes still update its time stamp.
        /// </summary>
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            var changed = base.SetData(data, updater);
            ParameterItem.AnyInstanceData.InstanceValueUpdated(changed, data.UtcTimeStamp, updater);
            return changed;
        }

        #region ITrendData Members
        public IDsiParameterItem ParameterItem { get; private set; }

        /// <summary>
        /// Boolean and bit-enum values trend as booleans; every other type, the default case
        /// included, as 64-bit integers.
        /// </summary>
        public DatumVariantType DataUsage
        {
            get
            {
                switch (Data.Value.DataType)
                {
                    case DsiParameterType.UnsignedShort:
                    case DsiParameterType.SignedShort:
                    case DsiParameterType.ValueEnum:
                        return DatumVariantType.Int_64;

                    case DsiParameterType.BitEnum:
                    case DsiParameterType.Boolean:
                        return DatumVariantType.Boolean;

                    default:
                        return DatumVariantType.Int_64;
                }
            }
        }
        /// <summary>
        /// Trend bounds are the limits' default datums, not their current values.
        /// </summary>
        public Datum Minimum { get { return ParameterItem.MinimumInternalData.Default; } }
        public Datum Maximum { get { return ParameterItem.MaximumInternalData.Default; } }

        /// <summary>
        /// Narrows the trend value to int and pairs it with the current descriptor's parameter
        /// type; it always reports success.
        /// </summary>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = GetData(new DsiInternalValue((int)trendValue.Int_64, ParameterItem.Descriptor.Data.Value.ParameterType), utcTimeStamp);
            return Result.GetSuccessResult();
        }
        #endregion
    }

    /// <summary>
    /// Descriptor of one parameter that, like the internal values, reports each write to the item's
    /// change counter.
    /// </summary>
    internal class DsiParameterDescData : BasicChangingData<DsiParameterDescriptor, IDsiParametersClass>, IDsiParameterDescData
    {
        string m_description;
        DsiParameterDescriptor m_default;

        public DsiParameterDescData(DsiParameterItem dsiParameterItem, DsiParameterDescriptor dsiParameterDescriptor, string pathID, string description)
            : base(dsiParameterItem.Manager, pathID)
        {
            m_default = dsiParameterDescriptor;
            ParameterItem = dsiParameterItem;
            m_description = description;
        }

        public override Datum<DsiParameterDescriptor> GetData(DsiParameterDescriptor value, DateTime utcTimeStamp)
        {
            return new Datum<DsiParameterDescriptor>(value, string.Empty, utcTimeStamp);
        }

        public override string Description { get { return m_description; } }
        /// <summary>
        /// Rebuilt from the constructor's descriptor on each read, at DateTime.MinValue.
        /// </summary>
        public override Datum<DsiParameterDescriptor> Default { get { return GetData(m_default, DateTime.MinValue); } }
        /// <summary>
        /// A descriptor write counts as an item update just like a value write.
        /// </summary>
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            var changed = base.SetData(data, updater);
            ParameterItem.AnyInstanceData.InstanceValueUpdated(changed, data.UtcTimeStamp, updater);
            return changed;
        }

        #region IDsiParameterDescData Members

        public IDsiParameterItem ParameterItem
        {
            get;
            private set;
        }

        #endregion
    }


}
