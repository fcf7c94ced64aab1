/*
 * Backs the device graphic panel by turning the online device state into mode, fault and
 * verification text and images, and drives the Program and Run mode commands. The shared input is
 * the cached onlineDeviceState_. It is set when the session goes online (from a system status
 * upload) or when the base class reports a new device state, and it is cleared when the session
 * goes offline. Each of those paths ends in UpdateUIProperty, which recomputes command status,
 * mode text, verification ID and image, and fault text. A major fault change from the fault scan
 * task refreshes only the fault properties, and a memory module restore takes the session offline.
 */
using System;
using System.Globalization;
using TORLELIX.CommonDialog;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;
using TORLELIX.ServicesProvider;
using TORLELIX.UIFramework;
using TORLELIX.UIFramework.ScannerTask;
using TORLELIX.Utility;
using Res = TORLELIX.Vsx.Globalization.DeviceDetailsViewRes;
using ResFaultLog = TORLELIX.Vsx.Globalization.FaultLogRes;

namespace TORLELIX.DeviceDetailsViewModel
{
    public class DeviceGraphicViewModel : ViewModelBase
    {
        #region Privates

        /// <summary>
        /// Starts as string.Empty rather than null because the FaultTooltip setter calls
        /// EqualsOrdinal on this field's current value.
        /// </summary>
        private string faultTooltip_ = string.Empty;
        private SyncCommand changeToProgramCmd_;
        private SyncCommand changeToRunCmd_;
        private string currentMode_;
        private string currentFault_;
        private VerifyImageStates isVerified_;
        private string verificationId_;
        /// <summary>
        /// Uploaded on the first online transition and refreshed in place on later ones, so one
        /// instance is reused for the life of this view model.
        /// </summary>
        private IConfigObject onlineSessionStatusObj_;
        private ICIPFile verifyConfiguration_;
        /// <summary>
        /// Last known device state. It is null while offline or before any state has arrived, and
        /// each Update method treats null as a reason to show placeholders or change nothing.
        /// </summary>
        private OnlineDeviceState onlineDeviceState_;
        private bool hasFaulted_;
        private bool isFaultTooltipVisible_;
        private bool isProgramChecked_;
        private bool changeToProgramCmdEnabled_;
        private bool isRunChecked_;
        private bool changeToRunCmdEnabled_;

        #endregion

        #region initialization.

        public DeviceGraphicViewModel(IDeviceConfiguration deviceConfig, IDeviceMetaData metaData)
            : base(deviceConfig, metaData)
        {
            Initialize();
        }

        #endregion

        #region Public Properties.

        public string CatalogID
        {
            get
            {
                ThrowExceptionIfDisposed();
                return WorkingMetaData.CatalogId;
            }
        }

        public string CurrentMode
        {
            get { ThrowExceptionIfDisposed(); return currentMode_; }
            set
            {
                ThrowExceptionIfDisposed();
                if (currentMode_ != value)
                {
                    currentMode_ = value;
                    OnPropertyChanged("CurrentMode");
                }
            }
        }

        public string CurrentFault
        {
            get { ThrowExceptionIfDisposed(); return currentFault_; }
            set
            {
                ThrowExceptionIfDisposed();
                if (currentFault_ != value)
                {
                    currentFault_ = value;
                    OnPropertyChanged("CurrentFault");
                }
            }
        }

        public string VerificationID
        {
            get { ThrowExceptionIfDisposed(); return verificationId_; }
            set
            {
                ThrowExceptionIfDisposed();
                if (verificationId_ != value)
                {
                    verificationId_ = value;
                    OnPropertyChanged("VerificationID");
                }
            }
        }

        public bool HasFault
        {
            get { ThrowExceptionIfDisposed(); return hasFaulted_; }
            set
            {
                ThrowExceptionIfDisposed();
                if (hasFaulted_ != value)
                {
                    hasFaulted_ = value;
                    OnPropertyChanged("HasFault");
                }
            }
        }

        public VerifyImageStates IsVerified
        {
            get { ThrowExceptionIfDisposed(); return isVerified_; }
            set
            {
                ThrowExceptionIfDisposed();
                if (isVerified_ != value)
                {
                    isVerified_ = value;
                    OnPropertyChanged("IsVerified");
                }
            }
        }

