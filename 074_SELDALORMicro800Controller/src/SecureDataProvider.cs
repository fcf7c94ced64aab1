/*
 * Turns controller passwords typed into a prompt form into SecureString objects, and builds the
 * user-facing text for failed secure key exchanges. SecureDataProvider holds an old and a new
 * password field, and each sealed subclass decides in CreateSecureData which of the form's values
 * to copy. Callers run Init before Prompt. Init records the attempt count and clears HasValidData
 * and both fields. Prompt shows the form, or in a command-line run fills it from the command-line
 * password flag, then sets HasValidData from CreateSecureData. SecureKeyExchangeText maps an
 * authentication error object to a message, a button set and a retry decision.
 */
using System;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using Operation = SELDALOR.Micro800.AuthenticationProtocol.Operation;
using SELDALOR.Micro800.AuthenticationProtocol;
using SELDALOR.Micro800.Globalization;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.IXL;
using CCWUtilities = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// Fills only the old-password field, from the form's challenge password; the new-password
    /// field stays null.
    /// </summary>
    public sealed class ChallengeKeySecurePasswordProvider : SecureDataProvider
    {
        public ChallengeKeySecurePasswordProvider(Operation operation)
            : base(operation)
        {
            // empty
        }

        protected override bool CreateSecureData(SecurePasswordForm prompt)
        {
            bool oldSuccess = false;
            // With no valid challenge password on the form, CreateSecureData returns false, so
            // Prompt leaves HasValidData false.
            if ( prompt.HasValidChallengePassword )
            {
                oldSuccess = SecureDataProvider.MakeSecureObject(prompt.ValidChallengePassword, out secureOldPassword_);
            }

            return oldSuccess;
        }
    }

    /// <summary>
    /// Fills only the new-password field, from the form's change password; the old-password field
    /// stays null.
    /// </summary>
    public sealed class ChangeKeySecurePasswordProvider : SecureDataProvider
    {
        public ChangeKeySecurePasswordProvider(Operation operation)
            : base(operation)
        {
            // empty
        }

        protected override bool CreateSecureData(SecurePasswordForm prompt)
        {
            bool newSuccess = false;
            if ( prompt.HasValidChangePassword )
            {
                newSuccess = SecureDataProvider.MakeSecureObject(prompt.ValidChangePassword, out secureNewPassword_);
            }

            return newSuccess;
        }
    }

    /// <summary>
    /// Needs both the challenge and the change password from the form. Each one is converted on its
    /// own, so one field can be stored while the overall result is false.
    /// </summary>
    public sealed class ChallengeAndChangeKeySecurePasswordProvider : SecureDataProvider
    {
        public ChallengeAndChangeKeySecurePasswordProvider(Operation operation)
            : base(operation)
        {
            // empty
        }

        protected override bool CreateSecureData(SecurePasswordForm prompt)
        {
            bool oldSuccess = false, newSuccess = false;
            if ( prompt.HasValidChallengePassword )
            {
                oldSuccess = SecureDataProvider.MakeSecureObject(prompt.ValidChallengePassword, out secureOldPassword_);
            }
            if ( prompt.HasValidChangePassword )
            {
                newSuccess = SecureDataProvider.MakeSecureObject(prompt.ValidChangePassword, out secureNewPassword_);
            }

            // Both conversions must succeed; for example a valid challenge password with an empty
            // change password gives true && false = false.
            return ( oldSuccess && newSuccess );
        }
    }

    /// <summary>
    /// Owns the two SecureString fields and disposes them, both on a new Prompt and on Dispose.
    /// </summary>
    public abstract class SecureDataProvider : IDisposable
    {
        /// <summary>
        /// Written by the subclasses through the out parameter of MakeSecureObject; null until a
        /// password has been converted.
        /// </summary>
        protected System.Security.SecureString secureOldPassword_ = null;
        protected System.Security.SecureString secureNewPassword_ = null;

        /// <summary>
        /// Convert a normal String object into SecureString.
        /// </summary>
        /// <param name="password">The plaintext password to be copied.</param>
        /// <param name="secureObject">The secure object format of the password. </param>
        /// <returns>True, if there is data and it could be converted. False, otherwise.</returns>
        public static bool MakeSecureObject(string password, out SecureString secureObject)
        {
            // Null and empty passwords are both rejected, with secureObject set to null. A
            // password "abc" gives a SecureString of three characters appended one at a time, and
            // true.
            if (null != password && password.Length > 0)
            {
                secureObject = new SecureString();
                foreach (char ch in password)
                {
                    secureObject.AppendChar(ch);
                }
                return true;
            }
            secureObject = null;
            return false;
        }

        public SecureDataProvider(Operation operation)
        {
            Operation = operation;
        }

        /// <summary>
        /// Fixed at construction; chooses the prompt form and appears in the log lines.
        /// </summary>
        public Operation Operation
        {
            get;
            private set;
        }

        /// <summary>
        /// Reset to false by Init and set by Prompt from the CreateSecureData result. While it is
        /// true, Prompt returns without asking again.
        /// </summary>
        public bool HasValidData
        {
            get;
            protected set;
        }

        public System.Security.SecureString SecureOldPassword
        {
            get
            {
                // Returns a copy, so a caller that disposes its result does not dispose the stored
                // password, which later reads still use.
                if ( null != secureOldPassword_ )
                {
                    return secureOldPassword_.Copy();
                }
                return null;
            }
        }

        public System.Security.SecureString SecureNewPassword
        {
            get
            {
                // Same copy-on-read rule as SecureOldPassword; null when no new password has been
                // stored.
                if ( null != secureNewPassword_ )
                {
                    return secureNewPassword_.Copy();
                }

                return null;
            }
        }

        /// <summary>
        /// This must be called before Prompt() in order to clear any past data.
        /// This method also sets HasValidData to false.
        /// </summary>
        /// <param name="previousAttempts">Used to control the retry functionality and the ammount of messages
        /// generated in the Logger output. If set to zero, no prior failure has occurred so the logging
        /// can provide more information about this attempt than about the last failed.</param>
        public void Init(int previousAttempts)
        {
            // The D format prints the attempt count as a plain decimal integer.
            logger_.DebugFormat("Initializing {0} for {1} with previous attempts={2:D}.",
                                    GetType().ToString(),
                                    Operation.ToString(),
                                    previousAttempts);

            // Kept for Prompt, which shows the form's warning when this is above zero.
            this.PreviousAttempts = previousAttempts;
            // Clearing this is what lets the next Prompt show the form again instead of returning
            // the earlier result.
            HasValidData = false;
            InitSecureData();
        }

        /// <summary>
        /// After Init() is called, this method prompts for a secure password.
        /// </summary>
        /// <returns>True, if the user press OK and there is valid password data. False, if the user presses Cancel or
        /// there was an error collecting the password data.</returns>
        public bool Prompt()
        {
            // If the last prompt operation was successful, don't prompt again !
            if (HasValidData == true)
            {
                // A second Prompt after a success reuses the stored passwords and never shows the
                // form; only Init resets this.
                return true;
            }

            // Always start new by disposing the previous data !
            DisposeSecureData();

            // The form is created for this provider's Operation and disposed by the using block
            // once the passwords have been read.
            logger_.DebugFormat("{0} is prompting for {1}.", GetType().ToString(), Operation.ToString());
            using (SecurePasswordForm prompt = SecurePasswordForm.CreateSecurePasswordPromptForm(Operation))
            {
                // Put the previous attempts warning in place.
                if (PreviousAttempts > 0)
                {
                    // For example, Init(1) before Prompt makes the form show its warning, while
                    // Init(0) leaves it hidden.
                    prompt.MakeWarningVisible();
                }

                // In an interactive run only OK reaches CreateSecureData; Cancel leaves
                // HasValidData false, so Prompt returns false.
                if (CCWUtilities.DteCommandLineFlags.IsCommandExecutedFromCommandLine == false)
                {
                    if (prompt.ShowDialog(SecurePasswordForm.OwnerWindow) == System.Windows.Forms.DialogResult.OK)
                    {
                        HasValidData = CreateSecureData(prompt);
                    }
                }
                else 
                {
                    // In a command-line run no dialog is shown. The password from the command-line
                    // flag goes into the old-password box, and the flag is then set to null, so a
                    // later prompt in the same run finds null there.
                    prompt.oldPwdTextBox.Text = CCWUtilities.DteCommandLineFlags.ControllerPassword;
                    CCWUtilities.DteCommandLineFlags.ControllerPassword = null;
                    // In this path the result is not gated by any dialog button; it depends only
                    // on what CreateSecureData finds on the form.
                    HasValidData = CreateSecureData(prompt);
                }
            }

            return HasValidData;
        }

        /// <summary>
        /// Each subclass reads the fields it needs from the form, fills the matching secure field,
        /// and returns whether that worked.
        /// </summary>
        protected abstract bool CreateSecureData(SecurePasswordForm prompt);

        protected static CCWLogger logger_ =
            CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initialize the protected members secureOldPassword_ and secureNewPassword_.
        /// </summary>
        private void InitSecureData()
        {
            // Only drops the references; the held strings are disposed by DisposeSecureData, which
            // Prompt and Dispose call.
            secureOldPassword_ = null;
            secureNewPassword_ = null;
        }

        /// <summary>
        /// Attempt count passed to Init; it only controls the warning in Prompt.
        /// </summary>
        private int PreviousAttempts { get; set; }
        

        private void DisposeSecureData()
        {
            DisposeOldPassword();
            DisposeNewPassword();
        }

        /// <summary>
        /// Disposes the stored string and sets the field to null, so a second call does nothing.
        /// </summary>
        private void DisposeOldPassword()
        {
            if (null != secureOldPassword_)
            {
                secureOldPassword_.Dispose();
                secureOldPassword_ = null;
            }
        }

        private void DisposeNewPassword()
        {
            if (null != secureNewPassword_)
            {
                secureNewPassword_.Dispose();
                secureNewPassword_ = null;
            }
        }

#region  Dispose Pattern


        /// <summary>
        /// Public entry of the dispose pattern; SuppressFinalize tells the runtime that no
        /// finalizer needs to run for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // disposed_ becomes true only when disposing is true, so later Dispose calls skip the
            // cleanup.
            if (!disposed_)
            {
                if (disposing == true)
                {
                    DisposeSecureData();
                    disposed_ = true;
                }
            }
        }

        private bool disposed_ = false;
        #endregion Dispose Pattern
    }


    public static class SecureKeyExchangeText
    {
        /// <summary>
        /// Returns true only for a challenge-key mismatch when too many failed attempts is false;
        /// message and buttons are then left unchanged so the caller can prompt again. A null error
        /// object, or one whose message was not delivered, also returns false with nothing changed.
        /// </summary>
        public static bool IsWrongPasswordOrAnError(AuthenticationErrorObject errorObject,
                                                    bool tooManyFailedAttempts,
                                                    string actionName, ref string message, ref MessageBoxButtons buttons)
        {
            // If there is no error object or there is an error object but no error delivered, return false.
            if (null == errorObject || false == errorObject.MessageDelivered)
            {
                // Nothing really happened here that we can interpret for the user, return.
                return false;
            }

            bool retryAllowed = false;
            switch (errorObject.GeneralStatus)
            {
                // Only the PrivilegeViolation status is split by its extended error; every other
                // general status gets the configuration-error text.
                case IXLConfigStandard.CIPResponse_GeneralStatus.PrivilegeViolation:
                    switch (errorObject.ExtendedError)
                    {
                        case IXLConfigStandard.PrivilegeViolation_ExtendedError.UnknownViolation:
                            message = CreateFailedOperationMessage(actionName, 
                                ControllerStatusRes.WorkflowMsgBox_ActionFailedHeadlineForm,
                                ControllerStatusRes.ChangePwdXaction_UnknownViolation_MsgBody, 
                                false);
                            buttons = MessageBoxButtons.OK;
                            break;
                        case IXLConfigStandard.PrivilegeViolation_ExtendedError.ChallengeKeyMismatch:
                            // For a mismatch, the too-many-attempts flag chooses between a final
                            // authentication-failure message with OK and a silent retry.
                            if (tooManyFailedAttempts)
                            {
                                message = CreateFailedOperationMessage(actionName,
                                    ControllerStatusRes.WorkflowMsgBox_ActionFailedHeadlineForm,
                                    ControllerStatusRes.ChangePwdXaction_AuthFailure_MsgBody, 
                                    false);
                                buttons = MessageBoxButtons.OK;
                            }
                            else
                            {
                                retryAllowed = true;
                            }
                            break;
                        // A lockout adds the try-again question and offers Yes and No, but still
                        // returns false.
                        case IXLConfigStandard.PrivilegeViolation_ExtendedError.AuthenticationLockOut:
                            message = CreateFailedOperationMessage(actionName,
                                ControllerStatusRes.WorkflowMsgBox_ActionFailedHeadlineForm,
                                ControllerStatusRes.ChangePwdXaction_AuthLockout_MsgBody,
                                true);
                            buttons = MessageBoxButtons.YesNo;
                            break;
                        // An expired exchange key is handled like a lockout: try-again question,
                        // Yes and No, and no retry flag.
                        case IXLConfigStandard.PrivilegeViolation_ExtendedError.ExchangeKeyExpired:
                            message = CreateFailedOperationMessage(actionName,
                                ControllerStatusRes.WorkflowMsgBox_ActionFailedHeadlineForm,
                                ControllerStatusRes.ChangePwdXaction_KeyExpired_MsgBody,
                                true);
                            buttons = MessageBoxButtons.YesNo;
                            break;
                        case IXLConfigStandard.PrivilegeViolation_ExtendedError.ChangeKeyFailure:
                            message = CreateFailedOperationMessage(actionName,
                                ControllerStatusRes.WorkflowMsgBox_ActionFailedHeadlineForm,
                                ControllerStatusRes.ChangePwdXaction_ChangeKeyFailure_MsgBody,
                                false);
                            buttons = MessageBoxButtons.OK;
                            break;
                        // Extended errors that are not listed fall back to the unknown-violation
                        // text with an OK button.
                        default:
                            message = CreateFailedOperationMessage(actionName,
                                ControllerStatusRes.WorkflowMsgBox_ActionFailedHeadlineForm,
                                ControllerStatusRes.ChangePwdXaction_UnknownViolation_MsgBody,
                                false);
                            buttons = MessageBoxButtons.OK;
                            break;
                    }
                    break;
                default:
                    message = CreateFailedOperationMessage(actionName,
                        ControllerStatusRes.WorkflowMsgBox_ActionFailedHeadlineForm,
                        ControllerStatusRes.ChangePwdXaction_IXLConfigError_MsgBody,
                        false);
                    buttons = MessageBoxButtons.OK;
                    break;
            }

            return retryAllowed;
        }

        public static string CreateFailedOperationMessage(string actionName, 
                                                          string headlineFormat,
                                                          string msgBody,
                                                          bool tryAgain)
        {
            // The headline format receives the action name as its first placeholder.
            string headline = CreateHeadline(actionName, headlineFormat);
            // With tryAgain the three-part format adds the try-again question after the body;
            // without it only the headline and the body are joined.
            if ( tryAgain )
            {
                return string.Format(ControllerStatusRes.WorkflowMsgBox_HeadBodyQuestForm, 
                                    headline, msgBody, 
                                    ControllerStatusRes.WorkflowMsgBox_TryAgainQuestion);
            }
            
            return string.Format(ControllerStatusRes.WorkflowMsgBox_HeadAndBodyForm, headline, msgBody);
        }

        public static string CreateHeadline(string actionName, string headlineFormat)
        {
            return string.Format(headlineFormat, actionName);
        }

        /// <summary>
        /// Maps an authentication operation to its display name; any operation that is not listed
        /// gets the no-op name.
        /// </summary>
        public static string GetAuthenticationActionName(SELDALOR.Micro800.AuthenticationProtocol.Operation action)
        {
            string authAction = string.Empty;
            switch (action)
            {
                case SELDALOR.Micro800.AuthenticationProtocol.Operation.AccessDevice:
                    authAction = ControllerStatusRes.SecureOperation_AccessDeviceName;
                    break;
                case SELDALOR.Micro800.AuthenticationProtocol.Operation.SetPassword:
                    authAction = ControllerStatusRes.SecureOperation_SetPwdName;
                    break;
                case SELDALOR.Micro800.AuthenticationProtocol.Operation.ChangePassword:
                    authAction = ControllerStatusRes.SecureOperation_ChangePwdName;
                    break;
                case SELDALOR.Micro800.AuthenticationProtocol.Operation.ClearPassword:
                    authAction = ControllerStatusRes.SecureOperation_ClearPwdName;
                    break;
                default:
                    authAction = ControllerStatusRes.SecureOperation_NoOpName;
                    break;
            }
            return authAction;
        }
    }
}
