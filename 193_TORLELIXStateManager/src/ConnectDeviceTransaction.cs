/*
 * Opens the session's connection to the device and, on success, moves the state machine on; it has
 * no preconditions. On failure it shows an OK/Cancel box. OK sets the Fail operation, and any
 * other answer sets Cancel, before changing state.
 */
using System.Reflection;
using System.Windows;

using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.Logger;
using TORLELIX.Vsx.Globalization;
using TORLELIX.CommonDialog;

namespace TORLELIX.StateManager
{
    /// <summary>
    /// Connect transaction
    /// </summary>
    public sealed class ConnectDeviceTransaction : TransactionBase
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

        public ConnectDeviceTransaction(GSRStateManager mgr) : base(mgr)
        {
        }

        public ConnectDeviceTransaction(TransactionBase old) : base(old)
        {
        }

        #region Overriden

        public override bool CheckPreconditions()
        {
            Logger.DebugFormat("Check Preconditions");
            // Always true, because connecting is this transaction's own job.
            return true;
        }

        public override void TakeCorrectiveAction()
        {
            // no corrective action available
        }

        public override void Execute()
        {
            Logger.DebugFormat("Execute: Connect to device.");           
            // ChangeState runs only after a successful connect; otherwise Succeeded keeps its
            // constructor value of false.
            if (Manager.Session.ConnectToDevice())            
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
                
                // One fixed message is used whatever caused the failure.
                message = CommsRes.ConnectDeviceTransactionConnectionFailedMessage;

                MessageBoxButton btn = MessageBoxButton.OKCancel;
                MessageBoxResult result = CommonMessageBox.Show(message, btn, MessageBoxImage.Exclamation);
                // The log calls OK a retry and sets Fail. Cancel, or any other result, sets
                // Cancel; both branches then change state.
                if (result == MessageBoxResult.OK)
                {
                    Logger.DebugFormat("Retry: repeat the transaction");
                    Manager.ChangeOperation(StateMachineVerbs.Fail);                    
                    Manager.ChangeState();
                }
                else
                {
                    Logger.DebugFormat("Cancel: quit the transaction stream");
                    Manager.ChangeOperation(StateMachineVerbs.Cancel);
                    Manager.ChangeState();
                }
            }
        }

        #endregion
    }
}
