/*
 * Ends the controller's download phase and offers to put it back into run mode. CheckPreconditions
 * has side effects: it resets download mode if set, refreshes the status and restores the
 * controller password, then passes only when the controller is online and the manager reports a
 * mode change. TakeCorrectiveAction, once the manager's yield operation has completed, may switch
 * the controller to run mode, asking the user or following a command-line flag, and then marks the
 * option as offered. Execute makes the manager jump to idle and records the ChangeState result.
 * HandleFailureStates explains why the operation cannot continue and picks Skip or Stop.
 */
using System.Linq;
using SELDALOR.TransactionManager;
using SELDALOR.Logger;
using System.Reflection;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.Micro800.Globalization;
using System.Windows.Forms;
using SELDALOR.CCWShellUtilities;
using SELDALOR.UI.Framework;

namespace SELDALOR.Micro800Controller
{
    public sealed class RemoteRunTransaction : DownloadUploadTransactionBase
    {
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors
        public RemoteRunTransaction(DownloadUploadManager mgr) : base(mgr) { }
        #endregion

        #region Public methods
        /// <summary>
        /// Check the preconditions for taking the corresponding actions
        /// </summary>
        /// <returns>true - if the preconditions are met</returns>
        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");

            // These side effects repeat on every call, so this precondition check also changes the
            // controller's state.
            if (Manager.ControllerStatus.IsInDownload)
            {
                Micro800Utility.ResetDownloadMode();
                Manager.UpdateControllerStatus(false);
            }

            // The password is restored whether or not the check below passes.
            Manager.Controller.RestoreControllerPassword();

            // Only the manager's mode-change flag is read here; this step sets nothing that makes
            // it true.
            return (Manager.Controller.IsOnline && Manager.ControllerModeHasBeenChanged());
        }

        /// <summary>
        /// Take corrective actions if the preconditions are not met
        /// </summary>
        public override void TakeCorrectiveAction()
        {
            // Nothing is offered until the yield operation has completed and the controller is
            // online; SetModeChangeOptionOffered is also reached only inside this block.
            if (Manager.YieldOperationCompleted && Manager.Controller.IsOnline)
            {
                // Switching to run is offered only for a controller in remote program mode whose
                // project is not dirty.
                if (Manager.ControllerStatus.InRemote && Manager.ControllerStatus.IsInProgramMode && !Manager.Controller.IsProjectDirty)
                {
                    /* show the switch to run mode message only if the command is not executed from the command line. */
                    string title = ControllerStatusRes.DownloadUploadDownloadConfirmCaption;
                    string message = ControllerStatusRes.RemoteRunTransactionGotoRunModeMessage;
                    
                    if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
                    {
                        MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                        // Button2 makes No the default, so pressing Enter leaves the controller in
                        // program mode.
                        if (CCWMessageBox.Show(message, title, buttons, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            logger_.DebugFormat("Yes: change mode to run");
                            Manager.SetControllerToRun();
                        }
                        else
                        {
                            logger_.DebugFormat("No: just continue");
                        }
                    }
                    else
                    {
                        // From the command line no prompt is shown; the flag alone decides whether
                        // to switch to run.
                        if (DteCommandLineFlags.IsSwitchToRunModeAfterDownload)
                        {
                            logger_.DebugFormat("Yes: change mode to run");
                            Manager.SetControllerToRun();
                        }
                        else
                        {
                            logger_.DebugFormat("No: just continue");
                        }
                    }
                }
                // Called even when the inner condition failed and nothing was offered.
                Manager.SetModeChangeOptionOffered();
            }
        }

        /// <summary>
        /// Take actions for the corresponding operations.
        /// </summary>
        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: reset the state machine.");
            
            // CauseJumpToIdle is called before ChangeState, as IdleTransaction also does.
            Manager.CauseJumpToIdle();

            // This is so the master Manager class can move on to the IdleState
            Succeeded = Manager.ChangeState();
        }

        /// <summary>
        /// Check the postcondition and determine if the corresponding action succeeded.
        /// </summary>
        /// <returns>true - if the postcondition is met</returns>
        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions");

            return Succeeded;
        }

        /// <summary>
        /// Handle the failure states
        /// </summary>
        public override void HandleFailureStates()
        {
            logger_.DebugFormat("HandleFailureStates");

            // A fixed literal caption, unlike the resource strings used for the messages.
            string caption = "Connected Components Workbench";
            string outputMessage = string.Empty;
            string message = string.Empty;

            // Checks in order: a lost connection, then an unreadable controller status, then any
            // other failure; each builds OperationUnableContinueMessage from the action name and a
            // reason, and writes the same reason to the output window.
            if (!Manager.Controller.IsOnline)
            {
                outputMessage = ControllerStatusRes.RemoteRunTransactionConnectionLostMessage;
                message = string.Format(ControllerStatusRes.OperationUnableContinueMessage, UserActionName, outputMessage);

                ShowMessage(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                OutputWindowUtility.WriteToGeneralOutputPane(string.Format(PresentationAndUIRes.ErrorOutputMessageFormat, outputMessage), false);
                logger_.DebugFormat("OK: terminate the {0} operation", UserActionNameToLog);
                // A lost connection sets Skip rather than Stop, as does the generic failure at the
                // end.
                Manager.ChangeOperation(DownloadUploadManager.eVerbs.Skip);
                Manager.ChangeState();
            }
            else if (!Manager.ControllerStatusIsOK)
            {
                outputMessage = ControllerStatusRes.RemoteRunTransactionUnableGetContorllerModeMessage;
                message = string.Format(ControllerStatusRes.OperationUnableContinueMessage, UserActionName, outputMessage);

                ShowMessage(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                OutputWindowUtility.WriteToGeneralOutputPane(string.Format(PresentationAndUIRes.ErrorOutputMessageFormat, outputMessage), false);
                logger_.DebugFormat("OK: stop the {0}", UserActionNameToLog);
                // Only an unreadable controller status stops the operation outright.
                Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                Manager.ChangeState();
            }
            else
            {
                outputMessage = ControllerStatusRes.RemoteRunTransactionActionFailedMessage;
                message = string.Format(ControllerStatusRes.OperationUnableContinueMessage, UserActionName, outputMessage);

                ShowMessage(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                OutputWindowUtility.WriteToGeneralOutputPane(string.Format(PresentationAndUIRes.ErrorOutputMessageFormat, outputMessage), false);
                logger_.DebugFormat("OK: terminate the {0}", UserActionNameToLog);
                Manager.ChangeOperation(DownloadUploadManager.eVerbs.Skip);
                Manager.ChangeState();
            }
        }
        #endregion
    }
}
