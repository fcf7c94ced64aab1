using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DisplayLanguage
{
    /// <summary>
    /// Display-language module for a DPI drive: lists language files, picks the best one, and loads
    /// its data into the owner's language adapters.
    /// </summary>
    class DpiDisplayLanguageClass : DpiModuleData, IDpiDisplayLanguageClass
    {
        internal const string IDpiDisplayLanguageGuid = "30BC1392-0958-44b5-AEC9-CBC0EF416471";

        //Object to represent common lock to access data offline and for file system.
        private object m_lockObject = new object();

        private StdDriveLanguage m_stdDrvLanguage = StdDriveLanguage.NextAvailable_Invalid;

        /// <summary>
        /// This is used to maintain the language dictionary path of LanguageData,
        /// which is required to access language files of the connected device
        /// </summary>
        private CustomDefinitionData m_languageDataAccess;

        public CustomDefinitionData LanguageDataAccess
        {
            get
            {
                // Lazy creation runs under the lock so concurrent callers share a single
                // CustomDefinitionData.
                lock (m_lockObject)
                {
                    if (m_languageDataAccess.IsNull())
                    {
                        m_languageDataAccess = new CustomDefinitionData(this, ObjectVersion);
                    }

                    return m_languageDataAccess;
                }
            }
        }

        /// <summary>
        /// A dictionary to map all neutral LCIDs to their respective StdDriveLanguage values
        /// </summary>
        private static readonly Dictionary<StdDriveLanguage, int> s_LcidForStdDrv = new Dictionary<StdDriveLanguage, int>();

        /// <summary>
        /// A dictionary to map all existing StdDriveLanguages to their respective neutral LCID
        /// </summary>
        private static readonly Dictionary<int, StdDriveLanguage> s_StdDrvForLcid = new Dictionary<int, StdDriveLanguage>();

        /// <summary>
        /// Builds both lookup tables from StdDriveLanguage fields that carry
        /// NeutralCultureAttribute. A repeated LCID would make Add throw, so each neutral LCID may
        /// appear only once.
        /// </summary>
        static DpiDisplayLanguageClass()
        {
            foreach (FieldInfo field in typeof(StdDriveLanguage).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (Attribute.GetCustomAttribute(field, typeof(NeutralCultureAttribute)) is NeutralCultureAttribute attribute)
                {
                    StdDriveLanguage language = (StdDriveLanguage)field.GetValue(null);

                    s_LcidForStdDrv.Add(language, attribute.LCID);
                    s_StdDrvForLcid.Add(attribute.LCID, language);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiDisplayLanguageClass"/> class.
        /// </summary>
        public DpiDisplayLanguageClass()
            : base(new Guid(IDpiDisplayLanguageGuid))
        { }

        #region CacheableObject Implementation

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        protected override Version Initialize(TaskToken token)
        {
            return ObjectVersion;
        }

        /// <summary>
        /// Clones the object without picking up the device data (IUDXs and IUXMLs).
        /// </summary>
        protected override CacheableObject CloneWithoutData()
        {
            return new DpiDisplayLanguageClass();
        }

        #endregion CacheableObject Implementation

        #region ModuleBase Implementation

        public override bool IsSupported => true;

        private IManageModuleStore m_initDriveLangDbManager;

        #endregion ModuleBase Implementation

        #region IStdDriveDisplayLanguageClass implementation

        /// <summary>
        /// Created lazily on first read. A non-null replacement is accepted only while the module
        /// is still uninitialized; assigning null just resets it so the default is rebuilt.
        /// </summary>
        public IManageModuleStore InitDriveLangDbManager
        {
            get
            {
                if (m_initDriveLangDbManager.IsNull())
                {
                    m_initDriveLangDbManager = new LanguageStoreManager(this);
                }

                return m_initDriveLangDbManager;
            }
            set
            {
                if (value.IsNull())
                {
                    m_initDriveLangDbManager = null;
                }
                else
                {
                    if (InitResult.InitAmount != InitializedAmount.Uninitialized)
                    {
                        throw new InvalidOperationException();
                    }

                    m_initDriveLangDbManager = value;
                }
            }
        }

        /// <summary>
        /// Gets the current language.
        /// </summary>
        /// <value>
        /// The current language.
        /// </value>
        public StdDriveLanguage CurrentLanguage
        {
            get => m_stdDrvLanguage;
            set => LoadLanguage(value);
        }

        /// <summary>
        /// Gets the available languages for the connected device.
        /// </summary>
        /// <value>
        /// The available languages.
        /// </value>
        public ReadOnlyCollection<StdDriveLanguage> AvailableLanguages
        {
            get
            {
                StdDriveLanguage langEnum;
                // Files whose names do not parse as a language are skipped, so this list can be
                // empty.
                List<StdDriveLanguage> retVal = new List<StdDriveLanguage>();

                // Gets only the languages from supported stdLanguagedirectory
                foreach (string file in LanguageDataAccess.GetFiles())
                {
                    if (StdDriveHelper.TryParseLanguageFileName(file, out langEnum))
                    {
                        retVal.Add(langEnum);
                    }
                }
                return new ReadOnlyCollection<StdDriveLanguage>(retVal);
            }
        }

        /// <summary>
        /// Tries to get the lcid for language.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="lcid">The lcid.</param>
        /// <returns></returns>
        public bool TryGetLcid(StdDriveLanguage language, out int lcid)
        {
            return s_LcidForStdDrv.TryGetValue(language, out lcid);
        }

        /// <summary>
        /// Tries to get the lcid for language.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="lcid">The lcid.</param>
        /// <returns></returns>
        public static bool TryGetLcidForLang(StdDriveLanguage language, out int lcid)
        {
            return s_LcidForStdDrv.TryGetValue(language, out lcid);
        }

        /// <summary>
        /// Tries to get the language for lcid.
        /// </summary>
        /// <param name="lcid">The lcid.</param>
        /// <param name="language">The language.</param>
        /// <returns></returns>
        public bool TryGetLanguage(int lcid, out StdDriveLanguage language)
        {
            // Reduced to the neutral LCID first, because the table holds only neutral cultures; a
            // specific culture such as a regional variant maps through its neutral parent.
            lcid = lcid.GetNeutralLcid();
            return s_StdDrvForLcid.TryGetValue(lcid, out language);
        }

        /// <summary>
        /// Tries to get the language for lcid.
        /// </summary>
        /// <param name="lcid">The lcid.</param>
        /// <param name="language">The language.</param>
        /// <returns></returns>
        public static bool TryGetLanguageForLcid(int lcid, out StdDriveLanguage language)
        {
            lcid = lcid.GetNeutralLcid();
            return s_StdDrvForLcid.TryGetValue(lcid, out language);
        }

        /// <summary>
        /// Loads the language.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <returns></returns>
        public Result LoadLanguage(StdDriveLanguage language)
        {
            // When the file is missing, a failed Result is returned and the current language stays
            // unchanged.
            if (!LanguageDataAccess.TryGetStore(StdDriveHelper.GetLanguageFileName(language),
                                                out ModuleDataStore store))
            {
                return new Result($"unable to open file for given language: {StdDriveHelper.ToEnglishString(language)}");
            }

            // Only adapters whose IUDX is already present on the owner are filled, and
            // TryGetValue_NoInitialize does not trigger initialization. An adapter with no entry
            // in the store is given empty data, so text from the previous language is cleared
            // rather than left behind.
            foreach (KeyValuePair<Guid, IDefinitionIuxmlAdapter> iudxAdapter in StdDriveAdapters.IudxLangAdapters)
            {
                if (((IModuleNode)Owner).Data.TryGetValue_NoInitialize(iudxAdapter.Key, out IModuleData iudx))
                {
                    if (!store.TryGetModuleData(iudxAdapter.Key, RecordTypes.Database, iudxAdapter.Value, out _, out RecordInfo ri))
                    {
                        ri = iudxAdapter.Value.CreateEmptyData();
                    }

                    iudxAdapter.Value.SetData(ri, iudx);
                }
            }

            // Set only after every adapter has been updated.
            m_stdDrvLanguage = language;

            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Priority order: an explicit desired language, then the OS UI language, then the device's
        /// own language (only when connected), then English, then the first file found. Default is
        /// returned only when no language files exist.
        /// </summary>
        public StdDriveLanguage GetBestLanguage(StdDriveLanguage desiredLanguage)
        {
            IList<StdDriveLanguage> availableLanguages = AvailableLanguages;

            if (desiredLanguage != StdDriveLanguage.NextAvailable_Invalid && availableLanguages.Contains(desiredLanguage))
                return desiredLanguage;

            if (TryGetLanguage(CultureInfo.CurrentUICulture.LCID, out StdDriveLanguage computerLanguage) && availableLanguages.Contains(computerLanguage))
                return computerLanguage;

            StdDriveLanguage deviceLanguage = DeviceLanguage.Language.Data.Value;
            if (availableLanguages.Contains(deviceLanguage) && !Node.Connection.IsOffline())
                return deviceLanguage;

            if (availableLanguages.Contains(StdDriveLanguage.English))

                return StdDriveLanguage.English;

            if (availableLanguages.Count > 0)

                return availableLanguages[0];

            return StdDriveLanguage.NextAvailable_Invalid;
        }

        /// <summary>
        /// This module never exposes changing data.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;
            return false;
        }

        #endregion IStdDriveDisplayLanguageClass implementation

        public override string Description => Resources.DisplayLanguage_Description;

        #region IMultiKeyModuleData Members

        /// <summary>
        /// Also registers under the standard drive display-language interface GUID, so lookups by
        /// that interface find this module.
        /// </summary>
        public IEnumerable<Guid> SecondaryKeys => new Guid[] { typeof(IStdDriveDisplayLanguageClass).GUID };

        #endregion
    }
}
