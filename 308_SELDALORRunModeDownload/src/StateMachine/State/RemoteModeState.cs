/*
 * Hub state for the remote-mode flows. For EnterRmc, it compares the CRCs of the previous compiled
 * image, the compiled image and the image running on the connected controller, then branches to
 * CrcMatchState or CrcMismatchState; Stop or Restart return to IdleState. For EnterTestLogic,
 * AcceptLogic and RevertLogic, only Go moves on, to TestLogicState, AcceptLogicState or
 * RevertLogicState, each with its matching transaction; other verbs keep this state and yield no
 * transaction.
 */
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Internal.Control;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    internal class RemoteModeState : StateBase
    {

        public RemoteModeState(IStateMgr stateMgr) : base(stateMgr)
        {
        }

        /// <summary>
        /// Calculate previous compiled, compiled and controller current running 
        /// program CRC to determine whether it is CRC match or mistmatch.
        /// </summary>
        protected virtual bool IsCrcMatchWithController()
        {
            // Image info comes from the shell utilities and from the shared
            // ConnectedController.Instance, so the result reflects the controller at the moment
            // NextState is called; RmdUtilities does the comparison.
            var previousCompiledImageInfo = CCWShellUtilities.Micro800Utility.GetPreviousCompiledImageInfo();
            var compiledImageInfo = CCWShellUtilities.Micro800Utility.GetCompiledImageInfo();
            IIsa5ResourceImageInfo runningImageInfo = SELDALOR.Micro800Controller.ConnectedController.Instance.RunningImageInfo;
            return RmdUtilities.IsCrcMatchWithController(previousCompiledImageInfo, compiledImageInfo, runningImageInfo);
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
                            // If CRC is match, then go to CrcMatchState else go to CrcMismatchState
                            if (this.IsCrcMatchWithController())
                            {
                                return new CrcMatchState(_stateMgr);
                            }
                            return new CrcMismatchState(_stateMgr);
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new IdleState(_stateMgr);
                    }
                    break;
                case UserAction.EnterTestLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                            return new TestLogicState(_stateMgr);
                    }
                    break;
                case UserAction.AcceptLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                            // AcceptLogicState then yields ExecuteZalveLiaAcceptTrans for every
                            // verb and returns to idle.
                            return new AcceptLogicState(_stateMgr);
                    }
                    break;
                case UserAction.RevertLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                            return new RevertLogicState(_stateMgr);
                    }
                    break;
            }

            // The state stays here for QuitRmc, ConnectedDesign, ConnectedDebug and Idle, and for
            // the test-logic, accept and revert actions when the verb is not Go.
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
                            // Go and Skip both yield CrcMatchTransaction whatever the CRC outcome;
                            // the match result decides only the next state.
                            return new CrcMatchTransaction(_stateMgr);
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new IdleTransaction(_stateMgr);
                    }
                    break;
                case UserAction.EnterTestLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                            return new TestLogicModeTrans(_stateMgr);
                    }
                    break;
                case UserAction.AcceptLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                            return new AcceptLogicTrans(_stateMgr);
                    }
                    break;
                case UserAction.RevertLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                            return new RevertLogicTrans(_stateMgr);
                    }
                    break;
                case UserAction.ConnectedDesign:
                case UserAction.ConnectedDebug:
                case UserAction.QuitRmc:
                // Explicit null for actions that have no transaction here; default sends any other
                // value, such as Idle, the same way.
                default:
                    return null;
            }

            // Reached when a Go-only case breaks for Skip, Stop or Restart.
            return null;
        }
    }
}
