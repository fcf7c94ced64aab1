/*
 * Carries out the set, change or clear password step of the change-password workflow. It gathers
 * the passwords, sends the matching authentication command to the controller, then uploads the
 * controller's configuration object and checks the resulting protection state. The owning
 * ChangePasswordWorkflowManager drives it through the five transaction methods. Results pass back
 * through the manager's Completed, IXLUpdated and IXLVerified fields, which HandleFailureStates
 * reads to pick a message. Passwords come either from Manager.Password, when the user prompt is
 * skipped, or from a prompt dialog, and are held as SecureString copies. ValidInputEntry gates
 * both the controller command and the failure reporting.
 */
using System.Reflection;
using System.Security;
using System.Windows.Forms;

using SELDALOR.Micro800.AuthenticationProtocol;
using SELDALOR.Micro800.Globalization;
using SELDALOR.TransactionManager;
using SELDALOR.Logger;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.IXL;


namespace SELDALOR.Micro800Controller.ChangePassword
{
    /// <summary>
    /// Transaction that locally authenticates the user - set/clear/change password.
    /// </summary>
    public sealed class ChangePasswordAuthentication : ChangePasswordTransactionBase
    {
        // Method calls are logged using this logger
        private static readonly CCWLogger Logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="manager">Manager that owns/executes this transaction</param>
        public ChangePasswordAuthentication(ChangePasswordWorkflowManager manager) : base(manager)
        {
            // A fresh instance has taken no corrective action and holds no input or error;
            // OldPassword and NewPassword stay null until CheckPreconditions or PromptForPasswords
            // fills them.
            CorrectiveActionTaken = false;
            ValidInputEntry = false;
            AuthenticationError = null;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public ChangePasswordAuthentication(ChangePasswordAuthentication old) : base(old)
        {
            // Nothing beyond the manager is carried over from old, so a copied transaction starts
            // a new attempt with no input, flags or error.
            CorrectiveActionTaken = false;
            ValidInputEntry = false;
            AuthenticationError = null;
        }


        /// <summary>
        /// CorrectiveActionTaken is what CheckPreconditions reports, and it becomes true even when
        /// the user cancelled or was blocked; ValidInputEntry is the flag that records whether
        /// usable passwords were actually obtained.
        /// </summary>
        public bool CorrectiveActionTaken { get; private set; }
        public bool ValidInputEntry { get; private set; }
        public SecureString OldPassword { get; private set; }
        public SecureString NewPassword { get; private set; }
        
        // Assigned after Execute
        public AuthenticationErrorObject AuthenticationError { get; private set; }


        /// <summary>
        /// Interface/required implementation
        /// </summary>
        /// See ChangePasswordTransactionBase for details
        public override bool CheckPreconditions()
        {
            // When the user prompt is skipped, take the authentication input values from the manager
            if (!CorrectiveActionTaken && (Manager.IsUserPromptSkipped == true))
            {
                // Only clear and set are filled in when the prompt is skipped: clear needs just
                // the old password and set just the new one, both copied from Manager.Password.
                // For any other action, such as change password, CorrectiveActionTaken stays false
                // and this method returns false.
                if (Manager.CurrentUserAction == Operation.ClearPassword)
                {   
                    OldPassword = Manager.Password.Copy();
                    CorrectiveActionTaken = true;
                    ValidInputEntry = true;                   
                }
                else if (Manager.CurrentUserAction == Operation.SetPassword)
                {
                    NewPassword = Manager.Password.Copy();
                    CorrectiveActionTaken = true;
                    ValidInputEntry = true;
                }
            }
            // Returns false on the first call unless the skipped-prompt path supplied the input;
            // once TakeCorrectiveAction has run it returns true whether or not the entry was
            // valid.
            return CorrectiveActionTaken;
        }


        /// <summary>
        /// Interface/required implementation
        /// </summary>
        /// See ChangePasswordTransactionBase for details
        public override void TakeCorrectiveAction()
        {
            Logger.DebugFormat("TakeCorrectiveAction");
            bool continueOperation = true;
            // The run-mode check applies only when the connected device's major revision is 10 or
            // higher; on lower revisions the prompt always follows.
            if (ConnectedController.Instance.ConnectedDeviceIdentity.MajorRevision >= 10)
            {
                // M830 Controller is onlne in run mode. For database security change, controller ignores download request
                // Not allowed to proceed to changing security in controller
                if (Manager.Controller.ControllerState.CurrentControllerMode == TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.ControllerMode.Run)
                {
                    // The action name serves both as the box title and as the value formatted into
                    // the run-mode error text.
                    string question = UserActionName;
                    CCWMessageBox.Show(string.Format(ControllerStatusRes.RunModePasswordFailErrorMessage, UserActionName),
                                       question, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    // Skipping the prompt leaves ValidInputEntry false, so Execute sends nothing
                    // and HandleFailureStates takes its stop branch without a further message.
                    continueOperation = false;
                }
            }
            
            if (continueOperation)
            {
                ValidInputEntry = PromptForPasswords();
            }
            // Set unconditionally so the next precondition check passes; a cancelled or blocked
            // entry can then be told apart only through ValidInputEntry.
            CorrectiveActionTaken = true;
        }


        /// <summary>
        /// Transaction method override - sends a set/change/clear password command and gathers response data.
        /// </summary>
        public override void Execute()
        {
            // Without valid input nothing is sent to the controller, and Manager.ChangeState alone
            // decides the outcome.
            if (ValidInputEntry)
            {
                Logger.DebugFormat("Execute the action: change the protection on the controller.");
                // Scanning is suspended while the command is sent and the configuration object is
                // uploaded, then resumed.
                Manager.Controller.SuspendScan();
                // The protection state read before the command is handed to the controller call as
                // the starting keyed state.
                IXLConfigStandard.KeyedState uploadedState = Manager.Controller.ConnectedDeviceProtectionStatus.KeyedState;
                // Completed is true only when the controller call returned no error object.
                Manager.Completed = DoChangeProtectionOperation(Manager.CurrentUserAction, uploadedState);
                // The upload and verification run even after a failed command, so the manager's
                // IXL flags reflect the controller after every attempt.
                CheckIxlConfigStatus();
                
                Manager.Controller.ResumeScan();
            }
            // Stop or restart the workflow to where it expects to continue depending on the inputs provided.
            Succeeded = Manager.ChangeState();
        }


        /// <summary>
        /// Interface/required implementation
        /// </summary>
        /// See ChangePasswordTransactionBase for details
        public override bool CheckPostconditions()
        {
            Logger.DebugFormat("Check Postconditions");
            return Succeeded;
        }


        /// <summary>
        /// Failure state handler - report the failure, cancel or restart depending on user's response.
        /// </summary>
        public override void HandleFailureStates()
        {
            Logger.DebugFormat("HandleFailureStates");
            // Without valid input, whether from a cancelled prompt or the run-mode block, the
            // workflow is stopped without a failure message.
            if (ValidInputEntry)
            {
                string headline = ControllerStatusRes.WorkflowMsgBox_Caption;
                string message = string.Empty;
                MessageBoxButtons msgButtons = MessageBoxButtons.OK;
                // After a failed command the message depends on the error object: disconnected,
                // delivered without a comms failure (possibly a wrong password), or any other
                // comms problem.
                if (!Manager.Completed)
                {
                    if (AuthenticationError != null)
                    {
                        if (!AuthenticationError.Connected)
                        {
                            message = SecureKeyExchangeText.CreateFailedOperationMessage(UserActionName, ControllerStatusRes.WorkflowMsgBox_ActionFailedHeadlineForm, ControllerStatusRes.ChangePwdXaction_Disconnected_MsgBody, false);
                            msgButtons = MessageBoxButtons.OK;
                        }
                        else if (!AuthenticationError.CommsFailure && AuthenticationError.MessageDelivered)
                        {
                            // The shared helper fills message and buttons by ref; when it returns
                            // true the caller treats the error as a wrong password, shows a
                            // separate warning and returns without changing the manager's
                            // operation or state.
                            if (IsWrongPasswordOrAnError(AuthenticationError, Manager.Controller.ConnectedDeviceAuthenticationTooManyFailedAttempts,ref message, ref msgButtons))
                            {
                                // Instruct the user about a wrong password
                                PromptWrongPasswordError();
                                return;
                            }
                        }
                        else
                        {
                            message = SecureKeyExchangeText.CreateFailedOperationMessage(UserActionName, ControllerStatusRes.WorkflowMsgBox_ActionFailedHeadlineForm, ControllerStatusRes.ChangePwdXaction_CommsError_MsgBody, false);
                            msgButtons = MessageBoxButtons.OK;
                        }
                    }
                }
                else
                {
                    // After a successful command a failed upload is reported first; a verification
                    // failure is reported only when the upload succeeded.
                    if (!Manager.IXLUpdated)
                    {
                        message = SecureKeyExchangeText.CreateFailedOperationMessage(UserActionName,
                            ControllerStatusRes.ChangePwdXaction_NoIXLUpdate_Headline,
                            ControllerStatusRes.ChangePwdXaction_NoIXLUpdate_MsgBody, false);
                        msgButtons = MessageBoxButtons.OK;
                    }
                    else if (!Manager.IXLVerified)
                    {
                        message = SecureKeyExchangeText.CreateFailedOperationMessage(UserActionName, 
                                  ControllerStatusRes.ChangePwdXaction_NoIXLVerify_Headline, 
                                  ControllerStatusRes.ChangePwdXaction_NoIXLVerify_MsgBody, false);
                        msgButtons = MessageBoxButtons.OK;
                    }
                }
                
                // The buttons chosen above limit the outcome: No, OK and Cancel stop the workflow
                // while Yes and Retry restart it, so with OK buttons the result is always a stop.
                DialogResult result = CCWMessageBox.Show(message, headline, msgButtons, MessageBoxIcon.Warning);
                if ((result == DialogResult.No) ||
                    (result == DialogResult.OK) ||
                    (result == DialogResult.Cancel))
                {
                    Logger.InfoFormat("No: quit the transaction.");
                    Manager.ChangeOperation(ChangePasswordWorkflowManager.eVerbs.Stop);
                    Manager.ChangeState();
                }
                else if ((result == DialogResult.Yes) ||
                         (result == DialogResult.Retry))
                {
                    Logger.InfoFormat("Yes: restart the operation.");
                    Manager.ChangeOperation(ChangePasswordWorkflowManager.eVerbs.Restart);
                    Manager.ChangeState();
                }
            }
            else
            {
                Logger.InfoFormat("Yes: restart the operation.");
                Manager.ChangeOperation(ChangePasswordWorkflowManager.eVerbs.Stop);
                Manager.ChangeState();
            }
        }

        /// <summary>
        /// Opens the dialog that matches the current action, passing the controller's
        /// change-password attempt counter to Init before Prompt. Set asks only for the new
        /// password, clear only for the old one, and change for both. Returns false when the user
        /// cancels or the action is none of the three.
        /// </summary>
        private bool PromptForPasswords()
        {
            Logger.DebugFormat("Prompting for user password.");

            bool validEntry = false;

            // Read the current counter of the controller
            int currentCounter = Manager.Controller.ConnectedDeviceChangePasswordAttemptCounter;

            // Any other action value falls through every case and leaves validEntry false.
            switch (Manager.CurrentUserAction)
            {
                case Operation.SetPassword:
                    {
                        using (SecureDataProvider provider = new ChangeKeySecurePasswordProvider(Manager.CurrentUserAction))
                        {
                            provider.Init(currentCounter);
                            provider.Prompt();
                            if (provider.HasValidData)
                            {
                                Logger.DebugFormat("User made a valid set password entry.");
                                // The copy is taken inside the using block, so this transaction
                                // keeps the value after the provider is disposed; the same holds
                                // for the other copies below.
                                NewPassword = provider.SecureNewPassword.Copy();
                                validEntry = true;
                            }
                            else
                            {
                                Logger.DebugFormat("User cancelled set password.");
                            }
                        }
                    }
                    break;

                case Operation.ChangePassword:
                    {
                        using (SecureDataProvider provider = new ChallengeAndChangeKeySecurePasswordProvider(Manager.CurrentUserAction))
                        {
                            provider.Init(currentCounter);
                            provider.Prompt();
                            if (provider.HasValidData)
                            {
                                Logger.DebugFormat("User made valid change password entries.");
                                OldPassword = provider.SecureOldPassword.Copy();
                                NewPassword = provider.SecureNewPassword.Copy();
                                validEntry = true;
                            }
                            else
                            {
                                Logger.DebugFormat("User cancelled change password.");
                            }
                        }
                    }
                    break;

                case Operation.ClearPassword:
                    {
                        using (SecureDataProvider provider = new ChallengeKeySecurePasswordProvider(Manager.CurrentUserAction))
                        {
                            provider.Init(currentCounter);
                            provider.Prompt();
                            if (provider.HasValidData)
                            {
                                Logger.DebugFormat("User made a valid clear password entry.");
                                OldPassword = provider.SecureOldPassword.Copy();
                                validEntry = true;
                            }
                            else
                            {
                                Logger.DebugFormat("User cancelled clear password.");
                            }
                        }
                    }
                    break;
            }

            return validEntry;
        }

        /// <summary>
        /// Dispatches on Manager.CurrentUserAction, not on the operation parameter, which the only
        /// caller sets to the same value. Set sends only the new password, change sends both, and
        /// clear sends the old password plus the manager's UseConnectionHashAlgorithm flag. Each
        /// call's result replaces AuthenticationError and a null result means success; for an
        /// action outside the three no call is made and the return reflects whatever
        /// AuthenticationError already held.
        /// </summary>
        private bool DoChangeProtectionOperation(Operation operation, IXLConfigStandard.KeyedState keyedState)
        {
            switch (Manager.CurrentUserAction)
            {
                case Operation.SetPassword:
                    Logger.DebugFormat("Calling AuthenticateConnection_SetPassword with {0}." , keyedState.ToString());
                    AuthenticationError = Manager.Controller.AuthenticateConnection_SetPassword(keyedState,NewPassword);
                    break;
                case Operation.ChangePassword:
                    Logger.DebugFormat("Calling AuthenticateConnection_ChangePassword with {0}." , keyedState.ToString());
                    AuthenticationError = Manager.Controller.AuthenticateConnection_ChangePassword(keyedState,OldPassword,NewPassword);
                    break;
                case Operation.ClearPassword:
                     Logger.DebugFormat("Calling AuthenticateConnection_ClearPassword with {0}." , keyedState.ToString());
                    AuthenticationError = Manager.Controller.AuthenticateConnection_ClearPassword(keyedState,OldPassword,Manager.UseConnectionHashAlgorithm);
                    break;
            }

            return AuthenticationError == null;
        }

        /// <summary>
        /// The upload result gates both flags; when the upload reports failure neither flag is
        /// written here, so they keep whatever values the manager already held.
        /// </summary>
        private void CheckIxlConfigStatus()
        {
            if (Manager.Controller.UploadIXLConfigObject())
            {
                // NOTE: By doing this, success of operation is ambiguous from failure of operation in 
                // case where no property is returned if no properties were set on uploaded IXL file (unkeyed), 
                // but that is okay because we will treat the operation as if it failed in both cases.
                Manager.IXLUpdated = true;
                // Verification reads the protection state again after the upload, so it reflects
                // the command's effect rather than the state passed into it.
                Manager.IXLVerified = VerifyIxlConfigStatus();
            }
        }

        /// <summary>
        /// Set and change pass only when the uploaded state is Idle_Protected, clear only when it
        /// is Idle_Unprotected; any other action fails verification.
        /// </summary>
        private bool VerifyIxlConfigStatus()
        {
            bool keyedOk = false;
            IXLConfigStandard.KeyedState uploadedState = Manager.Controller.ConnectedDeviceProtectionStatus.KeyedState;
            switch (Manager.CurrentUserAction)
            {
                case Operation.SetPassword:
                case Operation.ChangePassword:
                    keyedOk = (uploadedState == IXLConfigStandard.KeyedState.Idle_Protected);
                    break;
                case Operation.ClearPassword:
                    keyedOk = (uploadedState == IXLConfigStandard.KeyedState.Idle_Unprotected);
                    break;
            }

            return keyedOk;
        }

        /// <summary>
        /// Wraps the shared helper, adding this transaction's action name to the message it builds.
        /// </summary>
        private bool IsWrongPasswordOrAnError(AuthenticationErrorObject errorObject, bool tooManyFailedAttempts, ref string message, ref MessageBoxButtons buttons)
        {
            return SecureKeyExchangeText.IsWrongPasswordOrAnError(errorObject, tooManyFailedAttempts, UserActionName, ref message, ref buttons);
        }

        /// <summary>
        /// Informative -- No branching decision here...
        /// </summary>
        private void PromptWrongPasswordError()
        {
            // Shows a fixed wrong-password warning with only an OK button; its result is not read.
            Logger.DebugFormat("Prompting to notify the user about a wrong password.");
            string headLine = ControllerStatusRes.WorkflowMsgBox_Caption;
            CCWMessageBox.Show(ControllerStatusRes.SecureWorkflow_WrongPassword_Error, headLine,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

    }
}
