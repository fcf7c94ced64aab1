/*
 * Step reached from InitState for QuitRmc with Go or Skip; it checks for untested logic changes
 * against the program running on the controller. For QuitRmc with Go, untested changes lead to
 * IdleState through a ChangeRmcModeTrans; otherwise the path goes to UncommittedState through a
 * QuitRmcUncommittedTrans. EnterRmc with Go yields an EnterRmcUncommittedTrans, and Skip, Stop or
 * Restart end at IdleState with an IdleTransaction.
 */
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Internal.Control;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    internal class UntestedState : StateBase
    {


        public UntestedState(IStateMgr stateMgr)
            : base(stateMgr)
        {
        }

        /// <summary>
        /// Check the presence of untested logic changes 
        /// by comparing with controller running program CRC. 
        /// CRC calculation is done by RmcStateManager.HaveUntestedChanges().
        /// </summary>
        protected virtual bool HaveUntestedChanges()
        {
            // All three image infos are fetched on every call, so NextState and NextTransaction
            // each read the current images separately.
            var connectedController = SELDALOR.Micro800Controller.ConnectedController.Instance;
            var previousCompiledImageInfo = CCWShellUtilities.Micro800Utility.GetPreviousCompiledImageInfo();
            var compiledImageInfo = CCWShellUtilities.Micro800Utility.GetCompiledImageInfo();
            IIsa5ResourceImageInfo runningImageInfo = connectedController.RunningImageInfo;
            // This requires the state manager to be an RmcStateMgr, because RmcStateManager is an
            // as-cast of it.
            return RmcStateManager.HaveUntestedChanges(previousCompiledImageInfo, compiledImageInfo, runningImageInfo);
        }

        /// <see cref="StateBase.NextState"/>
        public override IState NextState()
        {
            UserAction action = _stateMgr.CurrentUserAction;
            switch (action)
            {
                case UserAction.QuitRmc:
                // EnterRmc uses the same branching as QuitRmc here, though its transaction below
                // does not check for untested changes.
                case UserAction.EnterRmc:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                            // Example: a quit with untested changes goes straight to IdleState,
                            // while a quit without them still passes through UncommittedState,
                            // where Go yields ChangeRmcModeTrans.
                            if (HaveUntestedChanges())
                            {
                                return new IdleState(_stateMgr);
                            }
                            return new UncommittedState(_stateMgr);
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
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                            if(HaveUntestedChanges())
                            {
                                return new ChangeRmcModeTrans(_stateMgr);
                            }
                            // QuitRmcUncommittedTrans offers the commit, cancel or plain-quit
                            // choice, and each choice it handles sets Stop.
                            return new QuitRmcUncommittedTrans(_stateMgr);
                        case EVerbs.Skip:
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            return new IdleTransaction(_stateMgr);
                    }
                    break;
                case UserAction.EnterRmc:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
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
