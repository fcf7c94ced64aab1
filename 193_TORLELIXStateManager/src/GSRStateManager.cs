using System;
using System.Reflection;
using System.Windows;
using TORLELIX.CommonDialog;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Provides the model and processing logic that controls the sequence of operations 
    /// that the user may select.  This class is designed to be instanciated once per module.
    /// All methods in this class are expected to be called on the UI thread.
    /// No explicit locking of thread critical sections is implemented because there is no
    /// evidence that threading is required.  Additionally, all state queries in this class
    /// expect to be called in a single-threaded context.  If there is a threading issue, 
    /// it will be addressed when it is discovered.
    /// </summary>
    public class GSRStateManager
    {
        #region Fields

        private static GSRLogger logger_ = null;
        private TransactionManager xMgr_ = null;
        private object stateLock_ = null;
        private IState state_ = null;                           // The current state object.
        public StateMachineVerbs operation_ = StateMachineVerbs.Idle;
        private UserAction currentUserAction_;             // The current operation.
        #endregion

        #region Properties

        private static GSRLogger Logger 
        {
            get
            {
                if(logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// The IOnlineSession object that contains all CCW Module-specific state fields and behaviors 
        /// that are shared by both the public state chart and the user action state charts.
        /// </summary>
        public IOnlineSession Session { get; private set; }

        /// <summary>
        /// The no-UI data manager, used for programming operations.
        /// </summary>
        public IDeviceDataManager DataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager))
                    as IDeviceDataManager;
            }
        }

        public IDeviceConfiguration CurrentDeviceConfig
        {
            get
            {
                return DataMgr.ActiveDeviceConfiguration;
            }
        }

        /// <summary>
        /// The CRC of the configuration that has safety enabled
        /// </summary>
        public ushort CurrentSafetyConfigCrc { get; set; }


        public bool Connect()
        {
            UserAction action = UserAction.Connect;

            InitiateUserAction(action);
            // Run returns only after the whole transaction chain finishes. This flag is therefore
            // the final outcome, unless the manager was busy; then it is the cleared value set
            // when the last action started.
            return IsUserActionSuccess;
        }


        public bool Download()
        {
            UserAction action = UserAction.Download;

            InitiateUserAction(action);
            return IsUserActionSuccess;
        }

        public bool Upload()
        {
            UserAction action = UserAction.Upload;

            InitiateUserAction(action);
            return IsUserActionSuccess;
        }

        public bool Verify()
        {
            UserAction action = UserAction.Verify;

            InitiateUserAction(action);
            return IsUserActionSuccess;
        }

        private bool Terminate()
        {
            return true;
        }

        public bool IsUserActionSuccess { get; set; }

        /// <summary>
        /// Get the current user action, e.g. UserAction.Connect, UserAction.Upload, etc
        /// </summary>
        public UserAction CurrentUserAction
        {
            get
            {
                UserAction action = UserAction.Idle;

                // Without its own lock, re-entrant locking on the UI thread still succeeds. These
                // getters can therefore be called while the lock is already held.
                lock (stateLock_)
                {
                    action = currentUserAction_;
                }

                return action;
            }
        }

        /// <summary>
        /// Get the current state machine operation
        /// </summary>
        public StateMachineVerbs StateMachineOperation
        {
            get
            {
                StateMachineVerbs currentOperation = StateMachineVerbs.Idle;

                lock (stateLock_)
                {
                    currentOperation = operation_;
                }

                return currentOperation;
            }
        }

        /// <summary>
        /// Query whether the state chart is in progress.
        /// </summary>
        public bool InProgress
        {
            get
            {
                bool inProgress = false;

                lock (stateLock_)
                {
                    inProgress = state_.InProgress;
                }

                return inProgress;
            }
        }

        /// <summary>
        /// Gets the current "in progress" user action or UserAction.Idle
        /// iff there isn't one in progress.
        /// </summary>
        public UserAction InProgressUserAction
        {
            get {
                UserAction action = UserAction.Idle;

                lock (stateLock_)
                {
                    action = state_.InProgress ? currentUserAction_ : UserAction.Idle;
                }

                return action;
            }
        }

        /// <summary>
        /// Event handler for the InProgress public property.
        /// </summary>
        public event EventHandler InProgressChanged;

        /// <summary>
        /// Event handler for the InProgress public property.
        /// </summary>
        /// <param name="e">The argument values to pass to event observers.</param>
        protected virtual void OnInProgressChanged(EventArgs e)
        {
            EventHandler ehandler = InProgressChanged;

            if (ehandler != null)
            {
                ehandler(this, e);
            }
        }

        /// <summary>
        /// Initialize with user action.
        /// </summary>
        /// <param name="newUserAction">The user action.</param>
        /// <returns>True if the process is successfully attempted or false if it's busy.</returns>
        private bool InitiateUserAction(UserAction newUserAction)
        {

            // InProgress is read outside the lock and then checked again under it. A busy manager
            // is turned away early without touching the fields.
            if(InProgress)
            {
                Logger.DebugFormat("User action: {0} is still in progress.", CurrentUserAction);
                return false;
            }

            StateMachineVerbs currentOperation;
            UserAction currentAction;

            ITransaction nextTransaction = null;
            bool initiateAction = false;
            lock (stateLock_)
            {
                currentOperation = operation_;
                currentAction = currentUserAction_;

                // Check both idle action and user action *proceed* states.
                if(currentAction == UserAction.Idle && currentOperation == StateMachineVerbs.Stop)
                {
                    // Cleared before the run, so the result reported by Connect, Download, Upload
                    // and Verify reflects only this attempt.
                    IsUserActionSuccess = false;

                    currentUserAction_ = newUserAction;
                    operation_ = StateMachineVerbs.Proceed;
                    // The current state picks the first transaction using the new action and
                    // Proceed. That is why both are assigned before this call.
                    nextTransaction = NextTransaction();
                    // If no transaction exists for this action in the current state, the old
                    // action and operation are put back. The manager stays idle and the call
                    // returns false.
                    if (nextTransaction != null)
                    {
                        currentAction = currentUserAction_;
                        currentOperation = operation_;
                        initiateAction = true;
                    }
                    else
                    {
                        currentUserAction_ = currentAction;
                        operation_ = currentOperation;
                    }
                }
                // Restore the previous state. See above.
                // else keep in_progress as it was.
            }
            if(initiateAction)
            {
                Logger.DebugFormat("Initiating {0} current operation is {1}.",
                    currentAction.ToString(), currentOperation.ToString());
                // Runs on the calling thread outside the lock. Transactions can call back into
                // ChangeState and NextTransaction, which take the same lock.
                xMgr_.Run(nextTransaction);
            }
            else
            {
                Logger.DebugFormat("Unable to start {0} - BUSY ({1} operation is {2}).", 
                    newUserAction.ToString(), currentAction.ToString(), currentOperation.ToString());
            }

            return initiateAction;
        }
        #endregion

        #region State Control methods


        /// <summary>
        /// Transitions read this value through the states' NextState and NextTransaction switches.
        /// Changing it while a chain runs redirects the next step.
        /// </summary>
        public void ChangeOperation(StateMachineVerbs newOperation)
        {
            Logger.DebugFormat("Change operation from {0} to {1}",
                StateMachineOperation.ToString(), newOperation.ToString());

            lock (stateLock_)
            {
                operation_ = newOperation;
            }
        }

        /// <summary>
        /// Tells the Fsm to move from it's current state to it's next state (if any)
        /// and react when necessary.
        /// 
        /// What signal triggered the call to change state?
        /// </summary>
        /// <returns>True if the state was changed.</returns>
        public bool ChangeState()
        {
            UserAction userAction;
            IState oldState;

            // Change the current state.
            IState nextState = GetNextState(out userAction, out oldState);

            string action = userAction.ToString();
            // States return themselves when no transition applies, so reference equality tells us
            // whether anything moved.
            bool stateChanged = nextState != oldState;
            
            if(stateChanged)
            {
                Logger.DebugFormat("Change {0} state to {1} from {2}.",
                    action, 
                    nextState.ToString(),
                    oldState.ToString());
            }
            else
            {
                Logger.DebugFormat("Failed to change {0} state: {1}.", 
                    action, 
                    nextState.ToString());
            }

            bool raiseEvent = false;
            // Reaching IdleState with Restart keeps the user action and switches to Proceed, so
            // the same action runs again. Any other operation ends the action, clears it and
            // resets the CRC.
            if (nextState.GetType() == typeof(IdleState))
            {
                // The current user action is finished or restarting
                lock (stateLock_)
                {
                    if (operation_ == StateMachineVerbs.Restart)
                    {
                        Logger.DebugFormat("{0} user action restarting.", action);
                        operation_ = StateMachineVerbs.Proceed;
                    }
                    else
                    {
                        Logger.DebugFormat("{0} user action stopped.", action);
                        operation_ = StateMachineVerbs.Stop;
                        currentUserAction_ = UserAction.Idle;
                        // The end event fires only on an actual move into idle. A repeated
                        // idle-to-idle call stays silent.
                        raiseEvent = stateChanged;
                        ResetInternal();
                    }
                }
            }
            else if (stateChanged && oldState.GetType() == typeof(IdleState))
            {
                // The user action has started
                raiseEvent = true;
            }

            // Notify observers of state change.
            if (raiseEvent)
            {
                Logger.Debug("Firing InProgressChanged event.");
                // Raised outside the lock, so handlers may query the manager's state properties.
                OnInProgressChanged(new EventArgs());
            }

            return stateChanged;
        }


        /// <summary>
        /// Evaluates the conditions returned by the current state and chooses the next
        /// state from the list returned by the state's NextState() method.
        /// </summary>
        /// <returns>The next state.</returns>
        public IState GetNextState(out UserAction userAction, out IState oldState)
        {
            IState nextState = null;
            lock (stateLock_)
            {
                userAction = currentUserAction_;
                oldState = state_;
                // The state object is replaced under the lock. Readers never see a half-made
                // transition.
                state_ = oldState.NextState();
                nextState = state_;
            }

            return nextState;
        }

        public ITransaction NextTransaction()
        {
            ITransaction trans;
            lock (stateLock_)
            {
                trans = state_.NextTransaction();
            }
            return trans;
        }


        /// <summary>
        /// This is for exceptions 
        /// aa Abort Button isn't such an exception, but it is invoked outside the state machine
        /// </summary>
        public void CauseJumpToIdle()
        {
            Type stateType;
            lock (stateLock_)
            {
                stateType = state_.GetType();
                if (stateType != typeof(IdleState))
                {
                    Logger.Debug("Returning to Idle");
                    // Only the CRC is reset here. The state object, operation and user action are
                    // left as they are.
                    Reset();
                } 
            }
        }

        /// <summary>
        /// Force the state to a particular state, perhaps upon startup
        /// </summary>
        public IState SkipToSpecificState(IState nextState)
        {
            // Returns its argument unchanged and does not set the current state. The only effect
            // is turning a pending Start into Proceed.
            if (StateMachineOperation == StateMachineVerbs.Start)
            {
                ChangeOperation(StateMachineVerbs.Proceed);
            }
            return nextState;
        }

        #endregion 
      
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the StateManager class.
        /// </summary>
        /// <param name="session">The online session shared by the state charts.</param>
        public GSRStateManager(IOnlineSession session)
        {
            Session = session;

            // Get a transaction manager
            xMgr_ = new TransactionManager();


            // Initialize our state
            operation_ = StateMachineVerbs.Stop;
            // The lock object must exist before ResetInternal and before any property that locks
            // on it is read. Every state query locks on it, so reading one before this line would
            // throw.
            stateLock_ = new object();

            // Initialize the active State.
            state_ = new IdleState(this);

            ResetInternal();
        }
        #endregion

        /// <summary>
        /// Reset the state chart. The safety configuration CRC is cleared.
        /// </summary>
        public void Reset()
        {
            lock (stateLock_)
            {
                ResetInternal();
            }
        }

        /// <summary>
        /// Reset the state chart. The safety configuration CRC is cleared.
        /// This method assumes that the state machines lock (stateLock_) is locked already.
        /// </summary>
        private void ResetInternal()
        {
            Logger.DebugFormat("ResetInternal in user action {0}.", currentUserAction_.ToString());

            // Zero marks "no safety configuration CRC known" until a later step sets it.
            CurrentSafetyConfigCrc = 0;
        }

        /// <summary>
        /// Transform CurrentUserAction as string - for captions (collasps to download and upload for now).
        /// </summary>
        /// <returns>The string.</returns>
        internal string UserActionAsCaption()
        {
            string s = String.Empty;

            switch (CurrentUserAction)
            {
                case UserAction.Download:
                    s = CommsRes.DownloadCaptionText;
                    break;
                case UserAction.Upload:
                    s = CommsRes.UploadCaptionText;
                    break;
            }

            return s;
        }

        /// <summary>
        /// Transform CurrentUserAction as string - for names (collasps to download and upload for now).
        /// </summary>
        /// <returns>The string.</returns>
        internal string UserActionAsName()
        {
            // Gives the same caption resources as UserActionAsCaption. Actions other than Download
            // and Upload produce an empty string.
            string s = String.Empty;

            switch (CurrentUserAction)
            {
                case UserAction.Download:
                    s = CommsRes.DownloadCaptionText;
                    break;
                case UserAction.Upload:
                    s = CommsRes.UploadCaptionText;
                    break;
            }

            return s;
        }
         
        internal void WriteOutputMessage(String message)
        {
        }

        private void IsOnlineChanged_EventHandler(object sender, EventArgs e)
        {
        }
    }
}
