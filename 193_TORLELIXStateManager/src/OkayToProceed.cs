/*
 * Handles the checkpoint reached from InitState during an upload, and also reacts to a download
 * action. With Proceed an upload goes on to ActionComplete and a download to ProgramMode, while
 * Start, Stop or Restart fall back to IdleState. NextTransaction supplies the transaction for the
 * same choice, and any other user action, such as Verify, keeps this state and produces no
 * transaction.
 */
namespace TORLELIX.StateManager
{
    using TORLELIX.ModelInterface.Comms;


    public class OkayToProceed : StateBase
    {
        public OkayToProceed(GSRStateManager mgr) : base(mgr){}
        public OkayToProceed(IState prevState) : base(prevState){}

        /// <summary>
        /// The states reached after a Proceed are built from Manager, whereas IdleState is built
        /// from this state; both constructors come from StateBase.
        /// </summary>
        public override IState NextState()
        {
            switch(Manager.CurrentUserAction)
            {
                case UserAction.Download:                
                    switch (Manager.StateMachineOperation)
                    {
                        case StateMachineVerbs.Proceed:
                            return new ProgramMode(Manager);
                        case StateMachineVerbs.Start:
                        case StateMachineVerbs.Stop:
                        case StateMachineVerbs.Restart:
                            return new IdleState(this);
                    }
                    break;
                case UserAction.Upload:
                    switch(Manager.StateMachineOperation)
                    {
                        case StateMachineVerbs.Proceed:
                            return new ActionComplete(Manager);
                        case StateMachineVerbs.Start:
                        case StateMachineVerbs.Stop:
                        case StateMachineVerbs.Restart:
                            return new IdleState(this);
                    }
                    break;
            }
            // Reached for Verify, Connect or Idle actions, which leave this state unchanged.
            return this;
        }
    
        /// <summary>
        /// Upload with Proceed returns ConfigUploadTransaction, while Start and Restart give null,
        /// so only Proceed and Stop start any work.
        /// </summary>
        public override ITransaction NextTransaction()
        {
            switch(Manager.CurrentUserAction)
            {
                case UserAction.Download:
                    switch (Manager.StateMachineOperation)
                    {
                        case StateMachineVerbs.Proceed:
                            return new ProgramModeTransaction(Manager);
                        case StateMachineVerbs.Stop:
                            return new IdleTransaction(Manager);
                        default:
                            return null;
                    }

                case UserAction.Upload:
                    switch (Manager.StateMachineOperation)
                    {
                        case StateMachineVerbs.Proceed:
                            return new ConfigUploadTransaction(Manager);
                        case StateMachineVerbs.Stop:
                            return new IdleTransaction(Manager);
                        default:
                            return null;
                    }

                default:
                    return null;
            }
        }
    }
}
