/*
 * First step after IdleState: it routes each user action to the state that handles it and supplies
 * the transaction for getting there. EnterRmc goes to ConnectedState when RMC is available and the
 * controller is online, or to ProjOutSynchState when RMC is unavailable. QuitRmc goes to
 * UntestedState, EnterTestLogic to RemoteModeState, and QuitTestLogic, AcceptLogic and RevertLogic
 * to TestLogicState. For EnterRmc and QuitRmc, Stop or Restart return to IdleState, while the
 * test-logic actions ignore the verb.
 */
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    internal class InitState : StateBase
    {

        public InitState(IStateMgr stateMgr)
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
                        case EVerbs.Skip:
                            // Both flags are read on each call through the virtual properties of
                            // StateBase. Example: available and online gives ConnectedState;
                            // unavailable gives ProjOutSynchState whatever IsOnline says;
                            // available but offline reaches break and returns this, so the machine
                            // stays in InitState.
                            if (IsRmcAvailable && IsOnline)
                            {
                                return new ConnectedState(_stateMgr);
                            }
                            else if (!IsRmcAvailable)
                            {
                                return new ProjOutSynchState(_stateMgr);
                            }
                            break;
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new IdleState(_stateMgr);
                    }
                    break;
                case UserAction.QuitRmc:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                        case EVerbs.Skip:
                            return new UntestedState(_stateMgr);
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new IdleState(_stateMgr);
                    }
                    break;
                case UserAction.EnterTestLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                        case EVerbs.Skip:
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            // All four verbs route test-logic entry through RemoteModeState, where
                            // Go then leads to TestLogicState.
                            return new RemoteModeState(_stateMgr);
                    }
                    break;
                case UserAction.QuitTestLogic:
                case UserAction.AcceptLogic:
                case UserAction.RevertLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                        case EVerbs.Skip:
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            // These actions bypass RemoteModeState here; AcceptLogic and
                            // RevertLogic reach it later from TestLogicState on Go or Skip.
                            return new TestLogicState(_stateMgr);
                    }
                    break;
            }

            // Reached for Idle, ConnectedDesign and ConnectedDebug, and for EnterRmc when RMC is
            // available but the controller is offline.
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
                            // Only availability is checked here, not IsOnline, so available but
                            // offline still yields a ConnectTransaction while NextState keeps
                            // InitState.
                            if (IsRmcAvailable)
                            {
                                return new ConnectTransaction(_stateMgr);
                            }
                            return new ProjSynchupTransaction(_stateMgr);
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new IdleTransaction(_stateMgr);
                    }
                    break;
                case UserAction.QuitRmc:
                    // Skip is handled like Go, matching NextState moving on to UntestedState.
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                        case EVerbs.Skip:
                            return new QuitRmcUntestedTrans(_stateMgr);
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new IdleTransaction(_stateMgr);
                    }
                    break;
                case UserAction.EnterTestLogic:
                    // There is no verb switch: every verb gets the transaction that matches the
                    // move in NextState to RemoteModeState.
                    return new RemoteModeTransaction(_stateMgr);
                case UserAction.QuitTestLogic:
                case UserAction.AcceptLogic:
                case UserAction.RevertLogic:
                    return new TestLogicModeTrans(_stateMgr);
            }

            return null;
        }

    }
}
