/*
 * Downloads the controller configuration under a DownloadUploadManager. It needs the controller
 * online and its status in download. Execute performs the download, marks the exchange completed
 * only on success, refreshes the controller status and then advances the manager state. Success
 * requires both the state change and a completed exchange. On failure, an offline controller or a
 * failed download leads to a question to restart or stop. A major error is reported with its code
 * and description and always stops.
 */
using System.Reflection;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.Micro800.Globalization;
using System.Windows.Forms;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace SELDALOR.Micro800Controller
{
    public sealed class DeviceInfoDownloadTransaction : DownloadUploadTransactionBase
    {
        #region Fields

        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Public Methods

        public DeviceInfoDownloadTransaction(DownloadUploadManager mgr) : base(mgr) { }

        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");
            // Both conditions must hold. A controller that is online but not in download fails the
            // preconditions.
            return (Manager.Controller.IsOnline && Manager.ControllerStatus.IsInDownload);
        }

        public override void TakeCorrectiveAction()
        {
        }

        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: download the controller configuration (DeviceInfo).");
            // Completion is recorded only when PerformDownload returns true; otherwise
            // DeviceInfoXchgCompleted is left as it was.
            if (Manager.Controller.PerformDownload())
            {
                Manager.SetDeviceInfoXchgCompleted();
            }

            // Runs whatever the download outcome and before ChangeState, so the transition and any
            // later failure handling both see the status read after the download.
            Manager.UpdateControllerStatus(false);
            
            Succeeded = Manager.ChangeState();
        }

        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions");
            // A successful transition alone is not enough; the manager must also report the
            // exchange as completed.
            return Succeeded && Manager.DeviceInfoXchgCompleted;
        }

        public override void HandleFailureStates()
        {
            logger_.DebugFormat("HandleFailureStates");

            string titleText = ControllerStatusRes.DownloadUploadDownloadingCaption;
            string messageText = string.Empty;

            // Being offline is checked first, so it takes precedence over any major error in the
            // status.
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
                if (Manager.ControllerStatus.HasMajorError)
                {
                    // The presence of the error is checked on Manager.ControllerStatus, but the
                    // code and its description come from Controller.CurrentSystemStatus.
                    ushort majorFaultCode = Manager.Controller.CurrentSystemStatus.MajorErrorCode;
                    messageText = string.Format(ControllerStatusRes.DeviceInfoDownloadTransactionDownTransMajorErrorHaltedMessage, UserActionName,
                        majorFaultCode, SystemStatus.GetMajorErrorCodeDescription(majorFaultCode));
                    // An OK-only dialog offers no choice. The same text also goes to the general
                    // output pane, and the download is stopped.
                    ShowMessage(messageText, titleText, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                    OutputWindowUtility.WriteToGeneralOutputPane(string.Format(PresentationAndUIRes.ErrorOutputMessageFormat, messageText), false, false);

                    logger_.DebugFormat("Major Error Found, Stop the {0}", UserActionNameToLog);
                    Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                    Manager.ChangeState();
                }
                else
                {
                    messageText = string.Format(ControllerStatusRes.DeviceInfoDownloadTransactionDownTransDownloadFailedMessage, UserActionName);
                    // Yes selects Restart to start over; No selects Stop.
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
        }

        #endregion Public Methods
    }
}
