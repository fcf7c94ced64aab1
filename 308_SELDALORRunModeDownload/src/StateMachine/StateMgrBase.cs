/*
 * Runs a state machine in which a user action moves through a chain of IState objects, each
 * handing out the next transaction for a TransactionManager to run. InitiateUserAction starts an
 * action only when the machine is Idle and stopped. ChangeState advances the state and, on
 * reaching IdleState, either restarts the action or returns to Idle and Stop. SuspendTransaction
 * and ResumeTransaction park one transaction and run it again. The state, user action, operation
 * and parked transaction are shared fields mostly read and written under _stateLock, while logging
 * and transaction runs happen after the lock is released.
 */
using System.Reflection;
using SELDALOR.Logger;
using SELDALOR.RunModeDownload.StateMachine.State;
using SELDALOR.TransactionManager;

namespace SELDALOR.RunModeDownload.StateMachine
{
    public class StateMgrBase : IStateMgr
    {
        private static CCWLogger logger = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Owns the TransactionManager that runs each transaction passed to Run; Run returns
        /// without doing anything if this is null.
        /// </summary>
        private TransactionManager.TransactionManager _xMgr;
        protected object _stateLock;
        protected UserAction _currentUserAction;
        protected IState _state;
        /// <summary>
        /// Go while an action runs, Stop when idle, and Restart when the action should start over
        /// once IdleState is reached.
        /// </summary>
        protected EVerbs _operation;
        /// <summary>
        /// Set by SuspendTransaction and read by ResumeTransaction and IsTransactionSuspended.
        /// </summary>
        protected ITransaction _xaction;

        protected StateMgrBase()
        {
            _xMgr = new TransactionManager.TransactionManager();
            _operation = EVerbs.Stop;
            _stateLock = new object();
            // Operation Stop is one of the two conditions InitiateUserAction checks before it
            // accepts an action.
            _state = new IdleState(this);
        }

        protected virtual void Run(ITransaction trans)
        {
            if (_xMgr == null)
                return;
            _xMgr.Run(trans);
        }

        public virtual CCWLogger Logger
        {
            get { return logger; }
        }

        /// <summary>
        /// True while the state mechine is changing state.
        /// </summary>
        /// <remarks>
        /// When true, the user has little control of the ide except to 
        /// toggle between debug mode.
        /// </remarks>
        public virtual bool InProgress
        {
            get
            {
                lock (_stateLock)
                {
                    return _state.InProgress;
                }
            }
        }

        public virtual EVerbs StateMachineOperation
        {
            get { lock (_stateLock) { return _operation; } }
        }
        
        public virtual UserAction CurrentUserAction
        {
            get { lock (_stateLock) { return _currentUserAction; } }
        }

        public virtual string UserActionAsCaption
        {
            get { return _currentUserAction.ToString(); }
        }

        public virtual string UserActionAsName
        {
            get { return _currentUserAction.ToString(); }
        }

        public virtual bool InitiateUserAction(UserAction newUserAction)
        {
            const bool DONE = true; const bool BUSY = false;
            EVerbs currentOperation;
            UserAction currentUserAction;
            ITransaction xaction = null;
            bool status = BUSY;

            lock (_stateLock)
            {
                currentOperation = _operation;
                currentUserAction = _currentUserAction;
                // Only an Idle, stopped machine accepts an action; the new action and Go are
                // written before NextTransaction is asked, so that call runs with them already in
                // place.
                if (currentUserAction == UserAction.Idle && currentOperation == EVerbs.Stop)
                {
                    _currentUserAction = newUserAction;
                    _operation = EVerbs.Go;
                    xaction = NextTransaction();
                    if (xaction != null)
                    {
                        currentUserAction = _currentUserAction;
                        currentOperation = _operation;
                        status = DONE;
                    }
                    else
                    {
                        // With no transaction to run, the previous values are put back, so the
                        // call reports BUSY and the machine stays ready for another action.
                        _currentUserAction = currentUserAction;
                        _operation = currentOperation;
                    }
                }
            }

            if (status == DONE)
            {
                Logger.DebugFormat("Initiating {0} current operation is {1}.",
                    currentUserAction.ToString(), currentOperation.ToString());
                // The transaction runs after the lock is released, so its work does not hold the
                // state lock while it calls back into methods such as ChangeState.
                Run(xaction);
            }
            else
            {
                // Shouldn't happen since the ide is disabled preventing a user action during inprogress or not idle.
                Logger.DebugFormat("Unable to start {0} - BUSY ({1} operation is {2}).",
                    newUserAction.ToString(), currentUserAction.ToString(), currentOperation.ToString());
            }
            return status;
        }

