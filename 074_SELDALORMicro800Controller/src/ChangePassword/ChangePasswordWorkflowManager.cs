/*
 * Runs a set, change or clear password action as a three-step state machine: Idle, then
 * PreapprovedState, then ChangePasswordAuthorizedState, then Idle again. A Start method claims the
 * manager and runs the current state's first transaction through the TransactionManager. After
 * that, ChangeState advances the state and NextTransaction yields the transaction for the new
 * step. A state advances only while the verb is Go and a flag set from outside this class allows
 * it: Preapproved, then Completed with IXLVerified, then Acknowledged. The user action, verb and
 * current state are read and written under stateLock_, while the flags and password are not. A
 * ChangeState that leaves Idle, or that returns to Idle without Restart, raises InProgressChanged.
 */
using SELDALOR.Logger;
using SELDALOR.Micro800.AuthenticationProtocol;
using SELDALOR.TransactionManager;
using System;
using System.Reflection;
using System.Security;
using System.Threading;

namespace SELDALOR.Micro800Controller.ChangePassword
{
    public class ChangePasswordWorkflowManager
    {
        /// <summary>
        /// The action being run. Its default value, together with verb Stop, marks the manager as
        /// free for InitiateUserAction.
        /// </summary>
        private SELDALOR.Micro800.AuthenticationProtocol.Operation currentUserAction_;
        /// <summary>
        /// Verb steering the machine. States only advance or hand out transactions under Go, and
        /// Restart turns back into Go when Idle is reached instead of ending the action. It starts
        /// as Stop.
        /// </summary>
        public ChangePasswordWorkflowManager.eVerbs operation_;
        private SELDALOR.TransactionManager.TransactionManager xMgr_;
        /// <summary>
        /// Current state object, replaced only while stateLock_ is held. States return themselves
        /// when they cannot advance, which ChangeState relies on to detect a change.
        /// </summary>
        private ChangePasswordWorkflowManager.IState state_;
        /// <summary>
        /// Guards currentUserAction_, operation_ and state_. Monitor locks are re-entrant, so state
        /// code that reads CurrentUserAction or StateMachineOperation while ChangeState or
        /// NextTransaction holds the lock does not block.
        /// </summary>
        private object stateLock_;
        /// <summary>
        /// Copy taken by SkipUserPrompt; ResetInternal wipes it and drops the reference.
        /// </summary>
        private SecureString _password;
        private static SELDALOR.Logger.CCWLogger logger_ = SELDALOR.Logger.CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ConnectedController Controller { get; private set; }

        public SELDALOR.Micro800.AuthenticationProtocol.Operation CurrentUserAction
        {
          get
          {
            lock (this.stateLock_)
              return this.currentUserAction_;
          }
        }

        public ChangePasswordWorkflowManager.eVerbs StateMachineOperation
        {
          get
          {
            lock (this.stateLock_)
              return this.operation_;
          }
        }

        /// <summary>
        /// Preapproved moves Idle to PreapprovedState; Completed plus IXLVerified moves on to
        /// ChangePasswordAuthorizedState; Acknowledged moves back to Idle. No state here reads
        /// IXLUpdated, and ResetInternal clears all five flags.
        /// </summary>
        public bool Preapproved { get; internal set; }

        public bool Completed { get; internal set; }

        public bool Acknowledged { get; internal set; }

        public bool IXLUpdated { get; internal set; }

        public bool IXLVerified { get; internal set; }

        /// <summary>
        /// Starts free: verb Stop, default action, an Idle state, and all flags cleared by
        /// ResetInternal. stateLock_ is created before anything can lock on it.
        /// </summary>
        public ChangePasswordWorkflowManager(ConnectedController controller)
        {
          this.Controller = controller;
          this.xMgr_ = new SELDALOR.TransactionManager.TransactionManager();
          this.operation_ = ChangePasswordWorkflowManager.eVerbs.Stop;
          this.stateLock_ = new object();
          this.state_ = (ChangePasswordWorkflowManager.IState) new ChangePasswordWorkflowManager.Idle(this);
          this.ResetInternal();
        }

