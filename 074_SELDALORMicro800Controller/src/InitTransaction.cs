/*
 * Decides whether the requested user action (build, download, debug, online change or upload) may
 * start. CheckPreconditions only reads Manager.InitPreconditionOk; TakeCorrectiveAction sets that
 * flag to true, either when a quick per-action check of connection, compilation and controller
 * status passes, or when the user confirms an upload despite uncommitted changes. In the blocking
 * cases it shows a message and sets the manager's operation to Stop without changing state.
 * Execute only advances the manager with ChangeState and stores the result for
 * CheckPostconditions, and HandleFailureStates stops the workflow while the flag is still false.
 * Queries for uncommitted changes are wrapped so that an exception is logged and counts as no
 * changes.
 */
using System;
using SELDALOR.Micro800.Globalization;
using SELDALOR.TransactionManager;
using SELDALOR.Logger;
using System.Reflection;
using TorvaZa.ConnectedComponentsWorkbench;
using System.Windows.Forms;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using InfoModell = TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.UI.Framework;

namespace SELDALOR.Micro800Controller
{
    public sealed class InitTransaction : DownloadUploadTransactionBase
    {
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors
        public InitTransaction(DownloadUploadManager mgr) : base(mgr) { }
        #endregion

        #region Interface methods
        /// <summary>
        /// Check the preconditions for taking the corresponding actions
        /// </summary>
        /// <returns>true - if the preconditions are met</returns>
        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");
            // The flag is stored on the manager and this method does not compute it;
            // TakeCorrectiveAction below is where this step sets it to true.
            return Manager.InitPreconditionOk;
        }

