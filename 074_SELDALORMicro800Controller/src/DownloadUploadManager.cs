namespace SELDALOR.Micro800Controller
{
    using Micro800DeviceDetailsDataModel = global::TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
    using Micro800DeviceDetailsMetadata = global::TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using InfoModelBase = global::TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

    /// <summary>
    /// Drives one user action at a time (download, upload, debug, build, online change) through a
    /// chain of IState objects. Each step asks the current state for a transaction to run, then for
    /// the state to move to. All mutable flags are read and written under stateLock_, so the
    /// transaction manager's thread and UI callers see consistent values.
    /// </summary>
    public class DownloadUploadManager
    {
        /// <summary>
        /// One logger shared by every instance, named after the declaring type.
        /// </summary>
        private static SELDALOR.Logger.CCWLogger logger_ = SELDALOR.Logger.CCWLogger.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Used by Platform FSM to decide whether to initiate user action or not.
        /// </summary>
        private bool _initPreconditionOk;
        /// <summary>
        /// The controller all mode changes, status reads and online notifications go through. It is
        /// set once in the constructor.
        /// </summary>
        public ConnectedController Controller
        {
            get;
            private set;
        }

        /// <summary>
        /// Transaction manager used for internal controller to PC communication.
        /// </summary>
        private SELDALOR.TransactionManager.TransactionManager xMgr_;

        /// <summary>
        /// The state machine uses this state to determine its current state.
        /// </summary>
        private IState state_;

        /// <summary>
        /// Object used to synchronize access to member variables.
        /// </summary>
        private object stateLock_;

        /// <summary>
        /// User action transaction to be performed.
        /// </summary>
        private SELDALOR.TransactionManager.ITransaction xaction_;

        /// <summary>
        /// User action operation to be performed.
        /// </summary>
        public eVerbs operation_;

        /// <summary>
        /// Whether or not the controller status is up to date.
        /// </summary>
        private bool controllerStatusIsOK_;

        /// <summary>
        /// Accesses the current controller status.
        /// </summary>
        private Micro800DeviceDetailsDataModel.SystemStatus controllerStatus_;

        /// <summary>
        /// Whether of not a device information exchange was completed.
        /// </summary>
        private bool deviceInfoXchgCompleted_;

        /// <summary>
        /// Whether or not the state machine should yield the FSM
        /// to an ZalveLia operation (download or upload).
        /// </summary>
        private bool yieldToZalveLia_;

        /// <summary>
        /// Whether or not involvement in the ZalveLia operation
        /// has been completed.
        /// </summary>
        private bool yieldOperationCompleted_;

        /// <summary>
        /// Whether or not the user has been offered the option to change modes.
        /// This is only really important for downloads.
        /// </summary>
        private bool modeChangeOptionOffered_;

        /// <summary>
        /// What is the user trying to do?
        /// </summary>
        private InfoModelBase.UserAction currentUserAction_;

        /// <summary>
        /// The current state of the user acknowledgement
        /// (okay to upload or download, etc).
        /// </summary>
        private bool userOk_;

        /// <summary>
        /// Determines if the controller is out of the box.
        /// </summary>
        private bool outOfBoxUpload_;

        /// <summary>
        /// Used to determine whether or not we re-discover 
        /// the devices after an upload is finished.
        /// </summary>
        private bool discoverAfterUpload_;

        /// <summary>
        /// private field which indicates the password has been evaluated and is ok for download.
        /// </summary>
        private bool _passwordOkForDownload;

        /// <summary>
        /// Accesses the user action which is currently in progress.
        /// </summary>
        public InfoModelBase.UserAction CurrentUserAction
        {
            get
            {
                lock (this.stateLock_)
                {
                    return this.currentUserAction_;
                }
            }
        }

        /// <summary>
        /// Provides access to the state machine's current operation.
        /// </summary>
        public eVerbs StateMachineOperation
        {
            get
            {
                lock (this.stateLock_)
                {
                    return this.operation_;
                }
            }
        }

        /// <summary>
        /// Provides access to whether or not the device info exchange 
        /// was completed.
        /// </summary>
        public bool DeviceInfoXchgCompleted
        {
            get
            {
                lock (this.stateLock_)
                {
                    return this.deviceInfoXchgCompleted_;
                }
            }
        }

        /// <summary>
        /// Provides access to whether or not the state machine 
        /// should yield to ZalveLia.
        /// </summary>
        public bool YieldToZalveLia
        {
            get
            {
                lock (this.stateLock_)
                {
                    return this.yieldToZalveLia_;
                }
            }
        }

        /// <summary>
        /// Provides access to whether or not the yield operation is complete.
        /// </summary>
        public bool YieldOperationCompleted
        {
            get
            {
                lock (this.stateLock_)
                {
                    return this.yieldOperationCompleted_;
                }
            }
        }

        /// <summary>
        ///  Provides access to whether or not the controller has passwords
        ///  feature enabled, and the current password is ok for download. 
        /// </summary>
        public bool PasswordOkForDownload
        {
            get
            {
                lock (this.stateLock_)
                {
                    return this._passwordOkForDownload;
                }
            }
        }
        /// <summary>
        /// Provides access to the message describing a failed download.
        /// </summary>
        public string DownloadFailureMessage
        {
            get;
            private set;
        }

        /// <summary>
        /// Provides access to whether or not a download failed.
        /// </summary>
        public bool IsDownloadFailed
        {
            get;
            private set;
        }
        public int DownloadOptions { get; set; }
        public int UploadOptions { get; set; }

        /// <summary>
        /// Provides access to the init precondition status.
        /// </summary>
        public bool InitPreconditionOk
        {
            get
            {
                lock (this.stateLock_)
                {
                    return this._initPreconditionOk;
                }
            }

            internal set
            {
                lock (this.stateLock_)
                {
                    this._initPreconditionOk = value;
                }
            }
        }

        /// <summary>
        /// Provides access to whether or not the user has acknowledged 
        /// proceeding with the current action.
        /// </summary>
        public bool UserOk
        {
            get
            {
                lock (stateLock_)
                {
                    return this.userOk_;
                }
            }
        }

        /// <summary>
        /// Provides access to whether or not the user has acknowledged
        /// out of box upload.
        /// </summary>
        public bool IsOutOfBoxUpload
        {
            get
            {
                lock (this.stateLock_)
                {
                    return this.outOfBoxUpload_;
                }
            }
        }

        /// <summary>
        /// Provides a way for determining if the devices need to be re-discovered
        /// after an upload finishes.
        /// </summary>
        public bool DiscoverAfterUpload
        {
            get
            {
                lock (this.stateLock_)
                {
                    return this.discoverAfterUpload_;
                }
            }
        }

        /// <summary>
        /// Provides access to the controller status.
        /// </summary>
        public Micro800DeviceDetailsDataModel.SystemStatus ControllerStatus
        {
            get
            {
                lock (stateLock_)
                {
                    return controllerStatus_;
                }
            }
        }
        /// <summary>
        /// Provides access to whether or not the controller status is valid.
        /// </summary>
        public bool ControllerStatusIsOK
        {
            get
            {
                lock (stateLock_)
                {
                    return this.controllerStatusIsOK_;
                }
            }
        }

        /// <summary>
        /// Provides access to whether or not the user has been offered
        /// the option to change modes.
        /// </summary>
        public bool ModeChangeOptionOffered
        {
            get
            {
                lock (this.stateLock_)
                {
                    return this.modeChangeOptionOffered_;
                }
            }
        }

        /// <summary>
        /// Constructs a new DownloadUploadManager.
        /// </summary>
        /// <param name="controller">Controller to use for PC to controller and 
        /// controller to PC communications.</param>
        public DownloadUploadManager(ConnectedController controller)
        {
            // stateLock_ must exist before ResetInternal and before any property getter runs,
            // because every getter locks on it.
            this.Controller = controller;
            this.xMgr_ = new SELDALOR.TransactionManager.TransactionManager();
            this.operation_ = eVerbs.Stop;
            this.stateLock_ = new object();
            // Every manager starts in Idle with operation Stop. InitiateUserAction only accepts a
            // new action from that combination.
            this.state_ = new Idle(this);
            // Called without taking the lock because no other thread can reach this instance until
            // the constructor returns.
            ResetInternal();
        }

        /// <summary>
        /// Provides access to whether or not user initiated action is 
        /// currently in progress.
        /// </summary>
        public bool InProgress
        {
            get
            {
                lock (stateLock_)
                {
                    return this.state_.InProgress;
                }
            }
        }

        /// <summary>
        /// Provides access to the user action currently in progress if the
        /// DownloadUploadManager is busy.
        /// </summary>
        public InfoModelBase.UserAction InProgressUserAction
        {
            get
            {
                lock (stateLock_)
                {
                    // When nothing is running this reports ControllerStatusAction instead of the
                    // stale field, so callers never see a finished action as current.
                    return
                        this.state_.InProgress ?
                        this.currentUserAction_ : InfoModelBase.UserAction.Idle;
                }
            }
        }

        /// <summary>
        /// Used to signal any client interested in whether or not
        /// the state machine is currently busy.
        /// </summary>
        public event System.EventHandler InProgressChanged;

        /// <summary>
        /// Called when a state change has been made that changes the 
        /// busy down loading state.
        /// </summary>
        protected virtual void OnInProgressChanged(System.EventArgs e)
        {
            // The handler is copied into a local before the null check. A subscriber that detaches
            // between the check and the call then cannot leave a null delegate to invoke.
            System.EventHandler ef = null;
            System.Threading.Interlocked.Exchange(ref ef, InProgressChanged);
            if (ef != null)
            {
                // Raised on the thread that called ChangeState, outside stateLock_, so handlers
                // may call back into the manager's locked getters without deadlocking.
                ef(this, e);
            }
        }
        /// <summary>
        /// Starts the download user action.
        /// </summary>
        /// <returns>Whether or not the action was initiated.</returns>
        public bool StartDownload()
        {
            InfoModelBase.UserAction ua = InfoModelBase.UserAction.Download;
            return this.InitiateUserAction(ua);
        }

        /// <summary>
        /// Finishes the download.  Called on the ZalveLia Operation Complete
        /// event after a yield (offline) has been issued.
        /// </summary>
        /// <returns>Whether or not the operation was successfully completed.</returns>
        public bool FinishDownload()
        {
            // Every Finish method goes through the same path with terminate false. The state
            // machine, not the caller, decides what runs next from the current user action.
            return this.FinishOrTerminateOperationAfterYielding(false);
        }

        /// <summary>
        /// Starts the upload user action.
        /// </summary>
        /// <returns>Whether or not the action was initiated.</returns>
        public bool StartUpload()
        {
            InfoModelBase.UserAction ua = InfoModelBase.UserAction.Upload;
            return this.InitiateUserAction(ua);
        }

        /// <summary>
        /// Finishes the upload.  Called on the ZalveLia Operation Complete
        /// event after a yield (offline) has been issued.
        /// </summary>
        /// <returns>Whether or not the operation was successfully completed.</returns>
        public bool FinishUpload()
        {
            return this.FinishOrTerminateOperationAfterYielding(false);
        }

        /// <summary>
        /// Starts the debug mode user action.
        /// </summary>
        /// <returns>Whether or not the action was initiated.</returns>
        public bool StartDebug()
        {
            InfoModelBase.UserAction ua = InfoModelBase.UserAction.Debug;
            return this.InitiateUserAction(ua);
        }

        /// <summary>
        /// Finishes the debug.  Called on the ZalveLia Operation Complete
        /// event after a yield (offline) has been issued.
        /// </summary>
        /// <returns>Whether or not the operation was successfully completed.</returns>
        public bool FinishDebug()
        {
            return this.FinishOrTerminateOperationAfterYielding(false);
        }

        /// <summary>
        /// Starts the build user action.
        /// </summary>
        /// <returns>Whether or not the action was initiated.</returns>
        public bool StartBuild()
        {
            InfoModelBase.UserAction ua = InfoModelBase.UserAction.Build;
            return this.InitiateUserAction(ua);
        }

        /// <summary>
        /// Finishes the build.  Called on the ZalveLia Operation Complete
        /// event after a yield (offline) has been issued.
        /// </summary>
        /// <returns>Whether or not the operation was successfully completed.</returns>
        public bool FinishBuild()
        {
            return this.FinishOrTerminateOperationAfterYielding(false);
        }

        /// <summary>
        /// Starts the online change user action.
        /// </summary>
        /// <returns>Whether or not the action was initiated.</returns>
        public bool StartOnlineChange()
        {
            InfoModelBase.UserAction ua = InfoModelBase.UserAction.OnlineChange;
            return this.InitiateUserAction(ua);
        }

        /// <summary>
        /// Finishes the online change.  Called on entry into the 
        /// ZalveLiaOperationUnderway state when we are not yielding to ZalveLia.
        /// </summary>
        /// <returns>Whether or not the operation was successfully completed.</returns>
        public bool FinishOnlineChange()
        {
            return this.FinishOrTerminateOperationAfterYielding(false);
        }

        /// <summary>
        /// Cancels or terminates the user action currently in progress.
        /// </summary>
        /// <returns>Whether or not the operation was successfully terminated.</returns>
        public bool Terminate()
        {
            // Same path as the Finish methods, but with terminate true: the operation is switched
            // to Stop, so the popped transaction leads back to Idle.
            return this.FinishOrTerminateOperationAfterYielding(true);
        }

        /// <summary>
        /// Sets the message to show the user as to why the download failed.
        /// </summary>
        /// <param name="message"></param>
        public void SetDownloadFailed(string message)
        {
            // Both values are written under the lock so a reader never sees the failure flag
            // without its message. InitiateUserAction clears both at the start of the next action.
            lock (this.stateLock_)
            {
                this.IsDownloadFailed = true;
                this.DownloadFailureMessage = message;
            }
        }

        /// <summary>
        /// Initiates any user action.
        /// </summary>
        /// <param name="newUserAction">The type of user action to 
        /// initiate (download, upload, etc.)</param>
        /// <returns>Whether or not the user action was initiated.</returns>
        private bool InitiateUserAction(InfoModelBase.UserAction newUserAction)
        {
            // Local copies let the logging and xMgr_.Run happen outside the lock while still
            // reporting the values seen inside it.
            eVerbs operation;
            InfoModelBase.UserAction curUserAction;
            SELDALOR.TransactionManager.ITransaction xact = null;
            bool operationInitiated = false;
            lock (this.stateLock_)
            {
                // A failure message from the previous action is cleared even when this call is
                // refused as busy.
                this.IsDownloadFailed = false;
                this.DownloadFailureMessage = string.Empty;
                operation = this.operation_;
                curUserAction = this.currentUserAction_;

                // We're either busy or not ... if we're busy then abort
                // the user action, else bring up the busy dialog.
                if (curUserAction == InfoModelBase.UserAction.Idle
                    && operation == eVerbs.Stop)
                {
                    // The action and Go are stored before asking for a transaction, because
                    // Idle.NextTransaction reads both to decide whether to return an
                    // InitTransaction.
                    this.currentUserAction_ = newUserAction;
                    this.operation_ = eVerbs.Go;
                    // A null result means the current state would not start this action, for
                    // example a value outside the DownloadAction..OnlineChangeAction range in
                    // Idle.
                    xact = this.NextTransaction();
                    if (xact != null)
                    {
                        curUserAction = this.currentUserAction_;
                        operation = operation_;
                        operationInitiated = true;
                    }
                    else // xact == NULL
                    {
                        // Restores the previous values so a refused request leaves the manager
                        // exactly as it was and still accepts the next attempt.
                        this.currentUserAction_ = curUserAction;
                        this.operation_ = operation;
                    }
                }
            } // lock (this.stateLock_)
            if (operationInitiated)
            {
                logger_.DebugFormat("Initiating {0} current operation is {1}.",
                    new object[]{curUserAction.ToString(),operation.ToString()});
                // Runs outside stateLock_. The transaction manager calls back into ChangeState and
                // NextTransaction, which take the same lock.
                this.xMgr_.Run(xact); // Kickstart the state machine.
            }
            else
            {
                logger_.DebugFormat(
                    "Unable to start {0} - BUSY ({1} operation is {2}).",
                    new object[]{newUserAction.ToString(), curUserAction.ToString(), operation.ToString()});
            }
            return operationInitiated;
        }

        /// <summary>
        /// Sets the verb every state consults: Go continues, Skip bypasses the wait for ZalveLia,
        /// Stop and Restart lead back to Idle. The log reads the old value before the lock is
        /// taken, so it may differ from what is overwritten.
        /// </summary>
        public void ChangeOperation(eVerbs newOperation)
        {
            logger_.DebugFormat("Change operation from {0} to {1}",
                this.StateMachineOperation.ToString(), newOperation.ToString());
            lock (this.stateLock_)
            {
                this.operation_ = newOperation;
            }
        }

        /// <summary>
        /// Used to change the current state of the DownloadUploadManager.
        /// </summary>
        /// <returns>Whether or not the state machine's current state changed.</returns>
        public bool ChangeState()
        {
            // Asks the current state for its successor and then keeps three side effects in step
            // with the transition: the busy event, the IsOnlineChanged subscription, and the reset
            // on return to Idle.
            InfoModelBase.UserAction currentUserAction;
            IState curState;
            IState nextState;
            string userActionName;
            bool stateChanged;
            bool fireEvent = false;
            lock (this.stateLock_)
            {
                currentUserAction = this.currentUserAction_;
                curState = this.state_;
                // NextState reads the manager's locked properties. This works inside the lock only
                // because Monitor locks are re-entrant on the same thread.
                this.state_ = curState.NextState();
                nextState = this.state_;
            } // lock (this.stateLock_)

            userActionName = currentUserAction.ToString();
            // States return this when they cannot advance yet. Reference equality is therefore the
            // test for "no transition".
            stateChanged = ( (nextState != curState) ? true : false );
            if (stateChanged)
            {
                logger_.DebugFormat(
                    "Change {0} state to {1} from {2}.",
                    new object[]{
                    userActionName,
                    nextState.ToString(),
                    curState.ToString()
                    });
            }
            else
            {
                logger_.DebugFormat(
                    "Failed to change {0} state: {1}.",
                    new object[]{userActionName, nextState.ToString()});
            }
            // Checking the type, not stateChanged, means a manager already sitting in Idle also
            // applies the Restart or Stop handling below.
            if (nextState.GetType() == typeof(Idle)) // We jumped to idle.
            {
                lock (this.stateLock_)
                {
                    // On Restart the user action is kept and the operation becomes Go again.
                    // Idle.NextState can then re-enter Init without a new Start call, provided
                    // InitPreconditionOk is set again, since it is not cleared on this path.
                    if (this.operation_ == eVerbs.Restart)
                    {
                        logger_.DebugFormat("{0} user action restarting.",
                            new object[] { userActionName });
                        this.operation_ = eVerbs.Go;
                    }
                    else // stop ...
                    {
                        logger_.DebugFormat("{0} user action stopped.",
                            new object[] { userActionName });
                        // Returning to Stop with ControllerStatusAction is what makes
                        // InitiateUserAction accept a new action.
                        this.operation_ = eVerbs.Stop;
                        this.currentUserAction_ = InfoModelBase.UserAction.Idle;
                        // The busy event fires only on a real transition into Idle, not when Idle
                        // returns itself.
                        fireEvent = stateChanged;
                        // This must mirror the subscription made when leaving Idle below. Build
                        // never subscribes, so it must never unsubscribe either, and every other
                        // action unsubscribes exactly once.
                        if (currentUserAction != InfoModelBase.UserAction.Build)
                        {
                            // if this is not a Build init, 
                            // unsubscribe from IsOnlineChanged event.
                            this.Controller.IsOnlineChanged -= this.Controller_IsOnlineChanged_EventHandler;
                        }
                        // Clears the per-action flags only on the Stop path. A Restart keeps them
                        // for the next pass.
                        this.ResetInternal();
                    }
                } // lock (this.stateLock_)
            }
            else if (stateChanged && curState.GetType() == typeof(Idle))
            {   // Initialized for user action and entered a yielding state.
                fireEvent = true;

                if (currentUserAction != InfoModelBase.UserAction.Build)
                {
                    // While an action is in progress, losing the connection during an ZalveLia
                    // yield terminates the action (see Controller_IsOnlineChanged_EventHandler).
                    // Build does not watch for this.
                    this.Controller.IsOnlineChanged += this.Controller_IsOnlineChanged_EventHandler;
                }
            }
            if(fireEvent)
            {
                logger_.Debug("Firing InProgressChanged event.");
                this.OnInProgressChanged(new System.EventArgs());
            }
            return stateChanged;
        }

        /// <summary>
        /// Used by the FSM to get the next transaction to execute based on the
        /// state it's currently in.
        /// </summary>
        /// <returns>The next transaction to execute.  May be null if the
        /// state machine doesn't want the transaction manager to do anything.</returns>
        public SELDALOR.TransactionManager.ITransaction NextTransaction()
        {
            // May return null, which tells the transaction manager to do nothing until something
            // external drives the machine again.
            lock (this.stateLock_)
            {
                return this.state_.NextTransaction();
            }
        }

        /// <summary>
        /// Used to cause the FSM to return to Idle no matter what 
        /// the current state is.
        /// </summary>
        public void CauseJumpToIdle()
        {
            // Only the flags are reset here; state_ itself is not replaced by this method. The
            // nested lock in Reset is re-entrant on this thread.
            lock (this.stateLock_)
            {
                if (this.state_.GetType() != typeof(Idle))
                {
                    logger_.Debug("Returning to Idle");
                    this.Reset();
                }
            }
        }

        /// <summary>
        /// Used by a state that wants to jump past its normal successor on Skip. The Skip is turned
        /// back into Go so the target state proceeds through its normal Go branches rather than
        /// skipping again.
        /// </summary>
        public IState SkipToSpecificState(IState nextState)
        {
            if (StateMachineOperation == eVerbs.Skip)
            {
                this.ChangeOperation(eVerbs.Go);
            }
            return nextState;
        }

        /// <summary>
        /// Updates the status of the controller.  If fireEvents is true,
        /// then any subscribed to events will be fired based on the update.
        /// </summary>
        /// <param name="fireEvents">Whether or not subscribed to events should
        /// be fired based on the controller update.</param>
        /// <returns>Whether or not the controller status were updated.</returns>
        internal bool UpdateControllerStatus(bool fireEvents)
        {
            // Status is cached only when the upload succeeds. On failure the last known status
            // stays in controllerStatus_ and only the OK flag drops to false, so the mode checks
            // below keep working from old data.
            if (this.Controller.UploadSystemStatus(fireEvents))
            {
                lock (stateLock_)
                {
                    this.controllerStatus_ = this.Controller.CurrentSystemStatus;
                    this.controllerStatusIsOK_ = true;
                } // lock (stateLock_)
                logger_.DebugFormat(
                    "UpdateControllerStatus: current InternalSysMode is {0}, mech sw position is {1}",
                    new object[] { this.controllerStatus_.InternalControllerMode.ToString(),
                        this.controllerStatus_.MechanicalSwitchPosition.ToString() });
            }
            else
            {
                lock (stateLock_)
                {
                    this.controllerStatusIsOK_ = false;
                } // lock (stateLock_)
                logger_.DebugFormat(
                    "UpdateControllerStatus - FAILED: last known InternalSysMode is {0}, mech sw position is {1}",
                        new object[] { 
                        this.controllerStatus_.InternalControllerMode.ToString(),
                        this.controllerStatus_.MechanicalSwitchPosition.ToString() });
            }
            // Read outside the lock. The value returned is whatever the flag holds at that moment,
            // normally the value just written above.
            return this.controllerStatusIsOK_;
        }

        /// <summary>
        /// Sets the controller to program mode.
        /// </summary>
        public void SetControllerToProgram()
        {
            // Passing false for the second argument applies to both soft-mode changes here.
            // Neither method waits for or reads back the new mode; callers rely on a later
            // UpdateControllerStatus.
            this.Controller.SetControllerSoftMode(InfoModelBase.SoftModeChange.Program, false);
        }

        /// <summary>
        /// Sets the controller to run mode.
        /// </summary>
        public void SetControllerToRun()
        {
            this.Controller.SetControllerSoftMode(InfoModelBase.SoftModeChange.Run, false);
        }

        /// <summary>
        /// Sets the controller to download mode and updates its status.
        /// </summary>
        public void SetControllerToDownload()
        {
            // Status is refreshed, with events fired, only when the controller accepted the
            // change. On refusal the cached status is left as it was.
            if (this.Controller.SetControllerToDownload())
            {
                this.UpdateControllerStatus(true);
            }
        }

        /// <summary>
        /// Sets the flag so we only offer the mode change option once.
        /// </summary>
        public void SetModeChangeOptionOffered()
        {
            // Once set, this stays true until ResetInternal. ControllerModeHasBeenChanged treats
            // it as the user having answered the mode-change prompt.
            lock (this.stateLock_)
            {
                this.modeChangeOptionOffered_ = true;
            }
        }

        /// <summary>
        /// Used to determine if an online change action needs a retry, either
        /// after switching to the correct mode or only for a retry instance.
        /// </summary>
        /// <returns>Whether or not an online change action requires a retry.</returns>
        public bool OnlineChangeActionNeedsRetry()
        {
            bool actionNeedsRetry = false;
            lock (this.stateLock_)
            {
                // A retry is needed when the controller is faulted, or when it is not in download
                // and the mechanical switch is in a hard-run position. NonHardRunMode waits on the
                // same switch test.
                if (this.controllerStatus_.IsFaulted ||
                    (!this.controllerStatus_.IsInDownload && 
                        Micro800DeviceDetailsMetadata.PPICDConstants.IsHardRun(
                        this.controllerStatus_.MechanicalSwitchPosition)))
                {
                    actionNeedsRetry = true;
                }
            }
            return actionNeedsRetry;
        }

        /// <summary>
        /// Determines whether or not a download action will require a change
        /// to program mode.
        /// </summary>
        /// <returns>Whether or not a download action needs to change modes.</returns>
        public bool DownloadActionNeedsProgramModeChange()
        {
            bool modeChangeNeeded = false;
            lock (this.stateLock_)
            {
                // Either download or program mode is enough to proceed. A mode change is asked for
                // only when the controller is in neither.
                if (!this.controllerStatus_.IsInDownload &&
                    !this.controllerStatus_.IsInProgramMode)
                {
                    modeChangeNeeded = true;
                }
            }
            return modeChangeNeeded;
        }

        /// <summary>
        /// Determines if the controller is ready for a download.
        /// </summary>
        /// <returns>Whether or not the controller is ready for a download.</returns>
        public bool ReadyForDownload()
        {
            bool ready = false;
            lock (this.stateLock_)
            {
                // Uses the cached status, so the answer is only as fresh as the last successful
                // UpdateControllerStatus.
                if (this.controllerStatus_.IsInDownload)
                {
                    ready = true;
                }
            }
            return ready;
        }

        /// <summary>
        /// Determines whether or not the controller is ready for 
        /// any download related user action to be executed.
        /// </summary>
        /// <remarks>GUI will have fired the event with info about
        /// what actually needs to happen (e.g. mode change).  This 
        /// lets us know the event was responded to.</remarks>
        /// <returns>Whether or not we can actually execute.</returns>
        public bool ControllerModeHasBeenChanged()
        {
            bool modeChanged = false;
            lock (this.stateLock_)
            {
                // In local the PC cannot change modes, so there is nothing to wait for. In remote
                // the flag set by SetModeChangeOptionOffered is the signal that the GUI has
                // handled the prompt.
                if (!this.controllerStatus_.InRemote)
                {
                    modeChanged = true; // No need to change modes if we're in local.
                }
                else // In remote ... has the mode been changed?
                {
                    modeChanged = this.modeChangeOptionOffered_;
                }
            }
            return modeChanged;
        }

        /// <summary>
        /// Sets whether or not the device info exchange was completed.
        /// </summary>
        public void SetDeviceInfoXchgCompleted()
        {
            lock (stateLock_)
            {
                this.deviceInfoXchgCompleted_ = true;
            }
        }

        /// <summary>
        /// Sets whether or not to yield FSM to ZalveLia.
        /// </summary>
        public void SetYieldToZalveLia()
        {
            // The Set methods below only ever set their flags to true. ResetInternal is the only
            // place they return to false.
            lock (stateLock_)
            {
                this.yieldToZalveLia_ = true;
            }
        }

        /// <summary>
        /// Sets whether or not yielding to ZalveLia's operation is complete.
        /// </summary>
        public void SetYieldOperationComplete()
        {
            lock (this.stateLock_)
            {
                this.yieldOperationCompleted_ = true;
            }
        }

        /// <summary>
        /// Sets whether or not it is okay for a user action.
        /// </summary>
        public void SetUserOkay()
        {
            lock (this.stateLock_)
            {
                this.userOk_ = true;
            }
        }

        /// <summary>
        /// Sets whether or not the user has read the out of box warning and
        /// acknowledged ok to proceed with the upload.
        /// </summary>
        public void SetOutOfBoxUpload()
        {
            lock (this.stateLock_)
            {
                this.outOfBoxUpload_ = true;
            }
        }

        /// <summary>
        /// Used by clients that want to tell the download/upload manager
        /// whether or not it should re-discover the devices after a 
        /// successful upload.
        /// </summary>
        public void SetDiscoverAfterUpload()
        {
            lock (this.stateLock_)
            {
                this.discoverAfterUpload_ = true;
            }
        }
        
        public void SetControllerPasswordOkForDownload()
        {
            lock (this.stateLock_)
            {
                this._passwordOkForDownload = true;
            }
        }

        /// <summary>
        /// Sets the next transaction to run.  For WAITING states that initiate
        /// user action, this is the transaction the state machine executes
        /// the next time around the PROCESSING loop.
        /// </summary>
        /// <param name="xaction">Transaction to perform next.</param>
        public void PushTransaction(SELDALOR.TransactionManager.ITransaction xaction)
        {
            // A single slot, not a queue. A second push before a pop replaces the first
            // transaction.
            lock (this.stateLock_)
            {
                logger_.DebugFormat("Push {0} transaction {1}.",
                    new object[] { currentUserAction_.ToString(),
                        (xaction != null ? xaction.ToString() : string.Empty) });
                this.xaction_ = xaction;
            }
        }

        /// <summary>
        /// Called by the WAITING state to get the next transaction to execute
        /// in the PROCESSING state.
        /// </summary>
        /// <returns></returns>
        public SELDALOR.TransactionManager.ITransaction PopTransaction()
        {
            lock (this.stateLock_)
            {
                logger_.DebugFormat("Pop {0} transaction {1}.",
                    new object[] { currentUserAction_.ToString(),
                        (xaction_ != null ? xaction_.ToString() : string.Empty) });
                // The slot is not cleared by popping, so popping twice returns the same
                // transaction until ResetInternal or another push.
                return this.xaction_;
            }
        }

        /// <summary>
        /// Resets the download and upload manager to its initial state.
        /// </summary>
        public void Reset()
        {
            // Public entry point that takes the lock. The constructor and ChangeState call
            // ResetInternal directly because they are already safe to do so.
            lock (this.stateLock_)
            {
                this.ResetInternal();
            }
        }

        /// <summary>
        /// Resets critical members to initial values.
        /// </summary>
        private void ResetInternal()
        {
            // Callers must hold stateLock_ or be in the constructor. state_, operation_,
            // currentUserAction_ and DownloadOptions are left untouched, so ChangeState clears
            // those separately.
            this.controllerStatusIsOK_ = false;
            // A fresh default status replaces the cached one, so the mode checks see no download
            // or program mode until the next successful update.
            this.controllerStatus_ = new Micro800DeviceDetailsDataModel.SystemStatus();
            this.deviceInfoXchgCompleted_ = false;
            this.yieldToZalveLia_ = false;
            this.yieldOperationCompleted_ = false;
            this.modeChangeOptionOffered_ = false;
            this._passwordOkForDownload = false;
            this.xaction_ = null;
            this.userOk_ = false;
            this._initPreconditionOk = false;
            this.outOfBoxUpload_ = false;
            this.discoverAfterUpload_ = false;
            // UploadOptions is restored to 3 on every reset; any value a client set before the
            // previous action does not carry over.
            this.UploadOptions = 3;
            logger_.DebugFormat("ResetInternal in state {0}.",
                new object[] { this.currentUserAction_.ToString() });
        }

        /// <summary>
        /// Subscribed only while a non-Build action is in progress. Going offline matters only
        /// between SetYieldToZalveLia and the completion of the yield; outside that window it is
        /// ignored.
        /// </summary>
        private void Controller_IsOnlineChanged_EventHandler(object sender, System.EventArgs e)
        {
            if (!this.Controller.IsOnline &&
                this.yieldToZalveLia_ &&
                !this.yieldOperationCompleted_)
            {
                // Terminate marks the yield as complete and then switches to Stop, so the pushed
                // transaction steers the machine back toward Idle.
                this.Terminate();
            }
        }

        /// <summary>
        /// Shared by every Finish method and Terminate. It only resumes the machine when the
        /// operation is Go and a yield to ZalveLia was started; otherwise it logs and returns false.
        /// </summary>
        private bool FinishOrTerminateOperationAfterYielding(bool terminate)
        {
            bool continueWithTransaction = false;
            InfoModelBase.UserAction curUserAction = this.CurrentUserAction;
            string userAction = curUserAction.ToString();
            logger_.DebugFormat("Finish {0} called with terminate = {1}.",
                new object[] { userAction, terminate.ToString() });
            IState curState;
            eVerbs operation;
            bool yield;
            bool yieldComplete;
            lock (this.stateLock_)
            {
                operation = this.operation_;
                curState = this.state_;
                // Called from the ZalveLia completion path or from the offline handler. Either way
                // the external operation is over, so the yield is marked complete here rather than
                // by the caller.
                if (operation == eVerbs.Go &&
                    this.yieldToZalveLia_ &&
                    !this.yieldOperationCompleted_)
                {
                    // We became offline on our own ... so she's done yielding.
                    this.yieldOperationCompleted_ = true;
                }
                yield = this.yieldToZalveLia_;
                yieldComplete = this.yieldOperationCompleted_;
            } // lock(this.stateLock_
            // Skip, Stop and Restart are all refused here and reported as busy, even though yield
            // and yieldComplete may both be true.
            if (operation == eVerbs.Go)
            {
                if (yield && yieldComplete)
                {
                    // A terminate flips the operation to Stop before the pushed transaction runs,
                    // so states that read the operation take their Stop branch.
                    if (terminate)
                    {
                        logger_.DebugFormat("Finish {0} - the controller went offline - cancel the user action.",
                            new object[]{userAction});
                        this.ChangeOperation(eVerbs.Stop);
                    }
                    else
                    {
                        logger_.DebugFormat("Finish {0} - the ZalveLia operation completed.",
                            new object[]{userAction});
                        // We may have changed spots if we did an edit and download, etc.
                        this.UpdateControllerStatus(false);
                        lock (this.stateLock_)
                        {
                            logger_.DebugFormat(
                                "Finish {0} - current InternalSysMode is {1} MechSwPos is {2} MajorErrorCode is {3}.",
                                new object[]{
                                    userAction,
                                    this.controllerStatus_.InternalControllerMode.ToString(),
                                    this.controllerStatus_.MechanicalSwitchPosition.ToString(),
                                    (!this.controllerStatus_.HasMajorError ? 0 : 
                                        this.controllerStatus_.MajorErrorCode)});
                        } // locK(stateLock_)
                    }
                    // Runs whatever the waiting state pushed before yielding. If nothing was
                    // pushed, a null transaction is passed to the transaction manager.
                    SELDALOR.TransactionManager.ITransaction xact = this.PopTransaction();
                    xMgr_.Run(xact);
                    continueWithTransaction = true;
                }
                else
                {
                    logger_.DebugFormat("Unable to finish {0} - current state is {1}.",
                        new object[]{userAction, curState.GetType().ToString()});
                }
            }
            else
            {
                logger_.DebugFormat("Unable to finish {0} - busy (current operation {1}).",
                    new object[]{userAction, operation.ToString()});
            }
            return continueWithTransaction;
        }


        /// <summary>
        /// ControllerStatusAction and any other value not listed return an empty string.
        /// </summary>
        internal string UserActionAsCaption()
        {
            string userActionCaption = string.Empty;
            switch (this.CurrentUserAction)
            {
                case InfoModelBase.UserAction.Build:
                    userActionCaption = global::SELDALOR.
                        Micro800.Globalization.ControllerStatusRes.DownloadUploadBuildingCaption;
                    break;
                case InfoModelBase.UserAction.Debug:
                    userActionCaption = global::SELDALOR.
                        Micro800.Globalization.ControllerStatusRes.DownloadUploadDebuggingCaption;
                    break;
                case InfoModelBase.UserAction.Download:
                    userActionCaption = global::SELDALOR.
                        Micro800.Globalization.ControllerStatusRes.DownloadUploadDownloadingCaption;
                    break;
                case InfoModelBase.UserAction.OnlineChange:
                    userActionCaption = global::SELDALOR.
                        Micro800.Globalization.ControllerStatusRes.DownloadUploadOnlineChangingCaption;
                    break;
                case InfoModelBase.UserAction.Upload:
                    userActionCaption = global::SELDALOR.
                        Micro800.Globalization.ControllerStatusRes.DownloadUploadUploadingCaption;
                    break;
            }
            return userActionCaption;
        }

        /// <summary>
        /// Same mapping as UserActionAsCaption but using the name resources. Unlisted actions
        /// return an empty string.
        /// </summary>
        internal string UserActionAsName()
        {
            string userActionName = string.Empty;
            switch (this.CurrentUserAction)
            {
                case InfoModelBase.UserAction.Build:
                    userActionName = global::SELDALOR.
                        Micro800.Globalization.ControllerStatusRes.DownloadUploadManagerUserActionNameBuildCaption;
                    break;
                case InfoModelBase.UserAction.Debug:
                    userActionName = global::SELDALOR.
                        Micro800.Globalization.ControllerStatusRes.DownloadUploadManagerUserActionNameDebugCaption;
                    break;
                case InfoModelBase.UserAction.Download:
                    userActionName = global::SELDALOR.
                        Micro800.Globalization.ControllerStatusRes.DownloadUploadManagerUserActionNameDownloadCaption;
                    break;
                case InfoModelBase.UserAction.OnlineChange:
                    userActionName = global::SELDALOR.
                        Micro800.Globalization.ControllerStatusRes.DownloadUploadManagerUserActionNameOnlineChangeCaption;
                    break;
                case InfoModelBase.UserAction.Upload:
                    userActionName = global::SELDALOR.
                        Micro800.Globalization.ControllerStatusRes.DownloadUploadManagerUserActionNameUploadCaption;
                    break;
            }
            return userActionName;
        }

        /// <summary>
        /// Defines the interface each state needs to define.
        /// </summary>
        public interface IState
        {
            /// <summary>
            /// Provides access to the owner of this state.
            /// </summary>
            DownloadUploadManager Manager { get; }

            /// <summary>
            /// Provides access to whether or not the download
            /// is in progress.
            /// </summary>
            bool InProgress { get; }  // property ... not method

            /// <summary>
            /// Used to determine what state to go to next.  This
            /// may involve actual determination using if/else
            /// or switch statements.
            /// </summary>
            /// <returns>The next state to go to.</returns>
            IState NextState();

            /// <summary>
            /// Determine what transaction the next PROCESSING state
            /// should execute.
            /// </summary>
            /// <returns>The next transaction to execute.</returns>
            SELDALOR.TransactionManager.ITransaction NextTransaction();
        } // interface IState

        /// <summary>
        /// When the user is trying to determine what to do, or has determined
        /// that no download action is necessary, we transition to the Idle state.
        /// </summary>
        public class Idle : IState
        {
            public Idle(DownloadUploadManager mgr)
            {
                Manager = mgr;
            }

            /// <summary>
            /// Every state has this pair of constructors. The one taking the previous state copies
            /// its manager, which chains all states to one owner.
            /// </summary>
            public Idle(IState prevState)
            {
                Manager = prevState.Manager;
            }

            public DownloadUploadManager Manager
            {
                get;
                private set;
            }

            public bool InProgress
            {
                get
                {
                    return false;
                }
            }

            public IState NextState()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                // The range test depends on the declaration order of UserAction. A value added
                // between these members would be accepted here and in ZalveLiaOperationUnderway.
                if ((curUserAction >= InfoModelBase.UserAction.Download &&
                     curUserAction <= InfoModelBase.UserAction.OnlineChange))
                {
                    eVerbs operation = this.Manager.StateMachineOperation;
                    // Go alone starts the initialising transaction (see NextTransaction), but the
                    // move to Init waits until InitPreconditionOk is set.
                    if (operation == eVerbs.Go &&
                        this.Manager.InitPreconditionOk)
                    {
                        return new Init(this);
                    }
                }
                return this;
            }

            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                if ((curUserAction >= InfoModelBase.UserAction.Download &&
                     curUserAction <= InfoModelBase.UserAction.OnlineChange))
                {
                    eVerbs operation = this.Manager.StateMachineOperation;
                    if (operation == eVerbs.Go)
                    {
                        // Returned while Idle still holds, so the initialising transaction runs
                        // before Init is entered. InitiateUserAction depends on this being
                        // non-null to accept the action.
                        return new InitTransaction(this.Manager);
                    }
                    return null;
                }
                return null;
            }
        } // public class Idle : IState

        /// <summary>
        /// In the Init state, we prepare for any user action and wait for verification
        /// to proceed with the user action.
        /// </summary>
        public class Init : IState
        {
            public Init(DownloadUploadManager mgr)
            {
                Manager = mgr;
            }

            public Init(IState prevState)
            {
                Manager = prevState.Manager;
            }

            public DownloadUploadManager Manager
            {
                get;
                private set;
            }

            public bool InProgress
            {
                get
                {
                    return true;
                }
            }

            public IState NextState()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                eVerbs operation;
                switch (curUserAction)
                {
                    case InfoModelBase.UserAction.Download:
                        operation = this.Manager.StateMachineOperation;
                        switch (operation)
                        {
                            case eVerbs.Go:
                                // Download waits here while the controller is offline or in
                                // neither download nor program mode. It moves on only once the
                                // cached status shows one of those modes.
                                if (this.Manager.Controller.IsOnline)
                                {
                                    if (this.Manager.ControllerStatus.IsInDownload ||
                                        this.Manager.ControllerStatus.IsInProgramMode)
                                    {
                                        return new ProgramMode(this);
                                    }
                                }
                                break;
                            case eVerbs.Skip:
                                // Skip moves on without checking the controller mode.
                                return new ProgramMode(this);
                            case eVerbs.Stop:
                            case eVerbs.Restart:
                                return new Idle(this);
                        }
                        break;
                    case InfoModelBase.UserAction.Upload:
                        operation = this.Manager.StateMachineOperation;
                        if (operation == eVerbs.Go ||
                            operation == eVerbs.Skip)
                        {
                            return new OkayToProceed(this);
                        }
                        else if (operation == eVerbs.Stop ||
                            operation == eVerbs.Restart)
                        {
                            return new Idle(this);
                        }
                        break;

                    case InfoModelBase.UserAction.OnlineChange:
                        operation = this.Manager.StateMachineOperation;
                        switch (operation)
                        {
                            case eVerbs.Go:
                                // Online change may not go ahead while the mechanical switch is in
                                // hard run. Until it leaves hard run, this state holds.
                                if (this.Manager.Controller.IsOnline &&
                                    !Micro800DeviceDetailsMetadata.PPICDConstants.IsHardRun(this.Manager.ControllerStatus.MechanicalSwitchPosition))
                                {
                                    return new NonHardRunMode(this);
                                }
                                break;
                            case eVerbs.Skip:
                                return new NonHardRunMode(this);
                            case eVerbs.Stop:
                            case eVerbs.Restart:
                                return new Idle(this);
                        }
                        break;

                    case InfoModelBase.UserAction.Debug:
                    case InfoModelBase.UserAction.Build:
                        operation = this.Manager.StateMachineOperation;
                        if (operation == eVerbs.Go ||
                            operation == eVerbs.Skip)
                        {
                            return new ZalveLiaOperationUnderway(this);
                        }
                        else if (operation == eVerbs.Stop ||
                            operation == eVerbs.Restart)
                        {
                            return new Idle(this);
                        }
                        break;
                }
                return this;
            }

            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                switch (curUserAction)
                {
                    case InfoModelBase.UserAction.Download:
                        // Restart and Skip have no transaction here and fall through to null. Only
                        // Go and Stop produce work.
                        switch (this.Manager.StateMachineOperation)
                        {
                            case eVerbs.Go:
                                return new ProgramModeTransaction(Manager);
                            case eVerbs.Stop:
                                return new IdleTransaction(Manager);
                        }
                        break;
                    case InfoModelBase.UserAction.Upload:
                        switch (this.Manager.StateMachineOperation)
                        {
                            case eVerbs.Go:
                                return new OkayTransaction(Manager);
                            case eVerbs.Stop:
                                return new IdleTransaction(Manager);
                        }
                        break;
                    case InfoModelBase.UserAction.Build:
                        switch (this.Manager.StateMachineOperation)
                        {
                            case eVerbs.Go:
                                // Build's first transaction is the offline yield variant, unlike
                                // debug and online change which use YieldToZalveLiaTransaction.
                                return new YieldToZalveLiaOfflineTransaction(Manager);
                            case eVerbs.Stop:
                                return new IdleTransaction(Manager);
                        }
                        break;
                    case InfoModelBase.UserAction.OnlineChange:
                        switch (this.Manager.StateMachineOperation)
                        {
                            case eVerbs.Go:
                                return new DownloadUpload.NonHardRunModeTransaction(Manager);
                            case eVerbs.Stop:
                                return new IdleTransaction(Manager);
                        }
                        break;
                    case InfoModelBase.UserAction.Debug:
                        switch (this.Manager.StateMachineOperation)
                        {
                            case eVerbs.Go:
                                return new YieldToZalveLiaTransaction(Manager);
                            case eVerbs.Stop:
                                return new IdleTransaction(Manager);
                        }
                        break;
                }
                return null;
            }
        } // public class Init : IState

        /// <summary>
        /// Holds an online change while the mechanical switch is in hard run. It continues to
        /// ZalveLiaOperationUnderway as soon as the cached status shows otherwise.
        /// </summary>
        public class NonHardRunMode : IState
        {
            public NonHardRunMode(DownloadUploadManager mgr)
            {
                Manager = mgr;
            }

            public NonHardRunMode(IState prevState)
            {
                Manager = prevState.Manager;
            }

            public DownloadUploadManager Manager
            {
                get;
                private set;
            }

            public bool InProgress
            {
                get
                {
                    return true;
                }
            }

            public IState NextState()
            {
                InfoModelBase.UserAction curUserAction = Manager.CurrentUserAction;
                if (curUserAction == InfoModelBase.UserAction.OnlineChange)
                {
                    eVerbs operation = Manager.StateMachineOperation;
                    if (operation == eVerbs.Stop ||
                        operation == eVerbs.Restart)
                    {
                        return new Idle(this);
                    }
                    // Wait here while the controller is in HARD RUN mode.
                    if (!Micro800DeviceDetailsMetadata.PPICDConstants.IsHardRun(Manager.ControllerStatus.MechanicalSwitchPosition))
                    {
                        return new ZalveLiaOperationUnderway(this);
                    }
                }
                return this;
            }

            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
                InfoModelBase.UserAction curUserAction = Manager.CurrentUserAction;
                if (curUserAction == InfoModelBase.UserAction.OnlineChange)
                {
                    switch (Manager.StateMachineOperation)
                    {
                        case eVerbs.Go:
                            return new YieldToZalveLiaTransaction(Manager);
                        case eVerbs.Stop:
                            return new IdleTransaction(Manager);
                    }
                }
                return null;
            }
        }  // public class NonHardRunMode : IState

        /// <summary>
        /// The controller knows the PC wants to transition it to program mode,
        /// if possible.  This state signals the platform when the controller has
        /// entered program mode, or is in it already.
        /// </summary>
        public class ProgramMode : IState
        {
            public ProgramMode(DownloadUploadManager mgr)
            {
                Manager = mgr;
            }

            public ProgramMode(IState prevState)
            {
                Manager = prevState.Manager;
            }

            public DownloadUploadManager Manager
            {
                get;
                private set;
            }

            public bool InProgress
            {
                get
                {
                    return true;
                }
            }

            public IState NextState()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                if (curUserAction == InfoModelBase.UserAction.Download)
                {
                    switch (this.Manager.StateMachineOperation)
                    {
                        case eVerbs.Go:
                            // Program mode alone lets the action reach this state, but only
                            // download mode lets it leave on Go.
                            if (this.Manager.ControllerStatus.IsInDownload)
                            {
                                return new DownloadMode(this);
                            }
                            break;

                        case eVerbs.Skip:
                            return new DownloadMode(this);
                        // Just enter Idle if need be.    
                        case eVerbs.Stop:
                        case eVerbs.Restart:
                            return new Idle(this);
                    }
                }
                return this;
            }

            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                if (curUserAction == InfoModelBase.UserAction.Download)
                {
                    switch (Manager.StateMachineOperation)
                    {
                        case eVerbs.Go:
                            return new DownloadModeTransaction(Manager);
                        case eVerbs.Stop:
                            return new IdleTransaction(Manager);
                    }
                }
                return null;
            }
        } // public class ProgramMode : IState

        /// <summary>
        /// The controller knows the PC wants to transition it to download mode,
        /// if possible.  This state signals the platform when the controller has
        /// entered download mode, or is in it already.
        /// </summary>
        public class DownloadMode : IState
        {
            public DownloadMode(DownloadUploadManager mgr)
            {
                Manager = mgr;
            }

            public DownloadMode(IState prevState)
            {
                Manager = prevState.Manager;
            }

            public DownloadUploadManager Manager
            {
                get;
                private set;
            }

            public bool InProgress
            {
                get
                {
                    return true;
                }
            }

            public IState NextState()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                if (curUserAction == InfoModelBase.UserAction.Download)
                {
                    switch (this.Manager.StateMachineOperation)
                    {
                        case eVerbs.Go:
                            // A major error holds the download in this state even when the
                            // controller reports download mode.
                            if (this.Manager.ControllerStatus.IsInDownload &&
                                !this.Manager.ControllerStatus.HasMajorError)
                            {
                                return new ExchangeDeviceInfo(this);
                            }
                            break;

                        case eVerbs.Skip:
                            return new ExchangeDeviceInfo(this);
                        // Just enter Idle if need be.    
                        case eVerbs.Stop:
                        case eVerbs.Restart:
                            return new Idle(this);
                    }
                } // if (userAction == DownloadAction)
                return this;
            }

            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                if (curUserAction == InfoModelBase.UserAction.Download)
                {
                    switch (this.Manager.StateMachineOperation)
                    {
                        case eVerbs.Go:
                            return new DeviceInfoDownloadTransaction(Manager);
                        case eVerbs.Stop:
                            return new IdleTransaction(Manager);
                    }
                }
                return null;
            }
        } // public class DownloadMode : IState

        /// <summary>
        /// The state where we exchange device information with the controller.
        /// </summary>
        public class ExchangeDeviceInfo : IState
        {
            public ExchangeDeviceInfo(DownloadUploadManager mgr)
            {
                Manager = mgr;
            }

            public ExchangeDeviceInfo(IState prevState)
            {
                Manager = prevState.Manager;
            }

            public DownloadUploadManager Manager
            {
                get;
                private set;
            }

            public bool InProgress
            {
                get
                {
                    return true;
                }
            }

            public IState NextState()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                eVerbs operation;
                switch (curUserAction)
                {
                    case InfoModelBase.UserAction.Download:
                        operation = this.Manager.StateMachineOperation;
                        switch (operation)
                        {
                            case eVerbs.Go:
                                // SetYieldToZalveLia, normally from the device info transaction, is
                                // the signal to hand the download over to ZalveLia.
                                if (this.Manager.YieldToZalveLia)
                                {
                                    return new ZalveLiaOperationUnderway(this);
                                }
                                break;

                            // Unlike earlier states, Skip here ends the download in Idle instead
                            // of bypassing a step.
                            case eVerbs.Skip:
                            case eVerbs.Stop:
                            case eVerbs.Restart:
                                return new Idle(this);
                        }
                        break;
                    case InfoModelBase.UserAction.Upload:
                        operation = this.Manager.StateMachineOperation;
                        switch (operation)
                        {
                            case eVerbs.Go:
                                return new UploadDownloadLogicalValues(this);

                            case eVerbs.Skip:
                            case eVerbs.Stop:
                            case eVerbs.Restart:
                                return new Idle(this);
                        }
                        break;
                }
                return this;
            }

            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                eVerbs operation;
                switch (curUserAction)
                {
                    case InfoModelBase.UserAction.Download:
                        operation = this.Manager.StateMachineOperation;
                        switch (operation)
                        {
                            case eVerbs.Go:
                                // Both download cases fall into YieldToZalveLiaTransaction, while
                                // Restart has no transaction and returns null.
                                return new YieldToZalveLiaTransaction(Manager);
                            case eVerbs.Skip:
                            case eVerbs.Stop:
                                return new IdleTransaction(Manager);
                        }
                        break;
                    case InfoModelBase.UserAction.Upload:
                        operation = this.Manager.StateMachineOperation;
                        switch (operation)
                        {
                            case eVerbs.Go:
                                return new LogicalValuesUploadTransaction(Manager);
                            case eVerbs.Skip:
                            case eVerbs.Stop:
                            case eVerbs.Restart:
                                return new IdleTransaction(Manager);
                        }
                        break;
                }
                return null;
            }
        } // public class ExchangeDeviceInfo : IState

        /// <summary>
        /// The state where an ZalveLia operation is underway or is about to go into
        /// effect (yield to ZalveLia, while still going online to do the operation).
        /// </summary>
        public class ZalveLiaOperationUnderway : IState
        {
            public ZalveLiaOperationUnderway(DownloadUploadManager mgr)
            {
                Manager = mgr;
            }

            public ZalveLiaOperationUnderway(IState prevState)
            {
                Manager = prevState.Manager;
            }

            public DownloadUploadManager Manager
            {
                get;
                private set;
            }

            public bool InProgress
            {
                get
                {
                    return true;
                }
            }

            public IState NextState()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                if (curUserAction >= InfoModelBase.UserAction.Download &&
                    curUserAction <= InfoModelBase.UserAction.OnlineChange)

                {
                    eVerbs operation = this.Manager.StateMachineOperation;
                    switch (operation)
                    {
                        case eVerbs.Go:
                            if (this.Manager.YieldOperationCompleted)
                            {
                                return new ZalveLiaOperationComplete(this);
                            }
                            break;
                        case eVerbs.Skip:
                            return new ZalveLiaOperationComplete(this);
                        case eVerbs.Stop:
                        case eVerbs.Restart:
                            return new Idle(this);
                    }
                }
                return this;
            }

            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                if (curUserAction >= InfoModelBase.UserAction.Download &&
                    curUserAction <= InfoModelBase.UserAction.OnlineChange)
                {
                    eVerbs operation = this.Manager.StateMachineOperation;
                    switch (operation)
                    {
                        case eVerbs.Skip:
                        case eVerbs.Stop:
                            return new IdleTransaction(Manager);
                        case eVerbs.Go:
                        case eVerbs.Restart:
                            // No transaction while waiting. The next step is started externally by
                            // the Finish or Terminate path, which pops and runs the pushed
                            // transaction.
                            return null;
                    }
                }
                return null;
            }
        } // public class ZalveLiaOperationUnderway : IState

        /// <summary>
        /// State the platform transitions to when an operation has completed
        /// its stint of involvement and the controller is ready to proceed.
        /// </summary>
        public class ZalveLiaOperationComplete : IState
        {
            public ZalveLiaOperationComplete(DownloadUploadManager mgr)
            {
                Manager = mgr;
            }

            public ZalveLiaOperationComplete(IState prevState)
            {
                Manager = prevState.Manager;
            }

            public DownloadUploadManager Manager
            {
                get;
                private set;
            }

            public bool InProgress
            {
                get
                {
                    return true;
                }
            }

            public IState NextState()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                eVerbs operation;
                switch (curUserAction)
                {
                    case InfoModelBase.UserAction.Download:
                        operation = this.Manager.StateMachineOperation;
                        switch (operation)
                        {
                            case eVerbs.Go:
                                // On Go this state is entered only after the yield completed, so
                                // the else branch is a guard that ends the action in Idle rather
                                // than downloading logical values mid-yield.
                                if (this.Manager.YieldOperationCompleted)
                                {
                                    return new UploadDownloadLogicalValues(this);
                                }
                                else
                                {
                                    // we are still yielding and cannot download logical memory.
                                    return new Idle(this);
                                }

                            case eVerbs.Skip:
                                return new UploadDownloadLogicalValues(this);
                            case eVerbs.Stop:
                            case eVerbs.Restart:
                                return new Idle(this);
                        }
                        break;

                    case InfoModelBase.UserAction.Upload:
                        operation = this.Manager.StateMachineOperation;
                        switch (operation)
                        {
                            case eVerbs.Go:
                                // An upload waits here until SetDeviceInfoXchgCompleted has been
                                // called, and then goes to ExchangeDeviceInfo for the logical
                                // values.
                                if (this.Manager.DeviceInfoXchgCompleted)
                                {
                                    return new ExchangeDeviceInfo(this);
                                }
                                break;

                            case eVerbs.Skip:
                            case eVerbs.Stop:
                            case eVerbs.Restart:
                                return new Idle(this);
                        }
                        break;
                    case InfoModelBase.UserAction.Debug:
                    case InfoModelBase.UserAction.Build:
                    case InfoModelBase.UserAction.OnlineChange:
                        return new Idle(this);
                }
                return this;
            }

            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                eVerbs operation;
                switch (curUserAction)
                {
                    case InfoModelBase.UserAction.Download:
                        operation = Manager.StateMachineOperation;
                        switch (operation)
                        {
                            case eVerbs.Go:
                            case eVerbs.Skip:
                                return new LogicalValuesDownloadTransaction(Manager);
                            case eVerbs.Stop:
                                return new IdleTransaction(Manager);
                        }
                        break;
                    case InfoModelBase.UserAction.Upload:
                        operation = Manager.StateMachineOperation;
                        switch (operation)
                        {
                            case eVerbs.Go:
                                return new DeviceInfoUploadTransaction(Manager);
                            case eVerbs.Skip:
                            case eVerbs.Stop:
                                return new IdleTransaction(Manager);
                        }
                        break;
                    case InfoModelBase.UserAction.Debug:
                    case InfoModelBase.UserAction.Build:
                    case InfoModelBase.UserAction.OnlineChange:
                        return new IdleTransaction(Manager);
                }
                return null;
            }
        } // public class ZalveLiaOperationComplete : IState

        /// <summary>
        /// When an upload is ready to go, this is the state we come to.
        /// We only come here when the PC has essentially asked it ok
        /// to proceed with the upload, which we then do afterward.
        /// </summary>
        public class OkayToProceed : IState
        {
            public OkayToProceed(DownloadUploadManager mgr)
            {
                Manager = mgr;
            }

            public OkayToProceed(IState prevState)
            {
                Manager = prevState.Manager;
            }

            public DownloadUploadManager Manager
            {
                get;
                private set;
            }

            public bool InProgress
            {
                get
                {
                    return true;
                }
            }

            public IState NextState()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                if (curUserAction == InfoModelBase.UserAction.Upload)
                {
                    eVerbs operation = this.Manager.StateMachineOperation;
                    switch (operation)
                    {
                        case eVerbs.Go:
                            return new ZalveLiaOperationUnderway(this);
                        case eVerbs.Skip: // blow by YIELDING to ZALVELIA ...
                            // SkipToSpecificState also turns Skip back into Go, so
                            // ExchangeDeviceInfo then takes its Go branch to the logical values.
                            return this.Manager.SkipToSpecificState(new ExchangeDeviceInfo(this));
                        case eVerbs.Stop:
                        case eVerbs.Restart:
                            return new Idle(this);
                    }
                }
                return this;
            }

            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                if (curUserAction == InfoModelBase.UserAction.Upload)
                {
                    switch (Manager.StateMachineOperation)
                    {
                        case eVerbs.Go:
                            return new YieldToZalveLiaTransaction(Manager);
                        case eVerbs.Skip:
                            // Matches the Skip transition above: the device info upload runs in
                            // place of the yield.
                            return new DeviceInfoUploadTransaction(Manager);
                        case eVerbs.Stop:
                            return new IdleTransaction(Manager);
                    }
                }
                return null;
            }
        } // public class OkayToProceed : IState

        /// <summary>
        /// The state for exchanging communication settings with the controller.
        /// </summary>
        public class ExchangeCommunicationSetting : IState
        {
            public ExchangeCommunicationSetting(DownloadUploadManager mgr)
            {
                Manager = mgr;
            }

            public ExchangeCommunicationSetting(IState prevState)
            {
                Manager = prevState.Manager;
            }

            public DownloadUploadManager Manager
            {
                get;
                private set;
            }

            public bool InProgress
            {
                get
                {
                    return true;
                }
            }

            public IState NextState()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                if (curUserAction == InfoModelBase.UserAction.Download)
                {
                    eVerbs operation = this.Manager.StateMachineOperation;
                    switch (operation)
                    {
                        case eVerbs.Go:
                        case eVerbs.Skip:
                        case eVerbs.Stop:
                        case eVerbs.Restart:
                            return new Idle(this);
                    }
                }
                return this;
            }

            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                if (curUserAction == InfoModelBase.UserAction.Download)
                {
                    switch (Manager.StateMachineOperation)
                    {
                        case eVerbs.Go:
                            return new RemoteRunTransaction(Manager);
                        case eVerbs.Skip:
                        case eVerbs.Stop:
                            return new IdleTransaction(Manager);
                    }
                }
                return null;
            }
        } // public class ExchangeCommunicationSettings : IState

        /// <summary>
        /// The state for uploading and downloading logical values from the controller.
        /// </summary>
        public class UploadDownloadLogicalValues : IState
        {
            public UploadDownloadLogicalValues(DownloadUploadManager mgr)
            {
                Manager = mgr;
            }

            public UploadDownloadLogicalValues(IState prevState)
            {
                Manager = prevState.Manager;
            }

            public DownloadUploadManager Manager
            {
                get;
                private set;
            }

            public bool InProgress
            {
                get
                {
                    return true;
                }
            }

            public IState NextState()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                eVerbs operation;
                switch (curUserAction)
                {
                    case InfoModelBase.UserAction.Download:
                        operation = this.Manager.StateMachineOperation;
                        switch (operation)
                        {
                            case eVerbs.Go:
                                return new ExchangeCommunicationSetting(this);
                            case eVerbs.Skip:
                            case eVerbs.Stop:
                            case eVerbs.Restart:
                                return new Idle(this);
                        }
                        break;
                    case InfoModelBase.UserAction.Upload:
                        operation = this.Manager.StateMachineOperation;
                        // Go through Restart covers every declared eVerbs value, so an upload
                        // always returns to Idle from here.
                        if (operation >= eVerbs.Go && operation <= eVerbs.Restart)
                        {
                            return new Idle(this);
                        }
                        break;
                    case InfoModelBase.UserAction.Debug:
                    case InfoModelBase.UserAction.Build:
                    case InfoModelBase.UserAction.OnlineChange:
                        return new Idle(this);
                }
                return this;
            }

            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
                InfoModelBase.UserAction curUserAction = this.Manager.CurrentUserAction;
                eVerbs operation;
                switch (curUserAction)
                {
                    case InfoModelBase.UserAction.Download:
                        operation = this.Manager.StateMachineOperation;
                        switch (operation)
                        {
                            case eVerbs.Go:
                                return new CommunicationDownloadTransaction(Manager);
                            case eVerbs.Skip:
                            case eVerbs.Stop:
                                return new IdleTransaction(Manager);
                        }
                        break;
                    case InfoModelBase.UserAction.Upload:
                        operation = this.Manager.StateMachineOperation;
                        // Same range as in NextState: an upload always gets IdleTransaction for
                        // any declared verb.
                        if (operation >= eVerbs.Go && operation <= eVerbs.Restart)
                        {
                            return new IdleTransaction(Manager);
                        }
                        return null;
                }
                return null;
            }
        } // public class UploadDownloadLogicalValues : IState

        /// <summary>
        /// Defines how a PC client wants to proceed.
        /// </summary>
        public enum eVerbs
        {
            /// <summary>
            /// The declaration order matters: range checks elsewhere treat Go..Restart as the full
            /// set of verbs.
            /// </summary>
            Go, // Normal execution
            Skip, // Skip the yield to Zalvelia ...
            Stop, // Stop the current user action ...
            Restart // Restart the user action ...
        }
    } // class DownloadUploadManager
} // namespace SELDALOR.Micro800Controller
