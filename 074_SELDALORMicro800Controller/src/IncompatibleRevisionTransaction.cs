using Microsoft.VisualStudio.Shell;
using System.Reflection;
using SELDALOR.Logger;
using SELDALOR.ControlFlash;
using SELDALOR.CustomControls;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace SELDALOR.Micro800Controller
{
    using System;
    using System.Windows.Forms;

    using SELDALOR.UI.Framework;                         

    /// <summary>
    /// This transaction class handles the revision mismatch between Controller object and firmware revision on the device
    /// </summary>
    public class IncompatibleRevisionTransaction : ConnectedControllerBaseTransaction
    {
        /// <summary>
        /// Static variable that indicates the class type to be used by the logger.
        /// </summary>
        private static CCWLogger _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Create an instance of the IncompatibleRevisionTransaction.
        /// </summary>
        /// <param name="controller">Micro800 controller</param>
        public IncompatibleRevisionTransaction(ConnectedController controller)
            : base(controller)
        {
        }


        /// <summary>
        /// Check the preconditions for transaction to proceed.
        /// </summary>
        /// <returns>returns true if transaction can proceed and false if there is any error</returns>
        public override bool CheckPreconditions()
        {
            if (Controller == null)
            {
                throw new ArgumentNullException();
            }

            _logger.DebugFormat("Check Preconditions");

            // Firmware update is offered only while connected and not in run mode.
            return Controller.Connected && (Controller.GetCurrentControllerMode() != ControllerMode.Run);
        }

        /// <summary>
        /// Take action if there is perconditions failure
        /// </summary>
        public override void TakeCorrectiveAction()
        {
            _logger.DebugFormat("TakeCorrectiveAction");
        }

        /// <summary>
        /// Execute the transaction 
        /// </summary>
        public override void Execute()
        {
            _logger.InfoFormat("go offline first and then open the update and download service");

            // The controller is taken offline before the update window opens, because the flasher
            // needs its own connection to the device.
            Controller.ChangeOperation(ConnectedController.eVerbs.Offline);
            Controller.ChangeState();

            IFirmwareUpdateService firmwareUpdateService = Package.GetGlobalService(typeof(SFirmwareUpdateService)) as IFirmwareUpdateService;
            if (firmwareUpdateService != null)
            {
                // The flashable device is built from the project's product identity, not from the
                // connected device's identity.
                var controller = DeviceInfo.Instance.Controller.ProductID;

                FlashableController flashableDevice = new FlashableController(
                    controller.VendorID,
                    controller.ProductCode,
                    controller.DeviceType);

                Micro800ControlFlashWrapper.Micro800ControlFlash microControlFlashWrapper = new Micro800ControlFlashWrapper.Micro800ControlFlash(flashableDevice);
                firmwareUpdateService.ControlFlashWrapper = microControlFlashWrapper;

                // The window is opened only in interactive sessions. Command line runs record a
                // build error instead.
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
            }
        }

        /// <summary>
        /// Check if the postcondition as been met.
        /// </summary>
        /// <returns></returns>
        public override bool CheckPostconditions()
        {
            _logger.DebugFormat("Check Postconditions");

            return Succeeded;
        }

        /// <summary>
        /// Handles the failure states.
        /// </summary>
        public override void HandleFailureStates()
        {
            _logger.DebugFormat("HandleFailureStates");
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

            // The selected path is cleared before the restart, so the device has to be chosen
            // again after flashing.
            Controller.SetSelectedPath(string.Empty);
            Controller.ChangeOperation(ConnectedController.eVerbs.Restart);
            Controller.ChangeState();
        }
    }
}
