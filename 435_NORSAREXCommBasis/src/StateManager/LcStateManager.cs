using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Logger;
using NORSAREX.OnlineOffline.Transactions;

namespace NORSAREX.StateManager
{
    /// <summary>
    /// The connection states of one online session. Connecting runs from Idle through Disconnected
    /// (the path is connected) and Connected (the identity is checked) to IdentityVerified; a
    /// failed step goes back to Idle.
    /// </summary>
    public class LcStateManager : IStateManager
    {
        private readonly object stateLock_ = new object();
        private CommState currentState_;

        public LcStateManager(IOnlineSession session)
        {
            Session = session;
            Reset();
        }

        public IOnlineSession Session { get; private set; }

        public bool IsUserActionSuccess { get; set; }

        public StateMachineVerbs CurrentOperation { get; set; }

        public CommState CurrentState
        {
            get { lock (stateLock_) return currentState_; }
            private set
            {
                lock (stateLock_)
                {
                    LcLogger.DebugFormat(ToString(), "Device {0}: {1} -> {2}", Session.DeviceId, currentState_, value);
                    currentState_ = value;
                }
            }
        }

        public bool IsInIdleState
        {
            get { return CurrentState == CommState.Idle; }
        }

        /// <summary>The transaction that leads out of the current state; null where none does.</summary>
        public ITransaction NextTransaction
        {
            get
            {
                switch (CurrentState)
                {
                    case CommState.Disconnected: return new ConnectTransaction(this);
                    case CommState.Connected: return new CheckIdentityTransaction(this);
                    default: return null;
                }
            }
        }

        /// <summary>Moves on after a successful transaction; false when the action is complete.</summary>
        public bool GoToNextState()
        {
            switch (CurrentState)
            {
                case CommState.Idle:
                    CurrentState = CommState.Disconnected;
                    return true;
                case CommState.Disconnected:
                    CurrentState = CommState.Connected;
                    return true;
                case CommState.Connected:
                    CurrentState = CommState.IdentityVerified;
                    IsUserActionSuccess = true;
                    CurrentOperation = StateMachineVerbs.Stop;
                    return false;
                default:
                    return false;
            }
        }

        public void GoToIdle()
        {
            CurrentOperation = StateMachineVerbs.Stop;
            CurrentState = CommState.Idle;
        }

        public void Reset()
        {
            IsUserActionSuccess = false;
            GoToIdle();
        }

        /// <summary>Runs the connect transactions; true when the device is connected and is a light curtain.</summary>
        public bool ConnectToDevice()
        {
            Reset();
            CurrentOperation = StateMachineVerbs.Run;
            GoToNextState();
            new TransactionManager().Run(NextTransaction);
            return IsUserActionSuccess;
        }
    }
}
