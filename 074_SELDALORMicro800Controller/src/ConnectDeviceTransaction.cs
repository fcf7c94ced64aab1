/*
 * Connects to the controller after first obtaining connection permission from the shared
 * connection manager singleton. Preconditions only require a non-null controller. Execute asks for
 * permission and, if it is granted, connects and advances the controller state, recording the
 * outcome in Succeeded for the postcondition. On failure, HandleFailureStates tells a missing
 * permission apart from a failed connection. A missing permission is reported and the controller
 * goes Offline. A failed connection offers Retry, which restarts the pipe communication server and
 * selects the Restart verb, or Cancel, which goes Offline.
 */
using System.Reflection;
using System;
using SELDALOR.Logger;
using System.Windows.Forms;
using SELDALOR.Micro800.Globalization;
using SELDALOR.CommsUtility;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Micro800Controller
{
    public sealed class ConnectDeviceTransaction : ConnectedControllerBaseTransaction
    {
        #region Fields

        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Public Methods

        public ConnectDeviceTransaction(ConnectedController controller) : base(controller) { }

        public override bool CheckPreconditions()
        {
            if (Controller == null)
            {
                throw new ArgumentNullException();
            }

            logger_.DebugFormat("Check Preconditions");
            // Once a controller is present, the preconditions hold unconditionally.
            return true;
        }

        /// <summary>
        /// No corrective action: the preconditions always hold.
        /// </summary>
        public override void TakeCorrectiveAction()
        {
        }

        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: connect to the controller.");
            // If permission is refused, the connect and the transition are skipped and Succeeded
            // stays false.
            Succeeded = CCWControllerConnectionManager.Instance.RequestConnPermission();

            if (Succeeded)
            {
                Controller.ConnectToDevice();
                // Overwrites the permission result, so a granted permission followed by a failed
                // transition still counts as failure.
                Succeeded = Controller.ChangeState();
            }
        }

        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions");
            return Succeeded;
        }

        public override void HandleFailureStates()
        {
            logger_.DebugFormat("HandleFailureStates");
            if (!Succeeded)
            {
                // Permission is checked again to pick the branch. If it is held, the failure came
                // from the connect or the transition instead.
                if (!CCWControllerConnectionManager.Instance.HasConnPermission)
                {
                    ShowMessage(GeneralUtilitesRes.ControllerConnectionPermissionExceptionMessage,
                        PresentationAndUIRes.ConnectedComponentsCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);

                    logger_.DebugFormat("Cancel: quit the transaction stream due to connection permission.");
                    // The verb is set before ChangeState so the transition takes the controller
                    // Offline.
                    Controller.ChangeOperation(ConnectedController.eVerbs.Offline);
                    Controller.ChangeState();
                }
                else
                {
                    string titleText = ControllerStatusRes.OnlineOflineConnectToDeviceCaption;
                    string messageText = string.Empty;
                    messageText = ControllerStatusRes.ConnectDeviceTransactionConnectionFailedMessage;
                    DialogResult result = ShowMessage(messageText, titleText, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Retry)
                    {
                        // The pipe server is restarted first, so the repeated stream started by
                        // the Restart verb runs against a restarted server.
                        CCWControllerConnectionManager.Instance.RestartPipeCommunicationServer();
                        logger_.DebugFormat("Retry: repeat the transaction");
                        Controller.ChangeOperation(ConnectedController.eVerbs.Restart);
                        Controller.ChangeState();
                    }
                    else
                    {
                        logger_.DebugFormat("Cancel: quit the transaction stream");
                        Controller.ChangeOperation(ConnectedController.eVerbs.Offline);
                        Controller.ChangeState();
                    }
                }
            }
        }

        #endregion Public Methods
    }
}
