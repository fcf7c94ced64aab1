/*
 * State for the CRC check step. Success moves to ActionComplete and pairs with a
 * CheckCRCTransaction. Fail, Cancel and Offline fall back to IdleState, and only Cancel also
 * yields an IdleTransaction. Any other operation gives a null state and a null transaction.
 */
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// CRCCheck State
    /// </summary>
    public class CRCCheckState : StateBase
    {
        public CRCCheckState(GSRStateManager mgr) : base(mgr)
        {
        }

        public CRCCheckState(IState prevState) : base(prevState)
        {
        }

        public override IState NextState()
        {
            // Example: an Offline operation yields IdleState here, but NextTransaction returns
            // null because it has no Offline case.
            switch (Manager.StateMachineOperation)
            {
                case StateMachineVerbs.Success:
                    return new ActionComplete(this);
                case StateMachineVerbs.Fail:
                case StateMachineVerbs.Cancel:
                case StateMachineVerbs.Offline:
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
                    return new CheckCRCTransaction(Manager);
                case StateMachineVerbs.Cancel:
                    return new IdleTransaction(Manager);
                default:
                    return null;
            }
        }
    }
}