        /// <summary>
        /// True only in PreapprovedState and ChangePasswordAuthorizedState.
        /// </summary>
        public bool InProgress
        {
          get
          {
            lock (this.stateLock_)
              return this.state_.InProgress;
          }
        }

        /// <summary>
        /// Gives the default action while Idle, even if an action has been claimed but not yet
        /// preapproved.
        /// </summary>
        public SELDALOR.Micro800.AuthenticationProtocol.Operation InProgressUserAction
        {
          get
          {
            lock (this.stateLock_)
              return this.state_.InProgress ? this.currentUserAction_ : default(SELDALOR.Micro800.AuthenticationProtocol.Operation);
          }
        }

        /// <summary>
        /// Set only by StartClearPassword and cleared on every reset.
        /// </summary>
        public bool UseConnectionHashAlgorithm { get; private set; }

        public event EventHandler InProgressChanged;

        protected virtual void OnInProgressChanged(EventArgs e)
        {
          // Copying the handler first means an unsubscribe on another thread between the check and
          // the call cannot leave a null delegate to invoke.
          EventHandler eventHandler = this.InProgressChanged;
          if (eventHandler == null)
            return;
          eventHandler((object) this, e);
        }

        /// <summary>
        /// Claims the manager for newUserAction only when no action is set and the verb is Stop,
        /// then asks the current state for its first transaction. For example, on a fresh manager
        /// StartChangePassword sets ChangePassword and Go, Idle hands back a
        /// ChangePasswordPreapproval, and the method returns true. A second Start before that
        /// action ends sees a set action, logs BUSY and returns false.
        /// </summary>
        private bool InitiateUserAction(SELDALOR.Micro800.AuthenticationProtocol.Operation newUserAction)
        {
          ChangePasswordWorkflowManager.eVerbs verb;
          SELDALOR.Micro800.AuthenticationProtocol.Operation operation;
          SELDALOR.TransactionManager.ITransaction transaction = (SELDALOR.TransactionManager.ITransaction) null;
          bool started = false;
          lock (this.stateLock_)
          {
            verb = this.operation_;
            operation = this.currentUserAction_;
            if (operation == default(SELDALOR.Micro800.AuthenticationProtocol.Operation) && verb == ChangePasswordWorkflowManager.eVerbs.Stop)
            {
              this.currentUserAction_ = newUserAction;
              this.operation_ = ChangePasswordWorkflowManager.eVerbs.Go;
              // With Idle current this gives ChangePasswordPreapproval, or null if the action is
              // outside the accepted range.
              transaction = this.NextTransaction();
              if (transaction != null)
              {
                // Re-read so the log line shows the values now in force.
                operation = this.currentUserAction_;
                verb = this.operation_;
                started = true;
              }
              else
              {
                // No transaction means nothing will run, so the old action and verb are restored
                // and the manager stays free.
                this.currentUserAction_ = operation;
                this.operation_ = verb;
              }
            }
          }
          // The transaction runs after the lock is released, so stateLock_ is not held during Run.
          if (started)
          {
            ChangePasswordWorkflowManager.logger_.DebugFormat("Initiating {0} current operation is {1}.", (object) operation.ToString(), (object) verb.ToString());
            this.xMgr_.Run(transaction);
          }
          else
            ChangePasswordWorkflowManager.logger_.DebugFormat("Unable to start {0} - BUSY ({1} operation is {2}).", (object) newUserAction.ToString(), (object) operation.ToString(), (object) verb.ToString());
          return started;
        }

