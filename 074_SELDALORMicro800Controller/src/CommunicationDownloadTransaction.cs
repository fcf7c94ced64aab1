namespace SELDALOR.Micro800Controller
{
    using SELDALOR.Logger;
    using System.Windows.Forms;

    /// <summary>
    /// The set of steps to perform downloading communication. Either for the whole project or for partial download
    /// </summary>
    public sealed class CommunicationDownloadTransaction : DownloadUploadTransactionBase
    {
        /// <summary>
        /// Create instance of the <see cref="CommunicationDownloadTransaction"/>
        /// </summary>
        /// <param name="mgr"></param>
        public CommunicationDownloadTransaction(DownloadUploadManager mgr) : base(mgr)
        {
        }

        /// <summary>
        /// Check preconditions for download communication transaction
        /// </summary>
        /// <returns>True - all preconditions are met, continue with the transaction; 
        /// False - preconditions are not met, or there are outstanding issues, break the transaction</returns>
        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");

            // All three must hold for the transaction to proceed: the prior yield has completed,
            // the controller is online, and it is not in run mode; any false result breaks the
            // transaction.
            return Manager.YieldOperationCompleted && Manager.Controller.IsOnline && !Manager.ControllerStatus.IsInRunMode;
        }

        /// <summary>
        /// In case the preconditions are not met, try to recover from error condition
        /// </summary>
        public override void TakeCorrectiveAction()
        {
            // nothing to do at this point
        }

        /// <summary>
        /// Perform transaction to download project communication
        /// </summary>
        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: download communication configuration");

            // write the communication configuration to the controller
            bool connectionLost = false;
            // The controller reports through the out flag whether writing the settings dropped the
            // existing link; the flag starts false so an unset value means the link held.
            Manager.Controller.DownloadCommsConfiguration(out connectionLost);
            if (connectionLost)
            {
                logger_.DebugFormat("Existing communication is disrupted, disconnect.");
                // Go offline first so the controller state matches the dropped link, then mark the
                // sequence to skip before the state change below reads it.
                Manager.Controller.GoOffline();
                // Skip is set before ChangeState so that the next state is chosen with the skip
                // already in effect.
                Manager.ChangeOperation(DownloadUploadManager.eVerbs.Skip);
            }

            // set next State based on the result
            Succeeded = Manager.ChangeState();
        }

        /// <summary>
        /// Verify if the devices communication was updated appropriately
        /// </summary>
        /// <returns>True, if everything is as expected, othewise false</returns>
        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions");

            // Downloading communication is successful or not.
            return Succeeded;
        }

        /// <summary>
        /// Handle previously detected transaction failure
        /// </summary>
        public override void HandleFailureStates()
        {
            // The checks run in priority order: a lost link is reported first, then a major fault,
            // then a general failure; each branch returns after changing state so only one message
            // is shown.
            logger_.DebugFormat("HandleFailureStates");
            string title = "Connected Components Workbench";

            string message;
            string format;
            // check if the connection with the device is still there
            if (!Manager.Controller.IsOnline)
            {
                message = string.Format(Micro800.Globalization.ControllerStatusRes.CommsDownloadTransactionConnectionLostMessage, UserActionName);
                format = string.Format(Micro800.Globalization.ControllerStatusRes.OperationUnableContinueMessage, UserActionName, message);
                ShowMessage(format, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputWindowUtility.WriteToGeneralOutputPane(string.Format(Micro800.Globalization.PresentationAndUIRes.ErrorOutputMessageFormat, message));
                logger_.DebugFormat("OK: terminate the {0} operation", UserActionNameToLog);
                // A lost link skips the rest of the sequence rather than stopping it; ChangeState
                // must follow ChangeOperation so the new verb takes effect.
                Manager.ChangeOperation(DownloadUploadManager.eVerbs.Skip);
                Manager.ChangeState();
                return;
            }

            // check if any major fault condition has been detected
            if (Manager.ControllerStatus.HasMajorError)
            {
                // It doesn't hurt to get the latest major fault code.
                ushort errorCode = Manager.Controller.CurrentSystemStatus.MajorErrorCode;
                // The fault code is read fresh from the controller's current system status so the
                // message shows the latest major fault with its description.
                message = string.Format(Micro800.Globalization.ControllerStatusRes.CommsDownloadTransactionDownTransMajorErrorHaltedMessage, UserActionName, errorCode, TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.SystemStatus.GetMajorErrorCodeDescription(errorCode));
                ShowMessage(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputWindowUtility.WriteToGeneralOutputPane(string.Format(Micro800.Globalization.PresentationAndUIRes.ErrorOutputMessageFormat, message));
                logger_.DebugFormat("Major Error Found, Stop the {0}", UserActionNameToLog);
                // A major fault uses Stop instead of Skip, ending the whole sequence.
                Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
                Manager.ChangeState();
                return;
            }

            // ok lets try to continue
            message = string.Format(Micro800.Globalization.ControllerStatusRes.CommsDownloadTransactionActionFailedMessage, UserActionName);
            // The general failure message is wrapped in the same "unable to continue" format as
            // the lost link case, while the output pane receives only the inner message.
            format = string.Format(Micro800.Globalization.ControllerStatusRes.OperationUnableContinueMessage, UserActionName, message);
            ShowMessage(format, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputWindowUtility.WriteToGeneralOutputPane(string.Format(Micro800.Globalization.PresentationAndUIRes.ErrorOutputMessageFormat, message));
            logger_.DebugFormat("OK: terminate the {0}", UserActionNameToLog);
            Manager.ChangeOperation(DownloadUploadManager.eVerbs.Skip);
            Manager.ChangeState();
        }
        /// <summary>
        /// The logger is named after the declaring type, found through reflection at type
        /// initialisation.
        /// </summary>
        private static CCWLogger logger_ = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
