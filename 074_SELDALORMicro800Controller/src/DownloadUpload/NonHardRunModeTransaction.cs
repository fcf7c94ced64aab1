/*
 * Checks, before a download or upload, that an online controller is not left faulted outside
 * hard-run mode, offers to clear a major fault, and routes failures back to the
 * DownloadUploadManager. The manager drives it through the transaction steps: CheckPreconditions
 * refreshes the manager's controller status, TakeCorrectiveAction may clear the fault, and Execute
 * refreshes the status again and takes the manager's state change as its success.
 * HandleFailureStates tries handlers in order (offline, bad controller status, then retry) and
 * stops at the first that applies. The offline and bad-status handlers ask whether to go online
 * and restart, or stop.
 */
using System.Reflection;
using System.Windows.Forms;

using SELDALOR.Micro800.Globalization;
using SELDALOR.Micro800.AuthenticationProtocol;
using SELDALOR.TransactionManager;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace SELDALOR.Micro800Controller.DownloadUpload
{
    /// <summary>
    /// Transaction to enforce preconditions for downloading/uploading in non-hard-run modes
    /// </summary>
    public sealed class NonHardRunModeTransaction : DownloadUploadTransactionBase
    {
        private static readonly CCWLogger logger_ = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// One caption is shared by every message box this transaction shows.
        /// </summary>
        private readonly string _caption = ControllerStatusRes.DownloadUploadOnlineChangingCaption;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mgr">The manager that owns this transaction</param>
        public NonHardRunModeTransaction(DownloadUploadManager mgr) : base(mgr) {}


        /// <summary>
        /// Implemented interface method
        /// </summary>
        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");
            // An offline controller fails the precondition before any status refresh.
            if (!Manager.Controller.IsOnline)
            {
                return false;
            }
            Manager.UpdateControllerStatus(true);
            // Only the combination of a fault and a switch outside hard run fails: faulted in hard
            // run passes, and an unfaulted controller passes in any switch position.
            bool controllerStatusIsOK = PPICDConstants.IsHardRun(Manager.ControllerStatus.MechanicalSwitchPosition);
            if (!controllerStatusIsOK && Manager.ControllerStatus.IsFaulted)
            {
                return false;
            }
            return true;
        }
        
        
        /// <summary>
        /// Implemented interface method - offer/do actions depending on the status of the controller.
        /// </summary>
        public override void TakeCorrectiveAction()
        {
            // Nothing is offered offline or when there is no fault; the fault check reads the
            // status refreshed in CheckPreconditions.
            if (!Manager.Controller.IsOnline)
            {
                return;
            }
            if (!Manager.ControllerStatus.IsFaulted)
            {
                return;
            }
            
            // Outside hard run the user is asked to confirm clearing the fault; in hard run the
            // text asks them to move the key switch first. Both texts take the error code and its
            // description as format arguments.
            string question = !PPICDConstants.IsHardRun(Manager.ControllerStatus.MechanicalSwitchPosition)
                ? ControllerStatusRes.NonHardRunModeTransactionClearFaultConfirmMessage
                : ControllerStatusRes.NonHardRunModeTransactionMoveKeySwitchToClearFaultMessage;

            // Formats the major error code as four uppercase hex digits, for example 255 becomes
            // "0x00FF".
            string majorErrorCode = string.Format("0x{0:X4}", Manager.ControllerStatus.MajorErrorCode);
            string majorErrorCodeDescription = SystemStatus.GetMajorErrorCodeDescription(Manager.ControllerStatus.MajorErrorCode);

            if (CCWMessageBox.Show(string.Format(question, majorErrorCode, majorErrorCodeDescription),
                              _caption,
                              MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                logger_.DebugFormat("Yes: clear the fault", UserActionNameToLog);
                // The fault is cleared through DeviceInfo.Instance, and its outcome is not checked
                // in this method.
                DeviceInfo.Instance.ClearMajorError();
            }
            else
            {
                // Declining only records the cancel on the base-class flag; the workflow operation
                // is not changed here.
                UserCancelled = true;
            }
        }
        

        /// <summary>
        /// Implemented interface method
        /// </summary>
        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: set controller mode to program.");

            // The status is refreshed before the manager decides the next state.
            Manager.UpdateControllerStatus(true);
            Succeeded = Manager.ChangeState(); 
        }
        
        
        /// <summary>
        /// Implemented interface method
        /// </summary>
        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions for NonHardRunModeTransaction");
            return Succeeded;
        }
        
        
        /// <summary>
        /// Route the transaction to the correct failure/next transaction
        /// </summary>
        public override void HandleFailureStates()
        {
            logger_.DebugFormat("HandleFailureStates");
            // The first handler that returns true ends the routing; when none applies, the
            // operation and state are left unchanged.
            if (HandleOffline())
            {
                return;
            }
            if (HandleControllerStatusIsNotOk())
            {
                return;
            }
            HandleNeedRetry();
        }


        private bool HandleNeedRetry()
        {
            // Runs only when the manager reports that the online change needs a retry. When the
            // fault-clearing message is shown this returns false, though that message has already
            // been displayed.
            if (!Manager.OnlineChangeActionNeedsRetry())
            {
                return false;
            }
            if (HandleFailedToClearFault())
            {
                return false;
            }
            return HandleMechSwitchPosChange();
        }
        
        
        private bool HandleMechSwitchPosChange()
        {
            const string headline = "change to mode to Remote";
            string bodyText;
            // A fault reaching this point means the switch is in hard run, since a fault outside
            // hard run was handled by HandleFailedToClearFault, so the error code goes into the
            // key-switch message.
            if (Manager.ControllerStatus.IsFaulted)
            {
                string majorErrorCode = string.Format("0x{0:X4}", Manager.ControllerStatus.MajorErrorCode);
                string majorErrorCodeDesc = SystemStatus.GetMajorErrorCodeDescription(Manager.ControllerStatus.MajorErrorCode);
                bodyText = string.Format(ControllerStatusRes.NonHardRunModeTransactionMoveKeySwitchToClearFaultMessage, 
                                         majorErrorCode, majorErrorCodeDesc);
            }
            else 
            {
                bodyText = ControllerStatusRes.NonHardRunModeTransactionInHardRunModeMessage;    
            }

            CorrectiveActionFailureHelper(_caption, bodyText, headline);
            return true;
        }


        private bool HandleFailedToClearFault()
        {
            // Applies only to a faulted controller whose switch is not in hard run.
            if (!Manager.ControllerStatus.IsFaulted || PPICDConstants.IsHardRun(Manager.ControllerStatus.MechanicalSwitchPosition))
            {
                return false;
            }
            const string headline = "clear the fault";
            string bodyText = ControllerStatusRes.ProgramModeTransactionClearFaultManuallyMessage;
            CorrectiveActionFailureHelper(_caption, bodyText, headline);
            return true;
        }


        private bool HandleControllerStatusIsNotOk()
        {
            if (Manager.ControllerStatusIsOK)
            {
                return false;
            }
            // Reached when the manager reports the controller status as not OK.
            string bodyText = ControllerStatusRes.ProgramModeTransactionFailedGetControllerModeMessage;
            ConfirmAndGoOnline(bodyText, _caption);
            return true;
        }


        private bool HandleOffline()
        {
            if (Manager.Controller.IsOnline)
            {
                return false;
            }

            // The action name is formatted into the not-connected text.
            string msgText = string.Format(ControllerStatusRes.ProgramModeTransactionNotConnectedMessage, 
                                           UserActionName);

            ConfirmAndGoOnline(msgText, _caption);
            return true;
        }


        /// <summary>
        /// Yes goes online for the current action and restarts it; any other answer stops the
        /// workflow. Either way the operation change is followed by a state change.
        /// </summary>
        private void ConfirmAndGoOnline(string message, string caption)
        {
            DownloadUploadManager.eVerbs operation = DownloadUploadManager.eVerbs.Stop;
            if (CCWMessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                logger_.DebugFormat("Yes: go online and then restart {0}", UserActionNameToLog);
                Manager.Controller.GoOnline(Manager.CurrentUserAction);
                operation = DownloadUploadManager.eVerbs.Restart;
            }
            else
            {
                logger_.DebugFormat("No: stop the download");
            }
            Manager.ChangeOperation(operation);
            Manager.ChangeState();
        }
    }
}