        /// <summary>
        /// Does nothing when already in Idle. Otherwise it replaces state_ with Idle, sets the verb
        /// to Stop, clears the user action, and clears the flags and password.
        /// </summary>
        public void CauseJumpToIdle()
        {
          lock (this.stateLock_)
          {
            // Returns early when the state already is Idle.
            if (!(this.state_.GetType() != typeof (ChangePasswordWorkflowManager.Idle)))
              return;
            ChangePasswordWorkflowManager.logger_.Debug((object) "Returning to Idle");
            // The new Idle takes its Manager from the state it replaces.
            this.state_ = (ChangePasswordWorkflowManager.IState) new ChangePasswordWorkflowManager.Idle(this.state_);
            this.operation_ = ChangePasswordWorkflowManager.eVerbs.Stop;
            this.currentUserAction_ = default(SELDALOR.Micro800.AuthenticationProtocol.Operation);
            // Reset takes stateLock_ again, which the re-entrant lock allows. Unlike ChangeState,
            // this raises no InProgressChanged event.
            this.Reset();
          }
        }

        /// <summary>
        /// newOperation is not checked; any verb other than Go stops the states from advancing or
        /// handing out transactions.
        /// </summary>
        public void ChangeOperation(ChangePasswordWorkflowManager.eVerbs newOperation)
        {
          ChangePasswordWorkflowManager.logger_.DebugFormat("Change operation from {0} to {1}", (object) this.StateMachineOperation.ToString(), (object) newOperation.ToString());
          lock (this.stateLock_)
            this.operation_ = newOperation;
        }

        /// <summary>
        /// Asks the current state for its successor under the lock, then logs, handles arrival in
        /// Idle and raises the event outside it. Returns true only when NextState gave back a
        /// different object.
        /// </summary>
        public bool ChangeState()
        {
          object lockObject1 = this.stateLock_;
          bool lockTaken1 = false;
          SELDALOR.Micro800.AuthenticationProtocol.Operation currentUserAction;
          ChangePasswordWorkflowManager.IState state1;
          ChangePasswordWorkflowManager.IState state2;
          string methodName;
          bool stateChanged;
          bool fireEvent;
          try
          {
            Monitor.Enter(lockObject1, ref lockTaken1);
            currentUserAction = this.currentUserAction_;
            state1 = this.state_;
            this.state_ = state1.NextState();
            state2 = this.state_;
          }
          finally
          {
            if (lockTaken1)
              Monitor.Exit(lockObject1);
          }
          methodName = currentUserAction.ToString();
          // Reference comparison: only a newly created state object counts as a change.
          stateChanged = state2 != state1;
          if (stateChanged)
            ChangePasswordWorkflowManager.logger_.DebugFormat("Change {0} state to {1} from {2}.", (object) methodName, (object) state2.ToString(), (object) state1.ToString());
          else
            ChangePasswordWorkflowManager.logger_.DebugFormat("Failed to change {0} state: {1}.", (object) methodName, (object) state2.ToString());
          fireEvent = false;
          // Runs whenever the resulting state is Idle, including when it merely stayed Idle.
          // Restart keeps the action and flags and sets Go so the action runs again; any other
          // verb ends the action. So a ChangeState made while Idle, before Preapproved is set,
          // also ends a just-started action without raising the event.
          if (state2.GetType() == typeof (ChangePasswordWorkflowManager.Idle))
          {
            object lockObject2 = this.stateLock_;
            bool lockTaken2 = false;
            try
            {
              Monitor.Enter(lockObject2, ref lockTaken2);
              if (this.operation_ == ChangePasswordWorkflowManager.eVerbs.Restart)
              {
                ChangePasswordWorkflowManager.logger_.DebugFormat("{0} user action restarting.", (object) methodName);
                this.operation_ = ChangePasswordWorkflowManager.eVerbs.Go;
              }
              else
              {
                ChangePasswordWorkflowManager.logger_.DebugFormat("{0} user action stopped.", (object) methodName);
                this.operation_ = ChangePasswordWorkflowManager.eVerbs.Stop;
                this.currentUserAction_ = default(SELDALOR.Micro800.AuthenticationProtocol.Operation);
                // The event fires only for a real move into Idle.
                fireEvent = stateChanged;
                this.ResetInternal();
              }
            }
            finally
            {
              if (lockTaken2)
                Monitor.Exit(lockObject2);
            }
          }
          else if (stateChanged && state1.GetType() == typeof (ChangePasswordWorkflowManager.Idle))
            fireEvent = true;
          // Raised after all locks are released, so handlers may call back into the manager.
          if (fireEvent)
          {
            ChangePasswordWorkflowManager.logger_.Debug((object) "Firing InProgressChanged event.");
            this.OnInProgressChanged(new EventArgs());
          }
          return stateChanged;
        }

