/*
 * Keeps one session to a device. A Client carries traffic along a chosen online path, a
 * GSRStateManager runs connect, download, upload and verify, and a ScanManager runs periodic tasks
 * that are handed this session. Going online passes through GoOnlineInternal, which raises the
 * online/offline trigger, connects through the state manager and caches the port type. Its failure
 * paths, and those of Download and Upload, end in GoOffline, which stops scanning, disconnects,
 * and through Reset replaces the client and clears the status snapshots. Single-object transfers
 * go through ExecuteAction, which returns 0 on success and 255 when no action could be built or it
 * threw. stateLock_ guards the path, the online flag and the status snapshots, and password calls
 * go through a lazily built SCRAM authenticator.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows;
using TORLELIX.Authentication;
using TORLELIX.CIPProtocols.OnlineAction;
using TORLELIX.CommonDialog;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModelInterface.Common;
using TORLELIX.PipeClient;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using TORLELIX.Logger;
using TORLELIX.Vsx.Globalization;
using OnlineOfflineAction = TORLELIX.ModelInterface.Comms.OnlineOfflineAction;

#endregion

namespace TORLELIX.Communication
{
    /// <summary>
    /// This class maintains an online connection to a GSR830 device. It provides upload, download,
    /// and download monitoring capabilities to and from a connected device.
    /// All device information is passed in during construction and remains constant for the
    /// lifetime of the object.
    /// </summary>
    public class OnlineSession : IOnlineSession, IDisposable
    {
        #region Fields

        /// <summary>
        /// Built on the first read of Authenticator, and only when the device supports password
        /// protection; otherwise it stays null.
        /// </summary>
        private IAuthenticator authenticator_;
        private static GSRLogger logger_;
        private IDeviceMetaData metaData_;
        private string onlinePath_;
        /// <summary>
        /// Replaced by a new Client on every Reset, so a reference taken before GoOffline points at
        /// the client that was just disconnected.
        /// </summary>
        private Client connClient_;
        /// <summary>
        /// Changed only through HasPasswordProtection, so PasswordChanged fires on real transitions
        /// only.
        /// </summary>
        private bool hasPasswordProtection_;
        /// <summary>
        /// Read and written under stateLock_ through the IsOnline property.
        /// </summary>
        private bool isOnline_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                // Resolves the logger for the declaring type once; later reads reuse the static
                // field.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        #endregion

        #region Authentication
        public bool IsPasswordSupportted
        {
            get
            {
                return DeviceMetaData.IsFeatureSupported(FeatureMatrix.PasswordProtection);
            }
        }

        public bool IsConnAuthenticated
        {
            get
            {
                // No authenticator exists when the device lacks password protection, and that case
                // reports as not authenticated.
                return (Authenticator != null) ? Authenticator.IsAuthenticated : false ;
            }
        }

        public bool IsUserQuotaExceeded
        {
            get
            {
                // Asks the authenticator whether it recorded this error code; false when passwords
                // are unsupported.
                return (Authenticator != null) ? Authenticator.IsErrorAvaliable("user-quota-exceeded") : false;
            }
        }

        private IAuthenticator Authenticator
        {
            get
            {
                // Created once, with this session and the current data manager, on a
                // password-capable device; elsewhere it stays null, so the password methods below,
                // which dereference it directly, rely on IsPasswordSupportted being true.
                if (this.authenticator_ == null && IsPasswordSupportted)
                {
                    this.authenticator_ = new SCRAMAuthenticator(this, this.DataMgr);
                }
                return authenticator_;
            }
        }

        /// <summary>
        /// Sets a first password. An empty input is rejected before any device traffic and leaves
        /// errorMsg empty. On success the protection flag turns on, raising PasswordChanged if it
        /// was off. On failure errorMsg gets the generic communication text, while the
        /// authenticator's own message goes only to the log.
        /// </summary>
        public bool SetPassword(string password, out string errorMsg)
        {
            errorMsg = string.Empty;
            if (string.IsNullOrEmpty(password))
            {
                Logger.Error("Set password: Password of user input is empty.");
                return false;
            }
            if (Authenticator.SetPassword(password))
            {
                this.HasPasswordProtection = true;
                return true;
            }
            errorMsg = CommsRes.CommunicationFailedText;
            Logger.ErrorFormat("Set password failed:{0}.", Authenticator.ErrorMessage);
            return false;
        }

        /// <summary>
        /// The old password is verified on the device before the new one is written, so a wrong old
        /// password returns the authenticator's message and nothing is written;
        /// HasPasswordProtection is not touched here.
        /// </summary>
        public bool ChangePassword(string oldPassword, string newPassword, out string errorMsg)
        {
            errorMsg = string.Empty;
            if (string.IsNullOrEmpty(oldPassword) || string.IsNullOrEmpty(newPassword))
            {
                Logger.Error("Change password: New password or old password is empty.");
                return false;
            }

            if (!Authenticator.VerifyPassword(oldPassword))
            {
                errorMsg = Authenticator.ErrorMessage;
                Logger.ErrorFormat("Verify password failed:{0}.", errorMsg);
                return false;
            }

            if (!Authenticator.SetPassword(newPassword))
            {
                errorMsg = CommsRes.CommunicationFailedText;
                Logger.ErrorFormat("Set password failed:{0}.", errorMsg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clearing means verifying the current password and then setting an empty one; only when
        /// both steps succeed does the protection flag turn off.
        /// </summary>
        public bool ClearPassword(string password, out string errorMsg)
        {
            errorMsg = string.Empty;
            if (string.IsNullOrEmpty(password))
            {
                Logger.Error("Clear password: Password of user input is empty.");
                return false;
            }

            if (!Authenticator.VerifyPassword(password))
            {
                errorMsg = Authenticator.ErrorMessage;
                Logger.ErrorFormat("Verify password failed:{0}.", errorMsg);
                return false;
            }

            if (Authenticator.SetPassword(String.Empty))
            {
                this.HasPasswordProtection = false;
                return true;
            }
            errorMsg = CommsRes.CommunicationFailedText;
            Logger.ErrorFormat("Clear password failed:{0}.", errorMsg);
            return false;
        }

        /// <summary>
        /// Unlike the other password methods, an empty password is not rejected but passed to the
        /// authenticator, and errorMsg always takes the authenticator's message, even on success. A
        /// successful check with a non-empty password marks the session as protected; a failed one
        /// never clears the flag.
        /// </summary>
        public bool VerifyPassword(string password, out string errorMsg)
        {
            errorMsg = String.Empty;

            bool result = Authenticator.VerifyPassword(password);
            errorMsg = Authenticator.ErrorMessage;

            if (!string.IsNullOrEmpty(password))
            {
                if (result)
                {
                    this.HasPasswordProtection = true;
                }
            }
            return result;
        }
        #endregion Properties

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="metaData">data relative to the device.</param>
        public OnlineSession(IDeviceMetaData metaData, string identityString)
        {
            // Both locks must exist before Reset, which takes stateLock_ and sets OnlinePath and
            // IsOnline under it.
            this.stateLock_ = new Object();
            this.diagnosticDataLock_ = new Object();

            this.metaData_ = metaData;
            this.IdentityString = identityString;

            // The diagnostic-data task is not registered here; StartOrPauseMonitorDiagnosticData
            // adds it below, depending on the device mode.
            this.ScanMgr = new TORLELIX.Communication.Scanner.ScanManager(this, ScannerTimeConsts.TIMER_INTERVAL_QUANTUM);
            this.ScanMgr.AddTask(ScannerTimeConsts.SCAN_RATE_FAST_INTERNAL, new TORLELIX.Communication.ScanTask.IsConnectedTask(), this);
            this.ScanMgr.AddTask(ScannerTimeConsts.SCAN_RATE_SLOW_DATA, new TORLELIX.Communication.ScanTask.MonitorStateTask(), this);

            // StateMgr must exist before Reset, which calls StateMgr.Reset and reads CurrentAction
            // for its log line.
            this.StateMgr = new TORLELIX.StateManager.GSRStateManager(this);
            // Reset also builds the status snapshots, so the initial diagnostic decision below
            // uses a curStatus_ that has not yet been read from any device.
            Reset();
            this.StartOrPauseMonitorDiagnosticData(new OnlineDeviceState(this.curStatus_));
        }
        #endregion

        #region Properties

        private ICIPFile DiagnosticDataFile
        {
            get
            {
                // Built lazily through the data manager; if the created object is not an ICIPFile,
                // the as-cast leaves the field null and creation is tried again on the next read.
                if (this.diagnosticDataFile_ == null)
                {
                    this.diagnosticDataFile_ = this.DataMgr.CreateCIPObjByKey(CIPDefConsts.CIP_DiagnosticFile) as ICIPFile;
                }
                return this.diagnosticDataFile_;
            }
        }

        /// <summary>
        /// Flag whether the session has been protected by password.
        /// </summary>
        public bool HasPasswordProtection 
        {
            get
            {
                return this.hasPasswordProtection_;
            }
            set
            {
                // Raising only on a real change keeps Reset's false assignment silent when the
                // session was never protected.
                if (this.hasPasswordProtection_ != value)
                {
                    this.hasPasswordProtection_ = value;
                    this.OnPasswordChanged(this, new BoolEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Retieve the device meta data.
        /// </summary>
        public IDeviceMetaData DeviceMetaData
        {
            get
            {
                return this.metaData_;
            }
        }

        /// <summary>
        /// Retrieve the Online session identity string.
        /// </summary>
        public string IdentityString
        {
            get;
            private set;
        }

        /// <summary>
        /// Retieve the online path of the device.
        /// </summary>
        public string OnlinePath
        {
            get
            {
                string ret;
                // The lock keeps path reads consistent with writers on other threads; C# locks are
                // reentrant, so code already holding stateLock_ (Reset, SelectOnlinePath) can use
                // this property.
                lock (this.stateLock_)
                {
                    ret = this.onlinePath_;
                }
                return ret;
            }
            set
            {
                lock (this.stateLock_)
                {
                    this.onlinePath_ = value;
                }
            }
        }

        /// <summary>
        /// Retrieve the device data manager.
        /// </summary>
        public IDeviceDataManager DataMgr
        {
            get 
            {
                // Looked up from the service provider on every access rather than cached, so it
                // follows whatever data manager is registered at call time; the as-cast yields
                // null if the registered service has another type.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;                 
            }
        }

        /// <summary>
        /// Retrieve the device configuration.
        /// </summary>
        public IDeviceConfiguration DeviceConfig
        {
            get
            {
                return this.DataMgr.ActiveDeviceConfiguration;
            }
        }

        /// <summary>
        /// Retrieve the device name.
        /// </summary>
        public string DeviceName
        {
            get
            {
                return this.DataMgr.ActiveDeviceConfiguration.DeviceName;
            }
        }

        /// <summary>
        /// Retrieve the current user action.
        /// </summary>
        public UserAction CurrentAction
        {
            get
            {
                return this.StateMgr.CurrentUserAction;
            }
        }

        public IScanManager ScanMgr
        {
            get;
            private set;
        }

        /// <summary>
        ///  State manager to npm project and device file
        /// </summary>
        public TORLELIX.StateManager.GSRStateManager StateMgr
        {
            get;
            private set;
        }

        public bool IsStateMgrInProgress
        {
            get
            {
                // Guards against a null state manager, reporting not in progress here and Idle
                // below.
                return StateMgr != null && this.StateMgr.InProgress;
            }
        }

        public UserAction  CurStateMgrUserAction
        {
            get
            {
                return StateMgr == null ? UserAction.Idle : this.StateMgr.CurrentUserAction;
            }
        }

        /// <summary>
        /// Set only by Download, which puts it back to Idle on every exit path.
        /// </summary>
        public UserAction CurUserAction
        {
            get;
            private set;
        }
        #endregion
        #region Behavior

        private void ShowMessageInOutput(string message, bool show, bool active, bool clear)
        {
            ShellUtils.ShowMessageInOutput(message, show, active, clear);
        }

        /// <summary>
        /// Picks the transfer class from the action type and from whether the object is a CIP file.
        /// UploadReverted always uses SafetyFileUpload with its flag set. Any other type is logged
        /// and yields null, which ExecuteAction turns into 255.
        /// </summary>
        public static TORLELIX.CIPProtocols.OnlineAction.IOnlineAction CreateAction(OnlineActions type, IOnlineSession session, IConfigObject obj)
        {
            TORLELIX.CIPProtocols.OnlineAction.IOnlineAction action = null;
            switch (type)
            {
                case OnlineActions.Download:
                    // obj is dereferenced here, so a null object throws; ExecuteAction catches
                    // that and reports 255.
                    if (obj.IsCIPFile)
                    {
                        action = new CIPFileDownload(session, obj);
                    }
                    else
                    {
                        action = new CIPDownload(session, obj);
                    }
                    break;


                case OnlineActions.Upload:
                    if (obj.IsCIPFile)
                    {
                        action = new CIPFileUpload(session, obj);
                    }
                    else
                    {
                        action = new CIPUpload(session, obj);
                    }
                    break;
                case OnlineActions.UploadReverted:
                    action = new SafetyFileUpload(session, obj, true);
                    break;
                default:
                    Logger.DebugFormat("Action type: {0} can't be recognized.", type.ToString());
                    break;        
            }

            return action;
        }

        #region Monitor device state
        private void ResetStatus()
        {
            // Two separate objects are built from the same system-status definition: curStatus_ is
            // the buffer each poll reads into, and preStatus_ holds the last state that was
            // reported.
            string systemStatusDef = this.DeviceMetaData.GetConfigObjDefinition(CIPDefConsts.CIP_SystemStatusFile);
            this.preStatus_ = this.DataMgr.CreateCIPObj(systemStatusDef);
            this.curStatus_ = this.DataMgr.CreateCIPObj(systemStatusDef);
        }

        private void Reset()
        {
            lock (this.stateLock_)
            {
                // A fresh client per reset drops the previous connection object; GoOffline
                // disconnects it before calling Reset.
                this.connClient_ = new Client(IdentityString);
                this.OnlinePath = null;
                this.IsOnline = false;
                this.CurrentOnlineOfflineAction = OnlineOfflineAction.Offline;
                // Listeners hear the offline state with an Idle action on every reset, including
                // the one in the constructor.
                this.OnIsOnlineChanged(UserAction.Idle);

                this.StateMgr.Reset();
                this.ResetStatus();
                // Reset runs inside stateLock_, so PasswordChanged and IsOnlineChanged handlers
                // raised from here run while that lock is held.
                this.HasPasswordProtection = false;
            }
        }

        private void OnIsOnlineChanged(UserAction action)
        {
            Logger.DebugFormat("IsOnlineChanged is triggered during {0}", this.CurrentAction);
            if (this.IsOnlineChanged != null)
            {
                this.IsOnlineChanged(this, new OnlineChangeEventArgs(this.IsOnline, action));
            }
        }

        /// <summary>
        /// Forces a clean start: an existing online session is torn down first, so a reconnect
        /// always uses the new client created by Reset.
        /// </summary>
        private bool GoOnlineInternal()
        {
            if (this.IsOnline)
            {
                this.GoOffline();
            }

            // The Online trigger is announced before the connect attempt, so on failure listeners
            // see Online followed by Offline from GoOffline.
            this.CurrentOnlineOfflineAction = OnlineOfflineAction.Online;
            if (this.OnlineOfflineActionTriggered != null)
            {
                this.OnlineOfflineActionTriggered(this, new OnlineOfflineActionTriggeredEventArgs(OnlineOfflineAction.Online));
            }
            
            bool ret = false;
            try
            {
                if (this.StateMgr.Connect())
                {
                    // IsOnline must be true before OnIsDeviceConnected runs, because
                    // GetCurrentPortType returns None while offline.
                    this.IsOnline = true;
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                // An exception from Connect counts as a failed attempt and is only logged at debug
                // level.
                ret = false;
                Logger.DebugFormat("Go online exception: {0}", ex.Message);
            }

            if (ret)
            {
                this.OnIsDeviceConnected();
            }
            else
            {
                // Any failure resets the session completely, raising the Offline trigger and
                // IsOnlineChanged with Idle.
                this.GoOffline();
            }
            return ret;
        }

        /// <summary>
        /// Close connection.
        /// </summary>
        public void DisconnectFromDevice()
        {
            Logger.Debug("disconnect to GSR830: issuing manual disconnect to close connection.");
            // Only the current client is disconnected; session state is cleared by GoOffline, not
            // here.
            connClient_.Disconnect();
        }

        /// <summary>
        /// Connects to and goes online with a physical GSR830 device.
        /// </summary>
        /// <returns>true if successfully went online, false otherwise.</returns>
        public bool GoOnline()
        {
            // After connecting, a device whose misc file cannot be read or whose project CRC is
            // zero is rejected with an error box and the session goes offline again.
            if (this.GoOnlineInternal())
            {
                if (this.IsDeviceEmpty)
                {
                    //check whether project is empty or not
                    CommonMessageBox.Show(CommsRes.ConnectWithEmptyProject, MessageBoxButton.OK,
                                                        MessageBoxImage.Error);
                    this.GoOffline();
                    return false;
                }

                //NPM-project inconsistent with device, so just go offline and don't raise isOnlineChanged event
                if (!this.DataMgr.ActiveDeviceConfiguration.IsCRCMismatch)
                {
                    // call change event caller when successfully go online
                    this.OnIsOnlineChanged(UserAction.Connect);
                }
                // A CRC mismatch keeps the session online and returns true, but no IsOnlineChanged
                // event is raised for it.
                return true;
            }
            return false;
        }

        public bool SelectOnlinePath()
        {
            using (CommsUtility commsUtility = new CommsUtility())
            {
                // A null or whitespace-only result leaves OnlinePath unchanged and returns false.
                string path = commsUtility.BrowseForDevice();
                if (!String.IsNullOrWhiteSpace(path))
                {
                    lock (this.stateLock_)
                    {
                        this.OnlinePath = path;
                    }
                    return true;
                }

                return false;
            }
        }

        public bool ConnectToDevice()
        {
            string onlinePath = string.Empty;

            // The path is copied once under the lock, so the log line and SetCIPPath use the same
            // value even if another thread changes it.
            lock (this.stateLock_)
            {
                onlinePath = this.OnlinePath;
            }

            Logger.DebugFormat("connect to GSR830: connect to {0}.", onlinePath);
            // The client's SetCIPPath result is returned as is.
            return this.connClient_.SetCIPPath(onlinePath);
        }

        public bool CheckIdentity()
        {
            bool ret = false;
            // Resolves the data manager directly; a null result trips the assertion in debug
            // builds and yields false.
            IDeviceDataManager dataMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            System.Diagnostics.Debug.Assert(dataMgr != null, "Data manager is not valid.");

            if (dataMgr != null)
            {
                IConfigObject onlineObj = dataMgr.CreateCIPObjByKey(CIPDefConsts.CIP_IdentityObj);
                if (onlineObj != null)
                {
                    // Reads the device identity into onlineObj before it is compared with the
                    // active configuration; a CheckCompatibility result of 0 is the only success.
                    ExecuteAction(OnlineActions.Upload, onlineObj);
                }
                if(dataMgr.ActiveDeviceConfiguration.CheckCompatibility(onlineObj) == 0)
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Authentication with a physical GSR Safety device.
        /// </summary>
        /// <returns>true if successfully Authentication, false otherwise.</returns>
        public bool Authenticate()
        {
            return true;
        }

        /// <summary>
        /// go offline, do not occur when end the InProgress state
        /// </summary>
        public void GoOffline()
        {
            // Announced first, so listeners see Offline before the scanner stops and the client is
            // dropped.
            this.CurrentOnlineOfflineAction = OnlineOfflineAction.Offline;
            if (this.OnlineOfflineActionTriggered != null)
            {
                this.OnlineOfflineActionTriggered(this, new OnlineOfflineActionTriggeredEventArgs(OnlineOfflineAction.Offline));
            }

            // The scanner is stopped only if the session was online, but the disconnect and Reset
            // happen in every case, so calling this while offline still replaces the client and
            // raises the reset events.
            if (this.IsOnline)
            {
                this.ScanMgr.Stop();
            }

            this.DisconnectFromDevice();
            this.Reset();
        }

        /// <summary>
        /// Downloads stored configuration in the project to the device.
        /// </summary>
        /// <returns>true if the download operation was successful, false otherwise.</returns>
        public bool Download()
        {
            // Set before the possible connect, so observers can see a download is under way; every
            // return path puts it back to Idle.
            this.CurUserAction = UserAction.Download;
            // Connects on demand when offline; a failed connect has already reset the session
            // inside GoOnlineInternal.
            if (!this.IsOnline && !this.GoOnlineInternal())
            {
                CurUserAction = UserAction.Idle;
                return false;
            }
            string message = string.Format(CommsRes.DownloadStarted);
            // The true clear argument on the start message empties the output before the run;
            // later messages append to it.
            this.ShowMessageInOutput(message, true, true, true);
            if (this.IsOnline)
            {
                // Periodic scan tasks are paused for the duration of the transfer.
                this.ScanMgr.Stop();
            }

            bool ret = false;
            try
            {
                ret = this.StateMgr.Download();
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Download exception: {0}", ex.Message);
            }

            // Scanning resumes only when the download succeeded, the session is still online and
            // the state manager has finished; otherwise it stays stopped.
            if (ret && this.IsOnline && !this.StateMgr.InProgress)
            {
                this.ScanMgr.Start();
            }

            if (!ret)
            {
                // A failed download drops the connection entirely before the failure message is
                // shown.
                this.GoOffline();
                this.ShowMessageInOutput(CommsRes.DownloadCompleteFailed, true, true, false);
            }
            else
            {
                this.ShowMessageInOutput(CommsRes.DownloadCompleteSuccessfully, true, true, false);
                this.OnIsOnlineChanged(UserAction.Download);
            }
            CurUserAction = UserAction.Idle;
            this.ShowMessageInOutput(CommsRes.DownloadEnd, true, true, false);
            return ret;
        }

        /// <summary>
        /// Uploads all device configuration to the project.
        /// </summary>
        /// <returns>true if the operation was successful, false otherwise.</returns>
        public bool Upload()
        {
            // Unlike Download, Upload does not touch CurUserAction.
            if (!this.IsOnline && !this.GoOnlineInternal())
            {
                return false;
            }

            // IsDeviceEmpty uploads the misc file, so this check is itself a device round trip,
            // made before scanning is paused.
            if (IsDeviceEmpty)
            {
                //if their is no object in the device file
                CommonMessageBox.Show(CommsRes.UploadWithEmptyProject, MessageBoxButton.OK,
                                                    MessageBoxImage.Error);
                this.GoOffline();
                return false;
            }

            string message = string.Format(CommsRes.UploadStarted);
            this.ShowMessageInOutput(message, true, true, true);

            if (this.IsOnline)
            {
                this.ScanMgr.Stop();
            }


            bool ret = false;
            try
            {
                ret = this.StateMgr.Upload();
            }
            catch (Exception ex)
            {
                // Logged at error level with the full exception, while the other transfers log
                // only the message at debug level.
                Logger.ErrorFormat("Upload exception: {0}\r\n{1}", ex.Message, ex);
            }

            // Scanning restarts after any successful upload, without the InProgress check that
            // Download makes.
            if (ret && this.IsOnline)
            {
                this.ScanMgr.Start();
            }

            if (!ret)
            {
                this.GoOffline();
                this.ShowMessageInOutput(CommsRes.UploadCompleteFailed, true, true, false);
            }
            else
            {
                this.ShowMessageInOutput(CommsRes.UploadCompleteSuccessfully, true, true, false);
                this.OnIsOnlineChanged(UserAction.Upload);
            }


            this.ShowMessageInOutput(CommsRes.UploadEnd, true, true, false);

            return ret;
        }

        /// <summary>
        /// start to verify
        /// </summary>
        /// <returns></returns>
        public bool Verify()
        {
            // Verify never connects on its own; it needs an existing online session.
            if (!this.IsOnline)
            {
                return false;
            }
            string message = string.Format(CommsRes.SafetyVerifyStarted);
            this.ShowMessageInOutput(message, true, true, true);

            if (this.IsOnline)
            {
                this.ScanMgr.Stop();
            }

            bool ret = false;
            try
            {
                ret = this.StateMgr.Verify();
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Verify exception: {0}", ex.Message);
            }

            // Scanning resumes whether or not the verification succeeded, as long as the state
            // manager has finished.
            if (this.IsOnline && !this.StateMgr.InProgress)
            {
                this.ScanMgr.Start();
            }

            // A failed verification reports the failure but keeps the session online.
            if (!ret)
            {
                this.ShowMessageInOutput(CommsRes.SafetyVerifyCompleteFailed, true, true, false);
            }
            else
            {
                this.ShowMessageInOutput(CommsRes.SafetyVerifyCompleteSuccessfully, true, true, false);
                this.OnIsOnlineChanged(UserAction.Verify);
            }
            this.ShowMessageInOutput(CommsRes.SafetyVerifyEnd, true, true, false);

            return ret;
        }

        /// <summary>
        /// Downloads stored configuration in the DeviceConfiguration parameter to the device.
        /// </summary>
        /// <param name="config">
        /// A collection of objects that hold relevant device structure and value info.
        /// </param>
        /// <returns>true if the download operation was successful, false otherwise.</returns>
        public bool DownloadConfiguration(IEnumerable<IConfigObject> config)
        {
            // Objects are transferred in order, and the loop stops at the first nonzero result;
            // nothing here undoes objects already written, and an empty collection returns true.
            if (!this.IsOnline)
            {
                return false;
            }

            bool ret = true;

            try
            {
                foreach (IConfigObject obj in config)
                {
                    int result = ExecuteAction(OnlineActions.Download, obj);
                    if (result != 0)
                    {
                        Logger.DebugFormat("Download Failed: object key={0}", obj.Key);
                        ret = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception, including one raised while enumerating config, ends the loop with
                // false.
                ret = false;
                Logger.DebugFormat("Download configuration exception: {0}", ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Uploads all stored configuration in the DeviceConfiguration parameter to the device.
        /// </summary>
        /// <param name="config">
        /// A collection of objects that hold relevant device structure and value info.
        /// </param>
        /// <returns>true if the upload operation was successful, false otherwise.</returns>
        public bool UploadConfiguration(IEnumerable<IConfigObject> config)
        {
            // Same rules as DownloadConfiguration: objects go in order, the loop stops at the
            // first nonzero result, and an empty collection returns true.
            if (!this.IsOnline)
            {
                return false;
            }

            bool ret = true;

            try
            {
                foreach (IConfigObject obj in config)
                {
                    int result = ExecuteAction(OnlineActions.Upload, obj);
                    if (result != 0)
                    {
                        ret = false;
                        Logger.DebugFormat("Upload Failed: {0}", obj.Key);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = false;
                Logger.DebugFormat("Upload configuration exception: {0}", ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Download the specified CIPObject to device
        /// </summary>
        /// <param name="obj">the CIPObject to download</param>
        /// <returns>true only if the download is successful</returns>
        public bool DownloadCIPObject(IConfigObject obj)
        {
            // 0 from ExecuteAction is the only success; 255 or any other code gives false.
            return (ExecuteAction(OnlineActions.Download, obj) == 0);
        }

        /// <summary>
        /// Upload the specified CIPObject to the device.
        /// </summary>
        /// <param name="obj">the CIPObject to download</param>
        /// <returns>true only if the upload is successful</returns>
        public bool UploadCIPObject(IConfigObject obj)
        {
            return (ExecuteAction(OnlineActions.Upload, obj) == 0);
        }

        /// <summary>
        /// the new onlineObject has the data while the existing is different from it
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="objKey"></param>
        /// <returns></returns>
        public bool UploadCIPObject(ref IConfigObject obj, string objKey)
        {
            // With a null obj, a new object is built from objKey and handed back through the ref
            // parameter, or null if its upload failed. With a non-null obj, that object is read
            // into and objKey is ignored. Example: obj is null and the upload fails, so obj
            // becomes null and false is returned; offline always returns false and leaves obj
            // unchanged.
            if (IsOnline)
            {
                bool ret = true;
                if ( obj == null)
                {
                    obj = this.UploadCIPObject(objKey);
                }
                else
                {
                    ret = this.UploadCIPObject(obj);
                }

                if (obj != null)
                {
                    if (ret)
                    {
                        return ret;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// If failed, return null, otherwise return the reverted CIPObject
        /// </summary>
        /// <param name="objKey"></param>
        /// <returns></returns>
        public IConfigObject UploadRevertedCIPObject(string objKey)
        {
            // Builds a fresh object from the key and reads it with SafetyFileUpload in reverted
            // mode; on any nonzero result the object is discarded and null is returned.
            IConfigObject obj = DataMgr.CreateCIPObjByKey(objKey);
            if (ExecuteAction(OnlineActions.UploadReverted, obj) == 0)
            {
                return obj;
            }
            return null;
        }

        /// <summary>
        /// If failed, return null, otherwise return the uploaded CIPObject
        /// </summary>
        /// <param name="objKey"></param>
        /// <returns></returns>
        public IConfigObject UploadCIPObject(string objKey)
        {
            // Same pattern, but through the normal upload class that CreateAction picks for the
            // object.
            IConfigObject obj = DataMgr.CreateCIPObjByKey(objKey);
            if (ExecuteAction(OnlineActions.Upload, obj) == 0)
            {
                return obj;
            }
            return null;
        }

        /// <summary>
        /// Perform the upload, download, or verify action specified through the parameter.
        /// </summary>
        /// <param name="action">
        /// Download, upload, or verify action.
        /// </param>
        /// <returns>0 if the operation succeeded, nonzero otherwise. </returns>
        public int ExecuteAction(OnlineActions action, IConfigObject obj)
        {
            try
            {
                // An action object is built per call; 255 is returned both for an action type
                // CreateAction does not handle and for any exception thrown while building or
                // running it.
                IOnlineAction curAction = CreateAction(action, this, obj);
                if (curAction != null)
                {
                    return curAction.Execute();
                }
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Action {0} execute exception: {1}", action, ex.Message);
            }
            
            return 255;
        }

        /// <summary>
        /// the function for treate 
        /// </summary>
        /// <param name="serviceCode"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public int ExecuteOperation(int serviceCode, IConfigObject obj, byte[] data, ushort attributeId = 0xFFFF)
        {
            try
            {
                // attributeId is passed through unchanged. The operation's own code is returned,
                // or 255 when building or running it throws, which is logged at error level.
                IOnlineAction action = new CIPOperation(serviceCode, this, obj, data, attributeId);
                return action.Execute();
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Execute operation {0} exception: {1}", serviceCode, ex.Message);
            }

            return 255;
        }

        #endregion

        #endregion Behavior

        #region Accessors

        /// <summary>
        /// Returns whether session is online or not.
        /// </summary>
        /// <returns></returns>        
        public bool IsOnline
        {
            get
            {
                // Read under stateLock_, so polling threads and callers see the latest flag.
                lock (this.stateLock_)
                {
                    return this.isOnline_;
                }
            }
            private set
            {
                if (this.isOnline_ != value)
                {
                    lock (this.stateLock_)
                    {
                        this.isOnline_ = value;
                    }
                }
            }
        }

        /// <summary>
        /// These are delegate-typed properties, not events: += works through get and set, but plain
        /// assignment replaces every existing handler.
        /// </summary>
        public EventHandler<OnlineChangeEventArgs> IsOnlineChanged { get;  set; }

        public EventHandler<EventArgs> IsDeviceConnected { get; set; }

        /// <summary>
        /// fire while goonline or gooffline actively
        /// </summary>
        public EventHandler<OnlineOfflineActionTriggeredEventArgs> OnlineOfflineActionTriggered { get; set; }
        /// <summary>
        /// correspodns to online or offline action
        /// </summary>
        public OnlineOfflineAction CurrentOnlineOfflineAction { get; private set; }

        /// <summary>
        /// Returns whether the name of the device is not null.
        /// </summary>
        /// <returns></returns>
        public bool IsOnlinePathValid
        {
            get
            {
                // Whitespace-only paths count as invalid, matching the check in SelectOnlinePath.
                return !string.IsNullOrWhiteSpace(this.onlinePath_);
            }
        }

        /// <summary>
        /// Returns whether session is connected or not.
        /// </summary>
        /// <returns></returns>        
        public bool IsConnected
        {
            get
            {
                // If the client already reports it is disconnected, no probe is sent and no
                // offline transition happens here.
                if (!connClient_.Connected)
                {
                    return false;
                }

                bool connected = connClient_.IsConnected();

                // Connected is read again after the probe, so reading this property can take the
                // whole session offline and raise the offline events, while still returning the
                // probe's result.
                if (!connClient_.Connected)
                {
                    //go offline because pipe connection was lost
                    this.GoOffline();
                }

                return connected;

            }
        }

        public void OnConnectonClosed(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// check whether the NPM project is empty
        /// </summary>
        public bool IsDeviceEmpty
        {
            get
            {
                // Each read uploads the misc file from the device. An unreadable file counts as
                // empty; otherwise a project CRC of zero means no project is stored.
                IConfigObject onlineMiscObj = this.UploadCIPObject(CIPDefConsts.CIP_MiscFile);
                if (onlineMiscObj != null)
                {
                    ICIPDataType crcItem = onlineMiscObj.GetCIPDataType(MiscConfigFullNames.ProjectCRC);
                    return ((UInt16)crcItem.RealValue == 0);
                }

                return true;
            }
        }

        #endregion Accessors

        #region Monitor State Methods
        public EventHandler<StateChangedEventArgs> DeviceStateChanged { get; set; }

        public void OnDeviceStateChanged(OnlineDeviceState curState)
        {
            // The diagnostic task is adjusted before listeners are told, so it already matches the
            // new mode when handlers run.
            this.StartOrPauseMonitorDiagnosticData(curState);
            // Copying the delegate to a local keeps a concurrent reassignment to null from landing
            // between the check and the call; the barrier orders that read.
            EventHandler<StateChangedEventArgs> handler = DeviceStateChanged;
            Thread.MemoryBarrier();
            Logger.Debug("OnDeviceStateChanged");
            
            if (handler != null)
            {
                //it is called in thread and gui, sync call will cause deadlock with gui
                handler(this, new StateChangedEventArgs(curState));
            }
        }

        private void StartOrPauseMonitorDiagnosticData(OnlineDeviceState curState)
        {
            // Program mode removes the diagnostic task and drops it. Any other mode creates a task
            // if none exists and adds it to the scanner at the fast clock rate, reusing the same
            // instance until Program mode discards it.
            if (curState.CurrentMode == SystemStatusValueConsts.DeviceModes.Program)
            {
                if (this.monitorDiagnosticDataTask_ != null)
                {
                    this.ScanMgr.RemoveTask(this.monitorDiagnosticDataTask_);
                    this.monitorDiagnosticDataTask_ = null;
                }
                return;
            }
         
            if (this.monitorDiagnosticDataTask_ == null)
            {
                this.monitorDiagnosticDataTask_ = new TORLELIX.Communication.ScanTask.MonitorDiagnosticDataTask();
            }
            this.ScanMgr.AddTask(ScannerTimeConsts.SCAN_RATE_FAST_CLOCK, this.monitorDiagnosticDataTask_, this);
        }

        #endregion

        #region Monitor diagnostic data methods

        /// <summary>
        /// Serialises MonitorDiagnosticData, so two reads into the shared diagnostic file never
        /// overlap.
        /// </summary>
        private object diagnosticDataLock_;
        
        // we will use it to monitor diagnostic history
        private IScanItemTask monitorDiagnosticDataTask_;
        public EventHandler<DiagnosticDataChangedEventArgs> DiagnosticDataChanged { get; set; }

        private ICIPFile diagnosticDataFile_; // it is only used in thread, so we need to manage it mannually

        /// <summary>
        /// Handlers receive the shared diagnostic file object itself, which the next poll reads
        /// into again.
        /// </summary>
        public void OnDiagnosticDataChanged()
        {
            EventHandler<DiagnosticDataChangedEventArgs> handler = DiagnosticDataChanged;
            Thread.MemoryBarrier();
            Logger.Debug("OnDiagnosticDataChanged");

            if (handler != null)
            {
                handler(this, new DiagnosticDataChangedEventArgs(this.DiagnosticDataFile));
            }
        }

        public void MonitorDiagnosticData()
        {
            Logger.DebugFormat("Monitor Diagnostic Data");
            lock (this.diagnosticDataLock_)
            {
                // The event fires only after a successful upload, and while diagnosticDataLock_ is
                // still held.
                if (this.DiagnosticDataFile != null && this.UploadCIPObject(this.DiagnosticDataFile as IConfigObject))
                {
                    this.OnDiagnosticDataChanged();
                }
            }
        }
        #endregion

        #region State Methods

        /// <summary>
        /// Guards onlinePath_, isOnline_, the client swap in Reset and both status snapshots.
        /// </summary>
        private object stateLock_;
        private IConfigObject preStatus_;
        private IConfigObject curStatus_;

        public void MonitorDeviceState()
        {
            Logger.DebugFormat("Monitor device state");
            // Holding stateLock_ keeps Reset from replacing the snapshots in mid-comparison, so
            // DeviceStateChanged handlers run with this lock held.
            lock (this.stateLock_)
            {
                if (this.UploadCIPObject(this.curStatus_)//if connected, it is false when read error, return false
                    && this.DetectChanges(this.preStatus_, this.curStatus_))
                {
                    // The new state becomes the baseline, so a change is reported once and not
                    // again on the next poll; a failed read leaves both snapshots as they were.
                    this.curStatus_.CopyTo(preStatus_);
                    this.OnDeviceStateChanged(new OnlineDeviceState(this.curStatus_));
                }
            }        
        }

        private bool DetectChanges(IConfigObject preStatus, IConfigObject curStatus)
        {
            OnlineDeviceState prestate = new OnlineDeviceState(preStatus);
            OnlineDeviceState curstate = new OnlineDeviceState(curStatus);
            // Compare returning false means the states differ, and only then is a change reported.
            if (!prestate.Compare(curstate)) 
            {
                Logger.DebugFormat("Device state is changed: pre({0}), cur({1})", prestate, curstate);return true;
            }
            return false;
        }

        public bool ChangeDeviceMode(SystemStatusValueConsts.DeviceModes mode)
        {
            // Read-modify-write of the whole status object: the mode goes into ModeChange as the
            // decimal text of its byte value (a mode whose value is 2 becomes "2"), and the object
            // is downloaded back; false if the first read fails.
            IConfigObject systemStatus = this.UploadCIPObject(CIPDefConsts.CIP_SystemStatusFile);
            if (systemStatus != null)
            {
                systemStatus.GetCIPDataType (SystemStatusFullNames.ModeChange).Value = ((byte)mode).ToString ();
                return this.DownloadCIPObject(systemStatus);
            }
            return false;
        }
        
        public bool IsDeviceInMode(SystemStatusValueConsts.DeviceModes epectedMode)
        {
            IConfigObject systemStatus = this.UploadCIPObject(CIPDefConsts.CIP_SystemStatusFile);
            if (systemStatus != null)
            {
                // Reads InternalMode, a different field from the ModeChange request that
                // ChangeDeviceMode writes; false when the status cannot be read.
                SystemStatusValueConsts.DeviceModes realMode = (SystemStatusValueConsts.DeviceModes)systemStatus.GetCIPDataType(SystemStatusFullNames.InternalMode).RealValue;
                if (realMode == epectedMode)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
        #region Implemented Interfaces

        #region IDisposable Members

        // Flag: Has Dispose already been called? 
        bool isDisposed_ = false;

        // Public implementation of Dispose pattern callable by consumers. 
        public void Dispose()
        {
            Dispose(true);
        }   

        // Protected implementation of Dispose pattern. 
        private void Dispose(bool disposing)
        {
            // Only the first Dispose goes offline; later calls do nothing but suppress
            // finalization.
            if (!isDisposed_)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    this.GoOffline();
                    isDisposed_ = true;
                } 
            }
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Connected

        public event EventHandler<BoolEventArgs> PasswordChanged;
        /// <summary>
        /// The sender argument is ignored; listeners always see this session as the sender.
        /// </summary>
        private void OnPasswordChanged(object sender, BoolEventArgs args)
        {
            if (this.PasswordChanged != null)
            {
                PasswordChanged(this, args);
            }
        }

        private void OnIsDeviceConnected()
        {
            // The port type is cached once per successful connect and Reset does not clear it, so
            // IsCurrentEthernetPort keeps the last connection's value after going offline.
            this.currentPortType_ = this.GetCurrentPortType();//after connect success, get the current port type
            Logger.Debug("IsDeviceConnected is triggered");

            if (this.IsDeviceConnected != null)
            {
                this.IsDeviceConnected(this, new EventArgs());
            }
        }
        private PortType currentPortType_;
        public PortType GetCurrentPortType()
        {
            // None is returned while offline, when the status cannot be read, or when reading it
            // throws; otherwise the port-type byte is cast to PortType.
            if (!this.IsOnline)
            {
                return PortType.None;
            }

            PortType ret = PortType.None;
            try
            {
                IConfigObject systemStatus = this.UploadCIPObject(CIPDefConsts.CIP_SystemStatusFile);
                if (systemStatus != null)
                {
                    ret = (PortType)CIPUtil.GetCIPObjectValue<byte>(systemStatus, SystemStatusFullNames.CCWPortType);
                }
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Get current port exception: {0}.", ex.Message);
            } 
            return ret;
        }
        public bool IsCurrentEthernetPort
        {
            get { return this.currentPortType_ == PortType.Ethernet; }
        }

        /// <summary>
        /// Offline sessions return false with goOffline false. When changes are not ignored, the
        /// device configuration decides whether this download would take the device offline and
        /// supplies the prompt text. If the user declines, goOffline goes back to false and the
        /// download still runs, now with ignoreChanges true.
        /// </summary>
        public bool DownloadPortSettings(bool ignoreChanges, out bool goOffline)
        {
            goOffline = false;
            if (this.IsOnline)
            {
                Logger.DebugFormat("Download communication configuration");
                //when the majority of port setting changed and the port type not changed, check whether ccw support
                if (!ignoreChanges)
                { 
                    string proposeMsg = string.Empty;
                    this.DeviceConfig.ProposePortSettingsDownload(out goOffline, ref proposeMsg);
                    if (goOffline)
                    {
                        MessageBoxButton buttons = MessageBoxButton.YesNo;

                        if (CommonMessageBox.Show(proposeMsg, buttons,
                            MessageBoxImage.Warning) != MessageBoxResult.Yes)
                        {
                            goOffline = false;
                            ignoreChanges = true;
                        }
                    }
                }
                return this.DeviceConfig.DownloadPortSettings(ignoreChanges);
            }
            return false;
        }
        #endregion
        #endregion
    }
}
