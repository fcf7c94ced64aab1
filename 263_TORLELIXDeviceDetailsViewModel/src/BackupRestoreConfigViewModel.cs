/*
 * Shows the state of a device's memory module and lets the user back up the device's project to
 * it, with or without firmware, or restore from it. At construction, and whenever the online state
 * changes or the memory module monitor reports a change, UpdateProperties runs first. While online
 * it re-uploads the memory module file; while offline it blanks the displayed fields.
 * UpdateVisualStatus then works out the warning flags and which commands are enabled. The uploaded
 * file is held in DataFile and is shared by all commands: backup writes project details into it,
 * downloads it and runs a service on it, and restore runs a different service on it.
 */
namespace TORLELIX.DeviceDetailsViewModel
{
    using System;
    using TORLELIX.CommonDialog;
    using TORLELIX.ModelInterface;
    using TORLELIX.ModelInterface.Comms;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.UIFramework;
    using TORLELIX.Utility;
    using TORLELIX.Vsx.Globalization;

    /// <summary>
    ///     The Viewmodel for the BackupRestoreConfigView
    /// </summary>
    public class BackupRestoreConfigViewModel : ViewModelBase
    {
        private const string CR30DeviceFlag = "1";
        /// <summary>
        /// Written into memory module file fields as a string to mark an item as present;
        /// UnPresentFlag marks it as absent.
        /// </summary>
        private const string PresentFlag = "1";

        private const string UnPresentFlag = "0";
        /// <summary>
        /// Service codes passed to ExecuteOperation to start a backup to the memory module or a
        /// restore from it.
        /// </summary>
        private const byte BackupMemoryModuleService = 22;
        private const byte RestoreMemoryModuleService = 21;
        private bool backupCmdEnabled_;
        /// <summary>
        /// Holds the last memory module file uploaded from the device. It is null while offline or
        /// when the upload returned nothing. Both backup and restore act on this same object.
        /// </summary>
        private ICIPFile dataFile_;
        private string firmwareRevision_;
        /// <summary>
        /// Set only from the MemoryModulePresent field of the uploaded file. It keeps its last
        /// value when going offline or when the upload returns null, so UpdateVisualStatus also
        /// checks IsOnline.
        /// </summary>
        private bool isMemoryModulePresent_;
        private bool isPasswordMatch_;
        private bool isProjectCompatible_;

        /// <summary>
        /// System status object, uploaded on the first online transition and refreshed in place on
        /// later ones.
        /// </summary>
        private IConfigObject onlineSessionStatusObj_;
        /// <summary>
        /// Holds the latest device mode and verified state, set either from the status object or by
        /// OnDeviceStateChanged. It stays null until one of those runs, and while null, backup and
        /// restore remain disabled.
        /// </summary>
        private OnlineDeviceState onlineDeviceState_;
        private string passwordMatchStatus_;
        private string projectCompatibility_;
        private string projectName_;
        private string projectRevision_;
        private bool restoreCmdEnabled_;
        private bool unpresentWarningVisible_;
        private bool unverifiedWarningVisible_;
        private string verificationId_;
        /// <summary>
        ///     Initialize a new instance of <see cref="BackupRestoreConfigViewModel"/> class.
        /// </summary>
        /// <param name="configuration">The <see cref="IDeviceConfiguration"/> object.</param>
        /// <param name="metaData">The <see cref="IDeviceMetaData"/> object.</param>
        public BackupRestoreConfigViewModel(IDeviceConfiguration configuration, IDeviceMetaData metaData) :
            base(configuration, metaData)
        {
            // Creates the commands, attaches to the monitor task, and fills the displayed fields
            // once from the current online state.
            Initialize();
        }

        /// <summary>
        ///     Gets or sets the DataFile.
        /// </summary>
        private ICIPFile DataFile
        {
            get
            {
                return this.dataFile_;
            }

            set
            {
                this.dataFile_ = value;
            }
        }

        #region Property

        /// <summary>
        ///     Gets or sets BackupProjectCmd;
        /// </summary>
        public DelegateCommand BackupProjectCmd { get; set; }

        /// <summary>
        ///     Gets or sets BackupProjectAndFWCmd; 
        /// </summary>
        public DelegateCommand BackupProjectAndFWCmd { get; set; }

