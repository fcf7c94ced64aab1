using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System.Reflection;
using SELDALOR.Logger;
using SELDALOR.ControlFlash;
using SELDALOR.CustomControls;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using Microsoft.VisualStudio.Shell;
using System.Collections.Generic;

namespace SELDALOR.Micro800Controller
{
    using System.Windows.Forms;

    using SELDALOR.UI.Framework;                               
    /// <summary>
    /// This class manages the check identity transaction between the ConnectedController and the actual device.
    /// It gets the identity object and the control configuration object from the actual device.
    /// </summary>
    public sealed class CheckIdentityTransaction : ConnectedControllerBaseTransaction
    {
        /// <summary>
        /// Static variable that indicates the class type to be used by the logger.
        /// </summary>
        private static CCWLogger _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); 

        /// <summary>
        /// Initializes a new instance of Micro800Controller.CheckIdentityTransaction class
        /// </summary>
        /// <param name="controller">ConnectedController.</param>
        public CheckIdentityTransaction(ConnectedController controller)
            : base(controller)
        {
        }

        /// <summary>
        /// Checks the pre conditions.
        /// </summary>
        /// <returns>True if the preconditions are met, false otherwise.</returns>
        public override bool CheckPreconditions()
        {
            if (Controller == null)
            {
                throw new System.ArgumentNullException();
            }

            _logger.DebugFormat("Check Preconditions");

            return Controller.Connected;
        }

        /// <summary>
        /// Takes the corrective action.
        /// </summary>
        public override void TakeCorrectiveAction()
        {
            _logger.DebugFormat("TakeCorrectiveAction");
        }

        /// <summary>
        /// Executes the check identity transaction.
        /// </summary>
        public override void Execute()
        {
            _logger.DebugFormat("Execute the action: get the identity object from the controller.");
            Controller.UploadIdentityObject();

            Controller.UploadIXLConfigClass();

            // The IXL configuration object is read only from devices that support authentication.
            if (Controller.ConnectedDeviceProtectionClass.SupportsAuthentication)
            {
                Controller.UploadIXLConfigObject();
            }

            // Success is taken from the state change, which performs the identity comparison whose
            // error code HandleFailureStates reads.
            Succeeded = Controller.ChangeState();
        }

        /// <summary>
        /// Checks for the post conditions.
        /// </summary>
        /// <returns>True if the post conditions are met, false otherwise.</returns>
        public override bool CheckPostconditions()
        {
            _logger.DebugFormat("Check Postconditions");
            return Succeeded;
        }

