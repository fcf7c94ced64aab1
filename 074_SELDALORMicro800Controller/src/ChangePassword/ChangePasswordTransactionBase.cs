using System;
using SELDALOR.TransactionManager;
using SELDALOR.Micro800.AuthenticationProtocol;
using SELDALOR.UI.Framework;

namespace SELDALOR.Micro800Controller.ChangePassword
{
    /// <summary>
    /// Base class for change password workflow transactions
    /// </summary>
    public abstract class ChangePasswordTransactionBase : ITransaction
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="manager">Manager/owner of this transaction, may not be null</param>
        protected ChangePasswordTransactionBase(ChangePasswordWorkflowManager manager)
        {
            // The manager must not be null; its CurrentUserAction is read immediately.
            Manager = manager;
            Operation action = Manager.CurrentUserAction;
            UserActionName = GetUserActionName(action);
            // The enum name is kept separately from the display name, so log entries do not depend
            // on the display language.
            UserActionNameToLog = action.ToString();
            Succeeded = false;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="anotherTransaction">Instance of transaction that exists</param>
        protected ChangePasswordTransactionBase(ChangePasswordTransactionBase anotherTransaction)
        {
            Manager = anotherTransaction.Manager;
            // The copy shares the manager but takes the action name from the manager's current
            // action, which may have changed since the old transaction was built.
            Operation action = Manager.CurrentUserAction;
            UserActionName = GetUserActionName(action);
            UserActionNameToLog = action.ToString();
            // A copied transaction always starts unsucceeded, whatever the old one recorded.
            Succeeded = false;
        }

        public ChangePasswordWorkflowManager Manager { get; private set; }
        public string UserActionName { get; private set; }
        public string UserActionNameToLog { get; private set; }
        public bool Succeeded { get; protected set; } // Did the transaction succeed?


        /// <summary>
        /// Tests conditions before executing
        /// </summary>
        /// <returns>True if transaction may start</returns>
        public abstract bool CheckPreconditions();


        /// <summary>
        /// Take corrective action before executing
        /// </summary>
        public abstract void TakeCorrectiveAction();


        /// <summary>
        /// Execute the transaction
        /// </summary>
        public abstract void Execute();


        /// <summary>
        /// Check if transaction was successful
        /// </summary>
        /// <returns>True if transaction is deemed successful</returns>
        public abstract bool CheckPostconditions();


        /// <summary>
        /// If an action failed in some way, this method defines how the workflow behaves.
        /// </summary>
        public abstract void HandleFailureStates();


        /// <summary>
        /// Next transaction.
        /// </summary>
        /// <returns>An instance of another transaction based on current state</returns>
        public ITransaction Next()
        {
            // Which transaction follows is decided by the manager's state, not by this
            // transaction.
            return Manager.NextTransaction();
        }

        /// <summary>
        /// Return authentication action description based on a Operation enum value
        /// </summary>
        /// <param name="action">Operation enum value</param>
        /// <returns>Action description</returns>
        private string GetUserActionName(Operation action)
        {
            return SecureKeyExchangeText.GetAuthenticationActionName(action);
        }

        /// <summary>
        /// Fills in some of the operation description in standard failure message
        /// </summary>
        /// <param name="headline">Error headline</param>
        /// <param name="msgBody">Error body</param>
        /// <param name="tryAgain">Try again</param>
        /// <returns>Filled in message</returns>
        protected string CreateFailedOperationMessage(string headline, string msgBody, bool tryAgain)
        {
            return SecureKeyExchangeText.CreateFailedOperationMessage(UserActionName, headline, msgBody, tryAgain);
        }
    }
}
