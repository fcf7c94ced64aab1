/*
 * Runs a device's language module data. The static constructor registers, once per type, the
 * adapters that the rest of the model finds through the class GUID, or through that GUID paired
 * with the DpiMessage connection type. After construction, PreInitialize must run first
 * (PreInitDeviceLanguageStep calls it) so that read and write sources are attached to the language
 * value and its opening read starts. Initialize then registers the cache and upload/download
 * adapters and fills the supported-language list. It also hands catalog data to the language value
 * and finishes that value's setup only once the owner reports that all module data is initialized.
 * Live data exchange and writes are allowed only when the current language can be changed.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.DeviceLanguage;
#endregion

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    class DpiDeviceLanguageClass : DpiModuleData, IDpiDeviceLanguageClass, IMultiKeyModuleData
    {
        internal const string IDpiDeviceLanguageGuid = "DCAFE153-943C-4BA9-91C8-52073041F1AA";

        static DpiDeviceLanguageClass()
        {
            Guid classId = Guid.Parse(IDpiDeviceLanguageGuid);

            // Every Adapters registration below uses this composite key, except the catalog
            // adapter, which is keyed by type. The Iuxml adapters are keyed by class GUID alone.
            DataToConnectionId writePortId = new DataToConnectionId(classId, typeof(DpiMessage).GUID);
            Adapters.ChangingDataToSourceAdapterFactories[writePortId]
                = new DpiReadSourceFactory();

            Adapters.DefinitionConnectionAdapters[writePortId] = new DeviceLanguageDefinitionDpiAdapter();
            // This shared download adapter has no class instance. Initialize creates and registers
            // one bound to each instance.
            Adapters.RecordDownloadAdapters[writePortId] = new DeviceLanguageUploadDownloadAdapter(null);
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[classId] = new DeviceLanguageDefinitionIuxmlAdapter();
            DeviceLanguageLiveIuxmlAdapter liveAdapter = new DeviceLanguageLiveIuxmlAdapter();
            IuxmlAdapters.IucxModuleDataLiveAdapters[classId] = liveAdapter;
            Adapters.CatalogAdapters[typeof(DpiDeviceLanguageClass)] = new DeviceLanguageCatalogAdapter();
            Adapters.LiveUtilityAdapters[classId] = new DeviceLanguageLiveUtilityAdapter();
        }

        public DpiDeviceLanguageClass()
            : base(new Guid(IDpiDeviceLanguageGuid))
        {
            // Both values get this object as their owner, so their reads and writes are tied to
            // this module data.
            m_language = new DpiLanguageValue(this);
            m_supportedLanguages = new DpiSupportedLanguagesValue(this);
        }

        internal void PreInitialize(TaskToken token)
        {
            if (!IsSupported)
                return;

            // This key matches the static registration only when the connection's primary type is
            // the DpiMessage type GUID. Otherwise no factory is found.
            DataToConnectionId writeId = new DataToConnectionId(
                new Guid(IDpiDeviceLanguageGuid),
                Connection.PrimaryConnectionType);

            object adapterObject;
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(writeId, out adapterObject);

            // TryGetValue leaves adapterObject null on a miss, and `as` also gives null for an
            // object of another type. In either case no sources are attached.
            IReadSourceFactory sourceFactory = adapterObject as IReadSourceFactory;

            if (sourceFactory.IsNotNull())
            {
                m_language.ReadSource = (IReadable)sourceFactory.GetLanguageReaderWriter(m_language);

                // The reader object is reused as the write source, so it must also implement
                // IWritable<StdDriveLanguage>. If it does not, the cast throws
                // InvalidCastException.
                if (Language.SupportsLanguageChange)
                    m_language.WriteSource = (IWritable<StdDriveLanguage>)m_language.ReadSource;

                m_supportedLanguages.ReadSource = sourceFactory.GetSupportedLanguagesReader(
                    m_supportedLanguages);
            }

            // The opening read is started even when no source factory was found.
            Language.OpeningRead(token);
        }

        protected override Version Initialize(TaskToken token)
        {
            if (!IsSupported)
                return Math2.Version0;

            Owner.CompareCacheAdapters[DataGuid] = new DeviceLanguageLiveCacheAdapter(this);

            // One adapter instance serves upload and download, and is listed both in the active
            // lists and in the maps keyed by DataGuid.
            DeviceLanguageUploadDownloadAdapter adaptor = new DeviceLanguageUploadDownloadAdapter(this); 
            DeviceInfo.UploadPort.UploadAdapters.Add(adaptor);
            DeviceInfo.DownloadPort.DownloadAdapters.Add(adaptor);

            DeviceInfo.UploadPort.AllUploadAdapters.Add(DataGuid, adaptor);
            DeviceInfo.DownloadPort.AllDownloadAdapters.Add(DataGuid, adaptor);
            
            // Supported languages come from the definition file when it lists any. For example, if
            // the definition lists none and the catalog maps two languages, the list becomes those
            // two catalog keys, in dictionary order.
            List<StdDriveLanguage> supportedLanguages = new List<StdDriveLanguage>();

            foreach (DeviceLanguageDefinitionSupportedLanguageData supportInfo in DefinitionData.Languages)
            {
                supportedLanguages.Add(supportInfo.Language);
            }

            // Definition data was not parsed for options or catalog attributes.
            if (supportedLanguages.Count == 0)
                supportedLanguages.AddRange(CatalogData.ParameterLanguages.Keys);

            m_supportedLanguages.Initialize(supportedLanguages);
            // The language value receives the catalog parameter number (zero when none is set) and
            // the language-to-integer map.
            m_language.Initialize(m_catalogData.LanguageParameter, m_catalogData.ParameterLanguages);
            // The handler makes ParametersInitialized run after every module data of the owner has
            // initialized, not during this call.
            Owner.AllModuleDataInitialized += Owner_AllModuleDataInitialized;

            return DefinitionData.Version;
        }

        public override bool IsSupported
        {
            get
            {
                return true;
            }
        }

        DeviceLanguageCatalogData m_catalogData = new DeviceLanguageCatalogData();

        /// <summary>
        /// Gets or sets the data containing information from catalog files.
        /// </summary>
        public DeviceLanguageCatalogData CatalogData
        {
            get { return m_catalogData; }
            set
            {
                // Null is rejected, so Initialize can always read LanguageParameter and
                // ParameterLanguages.
                if (value.IsNull())
                    throw new ArgumentNullException();

                m_catalogData = value;
            }
        }

        #region IStdDriveDeviceLanguageClass Members

        /// <summary>
        /// Explicit interface implementation that exposes the DPI language value through the
        /// standard-drive interface.
        /// </summary>
        IStdDriveLanguageValue IStdDriveDeviceLanguageClass.Language
        {
            get { return Language; }
        }

        #endregion

        /// <summary>
        /// A new array is returned on each call, holding the GUIDs of the DPI and the
        /// standard-drive interface types.
        /// </summary>
        public IEnumerable<Guid> SecondaryKeys
        {
            get
            {
                return new Guid[]
                {
                    typeof(IDpiDeviceLanguageClass).GUID,
                    typeof(IStdDriveDeviceLanguageClass).GUID
                };
            }
        }

        protected override CacheableObject CloneWithoutData()
        {
            // Returns a fresh instance with new, empty catalog and definition data. Nothing from
            // this instance is copied.
            return new DpiDeviceLanguageClass();
        }

        DpiLanguageValue m_language;

        public IDpiLanguageValue Language
        {
            get
            {
                return m_language;
            }
        }

        DpiSupportedLanguagesValue m_supportedLanguages;

        public IDpiSupportedLanguagesValue SupportedLanguages
        {
            get
            {
                return m_supportedLanguages;
            }
        }

        /// <summary>
        /// Gets or sets the data containing information read from definition file.
        /// </summary>
        DeviceLanguageDefinitionData m_definitionData = new DeviceLanguageDefinitionData();
        public DeviceLanguageDefinitionData DefinitionData
        {
            get { return m_definitionData; }
            set
            {
                if (value.IsNull())
                    throw new ArgumentNullException();

                m_definitionData = value;
            }
        }

        public void SetLiveData(
            DeviceLanguageLiveData data,
            SetLiveDataOptions options,
            DateTime utcTimeStamp,
            UpdatedDataSet updater
            )
        {
            // Live data is applied only when the record type includes ConfigNvsData, the language
            // can be changed and no parameter backs the language. Otherwise the call does nothing.
            // data.Language must have a value here, or .Value throws InvalidOperationException.
            if (data.RecordType.HasFlag(RecordTypes.ConfigNvsData)
             && Language.SupportsLanguageChange
             && Language.Parameter.IsNull())
            {
                Language.SetData(data.Language.Value, utcTimeStamp, updater);
            }
        }

        public DeviceLanguageLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // The three conditions match SetLiveData, so a record is produced only in the case
            // SetLiveData would accept. In every other case the caller gets null.
            if (loadTypes.HasFlag(RecordTypes.ConfigNvsData)
             && Language.SupportsLanguageChange
             && Language.Parameter.IsNull())
            {
                 return new DeviceLanguageLiveData()
                     {
                         RecordType = loadTypes,
                         Version = ObjectVersion,
                         Language = Language.Data.Value
                     };
            }

            return null;
        }

        void Owner_AllModuleDataInitialized(object sender, EventArgs e)
        {
            m_language.ParametersInitialized();
        }

        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;

            // The string switch compares ordinally, so "language" in lower case gives false. An
            // unknown id leaves changingData null and returns false.
            switch (pathId)
            {
                case s_LanguagePathId:
                    changingData = m_language;
                    break;

                case s_SupportedLanguagesPathId:
                    changingData = m_supportedLanguages;
                    break;

                default:
                    changingData = null;
                    break;
            }

            return changingData.IsNotNull();
        }

        const string s_LanguagePathId = "Language";
        const string s_SupportedLanguagesPathId = "SupportedLanguages";

        public override string Description
        {
            get { return Properties.Resources.DeviceLanguage_Description; }
        }

        public override Result CanWrite(IChangingData writable)
        {
            // Checks run in this order: not supported or language change not possible comes first,
            // then boot mode as read from the device support bits. Both refusals format the same
            // user text from the port number and the writable's description.
            if (!IsSupported
             || !Language.SupportsLanguageChange)
            {
                string description = string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.NotSupportedPtX_XYZ1,
                    Port.Number,
                    writable.Description);

                return new Result("Language changing isn't supported - can't write.",
                    Properties.Resources.NotSupported_Header,
                    description);
            }

            if (DpiInterpreter.IsInBootMode(DeviceInfo.SupportBits.Data.Value))
            {
                string description = string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.NotSupportedPtX_XYZ1,
                    Port.Number,
                    writable.Description);

                return new Result("Cannot write language in boot mode",
                    Properties.Resources.NotSupported_Header,
                    description);
            }

            // When neither refusal applies, the base class decides.
            return base.CanWrite(writable);
        }
    }
}
