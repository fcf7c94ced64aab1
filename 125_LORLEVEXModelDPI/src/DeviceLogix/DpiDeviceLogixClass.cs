/*
 * Holds the DeviceLogix logic data of a DPI module and connects it to the DeviceLogix editor
 * plugin. The static constructor registers catalog, definition, live, download and offline
 * adapters, keyed by the class GUID or by that GUID paired with a connection type. Initialize only
 * does work when the device reports DeviceLogix support and is not in boot mode. It then builds
 * the plugin, progress, client-site and messaging helpers and gives the HLP, config-properties and
 * logic-enable data objects reader/writers from the registered factory. Editor launch, close and
 * verification go through m_dlxAccess, and changes to the editor-open flag raise
 * EditorOpenChanged. Live-data, compare and reset methods move the HLP program and software JSON
 * between this object, other modules and record data. Outgoing messages go either natively over
 * the connection or through the owner's CIP access object, as CanSendNativeCipMessages decides.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.CipAccess;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>
    /// Many members dereference m_dlxAccess, m_progress, m_clientSite or m_editorMessaging, which
    /// stay null until Initialize has run on a supported device, so that call must come first.
    /// </summary>
    internal class DpiDeviceLogixClass : DpiModuleData, IDpiDeviceLogixClass, IDpiDeviceLogixClient
    {
        #region Internal variables

        /// <summary>
        /// Main Data Guid
        /// </summary>
        internal const string IDpiDeviceLogixGuid = "62B92289-CCF6-421F-9CAC-AA0C5B54645F";

        #endregion Internal variables

        #region Properties
        /// <summary>
        /// The setter rejects null, so readers such as
        /// CatalogData.ManualOverrideForceEditorDrivenDownload never see null. The field also
        /// starts as a new instance.
        /// </summary>
        public DeviceLogixCatalogData CatalogData
        {
            get { return m_catalogData; }
            set
            {
                if (value.IsNull()) { throw new ArgumentNullException(); }

                m_catalogData = value;
            }
        }

        /// <summary>
        /// The setter rejects null because Initialize returns DefinitionData.Version and
        /// DeviceLogixCapabilities reads DlxCapabilities from this object without a null check.
        /// </summary>
        public DeviceLogixDefinitionData DefinitionData
        {
            get { return m_defintionData; }
            set
            {
                if (value.IsNull()) { throw new ArgumentNullException(); }

                m_defintionData = value;
            }
        }

        /// <summary>
        /// Boot mode always wins. Otherwise either extended flag is enough: a device reporting only
        /// DeviceLogix_ViaNativeCip is supported, but CanSendDpiCipAccessMessages stays false for
        /// it.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                if (DpiInterpreter.IsInBootMode(DeviceInfo.SupportBits.Data.Value))
                {
                    return false;
                }

                return DeviceInfo.ExtendedSupportBits.ConstantOptions.HasAnyFlag(DpiProductExtendedSupportOptions.DeviceLogix | DpiProductExtendedSupportOptions.DeviceLogix_ViaNativeCip);
            }
        }
        #endregion

        #region ICopyable<IDpiDeviceLogixClass> Members

        /// <summary>
        /// The new instance's constructor creates its own data objects bound to the clone, so no
        /// data object is shared with this instance.
        /// </summary>
        protected override CacheableObject CloneWithoutData()
        {
            return new DpiDeviceLogixClass();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Runs once, before the type is first used. Indexer assignment replaces any earlier entry
        /// for the same key. The first key pairs the class GUID with the DpiMessage type GUID and
        /// gets the read-source factory, the definition adapter and the record download adapter.
        /// </summary>
        static DpiDeviceLogixClass()
        {
            Adapters.CatalogAdapters[typeof(DpiDeviceLogixClass)] = new DeviceLogixCatalogAdapter();

            var id = Guid.Parse(DpiDeviceLogixClass.IDpiDeviceLogixGuid);

            DataToConnectionId cid = new DataToConnectionId(id, typeof(DpiMessage).GUID);
            Adapters.ChangingDataToSourceAdapterFactories[cid] = new DeviceLogixReadSourceFactory();
            Adapters.DefinitionConnectionAdapters[cid] = new DeviceLogixDefinitionDpiAdapter();

            IuxmlAdapters.IudxModuleDataDefinitionAdapters[id] = new DeviceLogixDefinitionIuxmlAdapter();
            DeviceLogixLiveIuxmlAdapter adapter = new DeviceLogixLiveIuxmlAdapter();
            IuxmlAdapters.IucxModuleDataLiveAdapters[id] = adapter;

            Adapters.RecordDownloadAdapters[cid] = new DeviceLogixUploadDownloadAdapter();
            // The same variable is reused for the offline key, so only the changing-data factory
            // is registered for offline connections. The definition and download adapters stay
            // DPI-only.
            cid = new DataToConnectionId(id, OfflineConnection.OfflineConnectionType);
            Adapters.ChangingDataToSourceAdapterFactories[cid] = new DeviceLogixOfflineAdapterFactory();

            Adapters.LiveUtilityAdapters[id] = new DeviceLogixLiveUtilityAdapter();
        }

        /// <summary>
        /// The data objects get a back-reference here, but their plugin and read/write sources are
        /// only assigned in Initialize.
        /// </summary>
        public DpiDeviceLogixClass()
            : base(new Guid(IDpiDeviceLogixGuid))
        {
            m_isEditorLaunched = false;
            MyEditorWasClosed = false;
            m_isMyEditorLaunched = false;
            m_hlpData = new DpiDeviceLogixHlpData(this);
            m_softwareJson = new DpiDeviceLogixSoftwareJson(this);
            m_firmwareJson = new DpiDeviceLogixFirmwareJson(this);
            m_configProperties = new DpiDeviceLogixConfigProperties(this);
            m_logicEnable = new DpiDeviceLogixLogicEnable(this);
        }

        /// <summary>
        /// Null-conditional calls are needed because Initialize returns before creating the plugin
        /// on unsupported devices.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_dlxAccess?.Dispose();
                m_softwareJson?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// On unsupported devices this returns Version0 and leaves every helper null. The plugin
        /// must exist before GetDefaultHlp and the data-object Initialize calls, because each of
        /// them receives or calls m_dlxAccess.
        /// </summary>
        protected override Version Initialize(TaskToken token)
        {
            base.Initialize(token);

            if (!IsSupported) { return Math2.Version0; }

            token.Progress.Report(0, Properties.Resources.SettingupDeviceLogixInformation);
            m_editorMessaging = new DpiDlxEditorMessaging(this);
            m_progress = new DpiDlxProgress(this);
            // Progress events are forwarded through this object so that subscribers see it as the
            // sender.
            m_progress.EditorOperationStartedEvent += FireEditorOperationStartedEvent;
            m_progress.EditorOperationFinishedEvent += FireEditorOperationFinishedEvent;

            m_clientSite = new DpiDlxClientSite(this, m_progress);
            m_cipAccess = Owner.CipAccess;
            m_dlxAccess = new DeviceLogixPlugin(this);

            (Owner as IModuleNode).RecordCacheAdapters[DataGuid] = new DeviceLogixLiveCacheAdapter(this);
            (Owner as IModuleNode).CompareCacheAdapters[DataGuid] = new DeviceLogixLiveCacheAdapter(this);

            // One adapter instance is added to both the upload and download lists and is also
            // keyed by DataGuid in the all-adapter tables.
            var download = new DeviceLogixUploadDownloadAdapter(this, m_dlxAccess);
            this.DeviceInfo.UploadPort.UploadAdapters.Add(download);
            this.DeviceInfo.DownloadPort.DownloadAdapters.Add(download);

            this.DeviceInfo.UploadPort.AllUploadAdapters.Add(this.DataGuid, download);
            this.DeviceInfo.DownloadPort.AllDownloadAdapters.Add(this.DataGuid, download);

            m_hlpData.Initialize(GetDefaultHlp(), m_dlxAccess);
            m_configProperties.Initialize(m_dlxAccess);
            m_softwareJson.Initialize(m_dlxAccess);
            m_firmwareJson.Initialize(m_dlxAccess);

            object pA;
            // The factory lookup uses the primary connection type. If no factory is found or it
            // lacks IDpiDeviceLogixReadSourceFactory, the three data objects are left without
            // sources.
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(new DataToConnectionId(new System.Guid(DpiDeviceLogixClass.IDpiDeviceLogixGuid), Connection.PrimaryConnectionType), out pA);
            if (pA is IDpiDeviceLogixReadSourceFactory pSource)
            {
                m_hlpData.WriteSource = pSource.GetHlpReaderWriter(HlpData, m_dlxAccess);
                // Each writer is also cast to IReadable so that reads and writes go through the
                // same object. The explicit cast throws if the writer is not readable.
                m_hlpData.ReadSource = (IReadable)m_hlpData.WriteSource;

                m_logicEnable.WriteSource = pSource.GetLogicEnableReaderWriter(LogicEnable, m_dlxAccess);
                m_logicEnable.ReadSource = (IReadable)m_logicEnable.WriteSource;

                m_configProperties.WriteSource = pSource.GetConfigPropertiesReaderWriter(ConfigProperties, m_dlxAccess);
                m_configProperties.ReadSource = (IReadable)m_configProperties.WriteSource;
            }

            return DefinitionData.Version;
        }
        #endregion

        #region DLX access
        #region Public APIs
        /// <summary>
        /// Returns an empty array when the definition has no capabilities or the plugin call fails,
        /// so HlpData always gets a non-null default.
        /// </summary>
        private byte[] GetDefaultHlp()
        {
            byte[] defaultHlp = new byte[0];

            if (this.DeviceLogixCapabilities != null)
            {
                var response = m_dlxAccess.GetDeviceLogixHlpData(false);

                if (response.Result.IsSuccess())
                {
                    defaultHlp = response.Data;
                }
            }

            return defaultHlp;
        }

        /// <summary>
        /// Blocks the caller until the plugin invokes the callback, with no timeout. The callback
        /// is the only thing that releases the wait. m_isMyEditorLaunched is set only on a
        /// successful launch.
        /// </summary>
        public void LaunchDeviceLogixEditor(TaskToken token)
        {
            var state = this.GetDeviceLogixEditorState(token);
            using (ManualResetEventSlim resetEvent = new ManualResetEventSlim())
            {
                Action<Response> edLaunchCb = (r) =>
                {
                    if (r.Result.IsSuccess())
                    {
                        m_isMyEditorLaunched = true;
                    }
                    // call complete
                    resetEvent.Set();
                };
                // Runs in the context of the editor
                m_dlxAccess.LaunchDeviceLogixEditor(state, edLaunchCb);
                // wait for it complete
                resetEvent.Wait();
            }
        }

        /// <summary>
        /// Offline connections always yield Offline. Online, the device HLP is read with retry and
        /// compared to the local program. Only isLogicSame == 1 gives OnlineAnimate; a different
        /// program or a failed compare leaves OnlineEdit.
        /// </summary>
        public DeviceLogixEditorState GetDeviceLogixEditorState(TaskToken token)
        {
            DeviceLogixEditorState state = DeviceLogixEditorState.Offline;
            if (this.Connection.IsOffline() == false)
            {
                state = DeviceLogixEditorState.OnlineEdit;
                var hlpData = HlpData.ReadRetry(token, true);

                var response = CompareToTarget(hlpData.Value.ToArray());
                if (response.Result.IsSuccess())
                {
                    LORLEVEX.Utilities.DeviceLogix.CompareResult result = response.Data;
                    if (result.isLogicSame.Equals(1))
                    {
                        state = DeviceLogixEditorState.OnlineAnimate;
                    }
                }
            }
            return state;
        }

        /// <summary>
        /// The lock keeps the two flags consistent across threads, and the event is raised outside
        /// it. Setting false always clears m_isMyEditorLaunched, even when the value is unchanged,
        /// and an unchanged value raises no event.
        /// </summary>
        public bool EditorLaunched
        {
            get { return m_isEditorLaunched; }
            internal set
            {
                lock (this)
                {
                    if (value == false)
                    {
                        m_isMyEditorLaunched = false;
                    }
                    if (m_isEditorLaunched == value)
                    {
                        return;
                    }
                    m_isEditorLaunched = value;
                }

                // When this instance's editor was the one closed, the flag is consumed and
                // UpdateForEditorClosed is queued through ThreadInvoker. That method raises the
                // event with false itself, so it is not raised here.
                if (MyEditorWasClosed)
                {
                    MyEditorWasClosed = false;

                    ThreadInvoker.BeginInvoke((Action)UpdateForEditorClosed);
                }
                else
                {
                    m_editorOpenEvent.Invoke(this, new DeviceLogixOpenEventArgs(value));
                }
            }
        }

        public Response<byte[]> GetCurrentHlpFromEditor()
        {
            return m_dlxAccess.GetDeviceLogixHlpData(false);
        }

        /// <summary>
        /// Pulls the program back from the editor only when the client site reports it dirty.
        /// EditorOpenChanged(false) is raised in every case, including a failed read.
        /// </summary>
        private void UpdateForEditorClosed()
        {
            if (m_clientSite.UserProgramDirty == true)
            {
                var response = m_dlxAccess.GetDeviceLogixHlpData(false);

                if (response.Result.IsSuccess())
                {
                    using (UpdatedDataSet updater = new UpdatedDataSet(this.Node))
                    {
                        HlpData.SetData(
                        new ReadOnlyList<byte>(response.Data),
                        DateTime.UtcNow,
                        updater);

                        // Marks HlpData in the updater set as written, not just read, after its
                        // value is replaced.
                        updater.SetAsWrite(HlpData);
                    }
                }
            }
            m_editorOpenEvent.Invoke(this, new DeviceLogixOpenEventArgs(false));
        }

        /// <summary>
        /// Closes the editor only if this instance launched it. Otherwise it reports success
        /// without touching the plugin.
        /// </summary>
        public Result CloseDeviceLogixEditor()
        {
            if (m_isMyEditorLaunched)
            {
                return m_dlxAccess.CloseDeviceLogixEditor();
            }

            return Result.GetSuccessResult();
        }

        public bool IsMyEditorLaunched
        {
            get { return m_isMyEditorLaunched; }
        }

        /// <summary>
        /// Returns true when another editor is open or the plugin call fails. Only a successful
        /// plugin response can return false.
        /// </summary>
        public bool VerifyEditorConfiguration()
        {
            if (m_isMyEditorLaunched == false)
            {
                return true;
            }

            var response = m_dlxAccess.VerifyEditorConfiguration();

            if (!response.Result.IsSuccess()) return true;

            return response.Data;
        }

        /// <summary>
        /// Hands the plugin a copy of the current HLP bytes to convert into CIP messages.
        /// </summary>
        public Response<List<CipMessage>> GetHlpDownloadData()
        {
            return m_dlxAccess.GetCipMessagesConfigData(HlpData.Data.Value.ToArray());
        }
        #endregion Public APis

        #region Live Data Support

        /// <summary>
        /// Does nothing unless the device is supported and the record includes ConfigNvsData.
        /// </summary>
        public void SetLiveData(DeviceLogixLiveData data,
                                SetLiveDataOptions options,
                                DateTime utcTimeStamp,
                                UpdatedDataSet updater)
        {
            if (!IsSupported) { return; }

            if (data.RecordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                ReadOnlyList<byte> userProgram = null;
                // An empty or absent program in the record is passed on as null rather than as an
                // empty list.
                if (data.DlxHlpData.HasContent())
                {
                    userProgram = new ReadOnlyList<byte>(data.DlxHlpData);
                }

                HlpData.SetDataOrDefault(userProgram, options, utcTimeStamp, updater);
                SoftwareJson.SetDataOrDefault(data.SoftwareJson, options, utcTimeStamp, updater);
            }
        }

        /// <summary>
        /// Returns null for unsupported devices. Version is always stamped from ObjectVersion, but
        /// data is only filled for ConfigNvsData.
        /// </summary>
        public DeviceLogixLiveData GetLiveData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            if (!IsSupported) { return null; }

            DeviceLogixLiveData result = new DeviceLogixLiveData();

            result.RecordType = loadTypes;
            result.Version = this.ObjectVersion;

            if (loadTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                // The HLP is included when defaults are requested or it differs from the default.
                // For example, a program equal to its default without SaveDefaultDataAlso leaves
                // DlxHlpData empty, which SetLiveData later turns into null.
                if (options.HasFlag(GetLiveDataOptions.SaveDefaultDataAlso) ||
                    !HlpData.Data.Value.SequenceEqual2(HlpData.Default.Value))
                {
                    result.DlxHlpData.AddRange(HlpData.Data.Value);
                }

                // SoftwareJson is copied whether or not it matches its default.
                result.SoftwareJson = this.SoftwareJson.Data.Value;
            }

            return result;
        }

        /// <summary>
        /// Null until Initialize has created the messaging helper.
        /// </summary>
        public IExmCipComms CommAccess
        {
            get
            {
                if (m_editorMessaging != null)
                {
                    return m_editorMessaging;
                }

                return null;
            }
        }

        public IDlxIdfClientSite ClientSite
        {
            get { return m_clientSite; }
        }

        public IDlxProgressDlg ProgressDialog
        {
            get { return m_progress; }
        }

        /// <summary>
        /// Goes straight to m_progress, so it needs Initialize first.
        /// </summary>
        public TaskToken ProgressDialogTaskData
        {
            get { return m_progress.TaskData; }
            set { m_progress.TaskData = value; }
        }

        /// <summary>
        /// Routes through IsAnyEditorOpen into the EditorLaunched setter, so the open/close events
        /// and the editor-closed handling run.
        /// </summary>
        public void SetEditorLaunchedState(bool isEditorLaunched)
        {
            IsAnyEditorOpen = isEditorLaunched;
        }

        /// <summary>
        /// Offline edits are always allowed. Online, the node's write-enable state decides.
        /// </summary>
        public bool AllowWrites
        {
            get
            {
                if (Connection.IsOffline())
                {
                    return true;
                }

                return Node.WriteEnabled.Data.Value.CanWrite;
            }
        }

        public ReadOnlyList<byte> UserProgram
        {
            get { return m_hlpData.Data.Value; }
        }

        public event EventHandler<DeviceLogixOpenEventArgs> EditorOpenChanged
        {
            add { m_editorOpenEvent.Add(value); }
            remove { m_editorOpenEvent.Remove(value); }
        }

        public event EventHandler<EventArgs> EditorOperationStartedEvent
        {
            add { m_editorOperationStartedEvent.Add(value); }
            remove { m_editorOperationStartedEvent.Remove(value); }
        }
        private void FireEditorOperationStartedEvent(object sender, EventArgs e)
        {
            m_editorOperationStartedEvent?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> EditorOperationFinishedEvent
        {
            add { m_editorOperationFinishedEvent.Add(value); }
            remove { m_editorOperationFinishedEvent.Remove(value); }
        }
        private void FireEditorOperationFinishedEvent(object sender, EventArgs e)
        {
            m_editorOperationFinishedEvent?.Invoke(this, EventArgs.Empty);
        }

        private WeakEvent<DeviceLogixOpenEventArgs> m_editorOpenEvent = new WeakEvent<DeviceLogixOpenEventArgs>();

        private WeakEvent<EventArgs> m_editorOperationStartedEvent = new WeakEvent<EventArgs>();

        private WeakEvent<EventArgs> m_editorOperationFinishedEvent = new WeakEvent<EventArgs>();

        #endregion

        /// <summary>
        /// Only the two JSON objects and the HLP are reset; ConfigProperties and LogicEnable keep
        /// their values.
        /// </summary>
        public void ResetInternalValues(DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            SoftwareJson.ResetToDefault(utcTimeStamp, updater);
            FirmwareJson.ResetToDefault(utcTimeStamp, updater);
            HlpData.ResetToDefault(utcTimeStamp, updater);
        }
        #endregion DLX access

        #region Dlx Compare

        /// <summary>
        /// Returns an all-zero result when the target is null or has no DeviceLogix data. Otherwise
        /// it compares this module's HLP against the target's.
        /// </summary>
        public CompareResult CompareDlx(IModule target)
        {
            CompareResult result = new CompareResult
            {
                isLogicSame = 0,
                isScreenFormatSame = 0,
                isValueSame = 0
            };

            if (target != null)
            {
                if (!((IModuleNode)target).Data.TryGetValue(out IDpiDeviceLogixClass targetDlx))
                {
                    return result;
                }
                byte[] targetProgram = targetDlx.HlpData.Data.Value.ToArray();

                var response = CompareToTarget(targetProgram);
                return response.Data;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Compares the current program with the default HLP. CompareToDefault is called with the
        /// current bytes only when that comparison fails.
        /// </summary>
        public CompareResult CompareDlxToDefaults()
        {
            var response = CompareToTarget(HlpData.Default.Value.ToArray());

            // udpate editor values from module
            if (!response.Result.IsSuccess())
            {
                m_dlxAccess.CompareToDefault(HlpData.Data.Value.ToArray());
            }
            return response.Data;
        }

        /// <summary>
        /// A null target gives a successful all-zero result without calling the plugin. A plugin
        /// failure is returned as a failed response instead of a result. The success timestamp is
        /// the current UTC time.
        /// </summary>
        private Response<CompareResult> CompareToTarget(byte[] targetProgram)
        {
            CompareResult result = new CompareResult();

            if (targetProgram.IsNull())
            {
                result.isLogicSame = 0;
                result.isScreenFormatSame = 0;
                result.isValueSame = 0;
            }
            else
            {
                var response = m_dlxAccess.CompareToTarget(HlpData.Data.Value.ToArray(), targetProgram);

                if (!response.Result.IsSuccess())
                {
                    return new Response<CompareResult>(response);
                }

                result = response.Data;
            }

            return new Response<CompareResult>(result, DateTime.UtcNow);
        }

        public CompareResult CompareDlx(DeviceLogixLiveData toUpdate, DeviceLogixLiveData source)
        {
            // The plugin receives the source program first and the program to update second.
            return DlxPlugin.CompareToTarget(source.DlxHlpData.ToArray(), toUpdate.DlxHlpData.ToArray()).Data;
        }

        #endregion Dlx Compare

        #region CacheableObject Implementation

        /// <summary>
        /// The keys come from nameof, so they follow property renames. Unknown ids leave
        /// changingData null and return false.
        /// </summary>
        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;

            switch (pathId)
            {
                case nameof(HlpData):
                    changingData = HlpData;
                    break;

                case nameof(SoftwareJson):
                    changingData = SoftwareJson;
                    break;

                case nameof(FirmwareJson):
                    changingData = FirmwareJson;
                    break;

                case nameof(ConfigProperties):
                    changingData = ConfigProperties;
                    break;

                case nameof(LogicEnable):
                    changingData = LogicEnable;
                    break;
            }

            return changingData.IsNotNull();
        }

        #endregion CacheableObject Implementation

        #region DPI LORLEVEX.Model.Core.IModuleData implementation

        public override string Description
        {
            get { return Properties.Resources.DeviceLogix_Description; }
        }

        /// <summary>
        /// The client interface sees the device description, while the module-data Description
        /// returns a resource string.
        /// </summary>
        string IDpiDeviceLogixClient.Description
        {
            get { return DeviceInfo.DeviceDescription; }
        }

        /// <summary>
        /// When neither message path is available, an online connection gives a failure result and
        /// an offline one gives the node's IgnoreOfflineComm result. Otherwise the base check
        /// applies.
        /// </summary>
        public override Result CanWrite(IChangingData writable)
        {
            if (!CanSendNativeCipMessages && !CanSendDpiCipAccessMessages)
            {
                if (this.Connection.IsOnline())
                {
                    return new Result("Cannot write DLX - can't send message", 1108); // no access to the device
                }

                return this.Node.IgnoreOfflineComm.CanWrite;
            }

            return base.CanWrite(writable);
        }

        #endregion DPI LORLEVEX.Model.Core.IModuleData implementation

        #region IDeviceLogixClient Members

        public DeviceLogixPlugin DlxPlugin { get { return m_dlxAccess; } }

        public IDpiDeviceLogixClass DeviceLogixClass { get { return this; } }

        /// <summary>
        /// Uses the connection when native CIP is allowed and otherwise the owner's CIP access
        /// object. In both cases the callback is passed straight through.
        /// </summary>
        public void SendDlxMessage(CipMessage message, uint messageId, Action<Response<byte[]>> callback)
        {
            if (this.CanSendNativeCipMessages)
            {
                this.Connection.SendMessage(message,
                                            messageId,
                                            callback);
            }
            else
            {
                m_cipAccess.SendCipMessage(message,
                                   messageId,
                                   callback);
            }
        }
        #endregion IDeviceLogixClient Members

        #region IDeviceLogixClientInfo implementation

        public bool MyEditorWasClosed { get; set; }

        /// <summary>
        /// The config code goes into the high byte and the family code is added into the low byte.
        /// For example, ConfigCode 0x12 and FamilyCode 0x34 give 0x1234. The ushort cast keeps only
        /// the low byte of ConfigCode, and the version parts are truncated to bytes.
        /// </summary>
        public AsaKey Key
        {
            get
            {
                ushort configAndFamilyKey = (ushort)(Owner.ModuleId.ConfigCode << 8);
                configAndFamilyKey += Owner.ModuleId.FamilyCode;

                // Drives have the CIP device type of an AC drive, 0x02.
                return new AsaKey((ushort)Owner.ModuleId.BrandCode,
                              0x02,
                              configAndFamilyKey,
                              (byte)Owner.ModuleId.Version.Major,
                              (byte)Owner.ModuleId.Version.Minor);
            }
        }

        /// <summary>
        /// Each call opens and disposes its own updater set for the node.
        /// </summary>
        public void DlxConfigurationChanged()
        {
            using (var updater = new UpdatedDataSet(Node))
            {
                DeviceInfo.ConfigValueChanged(updater, DateTime.UtcNow);
            }
        }
        #endregion IDeviceLogixClientInfo implementation

        #region IDpiDeviceLogixClass implementation

        /// <summary>
        /// Returns a new array on each access, so callers cannot change the definition through it.
        /// </summary>
        public byte[] DeviceLogixCapabilities
        {
            get { return DefinitionData.DlxCapabilities.ToArray(); }
        }

        /// <summary>
        /// Shares its state with EditorLaunched, so setting it goes through the same locking and
        /// event logic.
        /// </summary>
        public bool IsAnyEditorOpen
        {
            get { return this.EditorLaunched; }
            internal set { this.EditorLaunched = value; }
        }

        private DpiDlxProgress m_progress;

        private DpiDlxClientSite m_clientSite;

        private DeviceLogixPlugin m_dlxAccess;

        private DpiDlxEditorMessaging m_editorMessaging;

        private IDpiCipAccessClass m_cipAccess;

        private bool m_isEditorLaunched;

        private bool m_isMyEditorLaunched;

        private DpiDeviceLogixHlpData m_hlpData;

        #region Bootloader Download

        private DpiDeviceLogixSoftwareJson m_softwareJson;

        private DpiDeviceLogixFirmwareJson m_firmwareJson;

        private DpiDeviceLogixLogicEnable m_logicEnable;

        public IDpiDeviceLogixHlpData HlpData
        {
            get { return m_hlpData; }
        }

        public IDpiDeviceLogixSoftwareJson SoftwareJson
        {
            get { return m_softwareJson; }
        }

        public IDpiDeviceLogixFirmwareJson FirmwareJson
        {
            get { return m_firmwareJson; }
        }

        public IDpiDeviceLogixLogicEnable LogicEnable
        {
            get { return m_logicEnable; }
        }

        /// <summary>
        /// Checks are made in this order: unsupported gives false; native CIP, the catalog manual
        /// override, or the primary module's DlxInIndividualMessages_DlxModule download option
        /// gives true; otherwise false.
        /// </summary>
        public bool DownloadDlxHlpOutsideOfConfigBlocks
        {
            get
            {
                if (!IsSupported)
                {
                    return false;
                }

                if (this.CanSendNativeCipMessages)
                {
                    return true;
                }

                // override hlp download method
                if (CatalogData.ManualOverrideForceEditorDrivenDownload)
                {
                    return true;
                }

                if (this.Node.PrimaryModule.DeviceInfo.CatalogData.DownloadOptions.HasFlag(Model.DPI.DeviceInfo.DpiXmlLoadOptions.DlxInIndividualMessages_DlxModule))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Requires support and the native-CIP flag. It then returns true when there is no
        /// connected controller module, when offline with IgnoreOfflineComm writable, when this
        /// module's owner is the controller, or when both this module and the controller are on
        /// port 0 or a purely virtual port. Any other placement returns false.
        /// </summary>
        public bool CanSendNativeCipMessages
        {
            get
            {
                if (!IsSupported)
                {
                    return false;
                }

                if (!this.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.DeviceLogix_ViaNativeCip))
                {
                    return false;
                }

                var controllerModule = this.Node.ConnectedModule;

                if (controllerModule.IsNull())
                {
                    return true;
                }

                if (this.Connection.IsOffline() && this.Node.IgnoreOfflineComm.CanWrite.IsSuccess())
                {
                    return true;
                }

                if (this.Owner == controllerModule)
                {
                    return true;
                }

                if (this.Port.IsPureVirtual || this.Port.Number == 0)
                {
                    if (controllerModule.Port.IsPureVirtual || controllerModule.PortNumber == 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Depends only on support and the DeviceLogix extended flag, not on connection state or
        /// module placement.
        /// </summary>
        public bool CanSendDpiCipAccessMessages
        {
            get
            {
                if (!IsSupported)
                {
                    return false;
                }

                if (!this.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.DeviceLogix))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Device Logix catalog data.
        /// </summary>
        private DeviceLogixCatalogData m_catalogData = new DeviceLogixCatalogData();

        /// <summary>
        /// Device Logix definition data.
        /// </summary>
        private DeviceLogixDefinitionData m_defintionData = new DeviceLogixDefinitionData();

        #endregion Bootloader Download

        /// <summary>
        /// Device logix config properties
        /// </summary>
        private DpiDeviceLogixConfigProperties m_configProperties;

        public IDpiDeviceLogixConfigProperties ConfigProperties
        {
            get { return m_configProperties; }
        }
        #endregion IDpiDeviceLogixClass implementation
    }
}
