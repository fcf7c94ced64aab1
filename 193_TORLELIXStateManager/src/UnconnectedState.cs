/*
 * State during connection setup. Success moves to ConnectedState, paired with a
 * ConnectDeviceTransaction. Fail, Cancel and Offline return to IdleState, paired with an
 * IdleTransaction.
 */
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Unconnected State
    /// </summary>
    public class UnconnectedState: StateBase
    {
        public UnconnectedState(GSRStateManager mgr) : base(mgr)
        {
        }

        public UnconnectedState(IState prevState) : base(prevState)
        {
        }

        public override IState NextState()
        {
            switch (Manager.StateMachineOperation)
            {
                case StateMachineVerbs.Success:
                    return new ConnectedState(this);
                case StateMachineVerbs.Fail:
                case StateMachineVerbs.Cancel:
                case StateMachineVerbs.Offline:
                    return new IdleState(this);
                default:
                    // An unlisted operation keeps this state, but NextTransaction returns null for
                    // it.
                    return this;
            }
        }

        public override ITransaction NextTransaction()
        {
            switch (Manager.StateMachineOperation)
            {
                case StateMachineVerbs.Success:
                    // Unlike ConnectedState, every listed operation here yields a transaction, so
                    // Fail and Offline also get an IdleTransaction.
                    return new ConnectDeviceTransaction(Manager);
                case StateMachineVerbs.Fail:
                case StateMachineVerbs.Cancel:
                case StateMachineVerbs.Offline:
                    return new IdleTransaction(Manager);
                default:
                    return null;
            }
        }
    }
}
