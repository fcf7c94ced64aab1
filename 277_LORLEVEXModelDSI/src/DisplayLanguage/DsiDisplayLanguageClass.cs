/*
 * Keeps a device's display language and loads each language's translation records from a language
 * store into module data that already exists. Available languages are the store file names that
 * parse as a language. LoadLanguage opens the matching store and hands each translation adapter
 * its record, and GetBestLanguage picks among the available languages by a fixed order of
 * fallbacks. Static two-way maps between languages and LCIDs are built by reflection from
 * NeutralCultureAttribute. SetDisplayLanguageStep applies the best language once a module is
 * loaded. UpgradeLanguageDBStep upgrades a module's language definition record through its
 * connection adapter and saves it back only when the upgrade reports a change.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Utilities;
using System.Collections.Concurrent;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using System.Reflection;
using LORLEVEX.Model.Core.Iuxml;
using System.Globalization;
using System.Diagnostics;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.DisplayLanguage
{

	#region DsiDisplayLanguageClass class

	internal class DsiDisplayLanguageClass : DsiModuleData, IDsiDisplayLanguageClass
	{

		#region Construct/Destruct

		public DsiDisplayLanguageClass() : base(new Guid(IDsiDisplayLanguageGuid)) { }

		#endregion //Construct/Destruct

		#region IDsiDisplayLanguageData

		/// <summary>
		/// Parsed into the Guid that the constructor passes to the base class as this module data's
		/// key.
		/// </summary>
		internal const string IDsiDisplayLanguageGuid = "6114e665-3bdc-4c0c-b0dc-d6cb5115b81f";

		#endregion //IDsiDisplayLanguageData

		#region IModuleData

		/// <inheritdoc/>
		public override Boolean IsSupported
		{
			[DebuggerStepThrough()]
			get { return true; }
		}

		#endregion //IModuleData

		#region IModuleDataCommon

		/// <inheritdoc/>
		protected override Version Initialize(TaskToken token)
		{
			// Does no loading and only reports ObjectVersion. Translations reach module data only
			// through LoadLanguage.
			return ObjectVersion;
		}

		/// <inheritdoc/>
		protected override CacheableObject CloneWithoutData()
		{
			// The clone starts with no loaded language, no data access and no store manager.
			return new DsiDisplayLanguageClass();
		}

		#endregion //IModuleDataCommon

		#region IStdDriveDisplayLanguageClass

		/// <inheritdoc/>
		public StdDriveLanguage CurrentLanguage
		{
            [DebuggerStepThrough()]
            get { return m_stdDrvLanguage; }
            // The setter calls LoadLanguage and ignores its Result. If the store cannot be opened,
            // CurrentLanguage keeps its old value.
            [DebuggerStepThrough()]
            set { LoadLanguage( value ); }
		}

		/// <inheritdoc/>
		public ReadOnlyCollection<StdDriveLanguage> AvailableLanguages
		{
            get
            {
                // Each get rescans the language files, so the list follows the current files.
                // Names that TryParseLanguageFileName rejects are skipped, and the list order is
                // the file order.
                StdDriveLanguage language = default( StdDriveLanguage );
                var temp = new List<StdDriveLanguage>();

                foreach ( string fileName in LanguageDataAccess.GetFiles() )
                {
                    if ( StdDriveHelper.TryParseLanguageFileName( fileName, out language ) )
                    {
                        temp.Add( language );
                    }
                }

                return new ReadOnlyCollection<StdDriveLanguage>( temp );
            }
		}

        /// <inheritdoc/>
        public Boolean TryGetLcid( StdDriveLanguage language, out int lcid )
        {
            // Returns false for any language whose enum field has no NeutralCultureAttribute,
            // since only attributed fields are in the map.
            return s_LcidForStdDrv.TryGetValue( language, out lcid );
        }

        /// <inheritdoc/>
        public static Boolean TryGetLcidForLang( StdDriveLanguage language, out int lcid )
        {
            return s_LcidForStdDrv.TryGetValue( language, out lcid );
        }

        /// <inheritdoc/>
        public Boolean TryGetLanguage( int lcid, out StdDriveLanguage language )
        {
            // The LCID is reduced with GetNeutralLcid before the lookup, because the map is keyed
            // by the LCIDs from NeutralCultureAttribute.
            lcid = lcid.GetNeutralLcid();

            return s_StdDrvForLcid.TryGetValue( lcid, out language );
        }

        /// <inheritdoc/>
        public static Boolean TryGetLanguageForLcid( int lcid, out StdDriveLanguage language )
        {
            lcid = lcid.GetNeutralLcid();

            return s_StdDrvForLcid.TryGetValue( lcid, out language );
        }

        /// <inheritdoc/>
        public Result LoadLanguage( StdDriveLanguage language )
        {
            ModuleDataStore store;

            // Failure to open the store returns an error result before any module data is touched,
            // so the current language stays unchanged.
            if ( !LanguageDataAccess.TryGetStore( StdDriveHelper.GetLanguageFileName( language ), out store ) )
            {
                return new Result( "unable to open file for given language: " + language.ToEnglishString() );
            }

            IModuleData data;

            foreach ( var adapter in StdDriveAdapters.IudxLangAdapters )
            {
                // Don't need to upgrade data if the data hasn't been created.
                if ( !Owner.Data.TryGetValue_NoInitialize( adapter.Key, out data ) )
                {
                    continue;
                }

                RecordInfo translationInfo;
                UdcStoreHeader header;
                if ( !store.TryGetModuleData( adapter.Key, RecordTypes.Database, adapter.Value, out header, out translationInfo ) )
                {
                    // When the store has no database record for this module, the adapter's empty
                    // record is set instead, so every existing module still receives data for the
                    // new language.
                    translationInfo = adapter.Value.CreateEmptyData();
                }

                adapter.Value.SetData( translationInfo, data );
            }

            // The language is recorded only after every existing module for the adapters has been
            // updated.
            m_stdDrvLanguage = language;

            return Result.GetSuccessResult();
        }

        /// <inheritdoc/>
        public StdDriveLanguage GetBestLanguage( StdDriveLanguage desiredLanguage )
        {
            // Fallback order: the desired language, then the UI culture's language, then the
            // device's language if the connection is online, then English, then the first
            // available, else NextAvailable_Invalid. For example, with desired
            // NextAvailable_Invalid, an unavailable UI language, an online device set to an
            // available French, the result is French.
            IList<StdDriveLanguage> availableLangs = AvailableLanguages;

            //If the desired language is available, select it.
            if ( desiredLanguage != StdDriveLanguage.NextAvailable_Invalid &&
                 availableLangs.Contains( desiredLanguage ) )
            {
                return desiredLanguage;
            }

            //If the computer's language is available, select it.
            {
                StdDriveLanguage computerLang;

                if ( DsiDisplayLanguageClass.TryGetLanguageForLcid( CultureInfo.CurrentUICulture.LCID, out computerLang ) &&
                    availableLangs.Contains( computerLang ) )
                {
                    return computerLang;
                }
            }

            //If the drive's display language is available and the drive is online, select it.
            {
                StdDriveLanguage doAssociationLang = DeviceLanguage.Language.Data.Value;

                if ( availableLangs.Contains( doAssociationLang ) &&
                     !((IDataManager)Node).Connection.IsOffline() )
                {
                    return doAssociationLang;
                }
            }

            //If the English language is available, select it.  Otherwise select the first language that is available.
            if ( availableLangs.Contains( StdDriveLanguage.English ) )
            {
                return StdDriveLanguage.English;
            }

            if ( availableLangs.Count > 0 )
            {
                return availableLangs[ 0 ];
            }
            else
            {
                return StdDriveLanguage.NextAvailable_Invalid;
            }
        }

		#endregion //IStdDriveDisplayLanguageClass
		#region static part

        //Static class construction.
        static DsiDisplayLanguageClass()
        {
            // One pair is added to each map for every public static StdDriveLanguage field
            // carrying NeutralCultureAttribute. Dictionary.Add throws on a duplicate key, so each
            // attributed LCID and each language value must be unique, or type initialization
            // fails.
            s_LcidForStdDrv = new Dictionary<StdDriveLanguage, int>();
            s_StdDrvForLcid = new Dictionary<int, StdDriveLanguage>();

            NeutralCultureAttribute attrib = null;
            StdDriveLanguage language;
            foreach ( FieldInfo info in typeof( StdDriveLanguage ).GetFields( BindingFlags.Public | BindingFlags.Static ) )
            {
                attrib = Attribute.GetCustomAttribute( info, typeof( NeutralCultureAttribute ) ) as NeutralCultureAttribute;
                if ( attrib == null )
                {
                    continue;
                }

                language = (StdDriveLanguage)info.GetValue( null );
                s_LcidForStdDrv.Add( language, attrib.LCID );
                s_StdDrvForLcid.Add( attrib.LCID, language );
            }
        }

        #endregion //static part

		#region Private members
		#region fields

        /// <summary>
        /// Serialises the lazy creation of the language data access below.
        /// </summary>
        private object m_lockObject = new object();

        CustomDefinitionData m_languageDataAccess;

        /// <summary>
        /// CurrentLanguage returns this initial value until a LoadLanguage call succeeds.
        /// </summary>
        StdDriveLanguage m_stdDrvLanguage = (StdDriveLanguage)255;

		#endregion //fields
		#region properties

        /// <summary>
        /// Gets access to the language data.
        /// </summary>
        public CustomDefinitionData LanguageDataAccess
        {
            get
            {
                lock ( m_lockObject )
                {
                    // Created once, on first access, with this object and its ObjectVersion. Later
                    // gets return the same instance.
                    if ( m_languageDataAccess.IsNull() )
                    {
                        m_languageDataAccess = new CustomDefinitionData( this, ObjectVersion );
                    }

                    return m_languageDataAccess;
                }
            }
        }

		#endregion //properties
		#region methods

        /// <inheritdoc/>
        public override Boolean TryGetChangingData( String pathId, out IChangingData changingData )
        {
            // This class exposes no changing data for any path, so the method always returns
            // false.
            changingData = null;
            return false;
        }

        private static readonly Dictionary<StdDriveLanguage, int> s_LcidForStdDrv;

        private static readonly Dictionary<int, StdDriveLanguage> s_StdDrvForLcid;

		#endregion //methods

		#region IManageStore
        /// <summary>
        /// Gets or sets the store manager used to initialize the drive's language data.
        /// </summary>
        public IManageModuleStore InitDriveLangDbManager
        {
            get
            {
                // A LanguageStoreManager for this object is created on the first get after the
                // field is null.
                if ( m_initDriveLangDbManager.IsNull() )
                {
                    m_initDriveLangDbManager = new LanguageStoreManager( this );
                }

                return m_initDriveLangDbManager;
            }
            set
            {
                if ( value.IsNull() )
                {
                    // Setting null clears the manager, so the next get creates a new default one.
                    m_initDriveLangDbManager = null;
                }
                else
                {
                    // A non-null manager can be set only while InitResult.InitAmount is 0.
                    // Otherwise InvalidOperationException is thrown.
                    if ( InitResult.InitAmount != 0 )
                    {
                        throw new InvalidOperationException();
                    }
                    m_initDriveLangDbManager = value;
                }
            }
        }
        private IManageModuleStore m_initDriveLangDbManager = null;

		#endregion //IManageStore

        #endregion //Private members

		#region IDescriptionProvider

        /// <summary>
        /// Gets the description for the class.
        /// </summary>
        public override string Description
        {
            get { return Properties.Resources.DisplayLanguage_Description; }
        }

		#endregion //IDescriptionProvider

		#region IMultiKeyModuleData members

        /// <inheritdoc />
        public IEnumerable<Guid> SecondaryKeys
        {
            get
            {
                // Adds the GUID of IStdDriveDisplayLanguageClass as a second key next to the
                // primary GUID.
                return new Guid[] { typeof( IStdDriveDisplayLanguageClass ).GUID };
            }
        }

		#endregion //IMultiKeyModuleData members
	}

	#endregion //DsiDisplayLanguageClass class

	#region SetDisplayLanguageStep class

    /// <summary>
    /// Selects the best available display language when a module is initialized.
    /// </summary>
    public class SetDisplayLanguageStep : IInitializeModule
    {
        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static SetDisplayLanguageStep Instance
        {
            [DebuggerStepThrough()]
            get { return s_Instance; }
        }
        private static readonly SetDisplayLanguageStep s_Instance = new SetDisplayLanguageStep();

        private SetDisplayLanguageStep()
        {
        }

        /// <summary>Sets the module's display language after it has been loaded.</summary>
        /// <param name="module">The module that is being initialized.</param>
        /// <param name="token">The current operation task token.</param>
        public void Initialize( IModule module, TaskToken token )
        {
            IDsiDisplayLanguageClass languageClass;
            if ( module.Data.TryGetValue_NoInitialize( out languageClass ) )
            {
                // Passing NextAvailable_Invalid skips the desired-language check, so the choice
                // starts at the UI culture. This runs only if the language class already exists,
                // because TryGetValue_NoInitialize does not create it.
                languageClass.CurrentLanguage = languageClass.GetBestLanguage( StdDriveLanguage.NextAvailable_Invalid );
            }
        }
    }

	#endregion //SetDisplayLanguageStep class
	#region UpgradeLanguageDBStep class

    /// <summary>
    /// A step that updates the data access database before the language is retrieved.
    /// </summary>
    /// <remarks>See IModuleData, IManageStore, IManageModuleStore, IInitializeStoreWork for how the database language and
    /// user menu separation works.</remarks>
    public class UpgradeLanguageDBStep : IInitializeModuleData
    {
        /// <summary>
        /// Gets the single instance of this class.
        /// </summary>
        public static UpgradeLanguageDBStep Instance
        {
            [DebuggerStepThrough()]
            get { return s_Instance; }
        }
        private static readonly UpgradeLanguageDBStep s_Instance = new UpgradeLanguageDBStep();

        private UpgradeLanguageDBStep()
        {
        }

        /// <inheritdoc/>
        public uint? GetInitRatio( IModuleData moduleData, out object initToken )
        {
            // A null ratio means this step does not run for the module: null data, no owner, or an
            // owner without a display language class.
            if ( moduleData.IsNull() ||
                 moduleData.Owner.IsNull() )
            {
                initToken = null;
                return null;
            }
            IDsiDisplayLanguageClass data;

            if ( !moduleData.Owner.Data.TryGetValue_NoInitialize( out data ) )
            {
                initToken = null;
                return null;
            }

            return GetInitRatio( moduleData, data.InitDriveLangDbManager, out initToken );
        }
        private static uint? GetInitRatio( IModuleData moduleData, IManageModuleStore store, out object initToken )
        {
            // The language adapter is looked up by the module's data GUID together with its
            // primary connection type. If no adapter is registered for that pair, the step is
            // skipped.
            DataToConnectionId dataToConnectionId = new DataToConnectionId( moduleData.DataGuid,
                                                                            moduleData.Connection.PrimaryConnectionType );

            IConnectionDefinitionAdapter moduleAdapter;
            StdDriveAdapters.ConnectionLangAdapters.TryGetValue( dataToConnectionId,
                                                                 out moduleAdapter );

            if ( moduleAdapter.IsNull() )
            {
                initToken = null;
                return null;
            }

            RecordInfo definition;

            // The return value is ignored. A null definition is replaced by the adapter's empty
            // record.
            store.TryGetModuleData( moduleData, out definition );

            if ( definition.IsNull() )
            {
                definition = moduleAdapter.CreateEmptyData();
            }

            // The adapter decides the weight, and a null from it skips the step.
            uint? loadRatio = moduleAdapter.GetLoadRatio( moduleData, definition );

            if ( !loadRatio.HasValue )
            {
                initToken = null;
                return null;
            }

            // The token carries the adapter and definition from here to Initialize.
            initToken = Tuple.Create( moduleAdapter, definition ); ;
            return loadRatio.Value;
        }

        /// <inheritdoc/>
        public void Initialize( IModuleData toInitialize, TaskToken token, object initToken )
        {
            var data = toInitialize as IDsiModuleData;
            // toInitialize must be an IDsiModuleData whose DeviceDisplayLanguage is an
            // IDsiDisplayLanguageClass. The store manager comes from the same
            // InitDriveLangDbManager that GetInitRatio used.
            IManageModuleStore store = ( (IDsiDisplayLanguageClass)data.DeviceDisplayLanguage ).InitDriveLangDbManager;

            Initialize( toInitialize, store, token, initToken );
        }
        private static void Initialize( IModuleData moduleData, IManageModuleStore store, TaskToken token, object initToken )
        {
            // initToken must be the tuple that GetInitRatio built, or the cast throws.
            var tuple = (Tuple<IConnectionDefinitionAdapter, RecordInfo> )initToken;
            // UpgradeDefinitionData works on the object returned by CloneUnfrozen, and that object
            // is what gets saved when upgraded is true.
            RecordInfo cloned = (RecordInfo)tuple.Item2.CloneUnfrozen();
            Boolean upgraded;
            tuple.Item1.UpgradeDefinitionData( token, moduleData, cloned,
                                                moduleData.Connection, out upgraded );

            //only save if something changed.
            if ( upgraded )
            {
                store.SetData( moduleData, cloned );
            }
        }
    }


	#endregion //UpgradeLanguageDBStep class

}
