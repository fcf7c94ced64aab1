/*
 * Makes sure the connected controller is in download mode before the download/upload workflow goes
 * on, using the step methods inherited from DownloadUploadTransactionBase. CheckPreconditions
 * passes when the controller is online and is either already in download or in program mode.
 * Execute switches the controller to download only when the manager reports it is not ready, then
 * stores the result of Manager.ChangeState in the inherited Succeeded flag, which
 * CheckPostconditions returns. HandleFailureStates picks a prompt from the connection and mode,
 * and each answer sets the manager's operation to Restart or Stop before calling ChangeState
 * again.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.TransactionManager;
using SELDALOR.Micro800.Globalization;
using SELDALOR.CCWShellUtilities;
using SELDALOR.Logger;
using System.Reflection;
using System.Windows.Forms;
using TorvaZa.ConnectedComponentsWorkbench;
using System.Net.Sockets;


namespace SELDALOR.Micro800Controller
{
    public sealed class DownloadModeTransaction : DownloadUploadTransactionBase
    {
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors
        /// <summary>
        /// The base constructor stores mgr and reads its CurrentUserAction at once, so mgr must not
        /// be null and the action names used in the prompts below are fixed when this object is
        /// built.
        /// </summary>
        public DownloadModeTransaction(DownloadUploadManager mgr) : base(mgr)
        { }
        #endregion

        #region Public methods
        /// <summary>
        /// Check the preconditions for taking the corresponding actions
        /// </summary>
        /// <returns>true - if the preconditions are met</returns>
        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");

            // Both parts are required: being online is not enough, and an online controller that
            // is in neither download nor program mode fails this check.
            return (Manager.Controller.IsOnline
                    && (Manager.ControllerStatus.IsInDownload || Manager.ControllerStatus.IsInProgramMode));
        }

        /// <summary>
        /// Take corrective actions if the preconditions are not met
        /// </summary>
        public override void TakeCorrectiveAction()
        {
        }

        /// <summary>
        /// Take actions for the corresponding operations.
        /// </summary>
        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: set controller mode to download.");
            // ReadyForDownload is asked first so a controller that is already prepared is not
            // switched again; the result of SetControllerToDownload is not kept, so success is
            // judged only by ChangeState below.
            if (!Manager.ReadyForDownload())
            {
                Manager.SetControllerToDownload();
            }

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

            // Reflects only the ChangeState result stored by Execute, not a fresh reading of the
            // controller's mode.
            return Succeeded;
        }

        /// <summary>
        /// Handle the failure states
        /// </summary>
        public override void HandleFailureStates()
        {
            // The caption is replaced only in the remote branch; message stays empty until a
            // branch picks its text.
            string caption = ControllerStatusRes.DownloadUploadDownloadingCaption;
            string message = string.Empty;

            logger_.DebugFormat("HandleFailureStates");

            // The branches are tested in order: a lost connection first, then a controller not in
            // program mode, and only an online controller in program mode reaches the final
            // generic branch.
            if (!Manager.Controller.IsOnline)
            {
                message = string.Format(ControllerStatusRes.DownloadUploadModeTransactionNotConnectedMessage, UserActionName);

                // From the command line ShowMessage only adds the text to the Error List and
                // returns DialogResult.None, which is not Yes, so that path always takes the Stop
                // branch; the same holds for every prompt in this method.
                if (ShowMessage(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    logger_.DebugFormat("Yes: restart {0}", UserActionNameToLog);
                    Manager.ChangeOperation(DownloadUploadManager.eVerbs.Restart);
                    Manager.ChangeState();
                }
                else
                {
                    logger_.DebugFormat("No: stop the {0}", UserActionNameToLog);
                    Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                    Manager.ChangeState();
                }
            }
            else if (!Manager.ControllerStatus.IsInProgramMode)
            {
                // In remote mode the user is asked whether to return to program mode; Yes maps to
                // Restart and No to Stop.
                if (Manager.ControllerStatus.InRemote)
                {
                    caption = ControllerStatusRes.DownloadUploadDownloadConfirmCaption;
                    message = ControllerStatusRes.DownloadUploadModeTransactionInRemoteRunModeMessage;

                    if (ShowMessage(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        logger_.DebugFormat("Yes: return to program mode before continuing the {0}", UserActionNameToLog);
                        Manager.ChangeOperation(DownloadUploadManager.eVerbs.Restart);
                        Manager.ChangeState();
                    }
                    else
                    {
                        logger_.DebugFormat("No: stop the {0}", UserActionNameToLog);
                        Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                        Manager.ChangeState();
                    }
                }
                else
                {
                    // Not remote and not in program mode: a Retry/Cancel prompt with the default
                    // caption, where Retry restarts and Cancel stops.
                    message = ControllerStatusRes.DownloadUploadModeTransactionNotInProgramModeMessage;

                    if (ShowMessage(message, caption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                    {
                        logger_.DebugFormat("Retry: go online");
                        Manager.ChangeOperation(DownloadUploadManager.eVerbs.Restart);
                        Manager.ChangeState();
                    }
                    else
                    {
                        logger_.DebugFormat("Cancel: stop the {0}", UserActionNameToLog);
                        Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                        Manager.ChangeState();
                    }
                }

            }
            else
            {
                string outputMessage = ControllerStatusRes.DownloadUploadModeTransactionFailedGotoDownloadModeMessage;

                // The dialog result is saved before the output-window write, so the error text is
                // written whichever button is chosen, including on the command-line path where the
                // result is None.
                DialogResult result = ShowMessage(outputMessage, caption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                // Write the error message to the output window
                OutputWindowUtility.WriteToGeneralOutputPane(string.Format(PresentationAndUIRes.ErrorOutputMessageFormat, outputMessage), false);

                if (result == DialogResult.Retry)
                {
                    logger_.DebugFormat("Retry: ");
                    Manager.ChangeOperation(DownloadUploadManager.eVerbs.Restart);
                    Manager.ChangeState();
                }
                else
                {
                    logger_.DebugFormat("Cancel: stop the {0}", UserActionNameToLog);
                    Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                    Manager.ChangeState();
                }
            }
        }
        #endregion
    }
}
