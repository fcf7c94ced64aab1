/*
 * One step of the state machine: it reports progress and yields the next state and the next
 * transaction.
 */
using SELDALOR.TransactionManager;

namespace SELDALOR.RunModeDownload.StateMachine
{
    public interface IState
    {
        IStateMgr StateMgr { get; }

        bool InProgress { get; }

        IState NextState();

        ITransaction NextTransaction();
    }
}
