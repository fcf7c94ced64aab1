/*
 * Final step of a revert. While the user action is RevertLogic, every verb returns to IdleState
 * and yields an ExecuteZalveLiaRevertTrans, so Stop and Restart still get the revert transaction.
 * For any other action, NextState returns null, which StateBase documents as the last state, and
 * NextTransaction also returns null.
 */
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    /// <summary>
    /// Reached from RemoteModeState on RevertLogic with Go; runs the ZalveLia revert and then
    /// returns to idle.
    /// </summary>
    internal class RevertLogicState : StateBase
    {

        public RevertLogicState(IStateMgr stateMgr) : base(stateMgr)
        {
        }

        /// <see cref="StateBase.NextState"/>
        public override IState NextState()
        {
            UserAction action = _stateMgr.CurrentUserAction;
            switch (action)
            {
                case UserAction.RevertLogic:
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

            // Null, not this: per StateBase, this marks the last state instead of waiting here for
            // another action.
            return null;
        }

        /// <see cref="StateBase.NextTransaction"/>
        public override ITransaction NextTransaction()
        {
            UserAction action = _stateMgr.CurrentUserAction;
            switch (action)
            {
                case UserAction.RevertLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                        case EVerbs.Skip:
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            // A new transaction on each call; the verb does not change which one.
                            return new ExecuteZalveLiaRevertTrans(_stateMgr);
                    }
                    break;
            }

            return null;
        }
    }
}
