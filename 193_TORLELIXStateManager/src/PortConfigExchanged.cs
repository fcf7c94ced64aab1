/*
 * The download and verify state that follows the port configuration step. Proceed moves on to
 * ActionComplete with a RunModeTransaction, while Start or Stop return to IdleState with an
 * IdleTransaction. Upload and other actions keep this state and yield no transaction.
 */
namespace TORLELIX.StateManager
{
    using TORLELIX.ModelInterface.Comms;


    /// <summary>
    /// Define a class to encapsulate the sequence to connect to the device.
    /// </summary>
    public class PortConfigExchanged : StateBase
    {
        public PortConfigExchanged(GSRStateManager mgr) : base(mgr){}
        public PortConfigExchanged(IState prevState) : base(prevState){}

        /// <summary>
        /// Restart is not matched here, so the state stays as it is and ChangeState reports no
        /// change.
        /// </summary>
        public override IState NextState()
        {
            switch (Manager.CurrentUserAction)
            {
                case UserAction.Download:
                case UserAction.Verify:
                    switch(Manager.StateMachineOperation)
                    {
                        case StateMachineVerbs.Proceed:
                            return new ActionComplete(this);
                        case StateMachineVerbs.Start:
                        case StateMachineVerbs.Stop:
                            return new IdleState(this);
                    }
                    break;
            }
            return this;
        }
    
        /// <summary>
        /// Start produces an IdleTransaction here rather than null, which matches the move to
        /// IdleState that NextState makes for Start.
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
                            return new RunModeTransaction(Manager);
                        case StateMachineVerbs.Start:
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
