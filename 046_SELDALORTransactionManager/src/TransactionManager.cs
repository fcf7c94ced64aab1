/*
 * Runs a chain of transactions on the calling thread, following Next() until it returns null. A
 * concurrent Run call can pre-empt the chain. A Run call that arrives while a chain is active only
 * records its transaction and returns, and the active thread switches to that transaction at the
 * next phase or step boundary. One lock guards the fields shared by these threads.
 */
using SELDALOR.Logger;

namespace SELDALOR.TransactionManager
{
    using System.Reflection;

    public class TransactionManager
    {
        private ITransaction transaction;
        private bool running;
        /// <summary>
        /// Set by a Run call made while a stream is running, and taken and cleared by
        /// GetNextTransaction or by the loop in Run.
        /// </summary>
        private ITransaction preemptingTransaction;

        private readonly object lockObject = new object();

        internal bool NoPreemptingTransaction
        {
            get
            {
                lock (lockObject)
                {
                    return preemptingTransaction == null;
                }
            }
        }
        
        public void Run(ITransaction transaction)
        {
            var bTransactionIsCompleted = true;
            lock (lockObject)
            {
                if (running)
                {
                    bTransactionIsCompleted = false;
                    // Only the latest pre-empting transaction is kept, so an earlier one not yet
                    // taken is overwritten; this caller returns without waiting.
                    this.preemptingTransaction = transaction;
                    Logger.InfoFormat("Transaction stream is being pre-empted: {0}.", transaction.ToString());
                    return;
                }

                this.transaction = transaction;
                this.preemptingTransaction = null;
                running = true;
                Logger.InfoFormat("Transaction stream has been initiated: {0}.", transaction.ToString());
            }

            // A pre-emption can arrive after RunToCompletion's last check, so the loop repeats to
            // run it before running is cleared.
            while (bTransactionIsCompleted)
            {
                RunToCompletion(this.transaction);
                lock (lockObject)
                {
                    if (preemptingTransaction != null)
                    {
                        this.transaction = preemptingTransaction;
                        this.preemptingTransaction = null;
                    }
                    else
                    {
                        running = false;
                        bTransactionIsCompleted = false;
                    }
                }
                // Logged after every pass, including passes that go on to a pre-empting
                // transaction.
                Logger.InfoFormat("Transaction stream has been terminated");
            }
        }

        private void RunToCompletion(ITransaction transaction)
        {
            // A pending pre-emption skips each remaining phase of the current step, and
            // GetNextTransaction then returns the pre-empting transaction instead of Next().
            for (; transaction != null; transaction = this.GetNextTransaction(transaction))
            {
                if (this.NoPreemptingTransaction)
                    CheckPreconditionAndTakeCorrectiveAction(transaction);

                if (this.NoPreemptingTransaction)
                    ExecuteTransaction(transaction);

                if (this.NoPreemptingTransaction)
                    CheckPostconditionAndHandleFailureStates(transaction);
            }
        }

        private ITransaction GetNextTransaction(ITransaction currentTransaction)
        {
            lock (lockObject)
            {
                if (preemptingTransaction != null)
                {
                    // This also updates the shared transaction field, so the field follows the
                    // step now running.
                    transaction = preemptingTransaction;
                    preemptingTransaction = null;
                }
                else
                {
                    transaction = currentTransaction.Next();
                }

                return transaction;
            }
        }

        private void CheckPreconditionAndTakeCorrectiveAction(ITransaction trans)
        {
            if (!trans.CheckPreconditions())
                trans.TakeCorrectiveAction();
        }

        private void ExecuteTransaction(ITransaction trans)
        {
            // Preconditions are checked again after any corrective action, and Execute runs only
            // if they now hold.
            if (trans.CheckPreconditions())
                trans.Execute();
            else
                Logger.InfoFormat("Skipping Transaction - preconditions were not met");
        }

        private void CheckPostconditionAndHandleFailureStates(ITransaction trans)
        {
            // A failed postcondition is handled but does not stop the chain, which still moves on
            // to Next().
            if (!trans.CheckPostconditions())
                trans.HandleFailureStates();
        }

        private static readonly CCWLogger Logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
