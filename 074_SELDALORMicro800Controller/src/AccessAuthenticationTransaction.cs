#region Using directives...

using System;
using System.Windows.Forms;
using LORLEVEX.Utilities;
using SELDALOR.Logger;
using SELDALOR.Micro800.Globalization;
using SELDALOR.TransactionManager;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using static TorvaZa.ConnectedComponentsWorkbench.IXL.IXLConfigStandard;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using Microsoft.VisualStudio.Shell;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using System.Security;
using SELDALOR.Micro800.AuthenticationProtocol;
using SELDALOR.Micro800.Security;

#endregion Using directives...

namespace SELDALOR.Micro800Controller
{
  /// <summary>
  /// A transaction that attempts to authenticate a connection to a device.
  /// </summary>
  public sealed class AccessAuthenticationTransaction : ConnectedControllerBaseTransaction
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AccessAuthenticationTransaction"/> class.
    /// </summary>
    /// <param name="controller">The controller.</param>
    public AccessAuthenticationTransaction(ConnectedController controller) : base(controller)
    {
      // Every new transaction starts as an Unlock, with no corrective action taken, no valid entry
      // and no previous error.
      Initialize();
    }

    /// <summary>
    /// Initializes properties and values to false
    /// </summary>
    private void Initialize()
    {
      CorrectiveActionTaken = false;
      ValidInputEntry = false;
      AuthenticationError = null;

      AuthenticationOperation = Operation.AccessDevice;
      AuthenticationOperationName = SecureKeyExchangeText.GetAuthenticationActionName(Operation.AccessDevice);
    }

    /// <summary>
    /// Gets or sets a value indicating whether [corrective action taken].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [corrective action taken]; otherwise, <c>false</c>.
    /// </value>
    public bool CorrectiveActionTaken { get; private set; }

    /// <summary>
    /// Set to true when interactively prompting the user, whether CCW or modal,
    /// and the user entered a valid current password, bypassed entry, or pressed cancel.
    /// </summary>
    public bool ValidInputEntry { get; private set; }

    /// <summary>
    /// Gets or sets the secure string containing the operator's typed entry.
    /// In cases where the current password entered was invalid or the authentication
    /// challenge returned an error regarding too many failed authentication attempts,
    /// the workflow will subsequently redispatch prompting the operator for the
    /// current password. In all cases, CLEAR() must be invoked after this SecureString
    /// has been encrypted using a challenge key.
    /// </summary>
    public SecureString SecurePassword { get; private set; }

    /// <summary>
    /// Gets the ICDS_AuthenticationError received in response to the last authentication challange.
    /// </summary>
    /// <value>
    /// The authentication error.
    /// </value>
    public AuthenticationErrorObject AuthenticationError { get; private set; }

    /// <summary>
    /// Gets a value indicating whether this instance succeeded.
    /// </summary>
    /// <returns> Succeeded or not? </returns>
    public override bool CheckPreconditions()
    {
      if (Controller == null)
      {
        // The base constructor accepts a null controller, so the null is only caught here, on the
        // first workflow step.
        throw new ArgumentNullException();
      }
      logger_.DebugFormat("Check Preconditions");

      // no controls active indicates controller is in its zero password state.
      if (Controller.ConnectedDeviceIsActive == true)
      {
        return true;
      }

      // If zero password is active we need to set the keystate to unverified.
      if (Controller.ConnectedDeviceIsPasswordProtected == false)
      {
        ValidInputEntry = true;
        CorrectiveActionTaken = true;
      }

      // This returns true only after corrective action. On the second check the workflow goes on
      // to Execute even if the user cancelled, and ValidInputEntry records the outcome.
      return CorrectiveActionTaken;  // if already taken corrective action and still failed.
    }

    /// <summary>
    /// When preconditions, take some actions, then check preconditions again.
    /// </summary>
    public override void TakeCorrectiveAction()
    {
      logger_.DebugFormat("TakeCorrectiveAction");

      // ValidInputEntry is false when the user cancelled. HandleFailureStates then takes the
      // offline path with no retry dialog.
      ValidInputEntry = PromptForPassword();
      // Setting the flag lets the next CheckPreconditions return true, so the prompt is shown at
      // most once for each transaction.
      CorrectiveActionTaken = true;  // Only do it once, else we will loop forever.
    }