        /// <summary>
        /// Handles the failure states.
        /// </summary>
        /// <remarks>
        /// Every time we exit this method the transaction should no longer be bad.
        ///
        /// There are several possibilities:
        /// 1 If there is a fatal operation failure and we can get out of it we just cancel the transaction.
        ///   This could be a timeout or some other operation failure that prevents us from proceeding.
        ///   Peform a cancellation.
        /// 2 There was a device mismatch or the device type has neen changed, so we must start the selede 
        ///   device persistent uoload all over again.  Tell the automation to restart the transaction with
        ///   clean in memory state.
        /// 3 Not sure what went wwrong. Perform a cancellation since we cannot accomplish anything else.
        /// </remarks>
        public override void HandleFailureStates()
        {
            _logger.DebugFormat("HandleFailureStates");

            if (!Succeeded)
            {
                string caption = ControllerStatusRes.OnlineOflineConnectToDeviceCaption;
                string prompt = string.Empty;
                var cancelable = false;

                // The error code is read once at the start, and both the prompt selection and the
                // revision mismatch branch use it.
                int identityCheckErrorCode = Controller.IdentityCheckErrorCode();
                // The precondition and a missing identity are checked first, because the mismatch
                // prompts below dereference ConnectedDeviceIdentity.
                if (!CheckPreconditions())
                {
                    prompt = ControllerStatusRes.CheckIdentityTransactionPreconditionNotMetMessage;
                }
                else if (Controller.ConnectedDeviceIdentity == null)
                {
                    prompt = ControllerStatusRes.CheckIdentityTransactionIdentityObjUploadFailedMessage;
                }
                else if (identityCheckErrorCode == ConnectedController.ERR_INCOMPATIBLE_CONTROLLER)
                {
                    caption = "Connected Components Workbench";
                    prompt = IdentityMismatchPrompt(
                        DeviceInfo.Instance.Controller.ProductID, Controller.ConnectedDeviceIdentity.ProductID);
                }
                else if (identityCheckErrorCode == ConnectedController.ERR_INCOMPATIBLE_REVISION)
                {
                    caption = "Connected Components Workbench";
                    prompt = IdentityRevisionMismatchPrompt(
                        DeviceInfo.Instance.Controller.ProductID, Controller.ConnectedDeviceIdentity.ProductID);
                }
                else if (identityCheckErrorCode == ConnectedController.ERR_INVALID_IDENTITY_OBJ)
                {
                    prompt = ControllerStatusRes.CheckIdentityTransactionInvalidIdentityObjectMessage;
                }
                else if (identityCheckErrorCode == ConnectedController.ERR_INCOMPATIBLE_SIMULATOR)
                {
                    prompt = ControllerStatusRes.CheckSimulatorMajorRevisionMismatchMessage;
                }
                else
                {
                    prompt = ControllerStatusRes.CheckIdentityTransactionUnknownDeviceTypeMessage;
                    // Only an unknown device type lets the user retry by reselecting the device.
                    // All other errors just go offline.
                    cancelable = true;
                }

                if (identityCheckErrorCode == ConnectedController.ERR_INCOMPATIBLE_REVISION)
                {
                    // A revision mismatch goes offline before offering the firmware update, for
                    // the same reason as in IncompatibleRevisionTransaction.
                    Controller.ChangeOperation(ConnectedController.eVerbs.Offline);
                    Controller.ChangeState();

                    CommandLinkDialog dialog = new CommandLinkDialog { Title = caption, ExtendedMessage = prompt };

                    var items = new List<CommandLinkItem>
                                    {
                                      new CommandLinkItem((int)System.Windows.MessageBoxResult.OK, PresentationAndUIRes.UpdateFirmwareAndDownloadText)
                                    };

                    dialog.ShowDialogWindow(MainWindowWrapper.GetMainWindow(), items);

                    // Closing the dialog without a choice leaves the controller offline and keeps
                    // the selected path.
                    if (dialog.SelectedItem == null)
                    {
                        return;
                    }

                    IFirmwareUpdateService firmwareUpdateService = Package.GetGlobalService(typeof(SFirmwareUpdateService)) as IFirmwareUpdateService;
                    if (firmwareUpdateService == null)
                    {
                        return;
                    }

                    var controller = DeviceInfo.Instance.Controller.ProductID;

                    FlashableController flashableDevice = new FlashableController(
                        controller.VendorID,
                        controller.ProductCode,
                        controller.DeviceType);

                    Micro800ControlFlashWrapper.Micro800ControlFlash microControlFlashWrapper = new Micro800ControlFlashWrapper.Micro800ControlFlash(flashableDevice);
                    firmwareUpdateService.ControlFlashWrapper = microControlFlashWrapper;

                    if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
                    {
                        firmwareUpdateService.OpenUpdateAndDownloadWindow(
                            DevicePreferenceManager.Instance.DevicePreferences.Micro800ConnectionPath,
                            flashableDevice,
                            DeviceInfo.Instance.Controller.FWOSRevision.MajorRev,
                            CancelDownloadOperation,
                            RestartDownloadOperation);
                    }
                    else
                    {
                        ErrorListWindowUtility.AddError(CCWBridgeManager.Instance.ErrorListProvider, TaskErrorCategory.Error, TaskCategory.BuildCompile, "Target device firmware revision is smaller than project revision.");
                    }

                    // This early return skips the path reset below, and RestartDownloadOperation
                    // clears the path itself.
                    return;
                }
                else
                {
                    MessageBoxButtons buttons = cancelable ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;

                    // The result stays None on the command line, and that case is logged as a
                    // build error and the controller goes offline.
                    DialogResult retryResult = DialogResult.None;

                    if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
                    {
                        retryResult = CCWMessageBox.Show(prompt, caption, buttons, MessageBoxIcon.Exclamation);
                    }

                    // OK appears only with the single button dialog, and it is handled the same as
                    // No.
                    if (retryResult == DialogResult.No || retryResult == DialogResult.OK)
                    {
                        _logger.InfoFormat("No: complete the transaction and go offline");
                        Controller.ChangeOperation(ConnectedController.eVerbs.Offline);
                        Controller.ChangeState();
                    }
                    else if (retryResult == DialogResult.Yes)
                    {
                        _logger.InfoFormat("Yes: reselect device");
                        Controller.ChangeOperation(ConnectedController.eVerbs.Restart);
                        Controller.ChangeState();
                    }
                    else if (retryResult == DialogResult.None)
                    {
                        ErrorListWindowUtility.AddError(CCWBridgeManager.Instance.ErrorListProvider, TaskErrorCategory.Error, TaskCategory.BuildCompile, prompt);
                        Controller.ChangeOperation(ConnectedController.eVerbs.Offline);
                        Controller.ChangeState();
                    }
                }

                // Clearing the path forces the device to be selected again on the next connect
                // attempt.
                Controller.SetSelectedPath(string.Empty);
            }
        }

        
        private void CancelDownloadOperation()
        {
            _logger.InfoFormat("go offline as user has cancelled update and download service");

            if (Controller.IsConnected())
            {
                Controller.ChangeOperation(ConnectedController.eVerbs.Offline);
                Controller.ChangeState();
            }
        }

        /// <summary>
        /// Restarts the download operation.
        /// </summary>
        private void RestartDownloadOperation(bool isDeviceLoadedSuccessfully)
        {
            _logger.InfoFormat("go offline as user has cancelled update and download service");

            Controller.SetSelectedPath(string.Empty);
            Controller.ChangeOperation(ConnectedController.eVerbs.Restart);
            Controller.ChangeState();
        }

        #region public API

        /// <summary>
        /// Returns the identity mismatch prompt.
        /// </summary>
        /// <param name="targetID">Target device.</param>
        /// <param name="deviceID">Selected device.</param>
        /// <returns>errotr message in case there is device mismatch</returns>
        public static string IdentityMismatchPrompt(CIPProductID targetID, CIPProductID deviceID)
        {
            return string.Format(ControllerStatusRes.CheckIdentityTransactionIdentityObjectMismatchMessage, "\t" + targetID.Name, "\t" + deviceID.Name);
        }

        /// <summary>
        /// Returns the identity revision mismatch prompt.
        /// </summary>
        /// <param name="targetID">Target device.</param>
        /// <param name="deviceID">Selected device.</param>
        /// <returns>error message incase there is device revision mismatch</returns>
        public static string IdentityRevisionMismatchPrompt(CIPProductID targetID, CIPProductID deviceID)
        {
            // The mismatch prompt shows only major revisions: the project's major revision first,
            // then the device's.
            return string.Format(ControllerStatusRes.CheckIdentityTransactionIdentityObjectRevisionMismatchMessage, "\t" + targetID.DisplayName, "\t" + targetID.Revision.MajorRev.ToString(), "\t" + deviceID.Revision.MajorRev.ToString());
        }
        #endregion
    }
}
