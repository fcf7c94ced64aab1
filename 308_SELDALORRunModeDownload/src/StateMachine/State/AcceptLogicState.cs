/*
 * Final step of an accept. While the user action is AcceptLogic, every verb returns to IdleState
 * and yields an ExecuteZalveLiaAcceptTrans, so Stop and Restart still get the accept transaction.
 * For any other action, NextState returns null, which StateBase documents as the last state, and
 * NextTransaction also returns null.
 */
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.TransactionManager;
using ZalveLia.ObviFen;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    /// <summary>
    /// Reached from RemoteModeState on AcceptLogic with Go; runs the ZalveLia accept and then
    /// returns to idle.
    /// </summary>
    internal class AcceptLogicState : StateBase
    {

        public AcceptLogicState(IStateMgr stateMgr) : base(stateMgr)
        {
        }

        /// <see cref="StateBase.NextState"/>
        public override IState NextState()
        {
            UserAction action = _stateMgr.CurrentUserAction;
            switch (action)
            {
                case UserAction.AcceptLogic:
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
                case UserAction.AcceptLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                        case EVerbs.Skip:
                        case EVerbs.Stop:
                        case EVerbs.Restart:
                            // All four verbs give the same transaction type, as a new instance on
                            // each call.
                            return new ExecuteZalveLiaAcceptTrans(_stateMgr);
                    }
                    break;
            }

            return null;
        }
    }
}