        /// <summary>
        /// Returns the current state's transaction, or null when the verb is not Go or the action
        /// is outside the accepted range.
        /// </summary>
        public SELDALOR.TransactionManager.ITransaction NextTransaction()
        {
          lock (this.stateLock_)
            return this.state_.NextTransaction();
        }

        public void Reset()
        {
          lock (this.stateLock_)
            this.ResetInternal();
        }

        /// <summary>
        /// The three Start methods differ only in the action passed to InitiateUserAction, and each
        /// returns whether the action started.
        /// </summary>
        public bool StartSetPassword()
        {
          SELDALOR.Micro800.AuthenticationProtocol.Operation newUserAction = SELDALOR.Micro800.AuthenticationProtocol.Operation.SetPassword;
          return this.InitiateUserAction(newUserAction);
        }

        public bool StartChangePassword()
        {
          SELDALOR.Micro800.AuthenticationProtocol.Operation newUserAction = SELDALOR.Micro800.AuthenticationProtocol.Operation.ChangePassword;
          return this.InitiateUserAction(newUserAction);
        }

        public bool StartClearPassword(bool useConnectionHashAlgorithm = false)
        {
          // Written before the busy check and outside the lock, so a refused start still leaves
          // the flag as given until the next reset.
          this.UseConnectionHashAlgorithm = useConnectionHashAlgorithm;
          SELDALOR.Micro800.AuthenticationProtocol.Operation newUserAction = SELDALOR.Micro800.AuthenticationProtocol.Operation.ClearPassword;
          return this.InitiateUserAction(newUserAction);
        }

        internal bool IsUserPromptSkipped { get; private set; }

        /// <summary>
        /// Returns the stored copy itself; it is null before SkipUserPrompt and after a reset.
        /// </summary>
        internal SecureString Password
        {
          get
          {
            return this._password;
          }
        }

        /// <summary>
        /// Stores a copy, so the caller keeps ownership of its own SecureString; a null password
        /// throws NullReferenceException from Copy. The prompt stays marked as skipped until the
        /// next reset.
        /// </summary>
        public void SkipUserPrompt(SecureString password)
        {
          this._password = password.Copy();
          this.IsUserPromptSkipped = true;
        }

        /// <summary>
        /// Takes no lock itself. Reset and ChangeState call it while holding stateLock_, and the
        /// constructor calls it before the object is shared.
        /// </summary>
        private void ResetInternal()
        {
          this.Preapproved = false;
          this.Completed = false;
          this.Acknowledged = false;
          this.IXLUpdated = false;
          this.IXLVerified = false;
          this.IsUserPromptSkipped = false;
          // Clear wipes the contents before the reference is dropped.
          if (this._password != null)
            this._password.Clear();
          this._password = (SecureString) null;
          this.UseConnectionHashAlgorithm = false;
          // When called from ChangeState the action has already been cleared, so the default value
          // is logged.
          ChangePasswordWorkflowManager.logger_.DebugFormat("ResetInternal in state {0}.", (object) this.currentUserAction_.ToString());
        }

        /// <summary>
        /// Resting state: InProgress is false, and it waits for Preapproved before moving on.
        /// </summary>
        public class Idle : ChangePasswordWorkflowManager.IState
        {
            public Idle(ChangePasswordWorkflowManager mgr)
            {
              this.Manager = mgr;
            }

