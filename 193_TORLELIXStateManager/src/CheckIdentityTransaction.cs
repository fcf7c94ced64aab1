/*
 * Compares the identity object uploaded from the connected device with the one in the project's
 * device configuration, and moves the state machine on only when they are compatible. Execute
 * stores the compatibility code. For a download with a revision mismatch, it opens the firmware
 * update-and-download window on the UI thread instead, and that window's callbacks later switch
 * the manager to Fail or Cancel. HandleFailureStates turns the stored code and the uploaded object
 * into a message. The user's answer then selects Cancel (go offline) or Fail (reselect device).
 */
using System;
using System.Reflection;

using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Logger;
using TORLELIX.Vsx.Globalization;
using TORLELIX.CommonDialog;
using TORLELIX.ServicesProvider;
using SELDALOR.ControlFlash;
using System.Windows;
using System.Windows.Threading;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// CheckIdentity transaction
    /// </summary>
    public sealed class CheckIdentityTransaction : TransactionBase
    {
        #region Logger
        /// <summary>
        /// Logger instance for this class
        /// </summary>
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null) logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                return logger_;
            }
        }
        private static GSRLogger logger_;
        #endregion

        /// <summary>
        /// Codes compared against the result of CheckCompatibility; 0 means compatible.
        /// </summary>
        private const int CHECK_COMPATIBILITY_OK_ERR = 0;
        private const int CHECK_COMPATIBILITY_NO_IDENTITY_OBJ_ERR = 1;
        private const int CHECK_COMPATIBILITY_BAD_VENDOR_ID_ERR = 1;
        private const int CHECK_COMPATIBILITY_CATALOG_NUMBER_MISMATCH_ERR = 3;
        private const int CHECK_COMPATIBILITY_REVISION_MISMATCH_ERR = 4;

        /// <summary>
        /// Set by Execute and read by HandleFailureStates to choose the message.
        /// </summary>
        private int errorCode_;
        /// <summary>
        /// Stays null when creating or uploading the device's identity object fails;
        /// HandleFailureStates treats null as an upload failure.
        /// </summary>
        private IConfigObject connectedDeviceIdentity_;

        public CheckIdentityTransaction(GSRStateManager mgr) : base(mgr)
        {
        }

        public CheckIdentityTransaction(TransactionBase old) : base(old)
        {
        }

        private IConfigObject ProjectDeviceIdentity
        {
            get
            {
                // Identity object from the project's current device configuration, the side the
                // device is compared against.
                return Manager.CurrentDeviceConfig.GetCIPObj(CIPDefConsts.CIP_IdentityObj);
            }
        }

        private int CheckIdentity()
        {
            // Starts as the no-object code, so a failed creation or upload returns it without any
            // comparison.
            int IdIncompatibilityCode = CHECK_COMPATIBILITY_NO_IDENTITY_OBJ_ERR;

            IConfigObject curIdentObj = Manager.DataMgr.CreateCIPObjByKey(CIPDefConsts.CIP_IdentityObj);
            // The data manager creates the object and the session fills it by upload. Only on
            // success is it kept and compared.
            if (curIdentObj != null && Manager.Session.UploadCIPObject(curIdentObj))
            {
                connectedDeviceIdentity_ = curIdentObj;
                IdIncompatibilityCode = Manager.CurrentDeviceConfig.CheckCompatibility(curIdentObj);
            }

            return IdIncompatibilityCode;
        }

        private string IdentityRevisionMismatchPrompt(CIPProductID targetID, CIPProductID deviceID)
        {
            // Each argument gets a leading tab. The message shows the project device name, then
            // the project's major revision, then the device's major revision.
            string message = string.Format(CommsRes.CheckIdentityTransactionIdentityObjectRevisionMismatchMessage,
                "\t" + targetID.DeviceName, "\t" + targetID.FirmwareRevision.MajorRev, "\t" + deviceID.FirmwareRevision.MajorRev);
            return message;
        }

        private string GetErrorMessage(int errorCode, out bool unknownDevice)
        {
            unknownDevice = false;
            string errMessage = string.Empty;
            // Example: code 3 gives the catalog-number mismatch text with unknownDevice false. A
            // code not listed, such as 2, gives the unknown-device text and sets unknownDevice, so
            // the caller offers Yes/No.
            switch (errorCode)
            {
                case CHECK_COMPATIBILITY_CATALOG_NUMBER_MISMATCH_ERR:
                    errMessage = CommsRes.CheckIdentityTransactionIdentityObjectMismatchMessage;
                    break;
                case CHECK_COMPATIBILITY_REVISION_MISMATCH_ERR:
                    errMessage = IdentityRevisionMismatchPrompt(CIPProductID.GetProductID(ProjectDeviceIdentity),
                        CIPProductID.GetProductID(connectedDeviceIdentity_));
                    break;
                case CHECK_COMPATIBILITY_BAD_VENDOR_ID_ERR:
                    errMessage = CommsRes.CheckIdentityTransactionInvalidIdentityObjectMessage;                   
                    break;
                default:
                    errMessage = CommsRes.CheckIdentityTransactionUnknownDeviceTypeMessage;
                    unknownDevice = true;
                    break;
            }
            return errMessage;
        }

        #region Overriden

        public override bool CheckPreconditions()
        {
            Logger.DebugFormat("Check Preconditions");
            return Manager.Session.IsConnected;
        }

        public override void TakeCorrectiveAction()
        {
            // no corrective action available
        }

        public override void Execute()
        {
            Logger.DebugFormat("Execute: Check Identity object here.");

            errorCode_ = CheckIdentity();
            // A revision mismatch during a download hands control to the firmware update window
            // and returns without setting Succeeded; the window's callbacks move the state machine
            // later.
            if (errorCode_.Equals(CHECK_COMPATIBILITY_REVISION_MISMATCH_ERR)
                    && Manager.Session.CurUserAction == UserAction.Download)
            {
                OpenUpdateAndDownloadWindow();
                return;
            }

            // Any other nonzero code leaves Succeeded false, so HandleFailureStates reports it.
            if (errorCode_ == CHECK_COMPATIBILITY_OK_ERR) // return 0 is success
                Succeeded = Manager.ChangeState();
        }

        public override bool CheckPostconditions()
        {
            Logger.DebugFormat("Check Postconditions");
            return Succeeded;
        }

        public override void HandleFailureStates()
        {
            Logger.DebugFormat("HandleFailureStates");
            if (!Succeeded)
            {
                string message = string.Empty;
                bool unknownDevice = false;
                // Message priority is: lost connection first, then a failed upload, then the
                // stored compatibility code.
                if (!CheckPreconditions())
                {                    
                    message = CommsRes.CheckIdentityTransactionPreconditionNotMetMessage;                    
                }
                else if (connectedDeviceIdentity_ == null)
                {                    
                    message = CommsRes.CheckIdentityTransactionIdentityObjUploadFailedMessage;                    
                }
                else
                {                   
                    message = GetErrorMessage(errorCode_, out unknownDevice);                    
                }

                // Only the unknown-device case asks Yes/No; every other case offers just OK.
                MessageBoxButton btn = unknownDevice ? MessageBoxButton.YesNo : MessageBoxButton.OK;
                MessageBoxResult result = CommonMessageBox.Show(message, btn, MessageBoxImage.Exclamation);
                // OK and No both cancel and go offline. A result other than OK, No or Yes changes
                // nothing.
                if (result == MessageBoxResult.No || result == MessageBoxResult.OK)
                {
                    Logger.InfoFormat("No: complete the transaction and go offline");
                    Manager.ChangeOperation(StateMachineVerbs.Cancel);                    
                    Manager.ChangeState();
                }
                else if (result == MessageBoxResult.Yes) // only unknown device case. 
                {
                    Logger.InfoFormat("Yes: reselect device");
                    // Fail sends the state machine back toward device selection, as the log text
                    // says.
                    Manager.ChangeOperation(StateMachineVerbs.Fail);    // reselect device 
                    Manager.ChangeState();
                }
            }            
        }
        /// <summary>
        /// Looked up from the services provider on each access.
        /// </summary>
        Dispatcher UiDispatcher { get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(Dispatcher)) as Dispatcher; } }
        private void OpenUpdateAndDownloadWindow()
        {
            IFirmwareUpdateService firmwareUpdateService = GsrServicesProvider.Instance.GetServiceProvider(typeof(IFirmwareUpdateService)) as IFirmwareUpdateService;
            IGsrFlashableDevice flashableDevice = GsrServicesProvider.Instance.GetServiceProvider(typeof(IGsrFlashableDevice)) as IGsrFlashableDevice;
            
            // The window opens only if both services are registered, the device initialises and a
            // dispatcher exists. Otherwise nothing happens and Succeeded stays false.
            if (firmwareUpdateService != null && flashableDevice != null && flashableDevice.Init(true) && UiDispatcher != null)
            {
                // Invoke runs the call on the UI thread and waits. The window receives the online
                // path, the device, the project's major revision and the two callbacks.
                UiDispatcher.Invoke(new Action(() => {
                    firmwareUpdateService.OpenUpdateAndDownloadWindow(Manager.Session.OnlinePath, flashableDevice, this.ProjectDeviceIdentity.MajorRev,
                    new Action(CancelDownloadAction), new Action<bool>(RestartDownloadAction));      
                }));
            }
        }

        /// <summary>
        /// Restart callback: switches the operation to Fail and records ChangeState's result in
        /// Succeeded.
        /// </summary>
        private void RestartDownloadAction(bool b)
        {
            Logger.InfoFormat("RestartDownloadAction");
                Manager.ChangeOperation(StateMachineVerbs.Fail);
                Succeeded = Manager.ChangeState();
        }

        /// <summary>
        /// Cancel callback: switches the operation to Cancel and records ChangeState's result in
        /// Succeeded.
        /// </summary>
        private void CancelDownloadAction()
        {
            Logger.InfoFormat("CancelDownloadAction");
            Manager.ChangeOperation(StateMachineVerbs.Cancel);
            Succeeded = Manager.ChangeState();
        }

        #endregion
    }
}
