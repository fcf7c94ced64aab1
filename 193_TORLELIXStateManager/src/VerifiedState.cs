/*
 * State after identity checking. Success completes the action through ActionComplete, and Cancel
 * or Offline return to IdleState. Success and Fail pair with an AuthenticateTransaction, and
 * Cancel and Offline pair with an IdleTransaction.
 */
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Authorized directory state
    /// </summary>
    public class VerifiedState : StateBase
    {
        public VerifiedState(GSRStateManager mgr) : base(mgr)
        {
        }

        public VerifiedState(IState prevState) : base(prevState)
        {
        }

        public override IState NextState()
        {
            switch (Manager.StateMachineOperation)
            {
                case StateMachineVerbs.Success:
                    return new ActionComplete(this);
                case StateMachineVerbs.Cancel:
                case StateMachineVerbs.Offline:
                    return new IdleState(this);
                default:
                    // Fail and any other operation keep this same instance; for Fail,
                    // NextTransaction pairs it with a new AuthenticateTransaction.
                    return this;
            }
        }

        public override ITransaction NextTransaction()
        {
            switch (Manager.StateMachineOperation)
            {
                case StateMachineVerbs.Success:
                case StateMachineVerbs.Fail:
                    // Example: Fail gives a fresh AuthenticateTransaction whose UserCancelled
                    // starts false.
                    return new AuthenticateTransaction(Manager);
                case StateMachineVerbs.Cancel:
                case StateMachineVerbs.Offline:
                    return new IdleTransaction(Manager);
                default:
                    return null;
            }
        }
    }
}