            public Idle(ChangePasswordWorkflowManager.IState prevState)
            {
              this.Manager = prevState.Manager;
            }

            public ChangePasswordWorkflowManager Manager { get; private set; }

            public bool InProgress
            {
              get
              {
                return false;
              }
            }

            public ChangePasswordWorkflowManager.IState NextState()
            {
              SELDALOR.Micro800.AuthenticationProtocol.Operation currentUserAction = this.Manager.CurrentUserAction;
              // Compares Operation values numerically from SetPassword to ClearPassword inclusive;
              // any other action keeps the state unchanged.
              if (currentUserAction >= SELDALOR.Micro800.AuthenticationProtocol.Operation.SetPassword && currentUserAction <= SELDALOR.Micro800.AuthenticationProtocol.Operation.ClearPassword)
              {
                ChangePasswordWorkflowManager.eVerbs operation = this.Manager.StateMachineOperation;
                if (operation == ChangePasswordWorkflowManager.eVerbs.Go && this.Manager.Preapproved)
                  return (ChangePasswordWorkflowManager.IState) new ChangePasswordWorkflowManager.PreapprovedState((ChangePasswordWorkflowManager.IState) this);
              }
              return (ChangePasswordWorkflowManager.IState) this;
            }

            /// <summary>
            /// Gives ChangePasswordPreapproval under Go for an accepted action; InitiateUserAction
            /// runs this one.
            /// </summary>
            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
              SELDALOR.Micro800.AuthenticationProtocol.Operation currentUserAction = this.Manager.CurrentUserAction;
              if (currentUserAction >= SELDALOR.Micro800.AuthenticationProtocol.Operation.SetPassword && currentUserAction <= SELDALOR.Micro800.AuthenticationProtocol.Operation.ClearPassword)
              {
                if (this.Manager.StateMachineOperation == ChangePasswordWorkflowManager.eVerbs.Go)
                  return (SELDALOR.TransactionManager.ITransaction) new ChangePasswordPreapproval(this.Manager);
                return (SELDALOR.TransactionManager.ITransaction) null;
              }
              else
                return (SELDALOR.TransactionManager.ITransaction) null;
            }
        }

        /// <summary>
        /// First in-progress step, entered once Preapproved is set.
        /// </summary>
        public class PreapprovedState : ChangePasswordWorkflowManager.IState
        {
            public PreapprovedState(ChangePasswordWorkflowManager mgr)
            {
              this.Manager = mgr;
            }

            public PreapprovedState(ChangePasswordWorkflowManager.IState prevState)
            {
              this.Manager = prevState.Manager;
            }

            public ChangePasswordWorkflowManager Manager { get; private set; }

            public bool InProgress
            {
              get
              {
                return true;
              }
            }

            public ChangePasswordWorkflowManager.IState NextState()
            {
              SELDALOR.Micro800.AuthenticationProtocol.Operation currentUserAction = this.Manager.CurrentUserAction;
              if (currentUserAction >= SELDALOR.Micro800.AuthenticationProtocol.Operation.SetPassword && currentUserAction <= SELDALOR.Micro800.AuthenticationProtocol.Operation.ClearPassword)
              {
                ChangePasswordWorkflowManager.eVerbs operation = this.Manager.StateMachineOperation;
                // Completed alone is not enough: IXLVerified must also be true, otherwise the
                // state stays.
                if (operation == ChangePasswordWorkflowManager.eVerbs.Go && this.Manager.Completed)
                {
                  if (this.Manager.IXLVerified)
                    return (ChangePasswordWorkflowManager.IState) new ChangePasswordWorkflowManager.ChangePasswordAuthorizedState((ChangePasswordWorkflowManager.IState) this);
                }
              }
              return (ChangePasswordWorkflowManager.IState) this;
            }

