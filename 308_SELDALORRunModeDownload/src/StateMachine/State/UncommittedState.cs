/*
 * Closing step for EnterRmc after a CRC match, and for QuitRmc when there are no untested changes.
 * With QuitRmc or EnterRmc, every verb returns to IdleState; Go yields a ChangeRmcModeTrans, while
 * Skip, Stop and Restart yield an IdleTransaction. Other actions keep this state and yield no
 * transaction.
 */
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    internal class UncommittedState : StateBase
    {

        public UncommittedState(IStateMgr stateMgr) : base(stateMgr)
        {
        }

        /// <see cref="StateBase.NextState"/>
        public override IState NextState()
        {
            UserAction action = _stateMgr.CurrentUserAction;
            switch (action)
            {
                case UserAction.QuitRmc:
                case UserAction.EnterRmc:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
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
                case UserAction.QuitRmc:
                case UserAction.EnterRmc:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                            // UntestedState yields this same transaction for QuitRmc with Go when
                            // untested changes exist, so both quit paths end with
                            // ChangeRmcModeTrans.
                            return new ChangeRmcModeTrans(_stateMgr);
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