    /// <summary>
    /// Attempts an authentication challenge with the device.
    /// </summary>
    public override void Execute()
    {
      logger_.DebugFormat("Execute the action: authenticate to the controller.");
      // The keyed state reported by the device decides between unverified and verified
      // authentication. Any other state skips authentication but still re-syncs and changes state.
      KeyedState keyState = Controller.ConnectedDeviceProtectionStatus.KeyedState;
      switch (keyState)
      {
        case KeyedState.Idle_Unprotected:
          logger_.DebugFormat("Calling AuthenticateConnection_UnverifiedAccess with {0}.", keyState.ToString());
          AuthenticationError = Controller.AuthenticateConnection_UnverifiedAccess(keyState);
          break;

        case KeyedState.Idle_Protected:
          // With no password entered, for example after the user cancelled, verified
          // authentication is skipped and AuthenticationError keeps its earlier value.
          if (SecurePassword != null)
          {
            logger_.DebugFormat("Calling AuthenticateConnection_VerifiedAccess with {0}.", keyState.ToString());
            AuthenticationError = Controller.AuthenticateConnection_VerifiedAccess(keyState, SecurePassword);
          }
          break;
        default: break;
      }
      // The control flags are uploaded again after authentication, so ChangeState works with the
      // device's current protection state.
      Controller.UploadIXLConfigObject();   // need to re-sync the control flags from the target
      Succeeded = Controller.ChangeState();

      if (Succeeded)
      {
        bool isControllerSha256Supported = SuperTDB.Instance.IsControllerPasswordSha256Supported;
        bool isCurrentHashSha256 = Controller.AuthenticationHashAlgorithm == Micro800CryptographicCapability.Sha256;

        // A password reset is flagged for the next download only on a successful verified unlock
        // with an entered password, only on a controller at or above R10_MAJORVERSION, and only
        // when the device's hash algorithm does not match SHA-256 support.
        if (SecurePassword != null && isControllerSha256Supported != isCurrentHashSha256 &&
          (keyState == KeyedState.Idle_Protected
          && Controller.ConnectedDeviceIdentity.MajorRevision >= PPICDConstants.R10_MAJORVERSION ))
        {
          // A copy is passed on here because SecurePassword is cleared and released just below.
          Controller.SetPasswordResetRequiredForDownload(SecurePassword.Copy());
        }
      }

      // The password is wiped on every path, so a later redispatch has to prompt again.
      if (SecurePassword != null) { SecurePassword.Clear(); }
      SecurePassword = null;
    }

    /// <summary>
    /// Check that secure state has been achieved.
    /// </summary>
    /// <returns> Succeeded or not? </returns>
    public override bool CheckPostconditions()
    {
      logger_.DebugFormat("Check Postconditions");

      return Succeeded;
    }

    /// <summary>
    /// If the operation failed and we are on-Line, then ask the user what to do.
    /// </summary>
    public override void HandleFailureStates()
    {
      logger_.DebugFormat("HandleFailureStates");

      if (Succeeded == false)
      {
        if (ValidInputEntry == true) // only if user entered valid input
        {
          // If connected, then AuthenticationError should not be null.
          string errorCaption = ControllerStatusRes.OnlineOflineConnectToDeviceCaption;
          string msgStr = string.Empty;
          MessageBoxButtons buttons = MessageBoxButtons.OK;
          // A missing error object or a disconnected one is treated as a disconnect. The user gets
          // Yes or No, and Yes reselects the device.
          if (AuthenticationError == null || AuthenticationError.Connected == false)
          {
            msgStr = CreateFailedOperationMessage
              (ControllerStatusRes.WorkflowMsgBox_ActionFailedHeadlineForm,
              ControllerStatusRes.ChangePwdXaction_Disconnected_MsgBody, true);
            buttons = MessageBoxButtons.YesNo;
          }
          else // connected
          {
            if (AuthenticationError.CommsFailure == false && AuthenticationError.MessageDelivered == true)
            {
              // When the device answered with a wrong password or too many attempts, a
              // wrong-password notice is shown and the method returns without changing operation
              // or state.
              if (IsWrongPasswordOrAnError(AuthenticationError, Controller.ConnectedDeviceAuthenticationTooManyFailedAttempts,
                                      ref msgStr, ref buttons) == true)
              {
                PromptWrongPasswordError();
                return;
              }
            } // end if transaction completed and response was received, but response was non-success
            else
            {
              // Authentication protocol (Comm) error.
              msgStr = SecureKeyExchangeText.CreateFailedOperationMessage(AuthenticationOperationName, 
                                                                          ControllerStatusRes.WorkflowMsgBox_ActionFailedHeadlineForm, 
                                                                          ControllerStatusRes.ChangePwdXaction_CommsError_MsgBody, 
                                                                          false);
              buttons = MessageBoxButtons.OK;
            }
          } // end if connected
          DialogResult result = ShowMessage(msgStr, errorCaption, buttons, MessageBoxIcon.Exclamation);
          // On the command line ShowMessage returns None, so that case also goes offline.
          if (result == DialogResult.No || result == DialogResult.OK || result == DialogResult.Cancel || result == DialogResult.None)
          {
            logger_.InfoFormat("No: complete the transaction and go offline");
            Controller.ChangeOperation(ConnectedController.eVerbs.Offline);

            Controller.ChangeState();                                       // Change the Manager's state
          }
          else if ((result == DialogResult.Yes) || (result == DialogResult.Retry))
          {
            logger_.InfoFormat("Yes: reselect device");
            Controller.ChangeOperation(ConnectedController.eVerbs.Restart);

            Controller.ChangeState();   // Change the Manager's state
          }
        }
        else // On cancelling "Type an existing password" dialog, we should go offline
        {
          // A cancelled password entry always goes offline. There is no retry in this case.
          Controller.ChangeOperation(ConnectedController.eVerbs.Offline);
          Controller.ChangeState();
          // On the command line no dialog was shown, so the error is written to the error list
          // instead.
          if(DteCommandLineFlags.IsCommandExecutedFromCommandLine)
          {
            // Needed, otherwise the wrong password scenario will not be displayed in the error window when a wrong password is entered from the command line
            string errorForCommandlineMessage = String.Format(
              ControllerStatusRes.SecurePwdForm_InvalidEntry_ErrorFormat, "Typing");
            ErrorListWindowUtility.AddError(CCWBridgeManager.Instance.ErrorListProvider, 
                                            TaskErrorCategory.Error, TaskCategory.Misc, errorForCommandlineMessage);
          }
        }
      } // end TransactionSucceeded == false
    }