            /// <summary>
            /// Gives a ChangePasswordAuthentication under Go.
            /// </summary>
            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
              SELDALOR.Micro800.AuthenticationProtocol.Operation currentUserAction = this.Manager.CurrentUserAction;
              if (currentUserAction >= SELDALOR.Micro800.AuthenticationProtocol.Operation.SetPassword && currentUserAction <= SELDALOR.Micro800.AuthenticationProtocol.Operation.ClearPassword)
              {
                if (this.Manager.StateMachineOperation == ChangePasswordWorkflowManager.eVerbs.Go)
                  return (SELDALOR.TransactionManager.ITransaction) new ChangePasswordAuthentication(this.Manager);
                return (SELDALOR.TransactionManager.ITransaction) null;
              }
              else
                return (SELDALOR.TransactionManager.ITransaction) null;
            }
        }

        /// <summary>
        /// Second in-progress step; it waits for Acknowledged before returning to Idle.
        /// </summary>
        public class ChangePasswordAuthorizedState : ChangePasswordWorkflowManager.IState
        {
            public ChangePasswordAuthorizedState(ChangePasswordWorkflowManager mgr)
            {
              this.Manager = mgr;
            }

            public ChangePasswordAuthorizedState(ChangePasswordWorkflowManager.IState prevState)
            {
              this.Manager = prevState.Manager;
            }

            public ChangePasswordWorkflowManager Manager { get; private set; }

            public bool InProgress
            {
              get
              {
                return true;
              }
            }

            public ChangePasswordWorkflowManager.IState NextState()
            {
              SELDALOR.Micro800.AuthenticationProtocol.Operation currentUserAction = this.Manager.CurrentUserAction;
              if (currentUserAction >= SELDALOR.Micro800.AuthenticationProtocol.Operation.SetPassword && currentUserAction <= SELDALOR.Micro800.AuthenticationProtocol.Operation.ClearPassword)
              {
                ChangePasswordWorkflowManager.eVerbs operation = this.Manager.StateMachineOperation;
                // Reaching Idle from here is what lets ChangeState end the action and clear the
                // flags and password.
                if (operation == ChangePasswordWorkflowManager.eVerbs.Go && this.Manager.Acknowledged)
                  return (ChangePasswordWorkflowManager.IState) new ChangePasswordWorkflowManager.Idle((ChangePasswordWorkflowManager.IState) this);
              }
              return (ChangePasswordWorkflowManager.IState) this;
            }

            /// <summary>
            /// Gives a ChangePasswordAcknowledgement under Go.
            /// </summary>
            public SELDALOR.TransactionManager.ITransaction NextTransaction()
            {
              SELDALOR.Micro800.AuthenticationProtocol.Operation currentUserAction = this.Manager.CurrentUserAction;
              if (currentUserAction >= SELDALOR.Micro800.AuthenticationProtocol.Operation.SetPassword && currentUserAction <= SELDALOR.Micro800.AuthenticationProtocol.Operation.ClearPassword)
              {
                if (this.Manager.StateMachineOperation == ChangePasswordWorkflowManager.eVerbs.Go)
                  return (SELDALOR.TransactionManager.ITransaction) new ChangePasswordAcknowledgement(this.Manager);
                return (SELDALOR.TransactionManager.ITransaction) null;
              }
              else
                return (SELDALOR.TransactionManager.ITransaction) null;
            }
        }

        /// <summary>
        /// Contract each nested state meets; it is distinct from the namespace-level IState, which
        /// refers to AStateManager.
        /// </summary>
        public interface IState
        {
            ChangePasswordWorkflowManager Manager { get; }

            bool InProgress { get; }

            ChangePasswordWorkflowManager.IState NextState();

            SELDALOR.TransactionManager.ITransaction NextTransaction();
        }

        /// <summary>
        /// Go is the first member and so the enum's default value, but the manager starts with
        /// Stop. Skip is never tested for in this class.
        /// </summary>
        public enum eVerbs
        {
            Go,
            Skip,
            Stop,
            Restart,
        }
    }
}
