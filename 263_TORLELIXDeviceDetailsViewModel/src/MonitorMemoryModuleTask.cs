namespace TORLELIX.DeviceDetailsViewModel
{
    using System;
    using System.Windows;
    using System.Windows.Threading;

    using CommonDialog;

    using ModelInterface.Common;
    using ModelInterface.ScannerTask;

    using ServicesProvider;

    using UIFramework.CommonControl;
    using UIFramework.ScannerTask;

    using Utility;
    using Vsx.Globalization;

    /// <summary>
    /// Monitor Memory Module Task
    /// </summary>
    public class MonitorMemoryModuleTask : MonitorTaskBase
    {
        /// <summary>
        /// Memory Module File
        /// </summary>
        private ICIPFile dataFile_;

        /// <summary>
        /// Busy Indicator
        /// </summary>
        private BusyIndicator busyIndicator_;

        private bool isBackupClicked_;
        /// <summary>
        /// judge whether the backup button has been clicked. 
        /// </summary>
        public bool IsBackupClicked
        {
            get
            {
                return isBackupClicked_;
            }
            set
            {
                if (isBackupClicked_ != value)
                {
                    isBackupClicked_ = value;
                    OnMemoryModulePropertyChanged();
                }
            }
        }

        private bool isBackupSuccess_;
        /// <summary>
        /// judge whether the backup has succeeded.
        /// </summary>
        public bool IsBackupSuccess
        {
            get
            {
                return isBackupSuccess_;
            }
            set
            {
                if (isBackupSuccess_ != value)
                {
                    isBackupSuccess_ = value;
                    OnMemoryModulePropertyChanged();
                }
            }
        }

        private bool isRestoring_;
        /// <summary>
        /// judge whether restore is in the process.
        /// </summary>
        public bool IsRestoring
        {
            get
            {
                return isRestoring_;
            }
            set
            {
                // Assigned without a change check, so RestoreInProgress is raised on every scan
                // that reads true, not only when a restore starts; a false value never raises it.
                isRestoring_ = value;
                if (value)
                {
                    BoolEventArgs e = new BoolEventArgs(value);
                    if (RestoreInProgress != null)
                    {
                        RestoreInProgress(this, e);
                    }
                }
            }
        }

        private bool isBackupExecuting_;
        /// <summary>
        /// judge whether the backup is in the process.
        /// </summary>
        public bool IsBackupExecuting
        {
            get
            {
                return isBackupExecuting_;
            }
            set
            {
                if (isBackupExecuting_ != value)
                {
                    isBackupExecuting_ = value;

                    // Any change in backup state clears the click flag, so DisplayBackupResult
                    // stops polling once the device reports the backup starting or ending.
                    IsBackupClicked = false;
                    OnMemoryModulePropertyChanged();

                    if (value)
                    {
                        // BeginInvoke is used because ShowDialog blocks until the window closes; a
                        // synchronous Invoke would stall the scan thread for the whole backup.
                        UIDispatcher.BeginInvoke(new Action(ShowBusyWindow), null);
                    }
                    else
                    {
                        // Invoke is synchronous so the window is closed before the message box
                        // appears.
                        UIDispatcher.Invoke(DispatcherPriority.Normal, new Action(() => busyIndicator_.Close()));

                        if (IsBackupSuccess)
                        {
                            CommonMessageBox.Show(MessageViewRes.BackupSuccessCaption);
                        }
                        else
                        {
                            CommonMessageBox.Show(MessageViewRes.BackupFailureCaption);
                        }
                    }
                }
            }
        }

        private bool passwordStatus_;
        /// <summary>
        /// Indicates the status of the memory module password.
        /// True: the password of memory module is same as number of device.
        /// False: the password of memory module is different from the number of device.
        /// </summary>
        public bool PasswordStatus
        {
            get
            {
                return passwordStatus_;
            }
            set
            {
                if (passwordStatus_ != value)
                {
                    passwordStatus_ = value;
                    OnMemoryModulePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Event to indicate that a restore is in progress.
        /// </summary>
        public event EventHandler<BoolEventArgs> RestoreInProgress;

        /// <summary>
        /// Event to indicate that a memory module property has changed.
        /// </summary>
        public event EventHandler MemoryModulePropertyChanged;

        /// <summary>
        /// Initializes a new instance of the MonitorMemoryModuleTask class.
        /// </summary>
        public MonitorMemoryModuleTask()
        {
            // The task is scheduled only while this condition holds, so it also depends on the
            // feature being supported and on an upload succeeding.
            Conditions.Add(IsMemoryModulePresent);
        }

        /// <summary>
        /// Monitor task execute interface
        /// </summary>
        /// <param name="state">online Session instance</param>
        public override void Execute(object state)
        {
            // Values are read only when the upload succeeds; on failure every property keeps its
            // last value and no event fires.
            if (UploadMemoryModuleFile())
            {
                // Restore, password and backup-success are set before IsBackupExecuting, because
                // its setter reads IsBackupSuccess to choose the result message when a backup
                // ends.
                IsRestoring = GetDataValue<bool>(MemoryModuleFileFullNames.RestoreProgress);
                PasswordStatus = GetDataValue<bool>(MemoryModuleFileFullNames.PasswordMatch);
                IsBackupSuccess = GetDataValue<bool>(MemoryModuleFileFullNames.BackupCompleted);
                // A change to false here closes the busy window and shows a result message, so the
                // message comes from this step and not from DisplayBackupResult.
                IsBackupExecuting = GetDataValue<bool>(MemoryModuleFileFullNames.BackupProgress);
                // Runs after IsBackupExecuting is set, whose change already resets
                // IsBackupClicked, so this path only acts while no state change has arrived since
                // the click.
                DisplayBackupResult();
            }
        }

        /// <summary>
        /// Get data value from memory module file.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="fullName">The data item full name.</param>
        /// <returns>The value of the data item.</returns>
        private T GetDataValue<T>(string fullName)
        {
            ICIPDataType dataType = dataFile_.GetCIPDataType(fullName);
            // The raw value is converted to T, so for bool any nonzero number becomes true; a name
            // missing from the file raises an exception here, unlike the null check in
            // IsMemoryModulePresent.
            return (T)Convert.ChangeType(dataType.RealValue, typeof(T));
        }

        /// <summary>
        /// Polls a second time within the same scan while a backup has been requested but no state
        /// change has been seen, so a quick result is shown without waiting for the next scan.
        /// </summary>
        private void DisplayBackupResult()
        {
            // Determine whether backup is finished and successed or failed when uploadding memory module file again.
            if (IsBackupClicked && UploadMemoryModuleFile())
            {
                IsBackupSuccess = GetDataValue<bool>(MemoryModuleFileFullNames.BackupCompleted);
                IsBackupExecuting = GetDataValue<bool>(MemoryModuleFileFullNames.BackupProgress);

                // If backup is finished, then display successful or fail message.
                if (IsBackupSuccess)
                {
                    CommonMessageBox.Show(MessageViewRes.BackupSuccessCaption);
                    // Clearing the flag stops the message from appearing again on later scans.
                    IsBackupClicked = false;
                }
                else if (!IsBackupExecuting)
                {
                    CommonMessageBox.Show(MessageViewRes.BackupFailureCaption);
                    IsBackupClicked = false;
                }
            }
        }

        public static Dispatcher UIDispatcher
        {
            get
            {
                // Resolved on every access, so a service registered later is still found.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(Dispatcher)) as Dispatcher;
            }
        }

        /// <summary>
        /// Show BusyWindow
        /// </summary>
        private void ShowBusyWindow()
        {
            // Created on the UI thread by the dispatcher call, so busyIndicator_ stays null until
            // that call has run.
            busyIndicator_ = new BusyIndicator(
                        MessageViewRes.BackupInProgressCaption,
                        MessageViewRes.BackupFailureCaption);

            busyIndicator_.ShowDialog();
        }

        private void OnMemoryModulePropertyChanged()
        {
            if (MemoryModulePropertyChanged != null)
            {
                MemoryModulePropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Checks whether the memory module is supported
        /// based on the device’s metadata.
        /// </summary>
        /// <returns>Returns true if the memory module is supported,
        /// else false.</returns>
        private bool IsMemoryModuleSupported()
        {
            if (DataMgr.ActiveDeviceMetaData == null
                || !DataMgr.ActiveDeviceMetaData.IsFeatureSupported(FeatureMatrix.MemoryModuleFeature))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks whether the memory module is present
        /// based on the value within the memory modules' CIP file.
        /// </summary>
        /// <returns>Returns true if the memory module is present,
        /// else false.</returns>
        private bool IsMemoryModulePresent()
        {
            if (!IsMemoryModuleSupported())
            {
                return false;
            }

            if (!UploadMemoryModuleFile())
            {
                Logger.Error("Fail to upload memory module file.");
                return false;
            }

            ICIPDataType memoryModulePresentDataType = dataFile_.GetCIPDataType(MemoryModuleFileFullNames.MemoryModulePresent);

            return ((memoryModulePresentDataType != null) && (bool)Convert.ChangeType(memoryModulePresentDataType.RealValue, typeof(bool)));
        }

        /// <summary>
        /// Uploads the memory module file from device
        /// </summary>
        /// <returns>Returns true if the file upload was successful, else false.</returns>
        private bool UploadMemoryModuleFile()
        {
            if (!OnlineSession.IsOnline)
            {
                return false;
            }

            // Starts true because the first upload returns the file itself, and its success is
            // judged by the null check below.
            bool uploadResult = true;
            if (dataFile_ == null)
            {
                // The first call downloads and caches the file object; later calls refresh that
                // same object in place.
                dataFile_ = OnlineSession.UploadCIPObject(CIPDefConsts.CIP_MemoryModuleFile) as ICIPFile;
            }
            else
            {
                uploadResult = OnlineSession.UploadCIPObject(dataFile_);
            }

            // A failed first upload leaves dataFile_ null, so the next call tries the first
            // download again.
            return dataFile_ != null ? uploadResult : false;
        }
    }
}
