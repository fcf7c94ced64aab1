using System;
using System.Reflection;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

using SELDALOR.Micro800.Globalization;

using System.Windows.Forms;
using SELDALOR.UI.Framework;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// The Micro800 transaction being executed.
    /// </summary>
    public sealed class SelectPathTransaction : ConnectedControllerBaseTransaction
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SelectPathTransaction(ConnectedController controller) : base(controller)
        {

        }

        /// <summary>
        /// Checks whether the preconditions for this transaction have been met or not.
        /// </summary>
        /// <returns></returns>
        public override bool CheckPreconditions()
        {
            if (Controller == null)
            {
                throw new ArgumentNullException();
            }

            logger_.DebugFormat("Check Preconditions");

            return true;
        }

        /// <summary>
        /// No corrective action: the preconditions always hold.
        /// </summary>
        public override void TakeCorrectiveAction()
        {
        }

        /// <summary>
        /// The actual execution of the transaction.
        /// If it fails to Execute, then there is nothing to undo.
        /// </summary>
        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: select a path to a controller.");

            // A path is requested only when none is set yet, so a path chosen earlier is reused
            // without prompting.
            if (String.IsNullOrEmpty(Controller.SelectedPath))
            {
                Controller.SelectPathToDevice();
            }

            // Success means the controller's state actually moved; an unchanged state counts as
            // failure and leads to HandleFailureStates.
            this.Succeeded = Controller.ChangeState();
        }

        /// <summary>
        /// Checks whether the postconditions for this transaction have been met or not.
        /// </summary>
        /// <returns></returns>
        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions");

            return Succeeded;
        }

        /// <summary>
        /// Handles the failure of the Micro800 transaction.
        /// </summary>
        public override void HandleFailureStates()
        {
            logger_.DebugFormat("HandleFailureStates");
            if (!Succeeded)
            {
                //Display "Invalid Path" message if the path is valid.
                if (Controller.HasValidSelectedPath)
                {
                    String caption = ControllerStatusRes.OnlineOflineConnectToDeviceCaption;
                    String message = ControllerStatusRes.SelectPathTransactionInvalidPathMessage;

                    // A command-line run shows no dialog, so it falls through to the Offline
                    // branch below instead of waiting on the user.
                    if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
                    {
                        MessageBoxButtons buttons = MessageBoxButtons.RetryCancel;
                        if (CCWMessageBox.Show(message, caption, buttons, MessageBoxIcon.Warning) == DialogResult.Retry)
                        {
                            logger_.DebugFormat("Retry: repeat the transaction");
                            // Restart followed by ChangeState runs the transaction stream again;
                            // the return skips the Offline fallback.
                            Controller.ChangeOperation(ConnectedController.eVerbs.Restart);
                            Controller.ChangeState();
                            return;
                        }
                    }
                }

                // Reached on Cancel, on a command-line run, or when the selected path is not
                // valid; each of these takes the controller offline.
                logger_.DebugFormat("Cancel: quit the transaction stream");
                Controller.ChangeOperation(ConnectedController.eVerbs.Offline);
                Controller.ChangeState();
            }

        }

        #region Private Fields

        // logger instantiation
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        #endregion
    }
}
