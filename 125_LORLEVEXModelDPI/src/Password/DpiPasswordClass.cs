/*
 * Models the password object of a DPI device. A class object holds one password item per
 * definition entry, and each item exposes a 16-bit value that can be read, written, cached and
 * uploaded or downloaded. The static constructor registers the DPI and Iuxml adapters for the
 * password GUID once, before the type is first used. Initialize decides whether the object is
 * supported, installs cache and transfer adapters, builds the items and attaches read/write
 * sources from the factory for the primary connection type. Path ids of the form Item_<n>_Password
 * route lookups from the class to item n and then to its value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Password
{
    internal class DpiPasswordClass : DpiModuleData, IDpiPasswordClass
    {
        internal const string IDpiPasswordGuid = "11FEDF0B-0704-4c37-AAB0-667B17A8C9F5";
        private const string s_PathToItemPrefix = "Item_";

        /// <summary>
        /// Indexer assignment replaces any adapter already registered under the same key. The DPI
        /// keys pair the password GUID with the DpiMessage type GUID, while the Iuxml and live
        /// utility maps are keyed by the password GUID alone.
        /// </summary>
        static DpiPasswordClass()
        {
            Guid passwordGuid = Guid.Parse(IDpiPasswordGuid);
            DataToConnectionId id = new DataToConnectionId(passwordGuid, typeof(DpiMessage).GUID);

            Adapters.ChangingDataToSourceAdapterFactories[id] = new DpiReadWriteSourceFactory();
            Adapters.DefinitionConnectionAdapters[id] = new PasswordDefinitionDpiAdapter();
            StdDriveAdapters.ConnectionLangAdapters[id] = new PasswordLanguageDpiAdapter();
            // This transfer adapter gets no owner; Initialize creates a separate one bound to each
            // supported instance.
            Adapters.RecordDownloadAdapters[id] = new PasswordUploadDownloadAdapter(null);

            LORLEVEX.Model.Core.Iuxml.IuxmlAdapters.IudxModuleDataDefinitionAdapters[passwordGuid] = new PasswordDefinitionIuxmlAdapter();
            StdDriveAdapters.IudxLangAdapters[passwordGuid] = new PasswordLanguageIuxmlAdapter();

            var liveIuxmlAdapter = new PasswordLiveIuxmlAdapter();
            LORLEVEX.Model.Core.Iuxml.IuxmlAdapters.IucxModuleDataLiveAdapters[passwordGuid] = liveIuxmlAdapter;

            Adapters.LiveUtilityAdapters[passwordGuid] = new PasswordLiveUtilityAdapter();
        }

        /// <summary>
        /// Backing list for Items. The read-only wrapper made in the constructor is a live view, so
        /// items added in Initialize appear through Items.
        /// </summary>
        private List<IDpiPasswordItem> m_instances = new List<IDpiPasswordItem>();

        private PasswordDefinitionData m_definitionData = new PasswordDefinitionData();
        /// <summary>
        /// Starts true and is recomputed only in Initialize; IsSupported reads it.
        /// </summary>
        private bool m_isAccessTypeValid = true;

        public DpiPasswordClass()
            : base(new Guid(DpiPasswordClass.IDpiPasswordGuid))
        {
            Items = new ReadOnlyCollection<IDpiPasswordItem>(m_instances);
        }

        protected override CacheableObject CloneWithoutData()
        {
            DpiPasswordClass clone = new DpiPasswordClass();
            return clone;
        }

        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);

            // Must run before the IsSupported check below, which depends on this flag; any access
            // type other than ReadWrite makes the object unsupported.
            m_isAccessTypeValid = DefinitionData.AccessType == PasswordAccessTypes.ReadWrite;

            // An unsupported object returns version 0 with no adapters registered and no items
            // created, so Items stays empty.
            if (!IsSupported)
            {
                return Math2.Version0;
            }

            // Record and compare caching each get their own adapter instance, while one
            // upload/download adapter is shared by both ports' lists and maps.
            Owner.RecordCacheAdapters[DataGuid] = new PasswordLiveCacheAdapter(this);
            Owner.CompareCacheAdapters[DataGuid] = new PasswordLiveCacheAdapter(this);

            var uploadDownloadAdapter = new PasswordUploadDownloadAdapter(this);
            DeviceInfo.UploadPort.UploadAdapters.Add(uploadDownloadAdapter);
            DeviceInfo.DownloadPort.DownloadAdapters.Add(uploadDownloadAdapter);
            DeviceInfo.UploadPort.AllUploadAdapters.Add(DataGuid, uploadDownloadAdapter);
            DeviceInfo.DownloadPort.AllDownloadAdapters.Add(DataGuid, uploadDownloadAdapter);

            // Instances are 1-based: definition entry 0 becomes instance 1 with path prefix
            // Item_1, and its value path is Item_1_Password.
            for (ushort ii = 0; ii < DefinitionData.Items.Count; ii++)
            {
                int instance = ii + 1;
                m_instances.Add(new DpiPasswordItem(this, instance,
                        DefinitionData.Items[ii], s_PathToItemPrefix + instance.ToDecString()));
            }

            // The factory is looked up under the connection type in use rather than the DpiMessage
            // key alone; without a match no sources are attached here.
            object changingFactory;
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(
                new DataToConnectionId(new Guid(IDpiPasswordGuid), Connection.PrimaryConnectionType),
                out changingFactory);
            IReadWriteSourceFactory sourceFactory = changingFactory as IReadWriteSourceFactory;
            if (changingFactory.IsNotNull())
            {
                foreach (var password in Items)
                {
                    ((DpiPasswordItem)password).UpdateReadWriteSources(sourceFactory);
                }
            }

            return DefinitionData.Version;
        }

        public override bool IsSupported
        {
            get
            {
                // All three must hold: the product advertises the password object, the device is
                // not in boot mode, and the definition's access type is ReadWrite.
                return this.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.PasswordObj) &&
                       DpiInterpreter.IsInBootMode(DeviceInfo.SupportBits.Data.Value) == false &&
                       m_isAccessTypeValid;
            }
        }

        public IReadOnlyList<IDpiPasswordItem> Items { get; private set; }

        /// <summary>
        /// Example: for Item_3_Password the prefix matches and the next underscore is at index 6.
        /// The text between is 3, so item index 2 is asked, and that item returns its value only if
        /// the whole path equals its value's path id.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;
            if (!pathId.StartsWith(s_PathToItemPrefix, StringComparison.Ordinal))
            {
                return false;
            }

            int indexOfUnderscore = pathId.IndexOf('_', s_PathToItemPrefix.Length);
            // Rejects paths with no second underscore or ending in one, such as Item_3 or Item_3_.
            if (indexOfUnderscore < 0 || indexOfUnderscore == pathId.Length - 1)
            {
                return false;
            }

            Int32 instance;
            if (!Math2.TryParseInteger(
                    pathId.Substring(s_PathToItemPrefix.Length, indexOfUnderscore - s_PathToItemPrefix.Length), out instance))
            {
                return false;
            }

            IDpiPasswordItem item;
            // instance - 1 turns the 1-based number from the path into a list index.
            if (!Items.TryGetAtReadOnly(instance - 1, out item))
            {
                return false;
            }

            var impl = item as DpiPasswordItem;
            if (impl.IsNotNull())
            {
                impl.TryGetChangingData(pathId, out changingData);
            }

            return changingData.IsNotNull();
        }

        public override string Description
        {
            get
            {
                return Properties.Resources.Password_Description;
            }
        }

        /// <summary>
        /// An unsupported object refuses every write before the base checks run.
        /// </summary>
        public override Result CanWrite(IChangingData writable)
        {
            if (!IsSupported)
            {
                return new Result("not supported");
            }

            return base.CanWrite(writable);
        }

        public void SetLanguageData(PasswordLanguageData langData)
        {
            Guard.ArgumentNotNull(langData, "langData");

            // Language entries are matched by position: item n takes LevelText entry n - 1, and a
            // null entry leaves that item's text unchanged.
            foreach (var item in Items)
            {
                PasswordLanguageItemData itemLang;
                langData.LevelText.TryGetAt(item.Instance - 1, out itemLang);
                ((DpiPasswordItem)item).SetLanguageData(itemLang);
            }
        }

        public void SetLiveData(PasswordLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // Passwords map to items by position, and items beyond the supplied list get null.
            // With three items and two passwords, the third item is set through SetDataOrDefault
            // with no value.
            for (int ii = 0; ii < Items.Count; ii++)
            {
                if (data.Passwords.Count > ii)
                {
                    Items[ii].Value.SetDataOrDefault(data.Passwords[ii].Password, options, utcTimeStamp, updater);
                }
                else
                {
                    Items[ii].Value.SetDataOrDefault((ushort?)null, options, utcTimeStamp, updater);
                }
            }
        }

        public PasswordLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // Returns null, not an empty record, when the object is unsupported.
            if (!IsSupported)
            {
                return null;
            }

            var liveData = new PasswordLiveData();
            liveData.RecordType = loadTypes;
            liveData.Version = ObjectVersion;
            // Password values are added only when ConfigNvsData is requested; otherwise the record
            // carries just its type and version.
            if (loadTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                foreach (IDpiPasswordItem item in Items)
                {
                    var thisItem = new PasswordLiveItemData
                            {
                                Password = item.Value.GetDataOrNullIfDefaultStruct(options)
                            };
                    liveData.Passwords.Add(thisItem);
                }
            }

            return liveData;
        }

        public PasswordDefinitionData DefinitionData
        {
            get
            {
                return m_definitionData;
            }
            set
            {

                // Rejecting null here, together with the non-null initial value, keeps
                // DefinitionData from ever being null when Initialize reads it.
                Guard.ArgumentNotNull(value, "value");
                m_definitionData = value;
            }
        }
    }

    /// <summary>
    /// One password slot. It holds its 1-based instance, the privileges from its definition entry,
    /// access-level text from language data, and a value whose path id is the item prefix plus
    /// _Password.
    /// </summary>
    internal class DpiPasswordItem : IDpiPasswordItem
    {
        private DpiPasswordClass m_owner;
        private DpiPasswordValue m_value;
        private string m_pathIdPrefix; 
        private const string s_PasswordPathID = "_Password";

        public DpiPasswordItem(DpiPasswordClass owner, int instance, PasswordDefinitionItemData itemData, string pathIdPrefix)
        {
            m_owner = owner;
            Instance = (UInt16)instance;
            m_value = new DpiPasswordValue(this, pathIdPrefix + s_PasswordPathID);
            Privileges = itemData.Privileges;
            // Stays empty until language data supplies text.
            AccessLevelText = string.Empty;
            m_pathIdPrefix = pathIdPrefix;
        }

        public IDpiPasswordClass Manager
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_owner;
            }
        }

        public UInt16 Instance { get; private set; }

        public IDpiPasswordValue Value
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_value;
            }
        }

        public string AccessLevelText { get; private set; }
        public DpiPasswordPrivileges Privileges { get; private set; }

        internal void UploadMissingConfigData(TaskToken token, DpiConfigParsedData configData)
        {
            // The read request for this instance, converted to a config id, is the key checked
            // against the parsed configuration; only a password missing from it is read from the
            // device.
            var valueId = (DpiConfigId)PasswordValueDpiAdapter.GetReadMessage(
                Manager.Port.Number, Manager.IsVirtualDevice, Instance);
            if (!configData.Contains(valueId))
            {
                m_value.ReadRetry(token, false);
            }
        }

        public void SetLanguageData(PasswordLanguageItemData languageItemData)
        {
            if (languageItemData.IsNull())
            {
                return;
            }

            AccessLevelText = languageItemData.LevelText;
        }

        internal void UpdateReadWriteSources(IReadWriteSourceFactory readSourceFactory)
        {
            // One factory object serves as both the read source and the write source; the cast to
            // IReadable throws if the object does not implement that interface.
            var fg = readSourceFactory.GetPasswordValueWriter(m_value); 
            m_value.ReadSource = (IReadable)fg;
            m_value.WriteSource = fg;
        }

        public bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;

            // Only an exact, ordinal match of the full path returns the value.
            if (pathId == Value.PathId)
            {
                changingData = Value;
            }

            return changingData.IsNotNull();
        }
    }

    /// <summary>
    /// The 16-bit value of one password. It uses the class object as its manager for validation and
    /// write checks, and its item as its owner for the instance number in its description.
    /// </summary>
    internal class DpiPasswordValue : BasicChangingData<UInt16, IDpiPasswordClass>, IDpiPasswordValue
    {
        private IDpiPasswordItem m_owner;

        public IDpiPasswordItem Owner
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_owner;
            }
        }

        public DpiPasswordValue(IDpiPasswordItem owner, string pathId)
                : base(owner.Manager, pathId)
        {
            m_owner = owner;
        }

        /// <summary>
        /// The same number serves as raw and scaled value, and its display text is formatted in the
        /// current culture.
        /// </summary>
        public override Datum<UInt16> GetData(UInt16 value, DateTime utcTimeStamp)
        {
            return new Datum<UInt16>(value,
                                     value.ToString(System.Globalization.CultureInfo.CurrentCulture),
                                     value,
                                     utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                     Properties.Resources.Desc_PasswordX, Owner.Instance);
            }
        }

        public override Datum<UInt16> Default
        {
            // Zero stamped with DateTime.MinValue, identical to Minimum.
            get { return GetData((UInt16)0, DateTime.MinValue); }
        }

        public ValidateResponse<ushort> TryGetValue(string valueString)
        {
            ushort value;
            // Accepts only text that ushort.TryParse takes: 65535 parses, while 65536 or -1 fail
            // and give 0 with a not-a-number error.
            if (!ushort.TryParse(valueString, out value))
            {
                return new ValidateResponse<ushort>(0, CommonStrings.NotANumberError(valueString));
            }

            return new ValidateResponse<ushort>(value, Result.GetSuccessResult());
        }

        public IWritable<ushort> WriteSource { get; set; }

        public ValidateResponse<ushort> Validate(ushort value)
        {
            return this.Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get
            {
                return this.Manager.CanWrite(this);
            }
        }

        public DatumVariantType DataUsage
        {
            get
            {
                // Trend values are carried as 64-bit unsigned and narrowed back to 16 bits in
                // TryGetData.
                return DatumVariantType.UInt_64;
            }
        }

        public Datum Minimum
        {
            get
            {
                return GetData(0, DateTime.MinValue);
            }
        }

        public Datum Maximum
        {
            get
            {
                return GetData(UInt16.MaxValue, DateTime.MinValue);
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Values 0 through 65535, the Minimum to Maximum range, convert unchanged, and the
            // result is always success.
            data = GetData((UInt16)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
    }
}
