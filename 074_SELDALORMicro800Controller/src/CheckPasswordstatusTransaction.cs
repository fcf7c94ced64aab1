/*
 * Asks a connected controller to check its password, then advances the controller's state machine.
 * Preconditions require a non-null, connected controller. Execute sends the check and stores the
 * result of ChangeState in Succeeded, which the postcondition returns. If that fails and the
 * controller reports that the password check did not pass, HandleFailureStates shows a warning and
 * switches the controller to the Offline verb before advancing the state again. Other failures get
 * no handling here.
 */
using System.Reflection;
using System;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using SELDALOR.Micro800.Globalization;
using SELDALOR.UI.Framework;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace SELDALOR.Micro800Controller
{
    public sealed class CheckPasswordstatusTransaction : ConnectedControllerBaseTransaction
    {
        #region Fields

        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Public Methods

        public CheckPasswordstatusTransaction(ConnectedController controller) : base(controller) { }

        public override bool CheckPreconditions()
        {
            // A missing controller throws instead of returning false, so the caller sees an
            // exception rather than an unmet precondition.
            if (Controller == null)
            {
                throw new ArgumentNullException();
            }

            logger_.DebugFormat("Check Preconditions");
            // A disconnected controller makes the preconditions false.
            return Controller.Connected;
        }

        public override void TakeCorrectiveAction()
        {
            // Only logs; no corrective step is taken.
            logger_.DebugFormat("TakeCorrectiveAction");
        }

        public override void Execute()
        {
            logger_.DebugFormat("Execute the action: Send Check Password Message.");
            Controller.CheckControllerPassword(4095);
            // Succeeded comes from the state transition alone. The password outcome is read later
            // through IsPasswordCheckPassed.
            Succeeded = Controller.ChangeState();
        }

        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions");
            return Succeeded;
        }

        public override void HandleFailureStates()
        {
            logger_.DebugFormat("HandleFailureStates : check Password Transaction");
            if (!Succeeded)
            {
                string titleText = ControllerStatusRes.CheckPasswordstatusTransactionCheckPasswordStatusCaption;
                string messageText = string.Empty;

                //All the disconnect case will process in others place.So here we only process check password failed case.
                if (!Controller.IsPasswordCheckPassed)
                {
                    messageText = ControllerStatusRes.CheckPasswordstatusTransactionPasswordStatusCheckFailedMessage;
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    // Whatever the dialog returns, the controller goes Offline. Only a result
                    // other than OK also adds the message to the error list.
                    if (CCWMessageBox.Show(messageText, titleText, buttons, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        logger_.InfoFormat("No: complete the transaction and go offline");
                        // The verb is set first so that the following ChangeState acts on Offline.
                        Controller.ChangeOperation(ConnectedController.eVerbs.Offline);
                        Controller.ChangeState();
                    }
                    else
                    {
                        ErrorListWindowUtility.AddError(CCWBridgeManager.Instance.ErrorListProvider, TaskErrorCategory.Error, TaskCategory.Misc, messageText);
                        logger_.InfoFormat("No: complete the transaction and go offline");
                        Controller.ChangeOperation(ConnectedController.eVerbs.Offline);
                        Controller.ChangeState();
                    }
                }
            }
        }

        #endregion Public Methods
    }
}
