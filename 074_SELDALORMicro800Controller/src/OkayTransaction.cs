using System;
using System.Linq;
using System.Windows.Forms;
using SELDALOR.Micro800.Globalization;
using SELDALOR.TransactionManager;
using SELDALOR.Logger;
using System.Reflection;
using TorvaZa.ConnectedComponentsWorkbench;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using InfoModell = TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// Ask the user to confirm the operation before it continues.
    /// </summary>
    public sealed class OkayTransaction : DownloadUploadTransactionBase
    {
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        #region Constructors
        public OkayTransaction(DownloadUploadManager mgr) : base(mgr) { }
        #endregion

        #region Interface methods
        /// <summary>
        /// Check the preconditions for taking the corresponding actions
        /// </summary>
        /// <returns>true - if the preconditions are met</returns>
        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");

            return Manager.UserOk;
        }

        /// <summary>
        /// Take corrective actions if the preconditions are not met
        /// </summary>
        public override void TakeCorrectiveAction()
        {
            // Just drop out to kind it from the mode we are in
            Manager.UpdateControllerStatus(false);

            if (Manager.ControllerStatus.IsInDownload)
            {
                string caption = ControllerStatusRes.OkayTransactionUploadConfirmCaption;
                // "Are you sure you want to replace the current contents of your controller under test with the contents of the controller connected to the computer?<CR> - Or<CR>Have you changed the contents of the controller under test, compiled it and want to download the contents?";
                string message = string.Format(ControllerStatusRes.OkayTransactionReplaceCurrContentsCIPOnlyMessage, UserActionName);
                
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;

                if (CCWMessageBox.Show(message, caption, buttons, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    logger_.DebugFormat("Yes: just continue" );
                    // Skip together with SetOutOfBoxUpload changes the remaining workflow for a
                    // controller found in download mode.
                    Manager.ChangeOperation(DownloadUploadManager.eVerbs.Skip);
                    Manager.SetOutOfBoxUpload();

                    Manager.SetUserOkay();
                }
                else
                {
                    logger_.DebugFormat("No: cancel the {0}", UserActionNameToLog);
                }
            }
            else if (HasUncommittedChanges())
            {
                // Uncommitted changes were already confirmed in InitTransaction, so the user is
                // not asked a second time.
                Manager.SetUserOkay(); // Allow our UserOk to be true; silently proceed without message box
            }
            else if (IsDataValueUploadDownloadSupported())
            {
                ShowUploadWithLogicalValueOptionDialog();
            }
            else
            {
                ShowLegacyUploadDialog();
            }
        }

        /// <summary>
        /// Ready the transaction for execution by clearing out the temporary password storage
        /// </summary>
        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: reset the state machine.");

            // This is so the master Manager class can move on to the IdleState
            Succeeded = Manager.ChangeState();

            // The temporary password is cleared after the state change, so the value is removed
            // even when ChangeState reports failure.
            Manager.Controller.ClearTemporaryPasswordForDownload();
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

            if (!Manager.UserOk)
            {
                logger_.DebugFormat("Stop the {0}", UserActionNameToLog);
                // Declining leaves the controller offline as well as stopping the operation.
                Manager.Controller.GoOffline();
                Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                Manager.ChangeState();
            }
        }

        #region HasUncommitted
        private bool HasUncommittedChanges()
        {
            if (!Manager.Controller.IsOnline)
                return false;
            bool hasUncommittedChanges = false;
            try
            {
                hasUncommittedChanges = ConnectedController.Instance.HasUncommittedChanges();
            }
            catch (Exception ex)
            {
                logger_.Error(ex.Message); // if the uncommitted changes cannot be checked rather possible because the controller does not supports it - eat it.

            }

            return hasUncommittedChanges;
        }

        #endregion HasUncommitted
        private bool IsDataValueUploadDownloadSupported()
        {
            return SuperTDB.Instance.IsDataValueUploadDownloadSupported();       
        }

        private void ShowUploadWithLogicalValueOptionDialog()
        {
            Manager.UploadOptions = Manager.Controller.ShowUploadOptionDialog();
            // 0 means the dialog was cancelled. Any other value is stored as the selected upload
            // option.
            if (Manager.UploadOptions == 0) //User hits cancel when shown the upload options dialog                    
            {
                logger_.DebugFormat("No: cancel the {0}", UserActionNameToLog);

                OutputWindowUtility.WriteToGeneralOutputPane(PresentationAndUIRes.UploadCanceledMessage + "\n");
                StatusBarUtility.ClearStatusBar();
            }
            else
            {
                logger_.DebugFormat("Yes: just continue");
                Manager.SetUserOkay();
            }
        }

        private void ShowLegacyUploadDialog()
        {
            // The option is set before the prompt, so it stays 1 even when the user declines.
            Manager.UploadOptions = 1;  //Upload everything like a legacy upload
            //If localized, this string should not exceed ~30 chars of English, including spaces
            string caption = ControllerStatusRes.OkayTransactionUploadConfirmCaption; //UploadAnyway

            if (CCWMessageBox.Show(string.Format(ControllerStatusRes.OkayTransactionReplaceCurrContentsMessage, UserActionName), caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                logger_.DebugFormat("Yes: just continue");
                Manager.SetUserOkay();
            }
            else
            {
                logger_.DebugFormat("No: cancel the {0}", UserActionNameToLog);
                OutputWindowUtility.WriteToGeneralOutputPane(PresentationAndUIRes.UploadCanceledMessage + "\n");
                StatusBarUtility.ClearStatusBar();
            }         
        }
        #endregion
    }
}