        public string FaultTooltip
        {
            get { ThrowExceptionIfDisposed(); return faultTooltip_; }
            set
            {
                ThrowExceptionIfDisposed();
                // Change detection here uses the EqualsOrdinal helper with its flag set to true,
                // instead of the != used by the other setters.
                if (!faultTooltip_.EqualsOrdinal(value, true))
                {
                    faultTooltip_ = value;
                    OnPropertyChanged("FaultTooltip");
                }
            }
        }

        public bool IsFaultTooltipVisible
        {
            get { ThrowExceptionIfDisposed(); return isFaultTooltipVisible_; }
            set
            {
                ThrowExceptionIfDisposed();
                if (isFaultTooltipVisible_ != value)
                {
                    isFaultTooltipVisible_ = value;
                    OnPropertyChanged("IsFaultTooltipVisible");
                }
            }
        }

        /// <summary>
        /// UpdateCommandStatus sets these two flags so that exactly one is true when online with a
        /// known state that is not non-recoverable, and both are false when offline or
        /// non-recoverable.
        /// </summary>
        public bool IsProgramChecked
        {
            get { return isProgramChecked_; }
            set
            {
                if (isProgramChecked_ != value)
                {
                    isProgramChecked_ = value;
                    OnPropertyChanged("IsProgramChecked");
                }
            }
        }

        public SyncCommand ChangeToProgramCmd
        {
            get { return changeToProgramCmd_; }
            set { changeToProgramCmd_ = value; }
        }

        /// <summary>
        /// This setter raises the change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool ChangeToProgramCmdEnabled
        {
            get { return changeToProgramCmdEnabled_; }
            set
            {
                changeToProgramCmdEnabled_ = value;
                OnPropertyChanged("ChangeToProgramCmdEnabled");
            }
        }

        public bool IsRunChecked
        {
            get { return isRunChecked_; }
            set
            {
                if (isRunChecked_ != value)
                {
                    isRunChecked_ = value;
                    OnPropertyChanged("IsRunChecked");
                }
            }
        }

        public SyncCommand ChangeToRunCmd
        {
            get { return changeToRunCmd_; }
            set { changeToRunCmd_ = value; }
        }

        public bool ChangeToRunCmdEnabled
        {
            get { return changeToRunCmdEnabled_; }
            set
            {
                changeToRunCmdEnabled_ = value;
                OnPropertyChanged("ChangeToRunCmdEnabled");
            }
        }

        #endregion

        #region Private Methods.

        private void Initialize()
        {
            ChangeToProgramCmd = new SyncCommand(this, "Change to Program", ChangeToProgram);
            ChangeToRunCmd = new SyncCommand(this, "Change to Run", ChangeToRun);

            // At construction onlineDeviceState_ is still null, so this only sets the enabled
            // flags from IsOnline and clears both checks when offline.
            UpdateCommandStatus();
            // Handlers are attached only when the monitor manager has the task. Cleanup looks up
            // the same tasks and detaches these same handlers, so both places must stay in step.
            var faultTask = ViewMgr.ActiveDeviceViewFactory.MonitorTaskManager.GetScanTask<MonitorFaultTask>();
            if (faultTask != null) faultTask.MajorFaultChanged += OverallMajorFaultChanged;
            var memoryModuleTask = ViewMgr.ActiveDeviceViewFactory.MonitorTaskManager.GetScanTask<MonitorMemoryModuleTask>();
            if (memoryModuleTask != null) memoryModuleTask.RestoreInProgress += OnRestoreInProgress;
        }

        private void ChangeToProgram()
        {
            // Requests Program mode and clears the Run check; IsProgramChecked is not set here.
            // UpdateCommandStatus then re-derives both checks from onlineDeviceState_ as it stands
            // when the request returns.
            WorkingConfig.OnlineSession.ChangeDeviceMode(SystemStatusValueConsts.DeviceModes.Program);
            IsRunChecked = false;
            UpdateCommandStatus();
        }

