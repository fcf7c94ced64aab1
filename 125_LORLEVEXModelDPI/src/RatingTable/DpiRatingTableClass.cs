/*
 * Manages the drive's rating-table module: the configured rating (code plus option bits), the
 * rating actually applied, and three text items derived from the selected rating option. The
 * static constructor registers catalog, read-source, download, definition, Iuxml and live-utility
 * adapters by module guid. Initialize then wires per-instance cache, compare and upload/download
 * adapters, builds read and write sources from the registered factory, seeds defaults from the
 * definition XML and performs opening reads when online. After setup the definition data is
 * dropped, parameter sync ties both ratings to the voltage-class and duty-mode parameters and
 * blocks writes to them, and SetLiveData, GetLiveData and LoadLanguage move data between live
 * records, the rating items and the text items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Properties;
using static LORLEVEX.Model.Core.Adapters;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.RatingTable
{
    /// <summary>Describes the Dpi Rating table module..</summary>
    public class DpiRatingTableClass : DpiModuleData, IDpiRatingTableClass
    {
        #region Constants
        /// <summary>
        /// Fixed identity of this module's data: the base constructor, the adapter dictionaries and
        /// the reader lookup in Initialize all key on this guid, so it must match every
        /// registration below.
        /// </summary>
        internal const string IDpiRatingTableGuid = "E7DDE3AC-5A80-4da9-8A9F-5F991F0B81B9";
        #endregion

        /// <summary>
        /// Runs once before the type is first used, so every adapter registered here is shared by
        /// all rating-table instances; the read-source factory and the download adapter are keyed
        /// to the DPI message connection type.
        /// </summary>
        static DpiRatingTableClass()
        {
            //DataManager Guid
            Guid iOxmlGuid = Guid.Parse(IDpiRatingTableGuid);

            //Register Catalog Data
            Adapters.CatalogAdapters[typeof(DpiRatingTableClass)] = new RatingTableCatalogAdapter();

            //Register Interface Data
            DataToConnectionId id = new DataToConnectionId(iOxmlGuid, typeof(DpiMessage).GUID);
            ((IDictionary<DataToConnectionId, object>)Adapters.ChangingDataToSourceAdapterFactories)[id] = new DpiReadSourceFactory();
            // Created with no module because no instance exists yet; Initialize adds per-instance
            // upload/download adapters built with this.
            Adapters.RecordDownloadAdapters[id] = new RatingTableUploadDownloadAdapter(null);
            Adapters.DefinitionConnectionAdapters[id] = new RatingTableDefinitionDpiAdapter();

            //Register Iuxml adapters
            IuxmlAdapters.IudxModuleDataDefinitionAdapters[iOxmlGuid] = new RatingTableDefinitionIuxmlAdapter();

            var liveAdapter = new RatingTableLiveIuxmlAdapter();
            IuxmlAdapters.IucxModuleDataLiveAdapters[iOxmlGuid] = liveAdapter;

            Adapters.LiveUtilityAdapters[iOxmlGuid] = new RatingTableLiveUtilityAdapter();
        }



        /// <summary>
        /// Gets the Rating Table Parameters that are included in this device.
        /// </summary>
        /// <returns>A List of Parameters.</returns>
        public List<IDpiParameterItem> GetRatingTableParameters()
        {
            // A parameter number of zero in the catalog data means the device has no such
            // parameter, so the list holds zero, one or two items; nonzero numbers are looked up
            // directly in Parameters.Items.
            List<IDpiParameterItem> list = new List<IDpiParameterItem>();

            //Check and Get Voltage Class 
            if (CatalogData.VoltageClassParameter != 0)
                list.Add(this.Parameters.Items[CatalogData.VoltageClassParameter]);

            //Check and Get Duty Mode
            if (CatalogData.DutyModeParameter != 0)
                list.Add(this.Parameters.Items[CatalogData.DutyModeParameter]);

            return list;
        }


        RatingTableCatalogData m_catalogData = new RatingTableCatalogData();
        RatingTableDefinitionData m_definitionData = new RatingTableDefinitionData();
        /// <summary>
        /// Starts as success, so the rating-table parameters stay writable until InitParamSync
        /// blocks them.
        /// </summary>
        Result m_blockParameters = Result.GetSuccessResult();

        public bool CompareClassNotParameters { get; set; } = true;

        /// <summary>Default constructor.</summary>
        public DpiRatingTableClass()
            : base(new Guid(IDpiRatingTableGuid))
        {
            // The configured and actual ratings are two DpiRatingManagement items on this module,
            // told apart by the extra true argument; the three text items follow and receive their
            // readers in Initialize.
            m_dpiRatingManagement = new DpiRatingManagement(this);
            m_ratingManagementActual = new DpiRatingManagement(this, true);
            m_activeRatingText = new DpiActiveRatingText(this);
            m_activeCatalogNumber = new DpiActiveCatalogNumberText(this);
            m_activeDescriptiveText = new DpiActiveDescriptiveText(this);
        }

        /// <summary>Clones the entire object without its data.</summary>
        /// <returns>Cloned object (without data).</returns>
        protected override CacheableObject CloneWithoutData()
        {
            return new DpiRatingTableClass();
        }

        public override bool IsSupported
        {
            get
            {
                // Both checks are needed: the extended options must advertise a rating-table
                // object and the device must not be in boot mode. Initialize, InitParamSync and
                // the live-data and language entry points return early when this is false.
                return IsRatingTableSupported(DeviceInfo.ExtendedSupportBits.ConstantOptions) && !DpiInterpreter.IsInBootMode(DeviceInfo.SupportBits.Data.Value);
            }
        }


        RatingOptionBitMask m_ratingOptionBitMask;
        /// <summary>Gets the rating option bit mask.</summary>
        /// <value>Rating option bit mask.</value>
        public RatingOptionBitMask RatingOptionBitMask { [DebuggerStepThrough]get { return m_ratingOptionBitMask; } }

        /// <summary>
        /// Gets/sets Catalog Data.
        /// </summary>
        public RatingTableCatalogData CatalogData {
            [DebuggerStepThrough]get { return m_catalogData; }
            set
            {
                // Null is rejected so catalog parameter numbers can be read elsewhere without null
                // checks.
                if (value.IsNull())
                    throw new ArgumentNullException();
                m_catalogData = value;
            }
        }


        public Result BlockRatingTableParameters
        {
            get { return m_blockParameters; }
            set
            {
                m_blockParameters = value;
                if (!m_blockParameters.IsSuccess())
                {
                    // Unsubscribing first keeps the handler attached at most once when several
                    // failure results are set in a row; a success result only detaches it, making
                    // the parameters writable again.
                    Node.TestCanWrite -= TestCanWriteHandeler;
                    Node.TestCanWrite += TestCanWriteHandeler;
                }
                else
                {
                    Node.TestCanWrite -= TestCanWriteHandeler;
                }
            }
        }




        public static bool IsRatingTableSupported(DpiProductExtendedSupportOptions options)
        {
            return options.HasFlag(DpiProductExtendedSupportOptions.RatingTableObj);
        }



        /// <summary>Initializes the module.</summary>
        /// <param name="token">Object used to cancel, pause, and monitor threaded processes.</param>
        /// <returns>Final definition version.</returns>
        protected override System.Version Initialize(TaskToken token)
        {
            base.Initialize(token);
            token.Progress.Report(0, Resources.SettingUpRating);

            // Unsupported devices skip all adapter and reader setup and report version 0; the
            // definition data is then kept rather than cleared.
            if (!IsSupported)
            {
                return Math2.Version0;
            }

            #region Register Adapters
            //Register Recording Adapters
            Owner.RecordCacheAdapters[DataGuid] = new RatingTableLiveCacheAdapter(this);
            Owner.CompareCacheAdapters[DataGuid] = new RatingTableLiveCompareAdapter(this);
            Owner.ConfigActualAdapters[DataGuid] = new RatingTableLiveConfigActualAdapter(this);

            //Register Download Config-Actual Adapters
            if (Connection.PrimaryConnectionType == typeof(DpiMessage).GUID || Connection.PrimaryConnectionType == OfflineConnection.OfflineConnectionType)
                Owner.ConfigActualAdapters[DataGuid] = new RatingTableLiveConfigActualAdapter(this);

            // One adapter instance serves both directions and is added to the ordered lists and
            // the guid-keyed maps of both ports.
            var adapter = new RatingTableUploadDownloadAdapter(this);
            DeviceInfo.UploadPort.UploadAdapters.Add(adapter);
            DeviceInfo.DownloadPort.DownloadAdapters.Add(adapter);
            DeviceInfo.UploadPort.AllUploadAdapters.Add(DataGuid, adapter);
            DeviceInfo.DownloadPort.AllDownloadAdapters.Add(DataGuid, adapter);
            #endregion

            //Get Information from the Definition Data.
            m_ratingOptionBitMask = m_definitionData.RatingOptionBitMask;
            // Both values are read from the definition data before it is cleared at the end of
            // this method; RatingTableXml is what later default and text lookups use.
            m_ratingTableXml = m_definitionData.GetRatingTableXmlData();

            #region Register Readers
            //Create the readers here since we need a reference to this Module's Read Source.
            var id = new DataToConnectionId(new Guid(IDpiRatingTableGuid), Connection.PrimaryConnectionType);
            object obj;
            ((IDictionary<DataToConnectionId, object>)Adapters.ChangingDataToSourceAdapterFactories).TryGetValue(id, out obj);
            // If no factory is registered for the primary connection type, obj is null and none of
            // the items get a read or write source.
            var factory = obj as IReadSourceFactory;
            if (factory.IsNotNull())
            {
                m_dpiRatingManagement.ReadSource = factory.GetRatingManagementReader(m_dpiRatingManagement);
                m_dpiRatingManagement.WriteSource = factory.GetRatingManagementWriter(m_dpiRatingManagement);

                // With no separate actual voltage-class parameter, the actual rating shares the
                // configured rating's reader; otherwise a proxy reader reads the actual
                // voltage-class and duty-mode parameters.
                if (CatalogData.ActualVoltageClassParameter == 0)
                {
                    m_ratingManagementActual.ReadSource = m_dpiRatingManagement.ReadSource;
                }
                else
                {
                    m_ratingManagementActual.ReadSource = factory.GetRatingManagementProxyReader(m_ratingManagementActual, CatalogData.ActualVoltageClassParameter, CatalogData.ActualDutyModeParameter);
                }

                //ActiveDescriptiveText
                m_activeDescriptiveText.ReadSource = m_dpiRatingManagement.ReadSource;

                //ActiveCatalogNumber
                m_activeCatalogNumber.ReadSource = m_dpiRatingManagement.ReadSource;

                //ActiveRatingText
                m_activeRatingText.ReadSource = m_dpiRatingManagement.ReadSource;
            }
            #endregion

            //Initialize Active Rating
            InitializeActiveRating(token);

            //Initialize Parameter Sync
            if (this.Owner.Data.GetValue_NoInitialize<IDpiParametersClass>().InitResult.InitAmount == InitializedAmount.Failed)
                InitParamSync();
            else
                this.Owner.AllModuleDataInitialized += (object o, EventArgs e) => { InitParamSync(); };

            //Remove Definition data since we are done with it.
            var definitionDataTempOut = this.m_definitionData.Version;
            // Version captured before clearing; from here on DefinitionData returns null.
            this.m_definitionData = null;

            // Attached only on the supported path, so unsupported devices never replace the
            // parameter compare adapter.
            Owner.AllModuleDataInitialized += AllModuleDataInitialized;

            //Return Definition Version.
            return definitionDataTempOut;
        }

        void AllModuleDataInitialized(object sender, EventArgs args)
        {
            // AddOrUpdate inserts a fresh adapter with no predecessor, or, if one already exists
            // under the parameters guid, builds a new adapter that receives the old one.
            Owner.CompareCacheAdapters.AddOrUpdate(typeof(IDpiParametersClass).GUID,
                new RatingTableLiveParameterCompareAdapter(this, null),
                (guid, oldAdapter) => { return new RatingTableLiveParameterCompareAdapter(this, oldAdapter); });
        }

        void InitializeActiveRating(TaskToken token)
        {
            #region Initialize Local Data
            // Defaults are seeded only when the definition XML lists at least one rating;
            // otherwise no Initialize call is made here.
            if (m_ratingTableXml.RatingInfos.Count > 0)
            {
                // Prefers the first rating info with no compatible-driver list; if there is none,
                // or it has no options, falls back to the first rating info overall. Example:
                // infos A (drivers listed) and B (none, two options) selects B; if B had no
                // options, A is used.
                var ratingInfo = m_ratingTableXml.RatingInfos.Values.FirstOrDefault(info => info.CompatibleDrivers.IsNullOrEmpty());
                if (ratingInfo.IsNull() || ratingInfo.RatingOptions.IsNullOrEmpty())
                {
                    ratingInfo = m_ratingTableXml.RatingInfos.Values.FirstOrDefault();
                }

                // The fallback info can still be null or have no options, so seeding happens only
                // when a rating option exists.
                if (ratingInfo.IsNotNull() && ratingInfo.RatingOptions.Count > 0)
                {
                    var language = this.DeviceLanguage.Language.Data.Value;
                    // An invalid language selection falls back to index 0 for the text lookups
                    // below.
                    if (language == StdDriveLanguage.NextAvailable_Invalid) language = 0;
                    // Defaults come from the first option of the chosen rating, so both rating
                    // items start with the same code and option bits.
                    var ratingOption = ratingInfo.RatingOptions.Values.First();//gets first rating option for device (not voltage/duty)
                    m_dpiRatingManagement.Initialize(m_dpiRatingManagement.GetData(new FullRatingData(ratingInfo.RatingCode, ratingOption.RatingOptions), DateTime.MinValue));
                    m_ratingManagementActual.Initialize(m_ratingManagementActual.GetData(new FullRatingData(ratingInfo.RatingCode, ratingOption.RatingOptions), DateTime.MinValue));
                    m_activeCatalogNumber.Initialize(m_activeCatalogNumber.GetData(ratingOption.CatalogText, DateTime.MinValue));
                    m_activeDescriptiveText.Initialize(m_activeDescriptiveText.GetData(ratingOption.DescriptiveText[language], DateTime.MinValue));
                    m_activeRatingText.Initialize(m_activeRatingText.GetData(ratingOption.RatingText[language], DateTime.MinValue));
                }
            }
            #endregion

            #region Initialize Live Data
            // Offline connections keep the seeded defaults; online, the configured rating is read
            // first because the actual rating may be copied from it.
            if (!Connection.IsOffline())
            {
                //Get rating data.
                this.m_dpiRatingManagement.OpeningRead(token);

                //Get ratingActual data.
                if (CatalogData.ActualVoltageClassParameter != 0)
                {
                    this.m_ratingManagementActual.OpeningRead(token);
                }
                else
                {
                    // Without an actual voltage-class parameter, the actual rating is set to the
                    // configured rating just read, inside one update set.
                    using (var updater = new UpdatedDataSet(Node))
                    {
                        this.m_ratingManagementActual.SetData(this.m_dpiRatingManagement.Data, updater);
                    }
                }
            }
            #endregion
        }

        public void UpdateRatingTextAttributes(FullRatingData data, UpdatedDataSet updater)
        {
            var ratingCode = data.RatingCode;
            var ratingOptions = data.RatingOptions;
            // Finds the rating by code and then the option by exact option bits; crtInfoSet may be
            // null, which the null-conditional turns into a null option.
            RatingInfoSet crtInfoSet = this.RatingTableXml.RatingInfos.Values.FirstOrDefault(a => a.RatingCode == ratingCode);
            RatingOption ratingOption = crtInfoSet?.RatingOptions.Values.FirstOrDefault(a => a.RatingOptions == ratingOptions);

            // An unknown code or option combination leaves all three text items unchanged.
            if (ratingOption.IsNull())
            {
                return;
            }


            // An invalid language selection falls back to index 0 for the text lookups below.
            var language = this.DeviceLanguage.Language.Data.Value;
            if (language == StdDriveLanguage.NextAvailable_Invalid) language = 0;
            // All three texts are stamped with the configured rating's timestamp and written
            // through the caller's update set.
            this.ActiveCatalogNumberText.SetData(
                                this.ActiveCatalogNumberText.GetData(ratingOption.CatalogText,
                                    this.RatingManagement.Data.UtcTimeStamp),
                                updater);

            this.ActiveDescriptiveText.SetData(
                                this.ActiveDescriptiveText.GetData(ratingOption.DescriptiveText[language],
                                    this.RatingManagement.Data.UtcTimeStamp),
                                updater);

            this.ActiveRatingText.SetData(
                                this.ActiveRatingText.GetData(ratingOption.RatingText[language],
                                    this.RatingManagement.Data.UtcTimeStamp),
                                updater);
        }


        DpiActiveRatingText m_activeRatingText;
        /// <summary>
        /// Read - anyone.
        /// Write - restricted.
        /// </summary>
        public IDpiActiveRatingText ActiveRatingText { [DebuggerStepThrough]get { return m_activeRatingText; } }

        DpiActiveCatalogNumberText m_activeCatalogNumber;
        /// <summary>
        /// Read - anyone.
        /// Write - restricted.
        /// </summary>
        public IDpiActiveCatalogNumberText ActiveCatalogNumberText { [DebuggerStepThrough]get { return m_activeCatalogNumber; } }

        DpiActiveDescriptiveText m_activeDescriptiveText;
        /// <summary>
        /// Read - anyone.
        /// Write - restricted.
        /// </summary>
        public IDpiActiveDescriptiveText ActiveDescriptiveText { [DebuggerStepThrough]get { return m_activeDescriptiveText; } }


        RatingTableInfo m_ratingTableXml;
        /// <summary>
        /// Gets Rating Table info for this rating table.
        /// </summary>
        public RatingTableInfo RatingTableXml { [DebuggerStepThrough]get { return m_ratingTableXml; } }

        /// <summary>
        /// Gets/Sets definition data.
        /// </summary>
        public RatingTableDefinitionData DefinitionData { [DebuggerStepThrough]get { return m_definitionData; } [DebuggerStepThrough]set { Guard.ArgumentNotNull(value, "value"); m_definitionData = value; } }



        #region Live InitParamSync
        internal void InitParamSync()
        {
            if (!IsSupported)
            {
                return;
            }
            // The configured rating always syncs with the configured voltage-class and duty-mode
            // parameters; the actual rating uses the actual parameters when the catalog defines
            // them and the configured ones otherwise.
            m_dpiRatingManagement.InitParameterSync(CatalogData.VoltageClassParameter, CatalogData.DutyModeParameter);
            if (CatalogData.ActualVoltageClassParameter != 0)
            {
                m_ratingManagementActual.InitParameterSync(CatalogData.ActualVoltageClassParameter, CatalogData.ActualDutyModeParameter);
            }
            else
            {
                m_ratingManagementActual.InitParameterSync(CatalogData.VoltageClassParameter, CatalogData.DutyModeParameter);
            }

            //Make it read only.
            BlockRatingTableParameters = new Result("Read Only", Resources.ReadOnly_Header, Resources.ReadOnlyReason_ReadOnly);
        }
        #endregion


        /// <summary>Tries to get changing data using a path id.</summary>
        /// <param name="pathId">Changing data path id.</param>
        /// <param name="changingData">Changing data.</param>
        /// <returns>True if found, else false.</returns>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;
            // Three ids are string literals and two use the text classes' PathName constants; an
            // unknown id leaves changingData null, so the method returns false.
            switch (pathId)
            {
                case "ActiveCatalogNumberText":
                    changingData = ActiveCatalogNumberText;
                    break;
                case DpiActiveDescriptiveText.PathName:
                    changingData = ActiveDescriptiveText;
                    break;
                case DpiActiveRatingText.PathName:
                    changingData = ActiveRatingText;
                    break;
                case "RatingManagement":
                    changingData = RatingManagement;
                    break;
                case "RatingManagementActual":
                    changingData = RatingManagementActual;
                    break;
            }

            return changingData.IsNotNull();
        }

        #region DpiModuleData<T> Implementation
        /// <summary>Describes the module</summary>
        /// <value>Module description.</value>
        public override String Description
        {
            get { return Resources.RatingTable_Description; }
        }
        /// <summary>Loads live data into this module.</summary>
        public void SetLiveData(RatingTableLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if (!IsSupported)
            {
                return;
            }

            // Configured rating: a missing code or option field falls back to the current value.
            // Example: current (3, 0x07) and a record with code 5 and no options gives (5, 0x07);
            // if LocalValidate rejects it, the configured default is stored instead.
            if (data.RecordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                var crtValue = this.m_dpiRatingManagement.Data.Value;

                var ratingCode = data.RatingCode ?? crtValue.RatingCode;
                var ratingOptions = data.RatingOptions ?? crtValue.RatingOptions;
                var fullData = new FullRatingData(ratingCode, ratingOptions);
               
                if (!this.m_dpiRatingManagement.LocalValidate(fullData).IsSuccess())
                {
                    fullData = this.m_dpiRatingManagement.Default.Value;
                }
                RatingManagement.SetData(fullData, utcTimeStamp, updater);
            }
            // Actual rating: a value is built only when both the code and the actual option bits
            // are present; otherwise null is passed and SetDataOrDefault decides using the given
            // options.
            if (data.RecordType.HasFlag(RecordTypes.VolatileData))
            {
                FullRatingData value = null;
                if (data.RatingCode.HasValue && data.RatingOptionsActual.HasValue)
                {
                    value = new FullRatingData(data.RatingCode.Value, data.RatingOptionsActual.Value);
                }
                this.m_ratingManagementActual.SetDataOrDefault(value, options, utcTimeStamp, updater);
            }
        }

        /// <summary>Gets live data of the given record type.</summary>
        /// <param name="loadTypes">What record type(s) to load for transmission.</param>
        /// <param name="options">Flags for getting live data.</param>
        /// <returns>Live cache data.</returns>
        public RatingTableLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            // Returns null, not an empty record, for unsupported devices, so callers must check
            // the result.
            if (!IsSupported)
            {
                return null;
            }

            var inst = new RatingTableLiveData();
            inst.RecordType = loadTypes;
            inst.Version = ObjectVersion;

            if (loadTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                FullRatingData data = this.RatingManagement.Data.Value;
                inst.RatingOptions = data.RatingOptions;
                inst.RatingCode = data.RatingCode;
            }
            // When both record types are requested, RatingCode ends up holding the actual rating's
            // code because it is written last.
            if (loadTypes.HasFlag(RecordTypes.VolatileData))
            {
                FullRatingData actualData = this.RatingManagementActual.Data.Value;
                inst.RatingOptionsActual = actualData.RatingOptions;
                inst.RatingCode = actualData.RatingCode;
            }
            return inst;
        }

        public void LoadLanguage(RatingTableLanguageData langData)
        {
            if (!IsSupported)
            {
                return;
            }

            // Rebuilds the rating data, then refreshes the three texts for the current device
            // language in a single update set.
            using (var updater = new UpdatedDataSet(this.Node))
            {
                this.m_dpiRatingManagement.BuildRatingData();
                this.UpdateRatingTextAttributes(this.RatingManagement.Data.Value, updater);
            }
        }
        #endregion

        #region IDpiRatingTableClass Implementation
        DpiRatingManagement m_dpiRatingManagement;
        /// <summary>
        /// Gets Rating data.
        /// Can be sliced by myDpiRatingTable.RatingManagement.Slice<FullRatingData>(...)
        /// </summary>
        public IDpiRatingManagement RatingManagement { [DebuggerStepThrough]get { return m_dpiRatingManagement; } }

        DpiRatingManagement m_ratingManagementActual;
        /// <summary>
        ///     <para>Gets Rating data.</para>
        ///     <para>Can be sliced by myDpiRatingTable.RatingManagement.Slice<FullRatingData>(...)</para>
        /// </summary>
        public IDpiRatingManagement RatingManagementActual { [DebuggerStepThrough]get { return m_ratingManagementActual; } }

        void TestCanWriteHandeler(object obj, TestCanWriteEventArgs args)
        {
            // Only parameter-value writes are checked; other writables pass through unchanged.
            var parameter = args.Writable as BasicParameters.IDpiBasicParameterItemValue;
            if (parameter.IsNull())
            {
                return;
            }

            // Membership is recomputed on each test from the catalog numbers, and the block result
            // becomes the write verdict only for the voltage-class or duty-mode parameter.
            if (GetRatingTableParameters().Contains<BasicParameters.IDpiBasicParameterItem>(parameter.ParameterItem))
            {
                args.CanWrite = BlockRatingTableParameters;
            }
        }
        #endregion
    }
}
