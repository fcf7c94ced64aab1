/*
 * Resting state of the machine, and the one state here that overrides InProgress to false. Go with
 * EnterRmc, QuitRmc, EnterTestLogic, QuitTestLogic, AcceptLogic or RevertLogic moves to InitState
 * with an InitTransaction. Every other verb, and the Idle, ConnectedDesign and ConnectedDebug
 * actions, keep this state and yield no transaction.
 */
using SELDALOR.TransactionManager;
using SELDALOR.RunModeDownload.StateMachine.Transactions;
using SELDALOR.UI.Framework;
using ZalveLia.ObviFen;
using System.Windows.Forms;

namespace SELDALOR.RunModeDownload.StateMachine.State
{
    internal class IdleState : StateBase
    {

        public IdleState(IStateMgr stateMgr) : base(stateMgr)
        {
        }

        /// <see cref="StateBase.InProgress"/>
        public override bool InProgress { get { return false; } }

        /// <see cref="StateBase.NextState"/>
        public override IState NextState()
        {
            UserAction action = _stateMgr.CurrentUserAction;
            switch (action)
            {
                case UserAction.EnterRmc:
                case UserAction.QuitRmc:
                case UserAction.EnterTestLogic:
                case UserAction.QuitTestLogic:
                case UserAction.AcceptLogic:
                case UserAction.RevertLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                            return new InitState(_stateMgr);
                    }
                    break;
            }

            // Skip, Stop and Restart cannot start an action from idle.
            return this;
        }

        /// <see cref="StateBase.NextTransaction"/>
        public override ITransaction NextTransaction()
        {
            UserAction action = _stateMgr.CurrentUserAction;
            switch (action)
            {
                case UserAction.EnterRmc:
                case UserAction.QuitRmc:
                case UserAction.EnterTestLogic:
                case UserAction.QuitTestLogic:
                case UserAction.AcceptLogic:
                case UserAction.RevertLogic:
                    switch (_stateMgr.StateMachineOperation)
                    {
                        case EVerbs.Go:
                            return new InitTransaction(_stateMgr);
                    }
                    break;
            }
            return null;
        }

    }
}