        private void ChangeToRun()
        {
            // Mirror of ChangeToProgram for Run mode: the Program check is cleared, and both
            // checks are re-derived from the cached device state.
            WorkingConfig.OnlineSession.ChangeDeviceMode(SystemStatusValueConsts.DeviceModes.Run);
            IsProgramChecked = false;
            UpdateCommandStatus();
        }

        /// <summary>
        /// Both commands are enabled exactly when online. With a known state, a non-recoverable
        /// error disables both and clears both checks, and any other error type checks Program or
        /// Run to match the device mode. Online with no state yet leaves the checks as they were.
        /// </summary>
        private void UpdateCommandStatus()
        {
            ChangeToProgramCmdEnabled = IsOnline;
            ChangeToRunCmdEnabled = IsOnline;
            if (IsOnline == false)
            {
                IsProgramChecked = false;
                IsRunChecked = false;
            }
            else if (this.onlineDeviceState_ != null)
            {
                if (this.onlineDeviceState_.CurrentErrorType != SystemStatusValueConsts.ErrorTypes.NonRecoverable)
                {
                    bool isProgram = (this.onlineDeviceState_.CurrentMode == SystemStatusValueConsts.DeviceModes.Program);
                    IsProgramChecked = isProgram;
                    IsRunChecked = !isProgram;
                }
                else
                {
                    IsProgramChecked = false;
                    IsRunChecked = false;
                    ChangeToProgramCmdEnabled = false;
                    ChangeToRunCmdEnabled = false;
                }
            }
            // Runs on every path, so the shell re-evaluates command UI after the enabled flags
            // change.
            ShellUtils.UpdateCommandUI(false);
        }

        /// <summary>
        /// Offline shows the short unverified placeholder for both mode and ID. Online with a known
        /// state shows Program or Run text, with any mode other than Program counted as Run. The ID
        /// is filled only when the state is not Unverified. Online with a null state changes
        /// nothing.
        /// </summary>
        private void UpdateVerifyAndModeText()
        {
            if (!IsOnline)
            {
                CurrentMode = Res.DeviceGraphicViewUnverifiedValueOfShort;
                VerificationID = Res.DeviceGraphicViewUnverifiedValueOfShort;
                return;
            }

            if (this.onlineDeviceState_ != null)
            {
                bool isProgram = (this.onlineDeviceState_.CurrentMode == SystemStatusValueConsts.DeviceModes.Program);
                CurrentMode = isProgram ? Res.DeviceGraphicViewProgram : Res.DeviceGraphicViewRun;

                if (this.onlineDeviceState_.CurrentVerifiedState == SystemStatusValueConsts.VerfiedStates.Unverified)
                {
                    VerificationID = Res.DeviceGraphicViewUnverifiedValueOfShort;
                    return;
                }
                UpdateVerifyId();
            }
        }

