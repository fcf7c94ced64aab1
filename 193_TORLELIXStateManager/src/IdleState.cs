/*
 * Resting state of the machine, and the only state shown that reports InProgress as false. A
 * Success operation starts a flow chosen by the manager's current user action. Verify, Upload and
 * Download go to InitState with an InitTransaction, and Connect goes to UnconnectedState with a
 * SelectPathTransaction.
 */
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Idle state
    /// </summary>
    public class IdleState: StateBase
    {
        public IdleState(GSRStateManager mgr) : base(mgr)
        {
        }

        public IdleState(IState prevState) : base(prevState)
        {
        }

        /// <summary>
        /// Overrides the base default of true.
        /// </summary>
        public override bool InProgress { get { return false; } }

        public override IState NextState()
        {
            UserAction ua = Manager.CurrentUserAction;
            switch (ua)
            {
                case UserAction.Verify:
                case UserAction.Upload:
                case UserAction.Download:
                    // Any operation other than Success keeps this same instance as the state.
                    if (Manager.StateMachineOperation == StateMachineVerbs.Success)                    
                        return new InitState(this);
                    else
                        return this;
                case UserAction.Connect:
                    if (Manager.StateMachineOperation == StateMachineVerbs.Success)
                        return new UnconnectedState(this);
                    else
                        return this;
                default:
                    // Other actions, such as Idle, leave the state unchanged.
                    return this;
            }
        }


        public override ITransaction NextTransaction()
        {
           // Mirrors NextState. Example: Download with Success gives an InitTransaction, while
           // Download with Fail gives null.
           UserAction ua = Manager.CurrentUserAction;
            switch (ua)
            {
                case UserAction.Verify:
                case UserAction.Upload:
                case UserAction.Download:
                    if (Manager.StateMachineOperation == StateMachineVerbs.Success)
                        return new InitTransaction(Manager);
                    else
                        return null;
                case UserAction.Connect:
                    if (Manager.StateMachineOperation == StateMachineVerbs.Success)
                        return new SelectPathTransaction(Manager); 
                    else
                        return null;
                default:
                    return null;
            }
        }
    }
}
