/*
 * Contract for the manager that states consult: it holds the current user action and operation
 * verb, starts actions, advances states, hands out transactions, and can suspend a transaction and
 * resume it with a stop flag.
 */
using SELDALOR.TransactionManager;

namespace SELDALOR.RunModeDownload.StateMachine
{
    public interface IStateMgr
    {
        bool InProgress { get; }

        EVerbs StateMachineOperation { get; }

        UserAction CurrentUserAction { get; }

        string UserActionAsCaption { get; }

        string UserActionAsName { get; }

        bool InitiateUserAction(UserAction newUserAction);

        void ChangeOperation(EVerbs newOperation);

        bool ChangeState();

        ITransaction NextTransaction();

        void Reset();

        void SuspendTransaction(ITransaction xaction);

        bool ResumeTransaction(bool stop);

        bool IsTransactionSuspended(ITransaction transaction);
    }
}
