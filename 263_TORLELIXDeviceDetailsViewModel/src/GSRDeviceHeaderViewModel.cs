/*
 * A view model for a device header toolbar. It builds connect, disconnect, upload, download,
 * build, password and edit-logic commands, and wires the start and completion events of the first
 * four to enable flags that the view binds to. Online or offline changes arrive through the
 * OnOnlinePropertyChanged override. That override resets those flags, the status image and caption
 * and the security flag, then raises a change for CommandNameList so the view rebuilds its
 * filtered command list. Verify enablement is refreshed by reading the system status object from
 * the connected device. The constructor subscribes to password and device-name events, and Cleanup
 * removes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TORLELIX.DeviceDetailsViewModel.Command;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModelInterface.Common;
using TORLELIX.UIFramework;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;


namespace TORLELIX.DeviceDetailsViewModel
{
    /// <summary>
    /// Holds per-instance toolbar state on top of ViewModelBase, which supplies IsOnline,
    /// OnlineSession, WorkingConfig and the change-notification helpers used below.
    /// </summary>
    public class GSRDeviceHeaderViewModel : ViewModelBase
    {
        /// <summary>
        /// Image paths assigned to CurrentStatusImage by the offline/online branch in
        /// OnOnlinePropertyChanged and by InitDeviceInfo.
        /// </summary>
        private static readonly string ConnectedStatusImage = "Resources/Connect.png";
        private static readonly string DisonnectedStatusImage = "Resources/Disconnect.png";

        /// <summary>
        /// Captions are read from the resource class once, when the type is initialized, so every
        /// instance shares the values captured at that moment.
        /// </summary>
        private static readonly string ConnectedStatusName
            = ControllerStatusRes.ConnectedStatusCaption;
        private static readonly string DisonnectedStatusName
            = ControllerStatusRes.DisconnectedStatusCaption;

        private static readonly string DeviceUploadingStatusName
            = ControllerStatusRes.UploadingStatusCaption;
        private static readonly string DeviceDownloadingStatusName
            = ControllerStatusRes.DownloadingStatusCaption;
        private static readonly string DeviceDebuggingStatusName
            = ControllerStatusRes.DebuggingStatusCaption;
        /// <summary>
        /// Empty caption written to CurrentDeviceStatus when an upload, download or debug session
        /// ends, which clears the status text.
        /// </summary>
        private static readonly string DeviceOtherStatusName = "";

        /// <summary>
        /// Names handed to the command constructors in InitCommandList.
        /// </summary>
        private const string ConnectToDeviceCmdName = "connectCmd";
        private const string DisconnectFromDeviceCmdName = "disconnectCmd";
        private const string UploadCmdName = "uploadCmd";
        private const string DownloadCmdName = "downloadCmd";
        private const string BuildCmdName = "buildCmd";

        #region Construction

        /// <summary>
        /// configuration.MetaData is evaluated as a base-constructor argument, so a null
        /// configuration throws before any of this body runs. InitCommandList must come before
        /// anything reads CommandNameList, because that getter iterates commandList_.
        /// </summary>
        public GSRDeviceHeaderViewModel(IDeviceConfiguration configuration) :
            base(configuration, configuration.MetaData)
        {
            InitCommandList();
            InitDeviceInfo();
            InitToolbarColor();

            if (OnlineSession != null)
            {
                // Removing first keeps at most one copy of this handler attached to the session
                // for this instance. Removing a handler that was never added does nothing.
                OnlineSession.PasswordChanged -= PasswordOperation_PasswordSettingChanged;
                OnlineSession.PasswordChanged += PasswordOperation_PasswordSettingChanged;
            }

            if (WorkingConfig != null)
            {
                // Seeds the name before subscribing so the header shows the current name even if
                // no change event ever fires.
                DeviceName = WorkingConfig.DeviceName;
                WorkingConfig.DeviceNameChanged -= OnDeviceNameChanged;
                WorkingConfig.DeviceNameChanged += OnDeviceNameChanged;
            }

            // When offline this simply sets IsVerifyEnabled to false. When online it queries the
            // device.
            UpdateVerifyButtonStatus();
        }

        #endregion

        #region Device general info

        /// <summary>
        /// Written directly by InitDeviceInfo, which bypasses the setter and so raises no change
        /// notification during construction.
        /// </summary>
        private string deviceType_ = String.Empty;
        public string DeviceType
        {
            get
            {
                return deviceType_;
            }
            set
            {
                if (deviceType_ != value)
                {
                    deviceType_ = value;
                    NotifyPropertyChanged("DeviceType");
                }
            }
        }

        private string deviceName_ = String.Empty;
        public string DeviceName
        {
            get
            {
                return deviceName_;
            }
            set
            {
                if (deviceName_ != value)
                {
                    deviceName_ = value;
                    NotifyPropertyChanged("DeviceName");
                }
            }
        }

        #endregion

        /// <summary>
        /// Online disables download, upload and build, and offline enables them. This runs before
        /// the status image and caption are switched to match the new state.
        /// </summary>
        protected override void OnOnlinePropertyChanged()
        {
            IsDownloadEnabled = !IsOnline;
            IsUploadEnabled = !IsOnline;
            IsBuildEnabled = !IsOnline;
            UpdateSecureButtonStatus();
            if (IsOnline)
            {
                CurrentStatusImage = ConnectedStatusImage;
                CurrentStatusDescription = ConnectedStatusName;
            }
            else
            {
                CurrentStatusImage = DisonnectedStatusImage;
                CurrentStatusDescription = DisonnectedStatusName;
            }

            // CommandNameList has no backing setter. Raising its name makes bound views call the
            // getter again, which rebuilds the filtered list for the new online state.
            NotifyPropertyChanged("CommandNameList");

            // Re-evaluated last so the verify flag reflects the new online state. Going offline
            // forces it to false.
            UpdateVerifyButtonStatus();
        }

        private string currentStatusImage_;
        public string CurrentStatusImage
        {
            get
            {
                return currentStatusImage_;
            }
            set
            {
                // Unlike the boolean flags below, this setter raises a notification on every
                // assignment, even when the value is unchanged.
                currentStatusImage_ = value;
                NotifyPropertyChanged("CurrentStatusImage");
            }
        }

        private string currentStatusDescription_;
        public string CurrentStatusDescription
        {
            get
            {
                return currentStatusDescription_;
            }
            set
            {
                currentStatusDescription_ = value;
                NotifyPropertyChanged("CurrentStatusDescription");
            }
        }

        private string currentDeviceStatus_;
        public string CurrentDeviceStatus
        {
            get
            {
                return currentDeviceStatus_;
            }
            set
            {
                currentDeviceStatus_ = value;
                NotifyPropertyChanged("CurrentDeviceStatus");
            }
        }

        #region Device and Application status

        /// <summary>
        /// Flag identifying if device is Uploading
        /// </summary>
        private bool isUploading_ = false;
        /// <summary>
        /// The status caption and IsInProgress change only when the value actually flips.
        /// UpdateCommandStatus runs on every assignment, including a repeated one.
        /// </summary>
        public bool IsUploading
        {
            get
            {
                return isUploading_;
            }
            set
            {
                if (isUploading_ != value)
                {
                    isUploading_ = value;
                    NotifyPropertyChanged("IsUploading");
                    if (isUploading_)
                    {
                        CurrentDeviceStatus = DeviceUploadingStatusName;
                        // Upload and download share IsInProgress, so whichever finishes first
                        // clears it, even if the other flag is still set.
                        IsInProgress = true;
                    }
                    else
                    {
                        CurrentDeviceStatus = DeviceOtherStatusName;
                        IsInProgress = false;
                    }
                }
                UpdateCommandStatus();
            }
        }

        /// <summary>
        /// Flag identifying if device is Downloading
        /// </summary>
        private bool isDownloading_ = false;
        public bool IsDownloading
        {
            get
            {
                return isDownloading_;
            }
            set
            {
                if (isDownloading_ != value)
                {
                    isDownloading_ = value;
                    NotifyPropertyChanged("IsDownloading");
                    if (isDownloading_)
                    {
                        CurrentDeviceStatus = DeviceDownloadingStatusName;
                        IsInProgress = true;
                    }
                    else
                    {
                        CurrentDeviceStatus = DeviceOtherStatusName;
                        IsInProgress = false;
                    }
                }
                UpdateCommandStatus();
            }
        }

        /// <summary>
        /// Flag identifying if device is Debugging
        /// </summary>
        private bool isDebugging_ = false;
        /// <summary>
        /// Unlike upload and download, debugging only changes the caption. It leaves IsInProgress
        /// and the command flags untouched.
        /// </summary>
        public bool IsDebugging
        {
            get
            {
                return isDebugging_;
            }
            set
            {
                if (isDebugging_ != value)
                {
                    isDebugging_ = value;
                    NotifyPropertyChanged("IsDebugging");
                    if (isDebugging_)
                    {
                        CurrentDeviceStatus = DeviceDebuggingStatusName;
                    }
                    else
                    {
                        CurrentDeviceStatus = DeviceOtherStatusName;
                    }
                }
            }
        }

        #endregion

        #region Command Status

        /// <summary>
        /// General gate the view can bind to. The start handlers turn it off and the completion
        /// handlers turn it back on.
        /// </summary>
        private bool isCommandEnabled_ = true;
        public bool IsCommandEnabled
        {
            get { return isCommandEnabled_; }
            set
            {
                if (isCommandEnabled_ != value)
                {
                    isCommandEnabled_ = value;
                    NotifyPropertyChanged("IsCommandEnabled");
                }
            }
        }

        private bool isDownloadEnabled_ = true;
        public bool IsDownloadEnabled
        {
            get { return isDownloadEnabled_; }
            set
            {
                if (isDownloadEnabled_ != value)
                {
                    isDownloadEnabled_ = value;
                    NotifyPropertyChanged("IsDownloadEnabled");
                }
            }
        }

        private bool isUploadEnabled_ = true;
        public bool IsUploadEnabled
        {
            get { return isUploadEnabled_; }
            set
            {
                if (isUploadEnabled_ != value)
                {
                    isUploadEnabled_ = value;
                    NotifyPropertyChanged("IsUploadEnabled");
                }
            }
        }

        private bool isBuildEnabled_ = true;
        public bool IsBuildEnabled
        {
            get { return isBuildEnabled_; }
            set
            {
                if (isBuildEnabled_ != value)
                {
                    isBuildEnabled_ = value;
                    NotifyPropertyChanged("IsBuildEnabled");
                }
            }
        }

        #endregion

        #region Commands

        private ObservableCollection<AsyncCommand> commandNameList_;
        /// <summary>
        /// Builds a new collection from commandList_ on each call. Online hides connect, download
        /// and upload. Offline hides disconnect. Tracing the construction order (connect,
        /// disconnect, upload, download): offline yields [connect, upload, download] and online
        /// yields [disconnect]. Build, password and edit-logic commands never appear because they
        /// are not in commandList_.
        /// </summary>
        private void InitCmdNameList()
        {
            commandNameList_ = new ObservableCollection<AsyncCommand>();
            foreach (AsyncCommand cmd in commandList_)
            {
                if ((cmd is ConnectToDeviceCommand ||
                     cmd is DownloadCommand ||
                     cmd is UploadCommand) && IsOnline)
                    continue;

                if ((cmd is DisconnectFromDeviceCommand) && !IsOnline)
                    continue;

                commandNameList_.Add(cmd);
            }
        }

        /// <summary>
        /// Each read returns a freshly built collection. A consumer holding an earlier instance
        /// will not see later online changes until it reads the property again.
        /// </summary>
        public ObservableCollection<AsyncCommand> CommandNameList
        {
            get
            {
                InitCmdNameList();
                return commandNameList_;
            }
        }

        #endregion

        #region Toolbar Settings

        /// <summary>
        /// Color text captured by InitToolbarColor from the shell color table.
        /// </summary>
        private string toolbarPanelColor_;
        public string ToolbarPanelColor
        {
            get
            {
                return toolbarPanelColor_;
            }
            set
            {
                toolbarPanelColor_ = value;
                NotifyPropertyChanged("ToolbarPanelColor");
            }
        }

        private string toolbarColor_;
        public string ToolbarColor
        {
            get
            {
                return toolbarColor_;
            }
            set
            {
                toolbarColor_ = value;
                NotifyPropertyChanged("ToolbarColor");
            }
        }

        #endregion

        /// <summary>
        /// Holds only the connect, disconnect, upload and download commands, in the order
        /// InitCommandList adds them. CommandNameList filters from this list.
        /// </summary>
        private List<AsyncCommand> commandList_;

        private AsyncCommand connToDeviceCmd_;
        /// <summary>
        /// These command setters raise no change notification. Replacing a command does not move
        /// the event handlers that InitCommandList attached to the previous instance.
        /// </summary>
        public AsyncCommand ConnToDeviceCmd
        {
            get
            {
                return connToDeviceCmd_;
            }
            set
            {
                connToDeviceCmd_ = value;
            }
        }

        private AsyncCommand disconnFromDeviceCmd_;
        public AsyncCommand DisconnFromDeviceCmd
        {
            get
            {
                return disconnFromDeviceCmd_;
            }
            set
            {
                disconnFromDeviceCmd_ = value;
            }
        }

        private AsyncCommand downloadCmd_;
        public AsyncCommand DownloadCmd
        {
            get
            {
                return downloadCmd_;
            }
            set
            {
                downloadCmd_ = value;
            }
        }

        private AsyncCommand uploadCmd_;
        public AsyncCommand UploadCmd
        {
            get
            {
                return uploadCmd_;
            }
            set
            {
                uploadCmd_ = value;
            }
        }
        private AsyncCommand editLogicCmd_;
        public AsyncCommand EditLogicCmd
        {
            get
            {
                return editLogicCmd_;
            }
            set
            {
                editLogicCmd_ = value;
            }
        }

        private AsyncCommand buildCmd_;
        public AsyncCommand BuildCmd
        {
            get
            {
                return buildCmd_;
            }
            set
            {
                buildCmd_ = value;
            }
        }


        private SyncCommand setPasswordCmd_;
        public SyncCommand SetPasswordCmd
        {
            get
            {
                return setPasswordCmd_;
            }
            set
            {
                setPasswordCmd_ = value;
            }
        }

        private SyncCommand changePasswordCmd_;
        public SyncCommand ChangePasswordCmd
        {
            get
            {
                return changePasswordCmd_;
            }
            set
            {
                changePasswordCmd_ = value;
            }
        }

        private SyncCommand clearPasswordCmd_;
        public SyncCommand ClearPasswordCmd
        {
            get
            {
                return clearPasswordCmd_;
            }
            set
            {
                clearPasswordCmd_ = value;
            }
        }


        /// <summary>
        /// Set from UpdateVerifyButtonStatus and forced to false by UpdateCommandStatus while a
        /// transfer runs.
        /// </summary>
        private bool isVerifyEnabled_;
        public bool IsVerifyEnabled
        {
            get { return isVerifyEnabled_; }
            set
            {
                if (isVerifyEnabled_ != value)
                {
                    isVerifyEnabled_ = value;
                    OnPropertyChanged("IsVerifyEnabled");
                }
            }
        }

        /// <summary>
        /// Driven by the IsUploading and IsDownloading setters rather than by the command handlers
        /// directly.
        /// </summary>
        private bool isInProgress_;
        public bool IsInProgress
        {
            get
            {
                return isInProgress_;
            }
            set
            {
                if (isInProgress_ != value)
                {
                    isInProgress_ = value;
                    OnPropertyChanged("IsInProgress");
                }
            }
        }

        /// <summary>
        /// The private setter raises nothing. PasswordOperation_PasswordSettingChanged raises the
        /// notification after setting both password flags.
        /// </summary>
        private bool isSetPasswordEnabled_ = true;
        public bool IsSetPasswordEnabled
        {
            get
            {
                return isSetPasswordEnabled_;
            }
            private set
            {
                isSetPasswordEnabled_ = value;
            }
        }

        private bool isModifyPasswordEnabled_;
        public bool IsModifyPasswordEnabled
        {
            get
            {
                return isModifyPasswordEnabled_;
            }
            private set
            {
                isModifyPasswordEnabled_ = value;
            }
        }
        /// <summary>
        /// This setter raises no notification. UpdateSecureButtonStatus raises it explicitly after
        /// assigning.
        /// </summary>
        private bool isSecurityFunctionEnabled_;
        public bool IsSecurityFunctionEnabled
        {
            get
            {
                return isSecurityFunctionEnabled_;
            }
            set
            {
                isSecurityFunctionEnabled_ = value;
            }
        }

        #region Event Handlers

        /// <summary>
        /// While connecting, every command flag is off. The completion handler restores the general
        /// gate, then recomputes the individual flags from the online and transfer state.
        /// </summary>
        private void ConnToDeviceCmd_RunWorkerStarting(object sender, EventArgs e)
        {
            IsCommandEnabled = false;
            IsDownloadEnabled = false;
            IsUploadEnabled = false;
            IsBuildEnabled = false;
        }

        private void ConnToDeviceCmd_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsCommandEnabled = true;
            UpdateCommandStatus();
        }

        /// <summary>
        /// Disconnect toggles only the general gate. The download, upload and build flags are left
        /// to OnOnlinePropertyChanged.
        /// </summary>
        private void DisconnToDeviceCmd_RunWorkerStarting(object sender, EventArgs e)
        {
            IsCommandEnabled = false;
        }

        private void DisconnToDeviceCmd_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsCommandEnabled = true;
        }

        /// <summary>
        /// Setting IsUploading also sets the uploading caption and IsInProgress, and through
        /// UpdateCommandStatus turns off build, download, upload and verify.
        /// </summary>
        private void UploadCmd_RunWorkerStarting(object sender, EventArgs e)
        {
            IsCommandEnabled = false;
            IsUploading = true;
        }

        private void DownloadCmd_RunWorkerStarting(object sender, EventArgs e)
        {
            IsCommandEnabled = false;
            IsDownloading = true;
        }

        private void UploadCmd_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsCommandEnabled = true;
            IsUploading = false;
        }

        /// <summary>
        /// Clearing IsDownloading already re-runs UpdateVerifyButtonStatus through
        /// UpdateCommandStatus. The explicit check after a successful result queries the device a
        /// second time. A null result, a non-Result value or a failed result skips that second
        /// check.
        /// </summary>
        private void DownloadCmd_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsCommandEnabled = true;
            IsDownloading = false;
           
            AsyncCommand.Result result = e.Result as AsyncCommand.Result;
            if (result != null)
            {
                if (result.IsSuccess)
                {
                    UpdateVerifyButtonStatus();
                }
            }
        }

        /// <summary>
        /// e.Data true is treated as a password being present, which enables only modify. False
        /// enables only set. Exactly one of the two flags is ever true after this runs.
        /// </summary>
        private void PasswordOperation_PasswordSettingChanged(object sender, BoolEventArgs e)
        {
            if (e.Data)
            {
                IsSetPasswordEnabled = false;
                IsModifyPasswordEnabled = true;
            }
            else
            {
                IsSetPasswordEnabled = true;
                IsModifyPasswordEnabled = false;
            }
            OnPropertyChanged("IsSetPasswordEnabled");
            OnPropertyChanged("IsModifyPasswordEnabled");
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Starts in the disconnected look whatever the actual connection state is.
        /// OnOnlinePropertyChanged switches it later.
        /// </summary>
        private void InitDeviceInfo()
        {
            deviceType_ = GeneralRes.DeviceTypeName;
            CurrentStatusImage = DisonnectedStatusImage;
            CurrentStatusDescription = DisonnectedStatusName;
        }

        /// <summary>
        /// Only the four commands added to commandList_ get start and completion handlers. Build,
        /// the three password commands and edit logic are created without handlers, so running them
        /// changes none of the flags here.
        /// </summary>
        private void InitCommandList()
        {
            commandList_ = new List<AsyncCommand>();

            ConnToDeviceCmd = new ConnectToDeviceCommand(ConnectToDeviceCmdName);
            ConnToDeviceCmd.RunWorkerStarting += ConnToDeviceCmd_RunWorkerStarting;
            ConnToDeviceCmd.RunWorkerCompleted += ConnToDeviceCmd_RunWorkerCompleted;
            commandList_.Add(ConnToDeviceCmd);

            DisconnFromDeviceCmd = new DisconnectFromDeviceCommand(DisconnectFromDeviceCmdName);
            DisconnFromDeviceCmd.RunWorkerStarting += DisconnToDeviceCmd_RunWorkerStarting;
            DisconnFromDeviceCmd.RunWorkerCompleted += DisconnToDeviceCmd_RunWorkerCompleted;
            commandList_.Add(DisconnFromDeviceCmd);

            UploadCmd = new UploadCommand(UploadCmdName);
            UploadCmd.RunWorkerStarting += UploadCmd_RunWorkerStarting;
            UploadCmd.RunWorkerCompleted += UploadCmd_RunWorkerCompleted;
            commandList_.Add(UploadCmd);

            DownloadCmd = new DownloadCommand(DownloadCmdName);
            DownloadCmd.RunWorkerStarting += DownloadCmd_RunWorkerStarting;
            DownloadCmd.RunWorkerCompleted += DownloadCmd_RunWorkerCompleted;
            commandList_.Add(DownloadCmd);

            BuildCmd = new BuildCommand(BuildCmdName);

            SetPasswordCmd = new Command.PasswordOperationCommand(Command.PasswordOperationCommand.PassowrdOperationType.SetPassword);
            ChangePasswordCmd = new Command.PasswordOperationCommand(Command.PasswordOperationCommand.PassowrdOperationType.ChangePassword);
            ClearPasswordCmd = new Command.PasswordOperationCommand(Command.PasswordOperationCommand.PassowrdOperationType.ClearPassword);
            EditLogicCmd = new EditLogicCommand(null);
        }

        /// <summary>
        /// The colors are converted to strings once, at construction, so later theme changes in the
        /// table are not picked up by this instance.
        /// </summary>
        private void InitToolbarColor()
        {
            ToolbarPanelColor = ShellColorTable.Instance.ToolStripContentPanelGradientBegin.ToString();
            ToolbarColor = ShellColorTable.Instance.ToolStripGradientBegin.ToString();
        }

        /// <summary>
        /// Detaches both subscriptions made in the constructor before the base cleanup runs, so the
        /// config and session no longer hold this instance through those handlers.
        /// </summary>
        protected override void Cleanup()
        {
            if (WorkingConfig != null)
            {
                WorkingConfig.DeviceNameChanged -= OnDeviceNameChanged;
            }
            if (OnlineSession != null)
            {
                OnlineSession.PasswordChanged -= PasswordOperation_PasswordSettingChanged;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Reads the name from WorkingConfig rather than from the event arguments, so the sender is
        /// ignored.
        /// </summary>
        private void OnDeviceNameChanged(object sender, EventArgs args)
        {
            if (WorkingConfig != null)
            {
                DeviceName = WorkingConfig.DeviceName;
            }
        }

        /// <summary>
        /// Any device state change reported through the base class refreshes the verify flag after
        /// the base handling completes.
        /// </summary>
        protected override void OnDeviceStateChanged(OnlineDeviceState newState)
        {
            base.OnDeviceStateChanged(newState);
            UpdateVerifyButtonStatus();
        }

        /// <summary>
        /// Offline always yields false. Online, it reads the system status object through
        /// WorkingConfig.OnlineSession, and does this on every call. If that read returns null,
        /// IsVerifyEnabled keeps its previous value. Otherwise verify is enabled only when the
        /// state is Unverified and the error type is NoError. For example, Unverified with any
        /// error gives false.
        /// </summary>
        private void UpdateVerifyButtonStatus()
        {
            if (!IsOnline)
            {
                IsVerifyEnabled = false;
                return;
            }

            IConfigObject config = null;
            config = WorkingConfig.OnlineSession.UploadCIPObject(CIPDefConsts.CIP_SystemStatusFile);
            if(config != null)
            {
                OnlineDeviceState onlineDeviceState = new OnlineDeviceState(config);
                if ((SystemStatusValueConsts.VerfiedStates.Unverified == onlineDeviceState.CurrentVerifiedState)
                    && (SystemStatusValueConsts.ErrorTypes.NoError == onlineDeviceState.CurrentErrorType))
                {
                    IsVerifyEnabled = true;
                }
                else
                {
                    IsVerifyEnabled = false;
                }
            }
        }

        /// <summary>
        /// During an upload or download, build, download, upload and verify are all off. Otherwise
        /// the first three mirror the offline state and verify is recomputed. For example, offline
        /// and idle gives build, download and upload true and verify false.
        /// </summary>
        private void UpdateCommandStatus()
        {
            if (IsDownloading || IsUploading)
            {
                IsBuildEnabled = false;
                IsDownloadEnabled = false;
                IsUploadEnabled = false;
                IsVerifyEnabled = false;
            }
            else
            {
                IsBuildEnabled = !IsOnline;
                IsDownloadEnabled = !IsOnline;
                IsUploadEnabled = !IsOnline;
                UpdateVerifyButtonStatus();
            }
        }

        /// <summary>
        /// disable security function flag in CIP 6.x
        /// </summary>
        private void UpdateSecureButtonStatus()
        {
            // Requires firmware major revision 7 or higher. A major revision of 6 gives false and
            // 7 gives true. A null WorkingConfig also gives false.
            bool isFWRevisionLevelOK = false;
            if ((WorkingConfig != null) && (WorkingConfig.MetaData.GsrFWRevision.MajorRev >= 7))
            {
                isFWRevisionLevelOK = true;
            }
            else
            {
                isFWRevisionLevelOK = false;
            }

            // Both conditions are needed: online with firmware revision 6 still disables the
            // security functions, as does offline with revision 7.
            if (IsOnline && (true == isFWRevisionLevelOK))
            {
                IsSecurityFunctionEnabled = true;
            }
            else
            {
                IsSecurityFunctionEnabled = false;
            }

            // Needed because the IsSecurityFunctionEnabled setter raises no notification of its
            // own.
            this.NotifyPropertyChanged("IsSecurityFunctionEnabled");
        }

        #endregion
    }
}
