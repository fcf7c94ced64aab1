/*
 * A download and verify state that leads on to the port configuration exchange. NextState and
 * NextTransaction both branch on the manager's user action and operation, and upload or any other
 * action keeps this state and yields no transaction.
 */
namespace TORLELIX.StateManager
{
    using TORLELIX.ModelInterface.Comms;


    public class NonSafetyDownloadeded : StateBase
    {
        public NonSafetyDownloadeded(GSRStateManager mgr) : base(mgr){}
        public NonSafetyDownloadeded(IState prevState) : base(prevState){}

        /// <summary>
        /// Start jumps straight to ActionComplete and passes over PortConfigExchanged, while
        /// Restart is not matched and leaves the state unchanged.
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
                            return new PortConfigExchanged(this);
                        case StateMachineVerbs.Start:
                            return new ActionComplete(this);
                        case StateMachineVerbs.Stop:
                            return new IdleState(this);
                    }
                    break;
            }
            return this;
        }

        /// <summary>
        /// Only Proceed and Stop produce a transaction; Start and Restart give null.
        /// </summary>
        public override ITransaction NextTransaction()
        {
            switch (Manager.CurrentUserAction)
            {
                case UserAction.Download:
                case UserAction.Verify:
                    switch(Manager.StateMachineOperation)
                    {
                        case StateMachineVerbs.Proceed:
                            return new SetPortConfigTransaction(Manager);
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
