using System;
using System.Threading;
using SELDALOR.Logger;
using SELDALOR.TransactionManager;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// This class has the implementation of the state machine
    /// that runs when we are in the ZalveLia state.
    /// </summary>
    public class SimulationManager : AStateManager
    {
        // The official "operation" or state of the SM.
        public enum eVerbs
        {
            /// <summary>
            /// Go and Skip are the only verbs that move a user action out of Idle. Stop is the
            /// resting verb that InitiateUserAction requires. Restart returns the machine to Idle
            /// but keeps the user action and turns back into Go there.
            /// </summary>
            Go,         // Yield to ZalveLia to do the user action
            Skip,       // Skip the user action
            Stop,       // Yield to ZalveLia to complete the user action gracefully
            Restart     // Do not transition the activity to Idle.
        }

        // Indicate if we need to yield to ZalveLia BEFORE returning to Idle
        private bool yieldToZalveLia_;

        // Indicate if we need to complete the yield to ZalveLia BEFORE returning to Idle
        private bool yieldOperationCompleted_;

        // The value we are really looking at - set by the Verbs enum
        //   Parallels similar variables in the ConnectedController.
        public eVerbs operation_;

        #region Properties

        // Current operation for this Simulation instance.
        public SimulationManager.eVerbs StateMachineOperation
        {
            get
            {
                // stateLock_ guards operation_, state_, the yield flags, the stored transaction
                // and the current user action. The lock is reentrant, so states that call these
                // getters from inside ChangeState do not deadlock.
                lock (stateLock_)
                {
                    return operation_;
                }
            }
        }

        /// <summary>
        /// Determines if we should yield to ZalveLia:
        ///      if the controller gets disconnected while working on
        ///      a user action - we need to yield to ZalveLia since it's
        ///      possible that connection to controller is lost in the
        ///      middle of an ZalveLia Simulation build (get in "no controller"
        ///      state) in which state ZalveLia will issue a Build Abort.
        /// </summary>
        public bool YieldToZalveLia
        {
            get
            {
                lock (stateLock_)
                {
                    return yieldToZalveLia_;
                }
            }
        }

        public bool YieldOperationCompleted
        {
            get
            {
                lock (stateLock_)
                {
                    return yieldOperationCompleted_;
                }
            }
        }

        #endregion

        #region Class Definition

        /// <summary>
        /// Constructor
        /// </summary>
        public SimulationManager(ConnectedController controller)
        {
            Controller = controller;
            this.xMgr_ = new SELDALOR.TransactionManager.TransactionManager();
            operation_ = eVerbs.Stop;
            // stateLock_ must exist before Reset runs, because Reset locks on it and locking on
            // null throws.
            stateLock_ = new object();
            state_ = new Idle(this);
            // The machine starts at Idle with Stop. InitiateUserAction accepts a new action only
            // in that combination, and only when the current user action is also Idle.
            Reset();
        }

        #endregion

        #region Event declarations

        /// <summary>
        /// This event gets fired to let the users
        /// know that the InProgress property has changed.
        /// </summary>
        public event EventHandler InProgressChanged;

        /// <summary>
        /// Implementers must implement the logic that gets executed when the event is fired.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnInProgressChanged(EventArgs e)
        {
            EventHandler handler = null;
            // Takes a single snapshot of the subscriber list, so a handler removed after the null
            // check cannot turn the call into a null invocation.
            System.Threading.Interlocked.Exchange(ref handler, InProgressChanged);
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #region User Actions

        /// <summary>
        /// Start the "debug" user action.  We may not actually reach
        /// an InProgress state if the controller is gone and no files
        /// should go to the controller.
        /// </summary>
        public bool StartDebug()
        {
            UserAction action = UserAction.Debug;
            return InitiateUserAction(action);
        }

        /// <summary>
        /// Complete the "debug" user action.
        /// </summary>
        public bool FinishDebug()
        {
            // Debug and build finish the same way; the terminate argument is only logged by the
            // called method.
            return FinishOrTerminateOperationAfterYielding(true);
        }

        /// <summary>
        /// Start the "build" user action.  We may not actually reach
        /// an InProgress state if the controller is gone and no files
        /// should go to the controller.
        /// </summary>
        public bool StartBuild()
        {
            UserAction action = UserAction.Build;
            return InitiateUserAction(action);
        }

        /// <summary>
        /// Complete the "build" user action.
        /// </summary>
        public bool FinishBuild()
        {
            return FinishOrTerminateOperationAfterYielding(true);
        }


        /// <summary>
        /// Kick off the user action.  Until we call the user action
        /// finish, we will not go to an InProgress state.
        /// </summary>
        /// <param name="newUserAction"></param>
        /// <returns></returns>
        private bool InitiateUserAction(UserAction newUserAction)
        {
            // Setting up the verb and save off the user action
            // is really only useful in the debug state.  If we had
            // already started the operation, we're stuck trying to
            // finish it and shouldn't talk about a different one.
            eVerbs savedVerbs;
            UserAction savedUserAction;

            // First kick off a transaction - we don't actually
            // check postconditions this transaction because we
            // have yielded to ZalveLia - that will be processed
            // when it calls back into us.
            ITransaction xact = null;
            bool successRet = false;
            // The check and the claim of the manager happen under one lock, so two callers cannot
            // both start an action.
            lock (stateLock_)
            {
                savedVerbs = operation_;
                savedUserAction = currentUserAction_;

                // If an action is already running or the verb is not Stop, the start fails with a
                // BUSY log and returns false.
                if ((currentUserAction_ == UserAction.Idle) && (operation_ == eVerbs.Stop))
                {
                    currentUserAction_ = newUserAction;
                    operation_ = eVerbs.Go;
                    // Idle returns the yield transaction only for Debug or Build with Go. Any
                    // other action gets null and is rolled back below.
                    xact = NextTransaction();
                    if (xact != null)
                    {
                        savedUserAction = currentUserAction_;
                        savedVerbs = operation_;
                        successRet = true;
                    }
                    else
                    {
                        // Restores the values read at the top, leaving the manager free for a
                        // later start.
                        currentUserAction_ = savedUserAction;
                        operation_ = savedVerbs;
                    }
                }
            }

            if (successRet)
            {
                logger_.DebugFormat("Initiating {0} current operation {1}).", savedUserAction.ToString(), savedVerbs.ToString());
                // Run is called after the lock is released. The transaction calls back into
                // ChangeState and the yield setters, and other threads are not held up for its
                // whole run.
                xMgr_.Run(xact);
            }
            else
            {
                logger_.DebugFormat("Unable to start {0} - BUSY ({1} operation {2}).", newUserAction.ToString(), savedUserAction.ToString(), savedVerbs.ToString());
            }
            return successRet;
        }

        #endregion

        #region Verbs

        /// <summary>
        /// Set the operation verb to the state machine.
        /// </summary>
        /// <param name="newOperation"></param>
        public void ChangeOperation(eVerbs newOperation)
        {
                // The "from" value is read under its own lock before the change, so with
                // concurrent callers the log may show a value that was already replaced.
                logger_.DebugFormat("Change operation from {0} to {1}", this.StateMachineOperation.ToString(), newOperation.ToString());
                lock (stateLock_)
                {
                    operation_ = newOperation;
                }
        }

        #endregion

        #region State stuff

        /// <summary>
        /// Change the state of the ZalveLia state machine
        /// per connection with a controller.
        /// </summary>
        public bool ChangeState()
        {
            UserAction savedAction;
            IState prevState, nextState;
            string prevStateString;
            bool didStateChange;
            bool wasPreviouslyIdle = false;
            lock (stateLock_)
            {
                savedAction = currentUserAction_;
                prevState = state_;
                // The current state picks the next one from the verb and the user action. Reading
                // and replacing state_ under one lock keeps two callers from advancing from the
                // same state.
                state_ = prevState.NextState();
                nextState = state_;
            }
            prevStateString = savedAction.ToString();
            // States return themselves when they stay and a new instance when they move, so
            // reference identity tells whether a transition happened.
            didStateChange = !Object.ReferenceEquals(nextState, prevState);
            if (didStateChange)
            {
                logger_.DebugFormat("Change {0} state to {1} from {2}.", prevStateString, nextState.ToString(), prevState.ToString());
            }
            else
            {
                logger_.DebugFormat("Failed to change {0} state: {1}.", prevStateString, nextState.ToString());
            }
            // If we just came back to idle with a completed
            // or skipped user action - fire the InProgress event...
            if (nextState.GetType() == typeof(Idle))
            {
                lock (stateLock_)
                {
                    // Restart keeps the user action and sets Go, so the next ChangeState leaves
                    // Idle again for the same action; no event fires on this pass.
                    if (operation_ == eVerbs.Restart)
                    {
                        logger_.DebugFormat("{0} operation restarting.", prevStateString);
                        // Take us back to build now - the user action is still current.
                        operation_ = eVerbs.Go;
                    }
                    else
                    {
                        // Only a real arrival at Idle clears the action and sets Stop. Staying at
                        // Idle leaves both as they are, but the event below still fires.
                        if (didStateChange)
                        {
                            // And clear the user action and operation
                            logger_.DebugFormat("{0} operation stopped.", prevStateString);
                            operation_ = eVerbs.Stop;
                            // We are back at Idle and did not Restart - clear the user action.
                            currentUserAction_ = UserAction.Idle;
                        }
                        wasPreviouslyIdle = true;
                    }
                }
            }
            else
            {
                // Leaving Idle also fires the event, so listeners see InProgress both start and
                // end.
                if (didStateChange && (prevState.GetType() == typeof(Idle)))
                {
                    wasPreviouslyIdle = true;
                }
            }

            // Handlers run after the lock has been released.
            if (wasPreviouslyIdle)
            {
                logger_.Debug("Firing InProgressChanged event.");
                OnInProgressChanged(new EventArgs());
            }
            return didStateChange;
        }

        /// <summary>
        /// Next transaction?
        /// </summary>
        /// <returns></returns>
        public ITransaction NextTransaction()
        {
            // Asks the current state for the follow-on transaction without advancing it.
            lock (stateLock_)
            {
                // Unlike the state change method, the transaction
                // method does not change the state of the state machine
                // through the operation of the transaction.
                return state_.NextTransaction();
            }
        }

        /// <summary>
        /// Special action to go back to idle if something crashed.
        /// </summary>
        public void CauseJumpToIdle()
        {
            lock (stateLock_)
            {
                if (state_.GetType() != typeof(Idle))
                {
                    logger_.Debug("Returning to Idle");
                    // Reset clears the yield flags and the stored transaction but does not touch
                    // state_ or the verb; the move to Idle comes from the next ChangeState.
                    Reset();
                }
            }
        }
        #endregion


        #region Transaction management
        /// <summary>
        /// Internal storage of the "next transaction".
        /// </summary>
        /// <param name="xaction"></param>
        public void PushTransaction(ITransaction xaction)
        {
            lock (stateLock_)
            {
                // Only one transaction is kept; a later push replaces it.
                logger_.DebugFormat("Push {0} transaction {1}.", currentUserAction_.ToString(), ((xaction != null) ? xaction.ToString() : string.Empty));
                xaction_ = xaction;
            }
        }

        /// <summary>
        /// Internal storage of the "current transaction" - but
        /// should NOT clear the transaction from the SM.  If the
        /// transaction stream isn't supposed to continue, do not
        /// pop the old transaction.
        /// </summary>
        /// <returns></returns>
        public ITransaction PopTransaction()
        {
            lock (stateLock_)
            {
                logger_.DebugFormat("Pop {0} transaction {1}.", currentUserAction_.ToString(), ((xaction_ != null) ? xaction_.ToString() : string.Empty));
                // The stored transaction stays in place after a pop, so it can be run again.
                return xaction_;
            }
        }

        #endregion


        #region Yield management
        /// <summary>
        /// Put the state machine into a state to yield to ZalveLia
        /// </summary>
        public void SetYieldToZalveLia()
        {
            lock (stateLock_)
            {
                yieldToZalveLia_ = true;
            }
        }

        /// <summary>
        /// Put the state machine into a state to have completed
        /// the yield to ZalveLia.
        /// </summary>
        public void SetYieldOperationComplete()
        {
            lock (stateLock_)
            {
                yieldOperationCompleted_ = true;
            }
        }

        #endregion


        #region Local Utilities

        /// <summary>
        /// Reset the state machine back to Idle
        /// </summary>
        public void Reset()
        {
            lock (stateLock_)
            {
                // Both yield flags must be false for a new yield transaction to set the flag and
                // push itself again.
                yieldToZalveLia_ = false;
                yieldOperationCompleted_ = false;
                xaction_ = null;
                userOk_ = false;
            }
        }

        /// <summary>
        /// This common method handles cases where the communications
        /// between the CCW Frame and CCWAware tools results in an
        /// unexpected error or a break in the communication channel.
        /// If the state machine is in the middle of either yielding
        /// or waiting for yield complete, this method will initiate
        /// the cancelation of the user action.
        /// 
        /// Call this only once per user action - we need to send either
        /// (Developer)Cancel or (DevFileReload)Complete to ZalveLia
        /// to increment it's cancel pending or complete count -
        /// these actions are specific to the ZalveLia User Actions.
        /// ZalveLia won't know the difference  between the actions.
        /// 
        /// The expectation is that the transaction components
        /// are trying to cancel or end really a lot - like at 2Hz
        /// or so.  They keep trying until this point.
        /// </summary>
        /// <returns>condition: the controller is/was not valid and we need to cancel the current ZalveLia user action.</returns>
        bool FinishOrTerminateOperationAfterYielding(bool terminate)
        {
            string saveName = this.CurrentUserAction.ToString();
            logger_.DebugFormat("Finish {0} called with terminate = {1}.", saveName, terminate.ToString());

            eVerbs savedVerbs;
            IState savedState;
            bool saveYield, saveCompleted;
            lock (stateLock_)
            {
                // Example: after the yield transaction has run with Go, yield is true and
                // completed is false. The first call here sets completed, then stops, reruns the
                // stored transaction and returns true. If the yield has not run yet, the call
                // returns false and the caller retries.
                savedVerbs = operation_;
                savedState = state_;
                // If we are currently running the build with yield to ZalveLia and
                // we've asked for the the simulation manager to go to Idle once it's
                // finished, OR the transaction framework has timed out waiting for 
                // the yield to ZalveLia to complete - Set the operation complete so
                // the SM can transition back to normal.
                if (savedVerbs == eVerbs.Go &&
                    yieldToZalveLia_ == true &&
                    yieldOperationCompleted_ == false)
                {
                    yieldOperationCompleted_ = true;
                }
                saveYield = yieldToZalveLia_;
                saveCompleted = yieldOperationCompleted_;
            }

            // A successful setting of the yieldOpComplete flag is
            // returned to the caller.  The caller is then responsible
            // for getting rid of the ZalveLia compile & download.
            if (savedVerbs == eVerbs.Go)
            {
                if (saveYield && saveCompleted)
                {
                    logger_.DebugFormat("Finish {0} - the controller went offline - cancel the user action.", saveName);
                    // Stop is set before the rerun. The stored yield transaction finds the yield
                    // flag already set and skips the push, and its ChangeState then moves Underway
                    // back to Idle, which clears the user action.
                    this.ChangeOperation(eVerbs.Stop);
                    ITransaction savedXaction = this.PopTransaction();
                    xMgr_.Run(savedXaction);
                    return true;
                }
                else
                {
                    logger_.DebugFormat("Unable to finish {0} - current state is {1}.", saveName, savedState.GetType().ToString());
                }
            }
            else
            {
                logger_.DebugFormat("Unable to finish {0} - busy (current operation {1}).", saveName, savedVerbs.ToString());
            }

            return false;
        }
        #endregion

        #region Idle State Class

        /// <summary>
        /// This is the Idle state for the "on-line ZalveLia activity".
        /// It can only transition to the paused state after being told to do so
        /// and after it yields to ZalveLia first.
        /// </summary>
        public class Idle : IState
        {
            /// <summary>
            /// Manager is held as SimulationManager; the setter's "as" cast leaves it null for any
            /// other AStateManager.
            /// </summary>
            SimulationManager m_Manager;
            #region Constructors
            /// <summary>
            /// Constructor
            /// </summary>
            public Idle(AStateManager mgr)
            {
                Manager = mgr;
            }

            /// <summary>
            /// Constructor
            /// </summary>
            public Idle(IState prevState)
            {
                Manager = prevState.Manager;
            }
            #endregion

            #region Properties

            public AStateManager Manager
            {
                get
                {
                    return m_Manager;
                }

                set
                {
                    m_Manager = (value as SimulationManager);
                }
            }

            public bool InProgress
            {
                get
                {
                    return false;
                }
            }

            #endregion

            #region State Definition

            public IState NextState()
            {
                UserAction action = Manager.CurrentUserAction;
                // Only Debug and Build run through this machine; any other user action keeps it at
                // Idle.
                if ((action == UserAction.Debug) || (action == UserAction.Build))
                {
                    eVerbs verb = (Manager as SimulationManager).StateMachineOperation;
                    // Skip also leaves Idle; Underway then moves straight on to
                    // ZalveLiaOperationComplete without waiting for the yield.
                    if ((verb == eVerbs.Go) || (verb == eVerbs.Skip))
                    {
                        // If we have the right mix between user action for the state machine
                        // and where the operation is at - move to the next state...
                        return new ZalveLiaOperationUnderway(this);
                    }
                }
                return this;
            }

            public ITransaction NextTransaction()
            {
                UserAction action = Manager.CurrentUserAction;
                if ((action == UserAction.Debug) || (action == UserAction.Build))
                {
                    eVerbs verb = (Manager as SimulationManager).StateMachineOperation;
                    if ((verb == eVerbs.Go) || (verb == eVerbs.Skip))
                    {
                        // This is the transaction InitiateUserAction runs to start the action.
                        return new YieldToZalveLiaSimulationTransaction(Manager as SimulationManager);
                    }
                }
                return null;
            }
            #endregion
        }
        #endregion


        #region ZalveLia Operation Underway State Class
        /// <summary>
        /// During this transition - the controller is going to be doing some work for us.
        /// </summary>
        public class ZalveLiaOperationUnderway : IState
        {
            SimulationManager m_Manager;
            #region Constructors
            /// <summary>
            /// Constructor
            /// </summary>
            public ZalveLiaOperationUnderway(AStateManager mgr)
            {
                Manager = mgr;
            }

            /// <summary>
            /// Constructor
            /// </summary>
            public ZalveLiaOperationUnderway(IState prevState)
            {
                Manager = prevState.Manager;
            }
            #endregion

            #region Properties

            public AStateManager Manager
            {
                get
                {
                    return m_Manager;
                }

                set
                {
                    m_Manager = (value as SimulationManager);
                }
            }

            public bool InProgress
            {
                get
                {
                    return true;
                }
            }

            #endregion

            #region State Definition

            /// <summary>
            /// As we wait for ZalveLia to do its work - keep the yield transaction
            /// going.  If the download is done - timed out or finished - move
            /// along to the next state.  If the user said to stop, go back to Idle.
            /// </summary>
            /// <returns></returns>
            public IState NextState()
            {
                UserAction action = Manager.CurrentUserAction;
                if ((action == UserAction.Debug) || (action == UserAction.Build))
                {
                    eVerbs verb = (Manager as SimulationManager).StateMachineOperation;
                    // With Go, the state waits here until the yield-completed flag is set.
                    if (verb == eVerbs.Go)
                    {
                        if ((Manager as SimulationManager).YieldOperationCompleted)
                        {
                            return new ZalveLiaOperationComplete(this);
                        }
                    }
                    else if (verb == eVerbs.Skip)
                    {
                        return new ZalveLiaOperationComplete(this);
                    }
                    else if ((verb == eVerbs.Stop) || (verb == eVerbs.Restart))
                    {
                        // Stop and Restart both return to Idle; ChangeState then decides whether
                        // to clear the action or switch back to Go.
                        return new SimulationManager.Idle(this);
                    }
                }
                return this;
            }

            public ITransaction NextTransaction()
            {
                UserAction action = Manager.CurrentUserAction;
                if ((action == UserAction.Debug) || (action == UserAction.Build))
                {
                    eVerbs verb = (Manager as SimulationManager).StateMachineOperation;
                    // Go and Restart give no follow-on. The stream stops here until a finish call
                    // reruns the stored yield transaction.
                    if ((verb == eVerbs.Skip) || (verb == eVerbs.Stop))
                    {
                        return new IdleSimulationTransaction(Manager as SimulationManager);
                    }
                }
                return null;
            }
            #endregion
        }
        #endregion


        #region ZalveLia Operation Complete - No Yield
        public class ZalveLiaOperationComplete : IState
        {
            SimulationManager m_Manager;
            #region Constructors
            /// <summary>
            /// Constructor
            /// </summary>
            public ZalveLiaOperationComplete(AStateManager mgr)
            {
                Manager = mgr;
            }

            /// <summary>
            /// Constructor
            /// </summary>
            public ZalveLiaOperationComplete(IState prevState)
            {
                Manager = prevState.Manager;
            }
            #endregion

            #region Properties

            public AStateManager Manager
            {
                get
                {
                    return m_Manager;
                }

                set
                {
                    m_Manager = (value as SimulationManager);
                }
            }

            public bool InProgress
            {
                get
                {
                    return true;
                }
            }

            #endregion


            #region State Definition
            public IState NextState()
            {
                UserAction action = Manager.CurrentUserAction;
                if ((action == UserAction.Debug) || (action == UserAction.Build))
                {
                    eVerbs verb = (Manager as SimulationManager).StateMachineOperation;
                    if (verb == eVerbs.Go)
                    {
                        if ((Manager as SimulationManager).YieldOperationCompleted)
                        {
                            // With Go and the completed flag still set, the state stays here; only
                            // Reset clears that flag.
                            return this;
                        }
                        return new Idle(this);
                    }
                    else if ((verb == eVerbs.Stop)
                        || (verb == eVerbs.Restart)
                        || (verb == eVerbs.Skip))
                    {
                        return new Idle(this);
                    }
                    return this;
                }
                // Any user action other than Debug or Build returns to Idle.
                return new Idle(this);
            }

            public ITransaction NextTransaction()
            {
                UserAction action = Manager.CurrentUserAction;
                // Upload, download and online change also get the idle transaction here, even
                // though NextState sends them straight to Idle.
                if ((action == UserAction.Debug)
                    || (action == UserAction.Build)
                    || (action == UserAction.Upload)
                    || (action == UserAction.Download)
                    || (action == UserAction.OnlineChange))
                {
                    return new IdleSimulationTransaction(Manager as SimulationManager);
                }
                return null;
            }
            #endregion
        }
        #endregion

    }
}