        /// <summary>
        ///     Gets or sets RestoreCmd;
        /// </summary>
        public DelegateCommand RestoreCmd { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether BackupCmdEnabled;
        /// </summary>
        public bool BackupCmdEnabled
        {
            get
            {
                return this.backupCmdEnabled_;
            }

            set
            {
                // Notifies only on a real change, so UpdateVisualStatus can reassign the same
                // value on every refresh without raising repeated events; the other notifying
                // setters follow the same pattern.
                if (this.backupCmdEnabled_ != value)
                {
                    this.backupCmdEnabled_ = value;
                    this.OnPropertyChanged("BackupCmdEnabled");
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether RestoreCmdEnabled;
        /// </summary>
        public bool RestoreCmdEnabled
        {
            get
            {
                return this.restoreCmdEnabled_;
            }

            set
            {
                if (this.restoreCmdEnabled_ != value)
                {
                    this.restoreCmdEnabled_ = value;
                    this.OnPropertyChanged("RestoreCmdEnabled");
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether IsUnpresent.
        /// </summary>
        public bool UnpresentWarningVisible
        {
            get
            {
                return this.unpresentWarningVisible_;
            }

            set
            {
                if (this.unpresentWarningVisible_ != value)
                {
                    this.unpresentWarningVisible_ = value;
                    this.OnPropertyChanged("UnpresentWarningVisible");
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether IsUnverifed.
        /// </summary>
        public bool UnverifiedWarningVisible
        {
            get
            {
                return this.unverifiedWarningVisible_;
            }

            set
            {
                if (this.unverifiedWarningVisible_ != value)
                {
                    this.unverifiedWarningVisible_ = value;
                    this.OnPropertyChanged("UnverifiedWarningVisible");
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether IsPasswordMatch.
        /// </summary>
        public bool IsPasswordMatch
        {
            get
            {
                return this.isPasswordMatch_;
            }
            // Always stores the value and maps it to display text through PasswordMatchStatus.
            // That setter raises the change event; IsPasswordMatch itself raises none.
            set
            {
                this.isPasswordMatch_ = value;

                if (this.isPasswordMatch_)
                {
                    this.PasswordMatchStatus = ConfigViewsRex.BackupRestorePasswordMatchValue;
                }
                else
                {
                    this.PasswordMatchStatus = ConfigViewsRex.BackupRestorePasswordMismatchValue;
                }
            }
        }

        /// <summary>
        ///     Gets or sets PasswordMatchStatus.
        /// </summary>
        public string PasswordMatchStatus
        {
            get
            {
                return this.passwordMatchStatus_;
            }

            set
            {
                if (this.passwordMatchStatus_ != value)
                {
                    this.passwordMatchStatus_ = value;
                    this.OnPropertyChanged("PasswordMatchStatus");
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whehter IsProjectCompatible.
        /// </summary>
        public bool IsProjectCompatible
        {
            get
            {
                return this.isProjectCompatible_;
            }
            // Same pattern as IsPasswordMatch: the bool picks the compatible or incompatible text
            // shown through ProjectCompatibility.
            set
            {
                this.isProjectCompatible_ = value;

                if (this.isProjectCompatible_)
                {
                    this.ProjectCompatibility = ConfigViewsRex.BackupRestoreIsCompatibleWithFWValue;
                }
                else
                {
                    this.ProjectCompatibility = ConfigViewsRex.BackupRestoreIsIncompatibleWithFWValue;
                }
            }
        }

        /// <summary>
        ///     Gets or sets ProjectCompatibility.
        /// </summary>
        public string ProjectCompatibility
        {
            get
            {
                return this.projectCompatibility_;
            }

            set
            {
                if (this.projectCompatibility_ != value)
                {
                    this.projectCompatibility_ = value;
                    this.OnPropertyChanged("ProjectCompatibility");
                }
            }
        }

        /// <summary>
        ///     Gets or sets ProjectRevision.
        /// </summary>
        public string ProjectRevision
        {
            get
            {
                return this.projectRevision_;
            }

            set
            {
                if (this.projectRevision_ != value)
                {
                    this.projectRevision_ = value;
                    this.OnPropertyChanged("ProjectRevision");
                }
            }
        }

        /// <summary>
        ///     Gets or sets FirmwareRevision.
        /// </summary>
        public string FirmwareRevision
        {
            get
            {
                return this.firmwareRevision_;
            }

            set
            {
                if (this.firmwareRevision_ != value)
                {
                    this.firmwareRevision_ = value;
                    this.OnPropertyChanged("FirmwareRevision");
                }
            }
        }

        /// <summary>
        ///     Gets or sets VerificationID.
        /// </summary>
        public string VerificationID
        {
            get
            {
                return this.verificationId_;
            }

            set
            {
                if (this.verificationId_ != value)
                {
                    this.verificationId_ = value;
                    this.OnPropertyChanged("VerificationID");
                }
            }
        }

        /// <summary>
        ///     Gets or sets ProjectName.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return this.projectName_;
            }

            set
            {
                if (this.projectName_ != value)
                {
                    this.projectName_ = value;
                    this.OnPropertyChanged("ProjectName");
                }
            }
        }
        #endregion

        /// <summary>
        /// The subscription made here is removed in Cleanup. If no monitor task is registered, the
        /// view refreshes only on online and device state changes.
        /// </summary>
        private void Initialize()
        {
            this.BackupProjectCmd = new DelegateCommand(this.BackupProjectCmdExecute);
            this.BackupProjectAndFWCmd = new DelegateCommand(this.BackupProjectAndFWCmdExecute);
            this.RestoreCmd = new DelegateCommand(this.RestoreCmdExecute);

            MonitorMemoryModuleTask scanTask =
                this.ViewMgr.ActiveDeviceViewFactory.MonitorTaskManager.GetScanTask<MonitorMemoryModuleTask>();

            if (scanTask != null)
            {
                scanTask.MemoryModulePropertyChanged += this.OnMemoryModulePropertyChanged;
            }

            // Turned off before the initial property assignments; nothing in this class turns it
            // back on.
            this.IsDirtyTriggerEnabled = false;
            // Must run before UpdateVisualStatus, because the visual status reads
            // isMemoryModulePresent_, IsPasswordMatch and IsProjectCompatible, which this call
            // sets.
            this.UpdateProperties();
            this.UpdateVisualStatus();
        }

        /// <summary>
        ///     Updating memory module status.
        /// </summary>
        /// <returns> A <see cref="ICIPFile"/> object containing information about memory module.</returns>
        private ICIPFile UploadMemoryModuleFile()
        {
            ICIPFile  cipFile = null;

            if (this.OnlineSession.IsOnline)
            {
                cipFile = this.OnlineSession.UploadCIPObject(
                     CIPDefConsts.CIP_MemoryModuleFile) as ICIPFile;
            }

            return cipFile;
        }

        /// <summary>
        /// Excute the cmd of backup.
        /// </summary>
        /// <param name="para">Null.</param>
        private void BackupProjectCmdExecute(object para)
        {
            // Marks the file with the absent flag for firmware before the shared backup runs.
            // BackupProjectAndFWCmdExecute sets the same field to the present flag instead.
            DataFile.SetValue(MemoryModuleFileFullNames.FirmwarePresent, UnPresentFlag);
            this.ExecuteBackup();
        }

        /// <summary>
        /// Excute the cmd of backup.
        /// </summary>
        /// <param name="para">Null.</param>
        private void BackupProjectAndFWCmdExecute(object para)
        {
            DataFile.SetValue(MemoryModuleFileFullNames.FirmwarePresent, PresentFlag);
            this.ExecuteBackup();
        }

        /// <summary>
        /// Executing the backup.
        /// </summary>
        private void ExecuteBackup()
        {
            // Order matters here. The project data is written into DataFile, the whole file is
            // downloaded to the device, and only then is the backup service run against that
            // downloaded file.
            this.SetConfigDataForBackup();
            this.OnlineSession.DownloadCIPObject(DataFile);
            int backupResult = this.OnlineSession.ExecuteOperation(
                                                   BackupMemoryModuleService, DataFile, null, ushort.MaxValue);

            // Any nonzero result is treated as failure. On success, the monitor task is told
            // through IsBackupClicked that a backup was started.
            if (backupResult != 0)
            {
                CommonMessageBox.Show(MessageViewRes.BackupFailureCaption);
            }
            else
            {
                MonitorMemoryModuleTask scanTask =
                    this.ViewMgr.ActiveDeviceViewFactory.MonitorTaskManager.GetScanTask
                        <MonitorMemoryModuleTask>();

                if (scanTask != null)
                {
                    scanTask.IsBackupClicked = true;
                }
            }

            // Runs after both success and failure, re-uploading the memory module file so the
            // displayed values follow the device. It does not call UpdateVisualStatus.
            this.UpdateOnlineSettings();
            return;
        }

        /// <summary>
        /// Excute the restore cmd.
        /// </summary>
        /// <param name="para">Null.</param>
        private void RestoreCmdExecute(object para)
        {
            // Restore does nothing when no memory module file has been uploaded, for example while
            // offline.
            if (DataFile != null)
            {
                int restoreResult =
                    this.OnlineSession.ExecuteOperation(RestoreMemoryModuleService, DataFile, null, ushort.MaxValue);

                // The session is taken offline after the restore service returns, whatever the
                // result, and before the message is shown; a zero result reports the restore as in
                // process.
                this.OnlineSession.GoOffline();

                if (restoreResult == 0)
                {
                    CommonMessageBox.Show(MessageViewRes.RestoreInProcessCaption);
                }
                else
                {
                    CommonMessageBox.Show(MessageViewRes.RestoreFailureCaption);
                }
            }
        }

        /// <summary>
        ///     If the online/offline mode changed, then update related viewmodel properties.
        /// </summary>
        protected override void OnOnlinePropertyChanged()
        {
            // On the first online transition, the status object is uploaded and cached. Later
            // transitions refresh the cached object in place, with couldLoad telling whether that
            // worked. onlineDeviceState_ is rebuilt only when an object exists and it loaded;
            // otherwise the previous state is kept.
            base.OnOnlinePropertyChanged();

            if (this.IsOnline)
            {
                bool couldLoad = true;
                if (this.onlineSessionStatusObj_ == null)
                {
                    this.onlineSessionStatusObj_ =
                        this.WorkingConfig.OnlineSession.UploadCIPObject(
                            CIPDefConsts.CIP_SystemStatusFile);
                }
                else
                {
                    couldLoad =
                        this.WorkingConfig.OnlineSession.UploadCIPObject(
                            this.onlineSessionStatusObj_);
                }

                if (this.onlineSessionStatusObj_ != null)
                {
                    if (couldLoad)
                    {
                        this.onlineDeviceState_ =
                            new OnlineDeviceState(onlineSessionStatusObj_);
                    }
                }
            }
            // Runs both online and offline, so going offline blanks the fields and disables both
            // commands.
            this.UpdateProperties();
            this.UpdateVisualStatus();
        }

        /// <summary>
        ///     When the device system status is changed, update online device state.
        /// </summary>
        /// <param name="newState"> The new system status.</param>
        protected override void OnDeviceStateChanged(OnlineDeviceState newState)
        {
            // Unlike the online handler, this refreshes only the visual status and leaves the
            // memory module fields as they are.
            base.OnDeviceStateChanged(newState);
            this.onlineDeviceState_ = newState;
            this.UpdateVisualStatus();
        }

        /// <summary>
        /// Update the Visual status.
        /// </summary>
        private void UpdateVisualStatus()
        {
            // The unpresent warning shows whenever the session is offline or the module is
            // reported absent.
            if (this.OnlineSession.IsOnline && this.isMemoryModulePresent_)
            {
                this.UnpresentWarningVisible = false;
            }
            else
            {
                this.UnpresentWarningVisible = true;
            }

            // The commands can be enabled only when online, the module is present, a device state
            // is known, and the device is in Run mode. Within that case, backup depends on the
            // verified state, while restore depends on password match and project compatibility.
            // For example, in Run mode, unverified, with matching password and a compatible
            // project: backup is disabled with the unverified warning shown, and restore is
            // enabled.
            if (this.OnlineSession.IsOnline && this.isMemoryModulePresent_ &&
                  this.onlineDeviceState_ != null &&
                    this.onlineDeviceState_.CurrentMode ==
                        SystemStatusValueConsts.DeviceModes.Run)
            {
                if (this.onlineDeviceState_.CurrentVerifiedState ==
                        SystemStatusValueConsts.VerfiedStates.verified)
                {
                    this.BackupCmdEnabled = true;
                    this.UnverifiedWarningVisible = false;
                }
                else
                {
                    this.BackupCmdEnabled = false;
                    this.UnverifiedWarningVisible = true;
                }

                if (this.IsPasswordMatch && this.IsProjectCompatible)
                {
                    this.RestoreCmdEnabled = true;
                }
                else
                {
                    this.RestoreCmdEnabled = false;
                }
            }
            else
            {
                // Outside Run mode, or without the module, both commands are disabled and the
                // unverified warning is hidden, even if the device is unverified.
                this.BackupCmdEnabled = false;
                this.RestoreCmdEnabled = false;
                this.UnverifiedWarningVisible = false;
            }
        }

        /// <summary>
        ///     Update related properties due to change of online status.
        /// </summary>
        private void UpdateProperties()
        {
            if (this.OnlineSession.IsOnline)
            {
                this.UpdateOnlineSettings();
            }
            else
            {
                this.UpdateOfflineSettings();
            }
        }

        /// <summary>
        ///     Update when goes offline.
        /// </summary>
        private void UpdateOfflineSettings()
        {
            // Clearing the file makes Restore do nothing while offline. Only the display strings
            // are blanked; isPasswordMatch_, isProjectCompatible_ and isMemoryModulePresent_ keep
            // their last values.
            this.DataFile = null;
            this.PasswordMatchStatus = GeneralRes.PropertyNullValue;
            this.ProjectCompatibility = GeneralRes.PropertyNullValue;
            this.ProjectRevision = GeneralRes.PropertyNullValue;
            this.FirmwareRevision = GeneralRes.PropertyNullValue;
            this.VerificationID = GeneralRes.PropertyNullValue;
            this.ProjectName = GeneralRes.PropertyNullValue;
        }

        /// <summary>
        ///     Update online settings.
        /// </summary>
        private void UpdateOnlineSettings()
        {
            // Replaces DataFile even with null. When it is null, or when the module is absent, the
            // displayed fields keep their previous text.
            this.DataFile = this.UploadMemoryModuleFile();

            if (this.DataFile != null)
            {
                this.isMemoryModulePresent_ =
                    this.GetDataTypeValue<bool>(
                                this.DataFile,
                                    MemoryModuleFileFullNames.MemoryModulePresent);
                if (this.isMemoryModulePresent_)
                {
                    this.IsPasswordMatch =
                        this.GetDataTypeValue<bool>(
                                 this.DataFile,
                                  MemoryModuleFileFullNames.PasswordMatch);

                    this.IsProjectCompatible =                        
                        this.GetDataTypeValue<bool>(
                                 this.DataFile,
                                   MemoryModuleFileFullNames.ConfigurationValid);

                    // Zero-padded to four digits: for example, 42 is shown as 0042. PadLeft never
                    // truncates, so values above 9999 are shown in full.
                    this.VerificationID =
                        this.GetDataTypeValue<ushort>(
                                  this.DataFile,
                                   MemoryModuleFileFullNames.VerificationID).ToString().PadLeft(4, '0');

                    this.ProjectName =                     
                        this.GetDataTypeValue<string>(
                                 this.DataFile,
                                  MemoryModuleFileFullNames.UserDefinedName).ToString();

                    // Both revision helpers read from DataFile, so they must run only after the
                    // null and presence checks above.
                    this.UpdateProjectRevision();
                    this.UpdateFirmwareRevision();
                }
            }
        }

        /// <summary>
        /// Update project revision.
        /// </summary>
        private void UpdateProjectRevision()
        {
            // Both revision fields are read as bytes, so each part is in the range 0 to 255.
            byte majorRevison =
                this.GetDataTypeValue<byte>(
                       this.DataFile,
                        MemoryModuleFileFullNames.CCWMajorRevision);
            byte minorRevision =
                this.GetDataTypeValue<byte>(
                       this.DataFile,
                        MemoryModuleFileFullNames.CCWMinorRevision);

            // Formats as major.minor with the minor part zero-padded to three digits: for example,
            // major 2 and minor 5 give 2.005.
            this.ProjectRevision = string.Format("{0:D}.{1:D3}",
                    majorRevison, minorRevision);
        }

        /// <summary>
        /// Update firmware revision.
        /// </summary>
        private void UpdateFirmwareRevision()
        {
            bool firmwarePresent =
                this.GetDataTypeValue<bool>(
                   this.DataFile,
                     MemoryModuleFileFullNames.FirmwarePresent);

            // The firmware revision fields are read only when the file reports firmware as
            // present; otherwise the null-value text is shown.
            if (firmwarePresent)
            {
                byte majorRevision =
                    this.GetDataTypeValue<byte>(
                       this.DataFile,
                         MemoryModuleFileFullNames.FWMajorRevision);
                byte minorRevision =
                    this.GetDataTypeValue<byte>(
                       this.DataFile,
                        MemoryModuleFileFullNames.FWMinorRevision);

                this.FirmwareRevision = string.Format("{0:D}.{1:D3}",
                     majorRevision, minorRevision);
            }
            else
            {
                this.FirmwareRevision = GeneralRes.PropertyNullValue;
            }
        }

        /// <summary>
        /// Set the the config data for backup.
        /// </summary>
        private void SetConfigDataForBackup()
        {
            // The revision comes from the working metadata and the verification id from the
            // working configuration. Every value is turned into a string before it is passed to
            // SetValue.
            MajorMinorRevision revision = this.GetProjectFWRevision();

            string projectRevision = revision.MajorRev.ToString();
            string minorRevision = revision.MinorRev.ToString();
            string verificaitonID;
            ushort id = this.WorkingConfig.GetVerificaitonID();
            verificaitonID = id.ToString();
            
            // GetProjectName throws when the identity object is missing. That happens before this
            // method writes any field, and before ExecuteBackup downloads anything.
            string assignedName = this.GetProjectName();

            // Fault log, configuration and device fields are set to the present flag on every
            // backup. FirmwarePresent has already been set by the calling command.
            DataFile.SetValue(MemoryModuleFileFullNames.FaultLogPresent, PresentFlag);
            DataFile.SetValue(MemoryModuleFileFullNames.ConfigurationPresent, PresentFlag);
            DataFile.SetValue(MemoryModuleFileFullNames.Device, PresentFlag);

            DataFile.SetValue(MemoryModuleFileFullNames.CCWMajorRevision, projectRevision);
            DataFile.SetValue(MemoryModuleFileFullNames.CCWMinorRevision, minorRevision);
            DataFile.SetValue(MemoryModuleFileFullNames.VerificationID, verificaitonID);
            DataFile.SetValue(MemoryModuleFileFullNames.UserDefinedName, assignedName);
        }

        /// <summary>
        /// Get the value.
        /// </summary>
        /// <typeparam name="T">The generic type.</typeparam>
        /// <param name="file">The memory file.</param>
        /// <param name="fullname">The full name.</param>
        /// <returns> The value.</returns>
        private T GetDataTypeValue<T>(ICIPFile    file,
                                           string fullname)
        {
            // Reads the field's RealValue and converts it with Convert.ChangeType, so the stored
            // value must be convertible to T, or the conversion throws.
            ICIPDataType value = file.GetCIPDataType(fullname);

            return (T)Convert.ChangeType(value.RealValue, typeof(T));
        }

        /// <summary>
        /// Get project name.
        /// </summary>
        /// <returns>Project name.</returns>
        private string GetProjectName()
        {
            // The project name is the AssignedName attribute of the identity object in the working
            // configuration.
            ICIPObject identityObj =
                this.WorkingConfig.GetCIPObj(
                        CIPDefConsts.CIP_IdentityObj) as ICIPObject;

            if (identityObj != null)
            {
                return identityObj.GetInstanceAttribute(
                                                 IdentityConsts.AssignedName).GetValue();
            }
            else
            {
                // The message is logged and then thrown as a general Exception, ending the backup
                // before anything is downloaded.
                string msg = "Can't find identity object.";
                ViewModelBase.Logger.Error(msg);
                throw new Exception(msg);
            }
        }

        /// <summary>
        /// Get project FW revision.
        /// </summary>
        /// <returns> A <see cref="MajorMinorRevision"/>object containing 
        /// information about project FW revision.</returns>
        private MajorMinorRevision GetProjectFWRevision()
        {
            // Taken from the working metadata rather than read from the device.
            return this.WorkingMetaData.GsrFWRevision;
        }

        /// <summary>
        ///     Respond to change of memory module online parameters.
        /// </summary>
        /// <param name="sender"> The sender.</param>
        /// <param name="e"> The event arguments.</param>
        private void OnMemoryModulePropertyChanged(object sender, EventArgs e)
        {
            // Runs the same refresh pair as Initialize, in the same order, whenever the monitor
            // task reports a change.
            this.UpdateProperties();
            this.UpdateVisualStatus();
        }

        /// <summary>
        ///     Remova the event handler.
        /// </summary>
        protected override void Cleanup()
        {
            // Checks ViewMgr and its factory for null before looking up the monitor task. The
            // handler removed here is the one Initialize attached.
            if (this.ViewMgr != null)
            {
                if (this.ViewMgr.ActiveDeviceViewFactory != null)
                {
                    MonitorMemoryModuleTask scanTask =
                        this.ViewMgr.ActiveDeviceViewFactory.MonitorTaskManager.
                            GetScanTask<MonitorMemoryModuleTask>();

                    if (scanTask != null)
                    {
                        scanTask.MemoryModulePropertyChanged -= this.OnMemoryModulePropertyChanged;
                    }
                }
            }
        }
    }
}
