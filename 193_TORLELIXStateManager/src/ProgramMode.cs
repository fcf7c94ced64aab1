/*
 * A download and verify state in which Proceed leads to SafetyDownloaded with a
 * DownloadSafetyTransaction, and Stop or Restart lead back to IdleState.
 */
namespace TORLELIX.StateManager
{
    using TORLELIX.ModelInterface.Comms;



    public class ProgramMode : StateBase
    {
        public ProgramMode(GSRStateManager mgr) : base(mgr){}
        public ProgramMode(IState prevState) : base(prevState){}

        /// <summary>
        /// Start is not matched, so it keeps this state, and so do upload and any other action.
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
                            return new SafetyDownloaded(Manager);
                        case StateMachineVerbs.Stop:
                        case StateMachineVerbs.Restart:
                            return new IdleState(this);
                    }
                    break;
            }
        
            return this;
        }

        /// <summary>
        /// The transaction depends only on the operation and not on the user action, so Proceed
        /// yields DownloadSafetyTransaction whatever the action is.
        /// </summary>
        public override ITransaction NextTransaction()
        {
            switch(Manager.StateMachineOperation)
            {
                case StateMachineVerbs.Proceed:
                    return new DownloadSafetyTransaction(Manager);
                case StateMachineVerbs.Stop:
                    return new IdleTransaction(Manager);
                default:
                    return null;
            }
        }
    }
}
