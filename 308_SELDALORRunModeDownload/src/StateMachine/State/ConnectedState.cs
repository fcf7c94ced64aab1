/*
 * Step reached from InitState when RMC is available and the controller is online, by Skip from
 * ProjOutSynchState, or by Go from ProjSynchupState. For EnterRmc, Go or Skip move to
 * RemoteModeState with a RemoteModeTransaction, while Stop or Restart return to IdleState with an
 * IdleTransaction.
 */
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    internal class ConnectedState : StateBase
    {

        public ConnectedState(IStateMgr stateMgr) : base(stateMgr)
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
                        // Go and Skip behave alike here, because this state makes no check of its
                        // own.
                        case EVerbs.Go:
                        case EVerbs.Skip:
                            return new RemoteModeState(_stateMgr);
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new IdleState(_stateMgr);
                    }
                    break;
            }

            // Any other user action keeps this state, and NextTransaction then returns null.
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
                        case EVerbs.Go:
                        case EVerbs.Skip:
                            // This pairs with the move in NextState to RemoteModeState, which
                            // decides the path from the CRC comparison.
                            return new RemoteModeTransaction(_stateMgr);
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
