/*
 * Step reached from RemoteModeState when the CRCs match, or from CrcMismatchState on Go. For
 * EnterRmc, only Go carries on, to UncommittedState with an EnterRmcUncommittedTrans; Skip, Stop
 * and Restart all end at IdleState with an IdleTransaction. Other user actions keep this state and
 * yield no transaction.
 */
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    internal class CrcMatchState : StateBase
    {

        public CrcMatchState(IStateMgr stateMgr) : base(stateMgr)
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
                            return new UncommittedState(_stateMgr);
                        // Unlike in ConnectedState, Skip here abandons the flow instead of moving
                        // forward.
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
                        case EVerbs.Go:
                            // UntestedState uses the same transaction type for EnterRmc with Go.
                            return new EnterRmcUncommittedTrans(_stateMgr);
                        case EVerbs.Skip:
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