        /// <summary>
        /// Take corrective actions if the preconditions are not met
        /// </summary>
        public override void TakeCorrectiveAction()
        {
            InfoModell.UserAction action;
            logger_.DebugFormat("TakeCorrectiveAction");

            #region [Not online][Download][Upload]
            // The quick check passes at once for Build and, for the other actions, when the
            // controller is online and in a suitable state; then no message is shown.
            if (CheckOnlinePreconditionForUserAction())
            {
                Manager.InitPreconditionOk = true;
                return;
            }
            #endregion

            // Read only after the quick check failed; the cases below handle only some of the
            // actions, and any other case returns without changing the flag or the operation.
            action = Manager.CurrentUserAction;

            // When offline, nothing below runs, so the flag keeps its value and no operation
            // change is made here.
            if (Manager.Controller.IsOnline)
            {
                #region in download
                if (Manager.ControllerStatus.IsInDownload)
                {
                    // Debug and online change are refused while the controller is in download
                    // mode; any other action falls through to the checks below.
                    if ((action == UserAction.Debug) || (action == UserAction.OnlineChange))
                    {
                        string caption = Manager.UserActionAsCaption();
                        string actionName = Manager.UserActionAsName();
                        string outputMessage = string.Empty;

                        outputMessage = string.Format(ControllerStatusRes.InitTransactionUserActionNotAllowedInDownloadModeMessage, actionName);

                        ShowMessage(outputMessage, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        logger_.DebugFormat("Failed to initiate {0}", UserActionNameToLog);
                        // ChangeState is not called here; HandleFailureStates calls it when the
                        // flag is still false, which it is on this path.
                        Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                        return;
                    }
                }
                #endregion
                #region UpToDateChecks
                // HasUncommittedChanges is evaluated before the action test, so the controller is
                // queried for every online action reaching this point, not only for uploads.
                if (HasUncommittedChanges() && action == UserAction.Upload )
                {
                    //If localized, this string should not exceed ~30 chars of English, including spaces
                    string caption = ControllerStatusRes.OkayTransactionUploadConfirmCaption; //UploadAnyway

                    // This prompt calls CCWMessageBox directly rather than ShowMessage, so it
                    // appears even from the command line; No takes the controller offline and
                    // stops, while Yes sets the flag and UploadOptions to 1, the same value
                    // OkayTransaction uses for a full legacy upload.
                    if (CCWMessageBox.Show(ControllerStatusRes.RmcUncommittedChangesUploadMessage, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                    {
                        ConnectedController.Instance.GoOffline();
                        Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                        OutputWindowUtility.WriteToGeneralOutputPane(PresentationAndUIRes.UploadCanceledMessage + "\n");
                        StatusBarUtility.ClearStatusBar();
                    }
                    else
                    {
                        Manager.InitPreconditionOk = true;
                        Manager.UploadOptions = 1;  //Upload everything like a legacy upload
                    }
                    // Both answers return here, so an upload with uncommitted changes never
                    // reaches the checks below.
                    return;
                }
                else if (!Manager.Controller.IsCompilationUpToDate && action != InfoModell.UserAction.Upload)
                {
                     // Any action other than upload is refused while compilation is not up to
                     // date; Build never gets here because the quick check always passes it.
                     string caption = Manager.UserActionAsCaption();
                     string actionName = Manager.UserActionAsName();
                     string outputMessage = string.Empty;

                     outputMessage = string.Format(ControllerStatusRes.InitTransactionUserActionNotAllowedNotUpToDateMessage, actionName);

                    ShowMessage(outputMessage, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    logger_.DebugFormat("Failed to initiate {0}", UserActionNameToLog);
                    Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);

                    return;
                }
                #endregion
                #region Upload block
                else
                {
                    // An upload while the controller is in download mode is refused with an error
                    // naming its target; the two resource strings are joined with a newline.
                    if (Manager.ControllerStatus.IsInDownload && action == UserAction.Upload)
                    {
                        string caption = ControllerStatusRes.WorkflowMsgBox_Caption;
                        
                        //Append Message that upload is not available as the controller is in downloading mode
                        string message = string.Format(ControllerStatusRes.UploadActionDisallowedError1, Manager.Controller.TargetName) +
                                        "\n" +
                                        ControllerStatusRes.UploadActionDisallowedError2;
                        MessageBoxButtons buttons = MessageBoxButtons.OK;

                        // Shown with CCWMessageBox directly, so this error also appears from the
                        // command line instead of going to the Error List.
                        CCWMessageBox.Show(message, caption, buttons, MessageBoxIcon.Error);
                        Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                        return;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Take actions for the corresponding operations.
        /// </summary>
        public override void Execute()
        {
            // Does not perform the user action itself; it only moves the manager on and records
            // whether that worked.
            logger_.DebugFormat("Execute the action: set initiate {0}.", this.UserActionNameToLog);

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

            // The operation was possibly already set to Stop in TakeCorrectiveAction; setting it
            // again is harmless, and ChangeState is what applies it.
            if (!Manager.InitPreconditionOk)
            {
                Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                Manager.ChangeState();
            }
        }

        /// <summary>
        /// Check the precondition related to connection and status
        /// </summary>
        /// <returns>true - the pre-condition is met and user action can be taken directly</returns>
        private bool CheckOnlinePreconditionForUserAction()
        {
            bool bPrecodintionMet = false;
            switch (Manager.CurrentUserAction)
            {
                #region not online
                // Build needs neither a connection nor an up-to-date compilation.
                case InfoModell.UserAction.Build:
                                bPrecodintionMet = true;
                    break;
                #endregion not online

                case InfoModell.UserAction.Download:
                    #region download
                        // Download needs an up-to-date compilation and a connection, but the
                        // controller status is not refreshed here.
                        if (Manager.Controller.IsCompilationUpToDate && Manager.Controller.IsOnline)
                        {
                            bPrecodintionMet = true;
                        }
                        break;
                    #endregion download

                case InfoModell.UserAction.Debug:
                case InfoModell.UserAction.OnlineChange:
                    #region debug, olc
                        if (Manager.Controller.IsCompilationUpToDate && Manager.Controller.IsOnline)
                        {
                            // The status is refreshed before IsInDownload is read, so debug or
                            // online change are only allowed when the refreshed status is not
                            // download.
                            Manager.UpdateControllerStatus(false);
                            if (!Manager.ControllerStatus.IsInDownload)
                            {
                                bPrecodintionMet = true;
                            }
                        }
                        break;
                    #endregion debug, olc

                case InfoModell.UserAction.Upload:
                    #region upload
                        // Upload ignores the compilation state; for example, an online controller
                        // with uncommitted changes returns false here, and TakeCorrectiveAction
                        // then asks the user.
                        if (Manager.Controller.IsOnline)
                        {
                            Manager.UpdateControllerStatus(false);
                            if (Manager.ControllerStatus.IsInDownload)
                            {
                                bPrecodintionMet = false;
                            }
                            else if (HasUncommittedChanges())
                            {
                                bPrecodintionMet = false;
                            }
                            else
                            {
                                bPrecodintionMet = true;
                            }
                        }
                        break;
                    #endregion upload
            }

            // Idle and any action without a case leave the result false.
            return bPrecodintionMet;
        }


        #region Commit 
        private bool HasUncommittedChanges()
        {
            // Offline counts as no changes, and the controller is not queried.
            if (!Manager.Controller.IsOnline)
                return false;
            bool hasUncommittedChanges = false;
            try
            {
                hasUncommittedChanges = ConnectedController.Instance.HasUncommittedChanges();
            }
            catch (Exception ex)
            {
                // Any exception is logged and treated as no uncommitted changes, so the workflow
                // goes on as if nothing were pending.
                logger_.Error(ex.Message); // if the uncommitted changes cannot be checked rather possible because the controller does not supports it - eat it.
                
            }

            return hasUncommittedChanges;
        }

        #endregion Commit 
        #endregion

    }
}
