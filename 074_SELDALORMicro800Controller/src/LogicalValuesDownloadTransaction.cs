using System.Reflection;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using SELDALOR.Logger;
using SELDALOR.Micro800.Globalization;
using SELDALOR.Micro800Controller;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// This class manages logical value download transaction between the ConnectedController and the actual device.
    /// It tracks the user actions and issues the appropriate actions based on the current logical value state 
    /// of the ConnectedController and the state of the actual device.
    /// When the transaction starts, there are usually issues to be resovled before proceeding to download.
    /// When the processing of the transaction starts, the controller property will be retrieved and overriden onto the device.
    /// </summary>
    public sealed class LogicalValuesDownloadTransaction : DownloadUploadTransactionBase
    {
        /// <summary>
        /// Static variable that indicates the class type to be used by the logger.
        /// </summary>
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Create a new download logical values transaction.
        /// </summary>
        /// <param name="mgr">the actual device manager</param>
        public LogicalValuesDownloadTransaction(DownloadUploadManager mgr)
            : base(mgr)
        {
        }

        /// <summary>
        /// Checks to see that the logical value of the device is the same as that of the connectedcontroller.
        /// The ConnectedController needs to be in the right mode, the connection needs to be alive, and
        /// the actual device needs to be online. The exception is if the device is in a major error. 
        /// Note: we don't want download any state the Connectedcontroller is in, we will check against
        /// the in-memory identity of the device this time around.
        /// </summary>
        /// <returns>true if it is ok to proceed with downloading</returns>
        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");

            // Proceeds only once the yield step has completed and the device is online and not in
            // run mode; a controller in run mode always fails this check.
            return Manager.YieldOperationCompleted &&
                Manager.Controller.IsOnline && !Manager.ControllerStatus.IsInRunMode;
        }

        /// <summary>
        /// Currently there is no corrective actions that can be taken to rectify a failing condition during this transaction
        /// </summary>
        public override void TakeCorrectiveAction()
        {
        }

        /// <summary>
        /// This method perform the logical value dowload into the actual device
        /// </summary>
        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: download logical values configuration");

            // The logical values are written to the device only when the caller asked for them.
            // The state machine still advances when they were not requested, so this transaction
            // never stalls the sequence.
            if ((Manager.DownloadOptions & (int)DownloadOption.LogicalValue) != (int)DownloadOption.Empty)
            {
                Manager.Controller.DownloadLogicalValuesConfiguration();
            }

            // Success is taken from the manager's state change rather than from the download call,
            // so CheckPostconditions reports whether the sequence moved on.
            Succeeded = Manager.ChangeState();
        }

        /// <summary>
        /// Verification of the postconditions after the logical value download
        /// </summary>
        /// <returns>true if the postconditions are met</returns>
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
        /// 2 If we are off line the controller we are connected to dropped
        ///   In this case we bring up a message telling the user that the connection was dropped.
        /// 3 If it failed and is no longer the same Controller we stop the operation and let the 
        ///   identity check take place.
        /// 4 Connected to the correct controller, but there is some unknown error. Then
        ///   In this case we set the manager into skip mode and allow the upper level to decide.
        ///   In the case of an interactive session, this will correspond to a message box being derived
        ///   or a dialog box being created.
        /// </summary>
        public override void HandleFailureStates()
        {
            logger_.DebugFormat("HandleFailureStates");

            string errorMessage = string.Empty;
            // Connection loss is tested before the major error check because a device that is
            // offline cannot report a trustworthy status.
            if (!Manager.Controller.IsOnline)
            {
                /////////////////////////////////
                // Case 2: Comms just dropped
                errorMessage = string.Format(ControllerStatusRes.CommsDownloadTransactionConnectionLostMessage, UserActionName);
                Manager.SetDownloadFailed(errorMessage);

                logger_.DebugFormat("OK: terminate the {0} operation", UserActionNameToLog);
                // Skip ends this operation without stopping the whole sequence, unlike the Stop
                // verb used for a major error.
                Manager.ChangeOperation(DownloadUploadManager.eVerbs.Skip);
                Manager.ChangeState();
            }
            else if (Manager.ControllerStatus.HasMajorError)
            {
                //////////////////////////////////
                // Case 1 the controller has a major error
                // Handle this the same aas a timeout
                ushort majorError = Manager.Controller.CurrentSystemStatus.MajorErrorCode;
                errorMessage = string.Format(ControllerStatusRes.CommsDownloadTransactionDownTransMajorErrorHaltedMessage,
                    UserActionName, majorError, SystemStatus.GetMajorErrorCodeDescription(majorError));
                Manager.SetDownloadFailed(errorMessage);

                logger_.DebugFormat("Major Error Found, Stop the {0}", UserActionNameToLog);
                // A major error stops the whole operation instead of skipping it, because further
                // steps cannot succeed against a halted controller.
                Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                Manager.ChangeState();
            }
            else
            {
                //////////////////////////////////////
                // Case 3: No clue what went wrong.
                errorMessage = string.Format(ControllerStatusRes.CommsDownloadTransactionActionFailedMessage, UserActionName);
                Manager.SetDownloadFailed(errorMessage);

                logger_.DebugFormat("OK: terminate the {0}", UserActionNameToLog);
                Manager.ChangeOperation(DownloadUploadManager.eVerbs.Skip);
                Manager.ChangeState();
            }
        }
    }
}
