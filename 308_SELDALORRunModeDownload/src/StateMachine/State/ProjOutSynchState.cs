/*
 * Step reached from InitState when RMC is not available. For EnterRmc, Go waits until RMC is
 * available and the controller is online, then moves to ProjSynchupState. Skip goes straight to
 * ConnectedState with a ConnectTransaction, and Stop and Restart return to IdleState with an
 * IdleTransaction.
 */
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    internal class ProjOutSynchState : StateBase
    {

        public ProjOutSynchState(IStateMgr stateMgr) : base(stateMgr)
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
                            // If either check fails, break falls through to return this, so
                            // repeated Go calls keep this state until both checks pass.
                            if (IsRmcAvailable && IsOnline)
                            {
                                return new ProjSynchupState(_stateMgr);
                            }
                            break;
                        case EVerbs.Skip:
                            return new ConnectedState(_stateMgr);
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
                        // Go has no case here, so it yields null even when NextState moves on to
                        // ProjSynchupState.
                        case EVerbs.Skip:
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
