/*
 * Runs the password step after a device connection. If the session supports passwords, it first
 * tries an empty password, then shows a modal verification window on the UI dispatcher. It moves
 * the state machine on only when the session reports the connection authenticated. With password
 * support, Succeeded is settled in CheckPostconditions from the session's flag rather than in
 * Execute. HandleFailureStates picks a message from the session state and the cancel flag, then
 * switches the manager to Cancel and changes state.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;
using TORLELIX.ServicesProvider;
using TORLELIX.Vsx.Globalization;
using TORLELIX.CommonDialog.PasswordDialogs;
using TORLELIX.CommonDialog;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Authentication transaction
    /// </summary>
    public sealed class AuthenticateTransaction : TransactionBase
    {
        /// <summary>
        /// Lets ShowVerifyWindow be passed to Dispatcher.Invoke; VerifyPassword casts the boxed
        /// result back to bool?.
        /// </summary>
        private delegate bool? ShowVerifyWindowDelegate();

        #region Logger
        /// <summary>
        /// Logger instance for this class
        /// </summary>
        private static GSRLogger Logger
        {
            get
            {
                // Created on first use; the getter's declaring type is this class, so the logger
                // is named after it.
                if (logger_ == null) logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                return logger_;
            }
        }
        private static GSRLogger logger_;
        #endregion

        private Dispatcher UIDispatcher
        {
            // Looked up from the services provider on every access; VerifyPassword needs a
            // Dispatcher to be registered there.
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(Dispatcher)) as Dispatcher; }
        }

        /// <summary>
        /// Public interfaces
        /// </summary>
        public bool UserCancelled { get; private set; }

        /// <summary>
        /// Filled by the empty-password check and shown unchanged when the user quota is exceeded.
        /// </summary>
        private string errorMessage_ = string.Empty;

        public AuthenticateTransaction(GSRStateManager mgr) : base(mgr)
        {
            UserCancelled = false;
        }

        public AuthenticateTransaction(TransactionBase old) : base(old)
        {
            UserCancelled = false;
        }

        /// <summary>
        /// Notice: this function will block all processing
        /// until the dialog is closed
        /// </summary>
        private bool? ShowVerifyWindow()
        {            
            // ShowDialog blocks until the window closes and returns true, false or null. It has to
            // run on the UI thread, which is why it is reached through the dispatcher.
            VerifyPasswordWindow win = new VerifyPasswordWindow();
            return win.ShowDialog();                        
        }

        private void VerifyPassword()
        {
            // first verify without password, let PLC decides if no password exsit
            // if no password exists or user quota exceed limits, then skip 
            if (Manager.Session.VerifyPassword(string.Empty, out errorMessage_)
                || Manager.Session.IsUserQuotaExceeded)
                return;

            // Reached only when the empty password is rejected and the quota is not exceeded.
            // Invoke runs the dialog on the UI thread and waits for its result.
            bool? dialogResult = (bool?)UIDispatcher.Invoke(new ShowVerifyWindowDelegate(ShowVerifyWindow));           
            // A false result counts as a cancel. A null result leaves UserCancelled at false, its
            // value from the constructor.
            if (dialogResult.HasValue)
               UserCancelled = !dialogResult.Value;
        }

        #region Overriden

        public override bool CheckPreconditions()
        {
            Logger.DebugFormat("Check Preconditions");
            return Manager.Session.IsConnected;
        }

        public override void TakeCorrectiveAction()
        {
            // no corrective action available
        }

        public override void Execute()
        {
            Logger.DebugFormat("Execute: if password exists, ask password.");
            // With password support, Succeeded stays false here and is set later in
            // CheckPostconditions. ChangeState runs only once the session reports the connection
            // authenticated.
            if (Manager.Session.IsPasswordSupportted)
            {
                VerifyPassword();
                if (Manager.Session.IsConnAuthenticated)
                    Manager.ChangeState();
            }
            else
            {
                // Without password support the step passes straight through, and ChangeState's
                // result becomes the outcome.
                Succeeded = Manager.ChangeState();
            }
        }

        public override bool CheckPostconditions()
        {
            Logger.DebugFormat("Check Postconditions: authentication = {0}", Manager.Session.IsConnAuthenticated);
            // Only with password support is Succeeded taken from the session; otherwise Execute's
            // ChangeState result stands.
            if (Manager.Session.IsPasswordSupportted)
               Succeeded = Manager.Session.IsConnAuthenticated;
            return Succeeded;
        }

        /// <summary>
        /// Offline, cancel already happens inside HandleOfflineFailure, so nothing more is done
        /// here. With a user-quota error, that device message is shown; a dialog
        /// close without cancel shows access denied; a user cancel shows nothing.
        /// </summary>
        public override void HandleFailureStates()
        {
            Logger.DebugFormat("HandleFailureStates");
            // A lost connection goes to HandleOfflineFailure, which shows its own message and
            // cancels. The return keeps the Cancel step below from running a second time.
            if (!Manager.Session.IsConnected)
            {
                HandleOfflineFailure(false);                
                return;
            }
            else
            {
                if (Manager.Session.IsUserQuotaExceeded)
                {
                    // The quota case shows the device's message that VerifyPassword saved.
                    MessageBoxButton btn = MessageBoxButton.OK;                   
                    CommonMessageBox.Show(errorMessage_, btn, MessageBoxImage.Error);   
                }
                else if (!UserCancelled)
                {
                    string message = GeneralRes.PasswordAccessDenyMessage;
                    MessageBoxButton btn = MessageBoxButton.OK;                    
                    CommonMessageBox.Show(message, btn, MessageBoxImage.Error);                
                }
                else
                {
                    // Cancelled
                    Logger.InfoFormat("Authentication is cancelled and go offline");
                }
            }
            // Every connected failure path, a user cancel included, ends by switching to Cancel
            // and changing state.
            Manager.ChangeOperation(StateMachineVerbs.Cancel);
            Manager.ChangeState();                 
        }

        #endregion
    }
}