    /// <summary>
    /// Prompts for password.
    /// </summary>
    /// <returns></returns>
    bool PromptForPassword()
    {
      logger_.DebugFormat("Prompting for user password.");

      bool okToDispatchStateObject = false;
      // The device's current attempt counter is passed to the prompt, so the dialog can reflect
      // previous failed attempts.
      int attemptCounter = Controller.ConnectedDeviceAuthenticationAttemptCounter;

      // The provider is disposed when the using block ends, so the password is copied out before
      // that happens.
      using (ChallengeKeySecurePasswordProvider provider =
        new ChallengeKeySecurePasswordProvider(Operation.AccessDevice))
      {
        provider.Init(attemptCounter);
        provider.Prompt();

        if (provider.HasValidData == true)
        {
          logger_.DebugFormat("User made a valid authentication password entry.");

          // return the cloned secure password for subsequent use.
          this.SecurePassword = provider.SecureOldPassword.Copy();

          okToDispatchStateObject = true;
        } // end if DialogResult ok
        else
        {
          logger_.DebugFormat("User cancelled authentication password entry.");
        }
      } // end using try/finally

      return okToDispatchStateObject;
    }

    /// <summary>
    /// Used to determine which type of secure operation the workflow is executing.
    /// </summary>
    public Operation AuthenticationOperation { get; private set; }
    /// <summary>
    /// Name string of the operation based on AuthenticationOperation value.
    /// </summary>
    public string AuthenticationOperationName { get; private set; }

    /// <summary>
    /// Interprets a AuthenticationError response message and returns the appropriate message.
    /// </summary>
    /// <param name="errorObject">The error object.</param>
    /// <param name="tooManyFailedAttempts">if set to <c>true</c> [too many failed attempts].</param>
    /// <param name="message">The message.</param>
    /// <param name="buttons">The buttons.</param>
    /// <returns></returns>
    bool IsWrongPasswordOrAnError(AuthenticationErrorObject errorObject, bool tooManyFailedAttempts, 
                                  ref string message, ref MessageBoxButtons buttons)
    {
      return SecureKeyExchangeText.IsWrongPasswordOrAnError(errorObject, tooManyFailedAttempts, 
                                                            AuthenticationOperationName, ref message, ref buttons);
    }

    /// <summary>
    /// Creates the failed operation message.
    /// </summary>
    /// <param name="headline">The headline.</param>
    /// <param name="msgBody">The message body.</param>
    /// <param name="tryAgain">if set to <c>true</c> append the conventional appendix text.</param>
    /// <returns></returns>
    string CreateFailedOperationMessage(string headline, string msgBody, bool tryAgain)
    {
      return SecureKeyExchangeText.CreateFailedOperationMessage(AuthenticationOperationName, headline, msgBody, tryAgain);
    }

    /// <summary>
    /// The result is always true. On the command line the notice goes to the error list instead of
    /// a dialog.
    /// </summary>
    bool PromptWrongPasswordError()
    {
      logger_.DebugFormat("Prompting to notify the user about a wrong password.");
      bool result = true;
      string caption = ControllerStatusRes.WorkflowMsgBox_Caption;
      string msgBodyText = ControllerStatusRes.SecureWorkflow_WrongPassword_Error;
      if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
      {
        MessageBoxButtons buttons = MessageBoxButtons.OK;
        CCWMessageBox.Show(msgBodyText, caption, buttons, MessageBoxIcon.Exclamation);
      }
      else
      {
        ErrorListWindowUtility.AddError(CCWBridgeManager.Instance.ErrorListProvider,
                  TaskErrorCategory.Error, TaskCategory.Misc, msgBodyText);
      }

      return result;
    }

    #region Data members...

    /// <summary>  create logger </summary>
    private static CCWLogger logger_ = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Data members...
  }
}
