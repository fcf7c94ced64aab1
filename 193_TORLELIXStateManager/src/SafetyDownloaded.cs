/*
 * The download and verify state that follows the safety download. Proceed moves on to
 * SafetyVerified and runs a VerifySafetyTransaction, while Stop or Restart return to IdleState.
 */
namespace TORLELIX.StateManager
{
    using TORLELIX.ModelInterface.Comms;


    public class SafetyDownloaded : StateBase
    {
        public SafetyDownloaded(GSRStateManager mgr) : base(mgr){}
        public SafetyDownloaded(IState prevState) : base(prevState){}

        /// <summary>
        /// When this returns IdleState under Restart, GSRStateManager.ChangeState sets the
        /// operation back to Proceed instead of stopping and keeps the current user action.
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
                            return new SafetyVerified(Manager);
                        case StateMachineVerbs.Stop:
                        case StateMachineVerbs.Restart:
                            return new IdleState(this);
                    }
                    break;
            }
            return this;
        }

        /// <summary>
        /// Start and Restart yield null, as do upload and any other action, so only Proceed and
        /// Stop produce work.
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
                            return new VerifySafetyTransaction(Manager);
                        case StateMachineVerbs.Stop:
                            return new IdleTransaction(Manager);
                        default:
                            return null;
                    }
                case UserAction.Upload:
                default:
                    return null;
            }
        }
    }
}
