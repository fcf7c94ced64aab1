/*
 * State after a device connection. Success advances to VerifiedState with a
 * CheckIdentityTransaction, Offline jumps to ActionComplete, and Cancel or Fail return to
 * IdleState. Only Cancel also yields an IdleTransaction; other operations give a null transaction.
 */
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Connected state
    /// </summary>
    public class ConnectedState : StateBase
    {
        public ConnectedState(GSRStateManager mgr) : base(mgr)
        {
        }

        public ConnectedState(IState prevState) : base(prevState)
        {
        }

        public override IState NextState()
        {
            // Example: after Offline the next state is ActionComplete, which marks the user action
            // successful, while NextTransaction returns null. An unlisted operation gives a null
            // state.
            switch (Manager.StateMachineOperation)
            {
                case StateMachineVerbs.Success:
                    return new VerifiedState(this);
                case StateMachineVerbs.Offline:
                    return new ActionComplete(this);
                case StateMachineVerbs.Cancel:
                case StateMachineVerbs.Fail:
                    return new IdleState(this);
                default:
                    return null;
            }
        }

        public override ITransaction NextTransaction()
        {
            switch (Manager.StateMachineOperation)
            {
                case StateMachineVerbs.Success:
                    return new CheckIdentityTransaction(Manager);
                case StateMachineVerbs.Cancel:
                    return new IdleTransaction(Manager);
                default:
                    return null;
            }
        }
    }
}