        /// <summary>
        /// Non-recoverable errors read the fault scan task's major fault type and code; recoverable
        /// and no-error states use fixed strings. Online with an error type outside these three
        /// leaves the previous fault values in place.
        /// </summary>
        private void UpdateFaultProperty()
        {
            if (IsOnline && this.onlineDeviceState_ != null)
            {
                if (this.onlineDeviceState_.CurrentErrorType == SystemStatusValueConsts.ErrorTypes.NonRecoverable)
                {
                    MonitorFaultTask faultTask =
                 ViewMgr.ActiveDeviceViewFactory.MonitorTaskManager.GetScanTask<MonitorFaultTask>();
                    // When the task is missing or its major fault type is 0, the generic
                    // non-recoverable text is shown with no tooltip.
                    if (faultTask != null && faultTask.CurrentMajorFaultType != 0)
                    {
                        string majorStr = FaultInfoUtil.GetOverallFaultDescription(faultTask.CurrentMajorFaultType);
                        // The numeric major fault type and its overall description are the two
                        // format arguments.
                        string faultText = string.Format(ResFaultLog.DeviceGrapicFaultFormat, faultTask.CurrentMajorFaultType, majorStr);
                        // A tooltip is built only for a non-zero detail code: the detail
                        // description, a period, then FaultTooltipPart. A zero code leaves the
                        // tooltip empty, and SetFaultProperty then hides it.
                        if (faultTask.CurrentFaultCode != 0)
                        {
                            string faultDesc = FaultInfoUtil.GetDetailFaultDescription(faultTask.CurrentMajorFaultType, faultTask.CurrentFaultCode);
                            string faultTooltip = faultDesc + "." + ResFaultLog.FaultTooltipPart;
                            SetFaultProperty(faultText, faultTooltip, true);
                        }
                        else
                        {
                            SetFaultProperty(faultText, string.Empty, true);
                        }
                    }
                    else
                    {
                        SetFaultProperty(Res.DeviceGraphicViewNonRecoverable, string.Empty, true);
                    }
                    return;
                }

                if (this.onlineDeviceState_.CurrentErrorType == SystemStatusValueConsts.ErrorTypes.Recoverable)
                {
                    SetFaultProperty(Res.DeviceGraphicViewRecoverable, string.Empty, true);
                    return;
                }

                if (this.onlineDeviceState_.CurrentErrorType == SystemStatusValueConsts.ErrorTypes.NoError)
                {
                    SetFaultProperty(Res.DeviceGraphicViewNotFaulted, string.Empty, false);
                    return;
                }
            }
            else
            {
                // Offline, or online before any device state is known, shows the placeholder and
                // clears HasFault.
                SetFaultProperty(Res.DeviceGraphicViewUnverifiedValueOfShort, string.Empty, false);
            }
        }

        /// <summary>
        /// While the device is verified, every call uploads the verify configuration file again and
        /// reads the application code from it. A null result, including one that is not an
        /// ICIPFile, falls back to the placeholder.
        /// </summary>
        private void UpdateVerifyId()
        {
            if (IsOnline == false)
            {
                VerificationID = Res.DeviceGraphicViewUnverifiedValueOfShort;
                return;
            }

            if (this.onlineDeviceState_ != null &&
                this.onlineDeviceState_.CurrentVerifiedState == SystemStatusValueConsts.VerfiedStates.verified)
            {
                verifyConfiguration_ = WorkingConfig.OnlineSession.UploadCIPObject(CIPDefConsts.CIP_VerifyConfigFileA) as ICIPFile;
                if (verifyConfiguration_ == null)
                {
                    VerificationID = Res.DeviceGraphicViewUnverifiedValueOfShort;
                    return;
                }
                var appCode = verifyConfiguration_.GetField(VerificationConfigConsts.ApplicationCode);
                // get app code
                ushort uAddress = EndianConvertor.Swap(BitConverter.ToUInt16(appCode.GetBuffer(), 0));
                // The value is written as hex digits, so the hex digits appear as the ID.
                // Example: 0x1234 becomes "1234", and 0x00AB becomes "ab".
                string strAdress = string.Format("{0:x}", uAddress);
                // PadLeft keeps the ID four characters wide: 0xAB formats as "ab" and is shown as
                // "00ab", while 0x1234 stays "1234".
                VerificationID = strAdress.PadLeft(4, '0');
            }
            else
            {
                VerificationID = Res.DeviceGraphicViewUnverifiedValueOfShort;
            }
        }

        /// <summary>
        /// Verified maps to Verified, any other verified state while online maps to Partialy, and
        /// offline or no known state maps to Unverified.
        /// </summary>
        private void UpdateVerifyStatusImage()
        {
            if (IsOnline == false)
            {
                IsVerified = VerifyImageStates.Unverified;
                return;
            }

            if (this.onlineDeviceState_ != null)
            {
                if (this.onlineDeviceState_.CurrentVerifiedState == SystemStatusValueConsts.VerfiedStates.verified)
                {
                    IsVerified = VerifyImageStates.Verified;
                    return;
                }
                else
                {
                    IsVerified = VerifyImageStates.Partialy;
                    return;
                }
            }
            else
            {
                IsVerified = VerifyImageStates.Unverified;
                return;
            }
        }

