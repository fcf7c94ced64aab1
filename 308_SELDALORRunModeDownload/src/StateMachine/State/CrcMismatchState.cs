/*
 * Step reached from RemoteModeState when the CRC comparison does not match. For EnterRmc, Go moves
 * to CrcMatchState, but NextTransaction returns null for Go, so that step produces no transaction.
 * Skip, Stop and Restart return to IdleState with an IdleTransaction, and other actions keep this
 * state.
 */
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    internal class CrcMismatchState : StateBase
    {

        public CrcMismatchState(IStateMgr stateMgr) : base(stateMgr)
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
                        // CrcMatchState then leads on Go to UncommittedState, so the flow
                        // continues as it would after a match.
                        case EVerbs.Go:
                            return new CrcMatchState(_stateMgr);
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
                        case EVerbs.Skip:
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new IdleTransaction(_stateMgr);
                    }
                    break;
            }
            // Go reaches this line, because only the other three verbs have cases above.
            return null;
        }

    }
}
