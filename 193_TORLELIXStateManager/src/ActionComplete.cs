/*
 * Final state of a user action. Both constructors mark the manager's user action as successful,
 * and the next state is always IdleState. Success, Offline and Cancel operations pair it with an
 * IdleTransaction.
 */
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// ActionComplete state
    /// </summary>
    public class ActionComplete :StateBase
    {
        public ActionComplete(GSRStateManager mgr) : base(mgr)
        {
            SetUserActionSuccess();
        }

        public ActionComplete(IState prevState) : base(prevState)
        {
            SetUserActionSuccess();
        }

        public override IState NextState()
        {
            return new IdleState(this);
        }

        public override ITransaction NextTransaction()
        {
           // Fail and any other operation give no next transaction (null).
           switch (Manager.StateMachineOperation)
            {
                case StateMachineVerbs.Success:
                case StateMachineVerbs.Offline:
                case StateMachineVerbs.Cancel:
                    return new IdleTransaction(Manager);
                default:
                    return null;
            }
        }
    }
}
