/*
 * Holds the DPI extension data of a DSI module (the user text, the CmdStatSelect parameter and a
 * support flag) and connects them to the framework's adapters. The static constructor registers
 * catalog, read-source, download, IUXML and utility adapters in shared dictionaries keyed by this
 * data's GUID or by that GUID paired with the DPI message type. Initialize reads CatalogData, so a
 * catalog assigned afterwards does not change support or the resolved parameter. Initialize also
 * registers cache and upload/download adapters and wires the user text to a reader/writer from the
 * factory that matches the live connection type. SetLiveData and GetLiveData move values between
 * this object, DeviceInfo and DpiExtensionsLiveData records.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;                         //for DpiMessage
using LORLEVEX.Model.Core;                                //for Adapters
using LORLEVEX.Model.Core.Iuxml;                          //for IuxmlAdapters
using LORLEVEX.Model.DSI.Parameters;                      //for IDsiParameters
using LORLEVEX.Model.StdDrive.DeviceInfo;                 //for IStdDriveDeviceInfoClass
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.Core.AddIns;

namespace LORLEVEX.Model.DSI.DpiExtensions
{
    /// <summary>
    /// Class for holding DSI specific attributes.
    /// </summary>
    internal class DsiDpiExtensionsClass : DsiModuleData, IDsiDpiExtensionsClass
    {
        /// <summary>
        /// Class that holds data loaded from config file.
        /// </summary>
        private DpiExtensionsCatalogData m_catalogData = new DpiExtensionsCatalogData();

        /// <summary>
        /// Identifies this module data: it is passed to the base constructor and used as the GUID
        /// key in the adapter dictionaries.
        /// </summary>
        internal const string IDsiDpiExtensionsGuid = "FB66B1B7-D505-4A62-A8E3-6FD05C118F8A";

        #region Attributes

        /// <summary> 
        /// Unit description attribute. 
        /// </summary> 
        private DpiUserText m_userText;
        public IDsiUserText UserText
        {
            [DebuggerStepThrough]
            get { return m_userText; }
        }

        /// <summary>
        /// Stays null until Initialize finds the catalog's parameter number among the node's
        /// parameters; it also stays null if the item found is not a DsiParameterItem.
        /// </summary>
        private DsiParameterItem m_cmdStatSelectParameter;
        public IDsiParameterItem CmdStatSelectParameter
        {
            [DebuggerStepThrough]
            get { return m_cmdStatSelectParameter; }
        }
        #endregion
        private bool m_isSupported;
        public override bool IsSupported
        {
            get
            {
                // Requires both the result computed in Initialize and one more condition: either
                // this node's connected module is the owner or the connection is offline. A module
                // marked supported therefore reports false while another module is connected
                // online.
                return m_isSupported && (this.Node.ConnectedModule.RefEquals(Owner) || Connection.IsOffline());
            }
        }

        public DpiExtensionsCatalogData CatalogData
        {
            [DebuggerStepThrough]
            get { return m_catalogData; }
            set
            {
                // A null catalog is rejected, so Initialize can read its fields without a null
                // check.
                Guard.ArgumentNotNull(value, "value");
                m_catalogData = value;
            }
        }
        /// <summary>
        /// Static constructor to initialize Adapters dictionary
        /// </summary>
        static DsiDpiExtensionsClass()
        {
            //create data to connection id associated with this data object and the supporting type
            Guid GuidID = Guid.Parse(IDsiDpiExtensionsGuid);
            // Pairs this data's GUID with the DPI message type GUID. Initialize later builds the
            // same kind of key from the live connection type, so the factory registered here is
            // found only on DPI connections.
            DataToConnectionId dataToConnectionId = new DataToConnectionId(GuidID, typeof(global::LORLEVEX.Utilities.Message.DpiMessage).GUID);

            Adapters.CatalogAdapters[typeof(DsiDpiExtensionsClass)] = new DpiExtensionsCatalogAdapter();
            Adapters.ChangingDataToSourceAdapterFactories[dataToConnectionId] = new DpiReadSourceFactory();
            // Registered with no module attached; Initialize adds separate adapters that carry the
            // instance.
            Adapters.RecordDownloadAdapters[dataToConnectionId] = new DpiExtensionsUploadDownloadAdapter(null);
            var dpiExtensionsLiveIuxmlAdapter = new DpiExtensionsLiveIuxmlAdapter();
            IuxmlAdapters.IucxModuleDataLiveAdapters[GuidID] = dpiExtensionsLiveIuxmlAdapter;
            Adapters.LiveUtilityAdapters[GuidID] = new DpiExtensionsLiveUtilityAdapter();
        }
        /// <summary>
        /// Default constructor for a DsiDpiExtensionsClass
        /// </summary>
        public DsiDpiExtensionsClass()
            : base(new Guid(IDsiDpiExtensionsGuid))
        {
            // The user text exists from construction, but it has no read or write source until
            // Initialize assigns them.
            m_userText = new DpiUserText(this);
            m_cmdStatSelectParameter = null;
        }
        /// <summary>
        /// Gets values for the fields only available via the LOGON message.
        /// </summary>
        /// <param name="loadCmdStatSelectParameter">
        /// RCM button info, keep copy.  Used by other classes.
        /// </param>
        public void LoadCmdStatSelectData(IDsiParameterItem loadCmdStatSelectParameter)
        {
            using (var updater = new UpdatedDataSet(this.Node))
            {
                // Does nothing when either side is missing, for example before Initialize has
                // resolved the parameter.
                if (CmdStatSelectParameter.IsNotNull() && loadCmdStatSelectParameter.IsNotNull())
                {
                    // The explicit cast requires the resolved parameter's internal value to be a
                    // DsiParameterInternalValue; any other type throws InvalidCastException.
                    var paramInternalValue = (DsiParameterInternalValue)CmdStatSelectParameter.InternalValue;
                    // This module's own parameter item expands the loaded item's raw value and
                    // timestamp into a full datum. The datum is stored through the shared updater,
                    // which is disposed when the using block ends.
                    Datum<DsiInternalValue> data = paramInternalValue.ParameterItem.GetFullInternalData(
                        loadCmdStatSelectParameter.InternalValue.Data.Value,
                        false,
                        loadCmdStatSelectParameter.InternalValue.Data.UtcTimeStamp);
                    paramInternalValue.SetData(data, updater);
                }
            }
        }
        #region Overrides of DsiModuleData



        public override Result CanWrite(IChangingData writable)
        {
            // Support is checked before the base rules, so an unsupported module fails with this
            // message whatever the base would return.
            if(!IsSupported)
                return new Result("Cannot write to DPI specific attributes over DSI");
            return base.CanWrite(writable);
        }

        protected override Version Initialize(TaskToken token)
        {
            // The base's returned version is discarded; this method returns ObjectVersion instead.
            base.Initialize(token);
            IDsiParameterItem value;
            // init parameters here, when we know about them
            if (Parameters.Items.TryGetValue(CatalogData.CmdStatSelectParameter, out value))
            {
                m_cmdStatSelectParameter = value as DsiParameterItem;
            }

            bool isSupported = CatalogData.IsSupported;
            if (!this.Connection.IsOffline())
            {
                // Online, support also needs the primary connection to be the DPI message type;
                // offline, the catalog alone decides. For example, a catalog value of true on a
                // non-DPI online connection gives false.
                isSupported &= (this.Connection.PrimaryConnectionType == typeof(global::LORLEVEX.Utilities.Message.DpiMessage).GUID);
            }
            m_isSupported = isSupported;

            // cache attributes only, currently not concerned about parameters, punts to existing parameter cache
            Owner.RecordCacheAdapters[DataGuid] = new DpiExtensionsLiveCacheAdapter(this);
            // The same adapter type serves record caching and comparison, as two separate
            // instances under this DataGuid.
            Owner.CompareCacheAdapters[DataGuid] = new DpiExtensionsLiveCacheAdapter(this);

            //novram download button
            var dpiExtensionsUploadDownloadAdapter = new DpiExtensionsUploadDownloadAdapter(this);
            // One adapter instance is added to the upload and download lists and to the GUID-keyed
            // maps of both ports.
            DeviceInfo.UploadPort.UploadAdapters.Add(dpiExtensionsUploadDownloadAdapter);
            DeviceInfo.DownloadPort.DownloadAdapters.Add(dpiExtensionsUploadDownloadAdapter);
            DeviceInfo.UploadPort.AllUploadAdapters.Add(DataGuid, dpiExtensionsUploadDownloadAdapter);
            DeviceInfo.DownloadPort.AllDownloadAdapters.Add(DataGuid, dpiExtensionsUploadDownloadAdapter);


            //create data to connection id associated with this data object and the connection type from the device
            Guid GuidID = Guid.Parse(IDsiDpiExtensionsGuid);
            // Unlike the static key, this one uses the actual connection type, so only a factory
            // registered for that type is found.
            DataToConnectionId dataToConnectionId = new DataToConnectionId(GuidID, Connection.PrimaryConnectionType);

            // manage reading and writing with proper PDH comm for same identity.
            object factory;
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(dataToConnectionId, out factory);
            var readSourceFactory = factory as IReadSourceFactory;
            // Without a matching factory the user text keeps no read or write source.
            if (readSourceFactory.IsNotNull())
            {
                m_userText.WriteSource = readSourceFactory.GetUserTextReaderWriter(UserText);
                // Reading and writing share one object; the explicit cast throws if the writer is
                // not also IReadable.
                m_userText.ReadSource = (IReadable)m_userText.WriteSource;
            }
            return ObjectVersion;
        }

        protected override CacheableObject CloneWithoutData()
        {
            // The clone starts with default catalog data and no resolved parameter; no values are
            // copied.
            var val = new DsiDpiExtensionsClass();
            return val;
        }

        // Currently Dpi specific... until enough data nad more modules, then module specifics may need to be in Core
        public void SetLiveData(DpiExtensionsLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            //GetData data
            if (data.RecordType.HasFlag(RecordTypes.ConfigMetadata))
            {
                // The record's user text, which may be null, goes through SetDataOrDefault with
                // the caller's options.
                UserText.SetDataOrDefault(data.UserText, options, utcTimeStamp, updater);
            }

            if (data.RecordType.HasFlag(RecordTypes.ConfigMetadata))
            {
                // The CRC and the signature are written to DeviceInfo, each wrapped with its
                // validity flag, rather than kept on this object.
                DeviceInfo.NVSCRC.SetData(new CrcValue(data.NvsCrc, data.NvsCrcIsValid), utcTimeStamp, updater);
                DeviceInfo.AdcConfigSignature.SetData(new AdcConfigSigValue(data.AdcConfigSignature, data.AdcConfigSignatureIsValid), utcTimeStamp, updater);
            }
        }

        public DpiExtensionsLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            var dpiExtInfo = new DpiExtensionsLiveData();

            dpiExtInfo.RecordType = loadTypes;
            dpiExtInfo.Version = ObjectVersion;

            bool onlyNonDefault = options.HasAnyFlag(GetLiveDataOptions.None);
            bool isBlankPacket = false;
            //fill in data
            if (loadTypes.HasFlag(RecordTypes.ConfigMetadata))
            {
                dpiExtInfo.UserText = UserText.GetDataOrNullIfDefaultClass(options);
                // The flag is set even when the text comes back null, so any ConfigMetadata
                // request returns a record.
                isBlankPacket = true;
            }

            // The CRC and the signature come from DeviceInfo and are included only while
            // IsSupported is true; otherwise they keep 0, an empty Guid and false.
            if (loadTypes.HasFlag(RecordTypes.ConfigMetadata) && IsSupported)
            {
                Datum<CrcValue> crc = DeviceInfo.NVSCRC.Data;
                dpiExtInfo.NvsCrc = crc.Value.Value;
                dpiExtInfo.NvsCrcIsValid = crc.Value.IsValid;
                Datum<AdcConfigSigValue> configSignature = DeviceInfo.AdcConfigSignature.Data;
                dpiExtInfo.AdcConfigSignature = configSignature.Value.Value;
                dpiExtInfo.AdcConfigSignatureIsValid = configSignature.Value.IsValid;

                isBlankPacket = true;
            }

            // The flag is still false here only when ConfigMetadata was not requested, and then
            // null is returned instead of an empty record.
            if (!isBlankPacket)
            {
                return null;
            }

            return dpiExtInfo;
        }

        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;
            // Only the user text path is recognized; any other id gives false with a null output.
            if (pathId == UserText.PathId)
                changingData = UserText;

            return changingData.IsNotNull();
        }
        #endregion
        #region Methods

        /// <summary>
        /// Gets the description of this object.
        /// </summary>
        public override string Description
        {
            // The text comes from the StdDrive resources, not from this assembly's resources.
            get { return StdDrive.Properties.Resources.UserText_Description; }
        }

        #endregion
    }
}
