namespace TORLELIX.ModelInterface.Comms
{
    //Note: transaction does not refer to sending commands
    public interface ITransaction
    {
        /// <summary>
        /// Call order: CheckPreconditions, then TakeCorrectiveAction if needed, then Execute.
        /// </summary>
        bool CheckPreconditions();

        void TakeCorrectiveAction();

        /// <summary>
        /// Performs the transaction.
        /// </summary>
        void Execute();

        /// <summary>
        /// Verifies the result; HandleFailureStates is called when the check fails.
        /// </summary>
        bool CheckPostconditions();

        void HandleFailureStates();

        /// <summary>
        /// Transaction to run after this one.
        /// </summary>
        ITransaction Next();
    }
}
