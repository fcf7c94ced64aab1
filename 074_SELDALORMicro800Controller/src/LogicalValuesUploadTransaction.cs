using System.Reflection;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace SELDALOR.Micro800Controller
{
    using System.Windows.Forms;

    using SELDALOR.Micro800.Globalization;
    using SELDALOR.Micro800Controller;
    using SELDALOR.UI.Framework;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

    /// <summary>
    /// This class manages logical value upload transaction between the ConnectedController and the actual device.
    /// It tracks the user actions and issues the appropriate actions based on the current logical value state 
    /// of the ConnectedController and the state of the actual device.
    /// </summary>
    public sealed class LogicalValuesUploadTransaction : DownloadUploadTransactionBase
    {
        /// <summary>
        /// Static variable that indicates the class type to be used by the logger.
        /// </summary>
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Create a new upload logical value transaction.
        /// </summary>
        /// <param name="mgr">the actual device manager</param>
        public LogicalValuesUploadTransaction(DownloadUploadManager mgr)
            : base(mgr)
        {
        }

        /// <summary>
        /// A local property for quickly determining if this revision has logical values
        /// </summary>
        private bool IsLogicalValueValid
        {
            get
            {
                // Revisions below major 7 have no logical values, so the upload is skipped instead
                // of failing on them.
                if (Manager.Controller.ProductID.Revision.MajorRev < 7)
                {
                    return false;
                }

                // Micro810 controllers are excluded whatever their revision.
                if (DeviceInfo.Instance.Controller.IsMicro810())
                {
                    return false;
                }

                // Uploading while the project has uncommitted changes would overwrite them, so the
                // upload is skipped in that case.
                if (ConnectedController.Instance.HasUncommittedChanges())
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Check the preconditions to see if it okay to proceed with upload.
        /// This means that the device needs to be online and not in run mode.  
        /// </summary>
        /// <returns>true if it is ok to proceed with uploading</returns>
        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");

            // Unlike the download check, this one accepts a device that is still in download as
            // well as one whose yield step has completed, as long as it is online.
            return Manager.Controller.IsOnline && (Manager.ControllerStatus.IsInDownload || Manager.YieldOperationCompleted);
        }

        /// <summary>
        /// Currently there is no corrective actions that can be taken to rectify a failing condition during this transaction
        /// </summary>
        public override void TakeCorrectiveAction()
        {
        }

        /// <summary>
        /// This will execute the upload logical vlaue operation
        /// </summary>
        public override void Execute()
        {
            // The project is saved before any upload, so values that come from the device are
            // merged into saved state.
            SolutionItemsUtil.SaveProject();

            logger_.DebugFormat("Execute the action: upload logical values configuration");

            // Out of box uploads never carry logical values. The device revision and the user's
            // options must also allow them.
            if (!Manager.IsOutOfBoxUpload && IsLogicalValueValid && (Manager.UploadOptions & (int)UploadOption.LogicalValue) != (int)UploadOption.Empty)
            {
                Manager.Controller.UploadLogicalValuesConfiguration();
            }

            // The state machine advances even when the upload is skipped, and its result becomes
            // this transaction's success.
            Succeeded = Manager.ChangeState();
        }

        /// <summary>
        /// Performs post-comnditions check after the upload and return true if the operation has succeeded.
        /// This means that if the post-condition checks pass and the downloaded content is properly uploaded
        /// this method wiil return true.
        /// </summary>
        /// <returns> true if post-condition checks pass and the downloaded content is properly uploaded </returns>
        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions");

            return Succeeded;
        }

        /// <summary>
        /// This function handles the failure states when the Download transaction has failed.
        /// Every time we exit this method the transaction should no longer be bad.
        /// There are several possibilities:
        /// 1 If we are on line and we just failed there may be a timeout or some other issue.
        ///   In this case we allow the timeout period to expire then we stop and cancel the xaction.
        /// 2 If we are off line the Micro800 controller we are connected to dropped
        ///   In this case we bring up a message telling the user that the connection was dropped.
        /// 3 If it failed and is no longer the same Micro800 we stop the operation and let the 
        ///   identity check take place.
        /// 4 Connected to the correct controller, but there is some unknown error. Then
        ///   In this case we set the manager into skip mode and allow the upper level to decide.
        ///   In the case of an interactive session, this will correspond to a message box being derived
        ///   or a dialog box being created.
        /// </summary>
        public override void HandleFailureStates()
        {
            string caption = ControllerStatusRes.DownloadUploadUploadingCaption;
            string prompt;

            logger_.DebugFormat("HandleFailureStates");

            // Both branches offer a retry. Only the wording differs, depending on whether the
            // connection dropped.
            if (!Manager.Controller.IsOnline)
            {
                /////////////////////////////////
                // Case 2: Operation failed as a result of comms being interrupted
                prompt = string.Format(ControllerStatusRes.ProgramModeTransactionNotConnectedMessage, UserActionName);
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;

                DialogResult retryResult = CCWMessageBox.Show(prompt, caption, buttons, MessageBoxIcon.Exclamation);
                if (retryResult == DialogResult.Yes)
                {
                    logger_.DebugFormat("Yes: restart {0}", UserActionNameToLog);
                    // Restart runs the whole upload sequence again instead of repeating only this
                    // step.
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
                //////////////////////////////////
                // Case 3 failed operation for some other reason, Micro800 did not drop, but is still bad
                prompt = string.Format(ControllerStatusRes.DeviceInfoUploadTransactionUpTransUploadFailedMessage, UserActionName);
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;

                DialogResult retryResult = CCWMessageBox.Show(prompt, caption, buttons, MessageBoxIcon.Exclamation);
                if (retryResult == DialogResult.Yes)
                {
                    logger_.DebugFormat("Yes: start over");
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
        }
    }
}
