using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Comms;


namespace TORLELIX.StateManager
{
    /// <summary>
    /// The TransactionManager class executes a transaction and it's post tasks.  
    /// It also handles the transition to the next transaction (if any).  
    /// The transaction execution logic resides with the Transaction object itself.  
    /// Any pre-execution and/or post-execution tasks may be assigned to a transaction.
    /// For example, if a transaction requires that a device not have a skew fault, 
    /// then the transaction can have a post task that will resolve the skew and transition to the 
    /// next transaction iff the skew fault can be resolved.
    /// As an additional example, transaction post tasks could manage state debug textbox.
    /// </summary>
    public class TransactionManager
    {
        #region Fields

        private static GSRLogger logger_ = null;

        private ITransaction transaction_;                              // Current Transaction.
        private bool running_;                                          // Flag indicating whether a transaction processing stream is running.
        private ITransaction preemptingTransaction_;                    // A preempting Transaction while in progress (or null).
        private object lockObject_ = new object();                      // The lock to use when accessing the preempting transaction.

        #endregion

        #region Properties

        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// Gets the current transaction.
        /// </summary>
        internal ITransaction Transaction
        {
            get
            {
                ITransaction clone;
                lock (lockObject_)
                {
                    clone = transaction_;
                }

                return clone;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a transaction run is in progress.
        /// </summary>
        internal bool Running
        {
            get
            {
                bool value;
                lock (lockObject_)
                {
                    value = running_;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the preempting transaction or null.
        /// </summary>
        internal ITransaction PreemptingTransaction
        {
            get
            {
                ITransaction clone;
                lock (lockObject_)
                {
                    clone = preemptingTransaction_;
                }

                return clone;
            }
        }

        /// <summary>
        /// Gets a value indicating whether there is no transaction scheduled to
        /// preemptively begin following termination of any ongoing transaction
        /// or to begin immediately if no transaction is ongoing.
        /// </summary>
        internal bool NoPreemptingTransaction
        {
            get
            {
                bool isNull;
                lock (lockObject_)
                {
                    isNull = preemptingTransaction_ == null;
                }

                return isNull;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Iteratively runs a series of transactions.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        public void Run(ITransaction transaction)
        {
            // Only the first caller drives the loop. A Run call made while a stream is active just
            // records the pre-empting transaction and returns at once; a later call replaces an
            // earlier one.
            bool startNewThread = true;
            lock (lockObject_)
            {
                if (running_)
                {
                    startNewThread = false;
                    preemptingTransaction_ = transaction;
                    Logger.InfoFormat("Transaction stream is being pre-empted: {0}.", transaction.ToString());
                }
                else
                {
                    transaction_ = transaction;
                    preemptingTransaction_ = null;
                    running_ = true;
                    Logger.InfoFormat("Transaction stream has been initiated: {0}.", transaction.ToString());
                }
            }

            // might transition directly without terminating.
            while (startNewThread)
            {
                // Completion of one chain is followed by a check for a pre-emption that arrived
                // after the last GetNextTransaction. The stream switches to it, or else stops.
                RunToCompletion(Transaction);

                lock (lockObject_)
                {
                    // transition to new transaction - otherwise state machine is done for now.
                    if (preemptingTransaction_ != null)
                    {
                        transaction_ = preemptingTransaction_;
                        preemptingTransaction_ = null;
                    }
                    else
                    {
                        // running_ is cleared under the same lock that checks for pre-emption. A
                        // Run call can't slip in between and be lost.
                        running_ = false;
                        startNewThread = false;
                    }
                }

                Logger.InfoFormat("Transaction stream has been terminated");
            }
        }

        /// <summary>
        /// Runs the transaction to completion until there's no further transactions. Iterative.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        private void RunToCompletion(ITransaction transaction)
        {
            ITransaction trans = transaction;   // Avoid modifying the parameter.

            while (trans != null)
            {
                // Each phase is re-checked before it runs. Once a pre-emption is pending, the
                // remaining phases of the current transaction are skipped, and GetNextTransaction
                // then hands over.
                if (NoPreemptingTransaction)
                {
                    CheckPreconditionAndTakeCorrectiveAction(trans);
                }

                if (NoPreemptingTransaction)
                {
                    ExecuteTransaction(trans);
                }

                if (NoPreemptingTransaction)
                {
                    CheckPostconditionAndHandleFailureStates(trans);
                }

                trans = GetNextTransaction(trans);
            }
        }

        private ITransaction GetNextTransaction(ITransaction currentTransaction)
        {
            lock (lockObject_)
            {
                // A pending pre-emption replaces the chain's own successor. The interrupted
                // transaction's Next() is never called.
                if (preemptingTransaction_ != null)
                {
                    transaction_ = preemptingTransaction_;
                    preemptingTransaction_ = null;
                }
                else
                {
                    transaction_ = currentTransaction.Next();
                }

                return transaction_;
            }
        }


        private void CheckPreconditionAndTakeCorrectiveAction(ITransaction trans)
        {
            if (!trans.CheckPreconditions())
            {
                trans.TakeCorrectiveAction();
            }
        }

        private void ExecuteTransaction(ITransaction trans)
        {
            // Preconditions are re-checked after corrective action. A transaction is skipped, and
            // not executed, when the correction did not help.
            if (trans.CheckPreconditions())
            {
                trans.Execute();
            }
            else
            {
                Logger.InfoFormat("Skipping Transaction - preconditions were not met");
            }
        }

        private void CheckPostconditionAndHandleFailureStates(ITransaction trans)
        {
            // Failure handling runs in place, and the chain still continues with Next()
            // afterwards.
            if (!trans.CheckPostconditions())
            {
                trans.HandleFailureStates();
            }
        }

        #endregion
    }
}