        public virtual void ChangeOperation(EVerbs newOperation)
        {
            Logger.DebugFormat("Change operation from {0} to {1}",
                StateMachineOperation.ToString(), newOperation.ToString());
            lock (_stateLock)
            {
                _operation = newOperation;
            }
        }

        public virtual bool ChangeState()
        {
            UserAction userAction;
            IState oldState;
            IState newState;
            string caption;
            bool result;

            lock (_stateLock)
            {
                userAction = _currentUserAction;
                oldState = _state;
                // NextState may return the same object, and that is reported below as a failed
                // change.
                _state = oldState.NextState();
                newState = _state;
            }
            caption = userAction.ToString();
            result = newState != oldState;

            // Below is only for messages so using unlocked values for op and userAction.
            if (result)
            {
                Logger.DebugFormat("Change {0} state to {1} from {2}.",
                    caption, newState.ToString(), oldState.ToString());
            }
            else
            {
                Logger.DebugFormat("Failed to change {0} state: {1}.",
                    caption, newState.ToString());
            }

            // Reaching IdleState ends the action unless a restart was requested: Restart becomes
            // Go with the same user action kept, and any other operation becomes Stop with the
            // action cleared to Idle.
            if (newState.GetType() == typeof(IdleState))
            {
                lock (_stateLock)
                {
                    if (_operation == EVerbs.Restart)
                    {
                        Logger.DebugFormat("{0} user action restarting.", caption);
                        _operation = EVerbs.Go;
                    }
                    else
                    {
                        Logger.DebugFormat("{0} user action stopped.", caption);
                        _operation = EVerbs.Stop;
                        _currentUserAction = UserAction.Idle;
                    }
                }
            }

            return result;
        }

        public virtual ITransaction NextTransaction()
        {
            lock (_stateLock)
            {
                return _state.NextTransaction();
            }
        }

        public virtual void Reset()
        {
            // Clears the action and sets Stop, the pair InitiateUserAction accepts; the current
            // state object is left as it is.
            _currentUserAction = UserAction.Idle;
            ChangeOperation(EVerbs.Stop);
        }

        public void SuspendTransaction(ITransaction xaction)
        {
            if (xaction == null)
                return;
            lock (_stateLock) 
            {
                logger.DebugFormat("Suspend {0} transaction {1}.",
                    _currentUserAction.ToString(), xaction.ToString());
                // Only one transaction is held; suspending another replaces the one parked before.
                _xaction = xaction; 
            }
        }

        public bool ResumeTransaction(bool stop)
        {
            Logger.DebugFormat("Resume transaction {0} .", CurrentUserAction.ToString());
            EVerbs op;
            ITransaction xaction;

            lock (_stateLock)
            {
                op = _operation;
                xaction = _xaction;
            }

            if (stop)
                ChangeOperation(EVerbs.Stop);

            // The op value was read before the stop, so a stop request counts as a stopped
            // machine here.
            if (xaction == null || (op != EVerbs.Stop && !stop))
                return false;

            // Reached only when a transaction is parked and the machine was stopped or a stop was
            // just requested; for example op Go with stop false returns false without running
            // anything.
            Run(_xaction);
            return true;
        }

        public bool IsTransactionSuspended(ITransaction transaction)
        {
            // Compares references with the parked transaction, so passing null returns true when
            // nothing is parked.
            return _xaction == transaction;
        }
    }
}
