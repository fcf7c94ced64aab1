/*
 * Step that completes test-logic changes and sends accept and revert back to RemoteModeState. For
 * EnterTestLogic and QuitTestLogic, every verb returns to IdleState with a
 * ChangeTestLogicModeTrans. For AcceptLogic and RevertLogic, Go or Skip go to RemoteModeState and
 * Stop or Restart go to IdleState, yet all four verbs yield a RemoteModeTransaction. For any other
 * action, both methods return null.
 */
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    internal class TestLogicState : StateBase
    {
        public TestLogicState(IStateMgr stateMgr) : base(stateMgr)
        {
        }

        /// <see cref="StateBase.NextState"/>
        public override IState NextState()
        {
            UserAction action = _stateMgr.CurrentUserAction;
            switch (action)
            {
                case UserAction.EnterTestLogic:
                case UserAction.QuitTestLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                        case EVerbs.Skip:
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            // Reached from RemoteModeState on EnterTestLogic with Go, or directly
                            // from InitState on QuitTestLogic; in both cases this step ends the
                            // flow.
                            return new IdleState(_stateMgr);
                    }
                    break;
                case UserAction.AcceptLogic:
                case UserAction.RevertLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                        case EVerbs.Skip:
                            // Example: AcceptLogic runs Idle, Init, TestLogic and then
                            // RemoteModeState, where Go leads to AcceptLogicState.
                            return new RemoteModeState(_stateMgr);
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new IdleState(_stateMgr);
                    }
                    break;
            }

            return null;
        }

        /// <see cref="StateBase.NextTransaction"/>
        public override ITransaction NextTransaction()
        {
            UserAction action = _stateMgr.CurrentUserAction;
            switch (action)
            {
                case UserAction.EnterTestLogic:
                case UserAction.QuitTestLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                        case EVerbs.Skip:
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new ChangeTestLogicModeTrans(_stateMgr);
                    }
                    break;
                case UserAction.AcceptLogic:
                case UserAction.RevertLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                        case EVerbs.Skip:
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            // Stop and Restart also get RemoteModeTransaction, although NextState
                            // sends them to IdleState.
                            return new RemoteModeTransaction(_stateMgr);
                    }
                    break;
            }
            return null;
        }
    }
}
