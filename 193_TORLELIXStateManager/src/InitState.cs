/*
 * Chooses what follows the start of a download, verify or upload from the manager's current user
 * action and operation. NextState gives the state to move to and NextTransaction gives the
 * transaction for that move. Download and verify head toward ProgramMode, upload toward
 * OkayToProceed, and a stop leads back to IdleState. GSRStateManager calls both methods while it
 * holds its state lock, so the manager getters used here take that same lock again on the same
 * thread, which C# allows.
 */
using TORLELIX.ModelInterface.Comms;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// The first state of a download, verify or upload user action.
    /// </summary>
    public class InitState : StateBase
    {
        public InitState(GSRStateManager mgr) : base(mgr) { }
        public InitState(IState prevState) : base(prevState) { }

        /// <summary>
        /// Returning this, as for Restart during a download or for a Connect action, makes
        /// GSRStateManager.ChangeState see no change, so it logs a failed change and raises no
        /// event.
        /// </summary>
        public override IState NextState()
        {
            switch (Manager.CurrentUserAction)
            {
                case UserAction.Download:
                case UserAction.Verify:
                    switch (Manager.StateMachineOperation)
                    {
                        case StateMachineVerbs.Proceed:
                        case StateMachineVerbs.Start:
                            return new ProgramMode(this);
                        case StateMachineVerbs.Stop:
                            return new IdleState(this);
                    }
                    break;
                case UserAction.Upload:
                    switch (Manager.StateMachineOperation)
                    {
                        case StateMachineVerbs.Proceed:
                            return new OkayToProceed(this);
                        case StateMachineVerbs.Start:
                        case StateMachineVerbs.Stop:
                        case StateMachineVerbs.Restart:
                            return new IdleState(this);
                    }
                    break;
            }
            return this;
        }

        /// <summary>
        /// Start and any other unmatched operation give null, and a null result means nothing is
        /// run; InitiateUserAction, for one, then restores the previous action and operation and
        /// reports busy.
        /// </summary>
        public override ITransaction NextTransaction()
        {
            switch (Manager.CurrentUserAction)
            {
                case UserAction.Download:
                case UserAction.Verify:
                    switch (Manager.StateMachineOperation)
                    {
                        case StateMachineVerbs.Proceed:
                            return new ProgramModeTransaction(Manager);
                        case StateMachineVerbs.Stop:
                            return new IdleTransaction(Manager);
                        case StateMachineVerbs.Start:
                        default:
                            return null;
                    }
                case UserAction.Upload:
                    switch (Manager.StateMachineOperation)
                    {
                        case StateMachineVerbs.Proceed:
                            return new OkayTransaction(Manager);
                        case StateMachineVerbs.Stop:
                            return new IdleTransaction(Manager);
                        case StateMachineVerbs.Start:
                        default:
                            return null;
                    }
                default:
                    return null;
            }
        }
    }
}
