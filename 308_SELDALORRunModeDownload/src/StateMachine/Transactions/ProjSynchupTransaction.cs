using System.Threading;
using System.Windows;
using ZalveLia.ObviFen.Internal.Control;
using SELDALOR.CCWShellUtilities;
using SELDALOR.CustomControls;
using SELDALOR.Micro800.Globalization;
using SELDALOR.Micro800Controller;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    /// <summary>
    /// The transaction to sync up the content between the program and the controller.
    /// This happens when you enter or quit RM Download and test logic change modes.
    /// </summary>
    class ProjSynchupTransaction : TransactionBase
    {
        /// <summary>
        /// Captured on the thread that builds the transaction so the dialog can later be shown
        /// there from a worker thread.
        /// </summary>
        private SynchronizationContext syncContext;

        /// <summary>
        /// _synchupActionInProgress and _synchupActionCancelled are read and written under
        /// _syncroObj because the upload or download event can fire on another thread.
        /// </summary>
        private bool _synchupActionInProgress;
        private bool _synchupActionCancelled;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stateMgr"></param>
        public ProjSynchupTransaction(IStateMgr stateMgr) : base(stateMgr)
        {
            // Null when no synchronization context exists on the constructing thread; the dialog
            // code then has nothing to post to.
            syncContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Go offline
        /// </summary>
        protected virtual void GoOffline()
        {
            if (IsOnline)
            {
                ConnectedController.GoOffline();
            }
        }

        /// <summary>
        /// Get the CCW shell utilites.
        /// </summary>
        /// <returns></returns>
        protected virtual ICCWShellUtilities GetCcwShellUtilites()
        {
            return RmdUtilities.GetCCWShellUtilities();
        }

        /// <summary>
        /// Check if the download succeeded, i.e. the resource is started.
        /// </summary>
        protected virtual bool IsDownloadSucceeded()
        {
            return ConnectedController.ControllerState.IsResourceStarted;
        }

        /// <summary>
        /// Show the project synchronization dialog.
        /// Get options to sync up the project content.
        /// </summary>
        /// <returns>Synchup option:
        ///     . Download the project to the controller
        ///     . Upload the controller content to the project
        ///     . Cancel (nothing taken) 
        /// </returns>
        protected virtual ProjOutSynchOption ShowProjOutSynchOptionDialog()
        {
            CommandLinkItem selectedOption = null;
            // Send blocks until the dialog closes, so selectedOption is set before it is read
            // below.
            syncContext.Send(new SendOrPostCallback(
                (o) =>
                {
                    CommandLinkDialog dialog = new CommandLinkDialog();
                    dialog.Title = PresentationAndUIRes.DownloadUploadConfirmation;
                    dialog.Message = PresentationAndUIRes.ControllerProjectContentMismatch;

                    var optionList = new System.Collections.Generic.List<CommandLinkItem> {
                        new CommandLinkItem((int)ProjOutSynchOption.DownloadProject, PresentationAndUIRes.DownloadCurrentProject),
                        new CommandLinkItem((int)ProjOutSynchOption.UploadProject, PresentationAndUIRes.UploadProjectOverwrite) {
                            IsAvailable = !ConnectedController.Instance.HasUncommittedChanges()},
                    };

                    if (ConnectedController.Instance.HasUncommittedChanges())
                    {
                        dialog.ExtendedMessage = ControllerStatusRes.UploadActionDisallowedError4;
                    }

                    dialog.ShowDialogWindow(MainWindowWrapper.GetMainWindow(), optionList);
                    selectedOption = dialog.SelectedItem;

                }), null);

            // A closed dialog or an unknown command ID both become Cancel.
            ProjOutSynchOption retVal = ProjOutSynchOption.Cancel;
            if (selectedOption != null)
            {
                switch (selectedOption.CommandID)
                {
                    case (int)ProjOutSynchOption.DownloadProject:
                        retVal = ProjOutSynchOption.DownloadProject;
                        break;

                    case (int)ProjOutSynchOption.UploadProject:
                        retVal = ProjOutSynchOption.UploadProject;
                        break;

                    default: retVal = ProjOutSynchOption.Cancel; break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Execute the project synchronization option.
        /// </summary>
        /// <param name="option">The synchronization option.</param>
        protected virtual void SynchupProject(ProjOutSynchOption option)
        {
            switch (option)
            {
                case ProjOutSynchOption.Cancel:
                    // Cancelling marks the flags so HandleFailureStates stops the operation rather
                    // than waiting.
                    lock (_syncroObj)
                    {
                        _synchupActionInProgress = false;
                        _synchupActionCancelled = true;
                    }
                    break;

                case ProjOutSynchOption.DownloadProject:
                    DownloadProject();
                    break;

                case ProjOutSynchOption.UploadProject:
                    UploadProject();
                    break;
            }
        }

        /// <summary>
        /// Upload the project from the controller.
        /// </summary>
        protected virtual void UploadProject()
        {
            // Force debugging to stop because we are going offline.
            if (ConnectedController.Debugging)
            {
                ConnectedController.StopDebugging();
            }

            //subscribe to upload/download changed events.
            ConnectedController.IsUploadingModeChanged -= OnActionModeChanged;
            // Removing the handler first ensures only one subscription exists even when this
            // method is called more than once.
            ConnectedController.IsUploadingModeChanged += OnActionModeChanged;

            lock (_syncroObj)
            {
                // Set before the upload starts so that an event arriving early is still counted as
                // an RMD-triggered finish.
                _synchupActionInProgress = true;
                _synchupActionCancelled = false;
            }

            // Mark that we are executing upload from RMC mode. It helps to identify if
            // there are uncommited changes, after completion of upload/upload execution is completed.
            RmdOperationMonitor.Instance.ResetIsExecuteUploadDownlodByEnterRmc();

            // The call will be asynchronous and when it is completed, it will trigger the IsUploadingModeChanged event.
            Micro800Utility.ExecuteUpload(false);
        }

        /// <summary>
        /// Download the project to the controller.
        /// </summary>
        protected virtual void DownloadProject()
        {
            // Force debugging to stop because we are going offline.
            if (ConnectedController.Debugging)
            {
                ConnectedController.StopDebugging();
            }

            //subscribe to upload/download changed events.
            ConnectedController.IsDownloadingModeChanged -= OnActionModeChanged;
            // Removing the handler first ensures only one subscription exists even when this
            // method is called more than once.
            ConnectedController.IsDownloadingModeChanged += OnActionModeChanged;

            lock (_syncroObj)
            {
                // Set before the download starts so that an event arriving early is still counted
                // as an RMD-triggered finish.
                _synchupActionInProgress = true;
                _synchupActionCancelled = false;
            }

            // Mark that we are executing download from RMC mode. It helps to identify if
            // there are uncommited changes, after completion of download/upload execution is completed.
            RmdOperationMonitor.Instance.ResetIsExecuteUploadDownlodByEnterRmc();

            // The call will be asynchronous.
            Micro800Utility.ExecuteDownload();
        }
    
        /// <summary>
        /// Identify if this transaction is a cancelled event.
        /// </summary>
        /// <param name="eArgs">event arg.</param>
        /// <returns>Cancelled event - true; otherwise - false.</returns>
        private static bool IsActionCancelled(DownloadUploadChangeArgs eArgs)
        {
            // Not finished and not in process at once is read as a user cancel.
            return (!eArgs.IsFinished && !eArgs.IsInProcess);
        }

        /// <summary>
        /// Identify if this transaction is a "successful" event.
        /// </summary>
        /// <param name="eArgs">event arg.</param>
        /// <returns>Finished event - true; otherwise - false.</returns>
        private static bool IsActionFinished(DownloadUploadChangeArgs eArgs)
        {
            return (eArgs.IsFinished && !eArgs.IsInProcess);
        }

        private bool IsActionFinishByRmdMode(DownloadUploadChangeArgs eArgs)
        {
            // A finish counts only while this transaction started the action; other downloads or
            // uploads are ignored.
            return IsActionFinished(eArgs) && _synchupActionInProgress;
        }

        /// <summary>
        /// Check to see if the action gets cancelled or succeeded.
        /// </summary>
        /// <param name="e">event arg.</param>
        private void OnActionModeChanged(object sender, System.EventArgs e)
        {
            // Events that are not DownloadUploadChangeArgs make eArgs null, and the property reads
            // below then throw.
            DownloadUploadChangeArgs eArgs = e as DownloadUploadChangeArgs;

            bool isClicanceled = IsActionCancelled(eArgs);
            bool isFinished = IsActionFinishByRmdMode(eArgs);
            if (!isClicanceled && !isFinished)
            {
                // Progress events are ignored; only cancel or finish ends the wait.
                return;
            }
            
            // None needs to listen to anymore.
            ConnectedController.IsDownloadingModeChanged -= OnActionModeChanged;
            // Both events are dropped because either one may have been subscribed.
            ConnectedController.IsUploadingModeChanged -= OnActionModeChanged;

            // If not canceled, it must be finished.
            if (!isClicanceled)
            {
                RmdOperationMonitor.Instance.IsExecuteUploadDownlodByEnterRmc = true;

                // If suspended now, resume immediately.
                if (Manager.IsTransactionSuspended(this))
                {
                    // Wakes the Execute call that suspended itself while waiting for this action.
                    Manager.ResumeTransaction(false);
                }
            }

            // Cleared last so Execute and the postcondition check never see in-progress after the
            // resume.
            lock (_syncroObj)
            {
                _synchupActionInProgress = false;
                _synchupActionCancelled = isClicanceled;
            }
        }

        /// <summary>
        /// Execute,
        /// 1) Suspend the transaction; show the upload/download wizard.
        /// 2) Move the transaction to new state when upload or download has completed asynchronously.
        /// </summary>
        public override void Execute()
        {
            bool isProcessInprogress = false;
            lock (_syncroObj)
            {
                isProcessInprogress = _synchupActionInProgress;
            }

            // The dialog is skipped when the project already matches the controller or a sync is
            // already running, as on a re-entry after resume.
            if (!IsRmcAvailable && !isProcessInprogress)
            {
                // The user gets to choose what to do with the project
                // If the user does NOT trigger the upload/download, Debug PS by default not goes online.
                ProjOutSynchOption option = ShowProjOutSynchOptionDialog();

                // Take necessary actions then suspend the transaction to wait for async download/upload.
                SynchupProject(option);

                // For Cancel the suspend still happens; waking it depends on the state manager,
                // since no event arrives.
                Manager.SuspendTransaction(this);
            }

            // Losing the connection during the sync makes the step fail whatever the state change
            // returns.
            Succeeded = ConnectedController.IsOnline && Manager.ChangeState();
        }

        /// <summary>
        /// Check if the operations initiated in this transcaction have succeeded.
        /// 
        /// 1. Click the RMD button => Debug PS => opens the upload/download wizard;
        /// 2. Download,
        ///     => IsDownloadingModeChanged event gets fired;
        ///     => check whether the operation gets canceled or finished:
        ///         * If it gets canceled, 
        ///             set _synchupActionCancelled = true;            
        ///         * If it gets finished, 
        ///             - if transaction has been suspended as waiting for this,
        ///                 resume the transaction;
        ///         * sync up changes on _synchupActionInProgress;
        /// </summary>
        /// <returns></returns>
        public override bool CheckPostconditions()
        {
            // Once offline, an upload or download can no longer finish, so the in-progress flag is
            // cleared so the step is not treated as passing.
            if (!ConnectedController.IsOnline)
            {
                lock (_syncroObj)
                {
                    _synchupActionInProgress = false;
                }
            }

            bool bIsRunning = false;
            lock (_syncroObj)
            {
                bIsRunning = _synchupActionInProgress;
            }

            // Return PASS (TRUE) if it it's in progress.
            return bIsRunning || Succeeded;
        }

        /// <summary>
        /// Handle the failure states.
        /// Stop Debug PS if the upload or download was cancelled by the user.
        /// </summary>
        public override void HandleFailureStates()
        {
            bool isCliceled = false;
            bool isProcessInprogress = false;

            lock (_syncroObj)
            {
                isCliceled = _synchupActionCancelled;
                isProcessInprogress = _synchupActionInProgress;
            }

            // If the async download or upload is executing
            // then the overall operation is already started, don't stop anything.
            if (isProcessInprogress)
            {
                return;
            }

            if (isCliceled)
            {
                Manager.ChangeOperation(EVerbs.Stop);
            }

            // This check runs even when the user did not cancel, because being offline stops the
            // operation on its own.
            if (!ConnectedController.IsOnline)
            {
                Manager.ChangeOperation(EVerbs.Stop);
            }            
        }
    }
}
