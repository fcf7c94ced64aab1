/*
 * Declares a chained step with precondition repair, execution, postcondition handling, and a
 * successor.
 */
namespace SELDALOR.TransactionManager
{
    public interface ITransaction
    {
        bool CheckPreconditions();
        void TakeCorrectiveAction();

        void Execute();

        bool CheckPostconditions();
        void HandleFailureStates();

        ITransaction Next();
    }
}
