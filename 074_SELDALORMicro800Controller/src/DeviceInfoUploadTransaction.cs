/*
 * Uploads the controller configuration under a DownloadUploadManager. It needs an online
 * controller whose status is in download, or a manager that reports the yield operation completed.
 * Execute keeps the upload result in uploadCompleted_, marks the exchange completed on success and
 * advances the manager state. The postcondition requires both. Failures offer restart or stop,
 * with a different message depending on whether the controller is still online.
 */
using System.Reflection;
using SELDALOR.Logger;
using System.Windows.Forms;
using SELDALOR.Micro800.Globalization;

namespace SELDALOR.Micro800Controller
{
    public sealed class DeviceInfoUploadTransaction : DownloadUploadTransactionBase
    {
        #region Fields

        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The upload result of this instance. The postcondition reads it instead of the manager's
        /// DeviceInfoXchgCompleted flag.
        /// </summary>
        private bool uploadCompleted_;

        #endregion Fields

        #region Public Methods

        public DeviceInfoUploadTransaction(DownloadUploadManager mgr) : base(mgr) { }

        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");

            // Online is required in every case; either the download status or a completed yield
            // operation satisfies the second part.
            return (Manager.Controller.IsOnline && 
                (Manager.ControllerStatus.IsInDownload || Manager.YieldOperationCompleted));
        }

        public override void TakeCorrectiveAction()
        {
        }

        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: upload the controller configuration (DeviceInfo).");

            // Stored before anything else so CheckPostconditions can read it after the state
            // change.
            uploadCompleted_ = Manager.Controller.PerformUpload();
            if (uploadCompleted_)
            {
                Manager.SetDeviceInfoXchgCompleted();
            }
     
            // Unlike the download, no status refresh runs here. The post-condition also checks
            // that the upload completed, so a failed upload does not count as success.
            Succeeded = Manager.ChangeState();
        }

        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions");
            return Succeeded && uploadCompleted_;
        }

        public override void HandleFailureStates()
        {
            string titleText = ControllerStatusRes.DownloadUploadUploadingCaption;
            string messageText = string.Empty;

            logger_.DebugFormat("HandleFailureStates");
            // Being offline is checked first; an online controller always gets the generic
            // upload-failed message.
            if (!Manager.Controller.IsOnline)
            {
                messageText = string.Format(ControllerStatusRes.DownloadUploadModeTransactionNotConnectedMessage, UserActionName);
                if (ShowMessage(messageText, titleText, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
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
            else
            {
                messageText = string.Format(ControllerStatusRes.DeviceInfoUploadTransactionUpTransUploadFailedMessage, UserActionName);
                // Yes selects Restart to start over; No selects Stop. Both then advance the
                // manager state.
                if (ShowMessage(messageText, titleText, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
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

        #endregion Public Methods
    }
}
