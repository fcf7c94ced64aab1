/*
 * Common base of the transactions. At construction it binds each transaction to the manager and
 * captures the current user action as a localized caption and a log name. Its default hooks report
 * failure. Shared helpers switch the manager to Cancel and change state; one of them first shows a
 * connection-lost message.
 */
using System.Reflection;
using System.Windows;

using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;
using TORLELIX.Vsx.Globalization;
using TORLELIX.CommonDialog;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// An abstract class that defines the basic transaction interface
    /// </summary>
    public abstract class TransactionBase: ITransaction
    {
        /// <summary>
        /// Logger instance for this class
        /// </summary>
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null) logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                return logger_;
            }
        }
        private static GSRLogger logger_;      

        /// <summary>
        /// Public interfaces
        /// </summary>
        public GSRStateManager Manager { get; private set; }
        /// <summary>
        /// Localized caption of the action, used in the connection-lost message.
        /// </summary>
        public string UserActionName { get; private set; }
        /// <summary>
        /// Enum name of the action, used in log text.
        /// </summary>
        public string UserActionNameToLog { get; private set; }

        public bool Succeeded
        {
            get;
            protected set;
        }

        public bool IsConditionReady
        {
            get;
            protected set;
        }


        public TransactionBase(GSRStateManager mgr)
        {
            Manager = mgr;
            // The action is read once at construction, so a later change of the manager's action
            // does not change these names.
            UserAction curAction = Manager.CurrentUserAction;
            UserActionName = GetUserActionName(curAction);
            UserActionNameToLog = curAction.ToString();
            Succeeded = false;
        }

        public TransactionBase(TransactionBase old)
        {
            // Only the manager is copied from the old transaction; the action names are read again
            // and Succeeded starts false.
            Manager = old.Manager;
            UserAction curAction = Manager.CurrentUserAction;
            UserActionName = GetUserActionName(curAction);
            UserActionNameToLog = curAction.ToString();
            Succeeded = false;
        }

        private string GetUserActionName(UserAction action)
        {
            // Actions not listed get an empty caption.
            string caption = string.Empty;
            switch (action)
            {
                case UserAction.Idle:
                    caption = CommsRes.IdleCaptionText;
                    break;
                case UserAction.Connect:
                    caption = CommsRes.ConnectCaptionText;
                    break;
                case UserAction.Download:
                    caption = CommsRes.DownloadCaptionText;
                    break;
                case UserAction.Upload:
                    caption = CommsRes.UploadCaptionText;
                    break;
                case UserAction.Verify:
                    caption = CommsRes.VerifyCaptionText;
                    break;
            }
            return caption;

        }

        public virtual bool CheckPreconditions()
        {
            // The base defaults fail both preconditions and postconditions, so a subclass must
            // override them to succeed.
            return false;
        }

        public virtual void TakeCorrectiveAction()
        {
        }

        public virtual void Execute()
        {
        }

        public virtual bool CheckPostconditions()
        {
            return false;
        }


        public virtual void HandleFailureStates()
        {
        }

        public ITransaction Next()
        {
            // Asks the manager for the next transaction rather than choosing one here.
            return Manager.NextTransaction(); 
        }
        
        protected void HandleOfflineFailure(bool isOnline)
        {
            // Does nothing when isOnline is true. Example: AuthenticateTransaction passes false
            // after finding the session disconnected.
            if (!isOnline)
            {
                string caption = GeneralRes.MessageBoxTitle;
                // The action caption, such as the Download caption, is formatted into the
                // localized connection-lost text.
                string message = string.Format(CommsRes.ConnectionLost, UserActionName);               
              
                CommonMessageBox.Show(message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                Logger.DebugFormat("Connection lost, stop the {0}", UserActionNameToLog);
                // Cancel is set before ChangeState, so states that switch on the operation take
                // their Cancel branch.
                Manager.ChangeOperation(StateMachineVerbs.Cancel);
                Manager.ChangeState();
            }
        }

        protected void StopTransaction()
        {
            // Same Cancel-then-ChangeState step as HandleOfflineFailure, but without a message
            // box.
            Logger.DebugFormat("Quit the transaction stream");
            Manager.ChangeOperation(StateMachineVerbs.Cancel);
            Manager.ChangeState();
        }
       
    }
}
