/*
 * Step reached from ProjOutSynchState on Go once RMC is available and the controller is online.
 * For EnterRmc, Go moves on to ConnectedState, and Skip, Stop and Restart return to IdleState. Go
 * and Skip both yield a ConnectTransaction, Stop and Restart yield an IdleTransaction, and other
 * actions keep this state with no transaction.
 */
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    internal class ProjSynchupState : StateBase
    {

        public ProjSynchupState(IStateMgr stateMgr)
            : base(stateMgr)
        {
        }

        /// <see cref="StateBase.NextState"/>
        public override IState NextState()
        {
            UserAction action = _stateMgr.CurrentUserAction;
            switch (action)
            {
                case UserAction.EnterRmc:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                            return new ConnectedState(_stateMgr);
                        // Skip abandons the flow here, unlike in ProjOutSynchState, where Skip
                        // moves ahead to ConnectedState.
                        case EVerbs.Skip:
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new IdleState(_stateMgr);
                    }
                    break;
            }

            return this;
        }

        /// <see cref="StateBase.NextTransaction"/>
        public override ITransaction NextTransaction()
        {
            UserAction action = _stateMgr.CurrentUserAction;
            switch (action)
            {
                case UserAction.EnterRmc:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        // Skip gets the same ConnectTransaction as Go, even though NextState sends
                        // Skip to IdleState.
                        case EVerbs.Skip:
                        case EVerbs.Go:
                            return new ConnectTransaction(_stateMgr);
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new IdleTransaction(_stateMgr);
                    }
                    break;
            }

            return null;
        }

    }
}