        /// <summary>
        /// Recomputes every derived property from IsOnline and onlineDeviceState_, so call it after
        /// either changes. Each step reads that shared state rather than the results of the earlier
        /// steps.
        /// </summary>
        private void UpdateUIProperty()
        {
            UpdateCommandStatus();
            UpdateVerifyAndModeText();
            UpdateVerifyId();
            UpdateVerifyStatusImage();
            UpdateFaultProperty();
        }

        /// <summary>
        /// Tooltip visibility follows the tooltip text: a non-empty tooltip is shown, and a null or
        /// empty one is hidden.
        /// </summary>
        private void SetFaultProperty(string faultText, string faultTooltip, bool hasFault)
        {
            CurrentFault = faultText;
            FaultTooltip = faultTooltip;
            if (string.IsNullOrEmpty(faultTooltip)) IsFaultTooltipVisible = false; else IsFaultTooltipVisible = true;
            HasFault = hasFault;
        }

        private void OnMajorFaultChanged()
        {
            UpdateFaultProperty();
        }

        #endregion

        #region event.

        private void OverallMajorFaultChanged(object sender, EventArgs e)
        {
            OnMajorFaultChanged();
        }

        /// <summary>
        /// The session is taken offline first, and only then is the restore-in-progress message
        /// shown.
        /// </summary>
        private void OnRestoreInProgress(object sender, EventArgs e)
        {
            OnlineSession.GoOffline();
            CommonMessageBox.Show(TORLELIX.Vsx.Globalization.MessageViewRes.RestoreInProcessCaption);
        }
        #endregion

        #region VMBase method and properties.

        /// <summary>
        /// On going online, the first call uploads a new system status object and later calls
        /// refresh the existing one. The cached state is replaced only when the object exists and,
        /// for a refresh, the upload reported success; otherwise the previous state is kept. Going
        /// offline clears it. In all cases the UI is recomputed.
        /// </summary>
        protected override void OnOnlinePropertyChanged()
        {
            base.OnOnlinePropertyChanged();
            if (IsOnline)
            {
                var result = true;
                if (onlineSessionStatusObj_ == null)
                    //until now , we have to get a new systemstatus object. 
                    onlineSessionStatusObj_ = WorkingConfig.OnlineSession.UploadCIPObject(CIPDefConsts.CIP_SystemStatusFile);
                else
                    result = WorkingConfig.OnlineSession.UploadCIPObject(onlineSessionStatusObj_);
                if (onlineSessionStatusObj_ != null)
                {
                    if (result)
                        onlineDeviceState_ = new OnlineDeviceState(onlineSessionStatusObj_);
                }
            }
            else
            {
                onlineDeviceState_ = null;
            }
            UpdateUIProperty();
        }

        protected override void OnDeviceStateChanged(OnlineDeviceState newState)
        {
            // Stored before the base handler and the updates run, so each Update method sees the
            // new state.
            this.onlineDeviceState_ = newState;
            base.OnDeviceStateChanged(newState);
            UpdateCommandStatus();
            UpdateUIProperty();
        }

        /// <summary>
        /// When devie's configuration changed, UI need to change.
        /// </summary>
        protected override void WorkingConfig_ConfigurationChanged(object sender, EventArgs e)
        {
            base.WorkingConfig_ConfigurationChanged(sender, e);
            // Re-runs the online handling, which re-uploads system status when online and
            // recomputes all UI properties.
            OnOnlinePropertyChanged();
        }

        protected override void Cleanup()
        {
            // When the view manager or its factory is gone, the tasks cannot be looked up and no
            // handler is detached.
            if (ViewMgr != null && ViewMgr.ActiveDeviceViewFactory != null)
            {
                var faultTask = ViewMgr.ActiveDeviceViewFactory.MonitorTaskManager.GetScanTask<MonitorFaultTask>();
                if (faultTask != null) faultTask.MajorFaultChanged -= OverallMajorFaultChanged;
                var memoryModuleTask = ViewMgr.ActiveDeviceViewFactory.MonitorTaskManager.GetScanTask<MonitorMemoryModuleTask>();
                if (memoryModuleTask != null) memoryModuleTask.RestoreInProgress -= OnRestoreInProgress;
            }
            base.Cleanup();
        }
        #endregion
    }
}
