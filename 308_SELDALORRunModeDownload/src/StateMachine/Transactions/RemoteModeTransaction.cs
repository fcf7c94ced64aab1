/*
 * Checks that a connected controller is in a mode where a run mode change can start, and reports
 * the reason when it is not. Execute reads a fresh system status from the controller into
 * _systemStatus and records whether the read worked. The transaction succeeds and moves the state
 * on only if the controller is online, the read worked and IsRmcAllowedMode accepts the status.
 * HandleFailureStates then reuses that stored status and flag, testing them in a fixed order and
 * either stopping the state machine or offering a retry through ShowWarningMessageAndLog.
 */
using System;
using SELDALOR.Micro800.Globalization;
using SELDALOR.Micro800Controller;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System.Windows.Forms;
using SELDALOR.Logger;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    class RemoteModeTransaction : TransactionBase
    {
        /// <summary>
        /// Stays false until Execute reads the status, and HandleFailureStates reports false as a
        /// lost connection.
        /// </summary>
        private bool _updateSystemStatusSuccess = false;
        /// <summary>
        /// Starts as an empty status and is replaced by Execute through the out argument. If that
        /// leaves it null, each helper's null check returns false.
        /// </summary>
        protected SystemStatus _systemStatus = new SystemStatus();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="stateMgr"></param>
        public RemoteModeTransaction(IStateMgr stateMgr) : base(stateMgr) { }

        /// <summary>
        /// Are we in the remote mode?
        /// </summary>
        /// <param name="currState">The current "system status" including the mode information.</param>
        /// <returns></returns>
        protected virtual bool IsInRemoteMode(SystemStatus currState)
        {
            if (currState == null)
            {
                return false;
            }

            return currState.InRemote;
        }

        /// <summary>
        /// Are we in controller fault mode?
        /// </summary>
        /// <param name="currState">The current "system status" including the mode information.</param>
        /// <returns></returns>
        protected virtual bool IsFaulted(SystemStatus currState)
        {
            if (currState == null)
            {
                return false;
            }

            return currState.IsFaulted;
        }

        protected virtual bool IsSuspend(SystemStatus currState)
        {
            if (currState == null)
            {
                return false;
            }

            return currState.IsSuspend;
        }

        protected virtual bool IsRemoteSingleRung(SystemStatus currState)
        {
            if (currState == null)
            {
                return false;
            }

            return currState.IsRemoteSingleRung;
        }

        protected virtual bool IsRemoteSingleScan(SystemStatus currState)
        {
            if (currState == null)
            {
                return false;
            }

            return currState.IsRemoteSingleScan;
        }

        protected virtual bool IsInDownload(SystemStatus currState)
        {
            if (currState == null)
            {
                return false;
            }

            return currState.IsInDownload;
        }

        /// <summary>
        /// Rejects the status if it is null or if any blocking flag is set: fault, suspend, hard
        /// run, hard program, remote single rung, remote single scan or download. Remote mode
        /// itself is not part of this test.
        /// </summary>
        protected virtual bool IsRmcAllowedMode(SystemStatus currState)
        {
            if (currState == null)
            {
                return false;
            }

            // In any of below situations, the RMC mode is NOT allowed
            if (currState.IsFaulted)
            {
                return false;
            }

            if (currState.IsSuspend)
            {
                return false;
            }

            if (currState.InHardRun)
            {
                return false;
            }

            if (currState.InHardProgram)
            {
                return false;
            }

            if (currState.IsRemoteSingleRung)
            {
                return false;
            }

            if (currState.IsRemoteSingleScan)
            {
                return false;
            }

            if (currState.IsInDownload)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike GoStop, this disconnects from the controller before stopping, and both store the
        /// ChangeState result in Succeeded.
        /// </summary>
        protected virtual void GoOffline()
        {
            ConnectedController.GoOffline();

            Manager.ChangeOperation(EVerbs.Stop);
            Succeeded = Manager.ChangeState();
        }

        protected virtual void GoStop()
        {
            Manager.ChangeOperation(EVerbs.Stop);
            Succeeded = Manager.ChangeState();
        }

        /// <summary>
        /// Reconnects and switches the operation to Restart, and the ChangeState result is not kept
        /// in Succeeded.
        /// </summary>
        protected virtual void GoOnline()
        {
            ConnectedController.GoOnline(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.UserAction.OnlineChange);

            Manager.ChangeOperation(EVerbs.Restart);
            Manager.ChangeState();
        }

        /// <summary>
        /// Offers Retry or Cancel unless UserCancelled is already set. Retry returns with nothing
        /// changed, so the transaction can run again. Cancel sets UserCancelled and then, as with
        /// an earlier cancel, switches the operation to Stop and moves the state.
        /// </summary>
        protected void ShowWarningMessageAndLog(string caption, string message, string correctiveActionNameForLogging)
        {
            if (!UserCancelled)
            {
                if (CCWMessageBox.Show(message, caption,
                    MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry
                    )
                {
                    return;
                }

                UserCancelled = true;
            }

            Manager.ChangeOperation(EVerbs.Stop);
            Manager.ChangeState();
        }
        
        public override bool CheckPreconditions()
        {
            if (!IsOnline)
            {
                return false;
            }

            return true;
        }

        public override void Execute()
        {
            // The out argument replaces _systemStatus whether or not the read worked, so the later
            // checks see whatever status the read returned.
            _updateSystemStatusSuccess = DeviceInfo.AdHocUploadSystemStatus(out _systemStatus);

            Succeeded = IsOnline && _updateSystemStatusSuccess && IsRmcAllowedMode(_systemStatus);

            // The && short-circuits, so the state is moved only when all three checks above
            // passed. Otherwise Succeeded stays false and the state is not moved here.
            Succeeded = Succeeded && Manager.ChangeState();
        }

        /// <summary>
        /// The checks run in order and the first match decides: offline, then a failed status read,
        /// then a fault, then not being in remote mode, then the unsupported remote states. A
        /// status that passes all of them leaves the state machine untouched.
        /// </summary>
        public override void HandleFailureStates()
        {
            // No controller means we cannnot do anything!!
            if (!IsOnline)
            {
                CCWMessageBox.Show(
                    string.Format(ControllerStatusRes.ProgramModeTransactionNotConnectedMessage),
                    ControllerStatusRes.DownloadUploadOnlineChangingCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                Manager.ChangeOperation(EVerbs.Stop);
                Succeeded = Manager.ChangeState();
                return;
            }

            // If no controller connection
            if (!_updateSystemStatusSuccess)
            {
                // This is reached only while online, so a failed read is reported as a lost
                // connection rather than as offline.
                CCWMessageBox.Show(
                    ControllerStatusRes.RemoteModeTransConnectionLost,
                    ControllerStatusRes.DownloadUploadOnlineChangingCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                Manager.ChangeOperation(EVerbs.Stop);
                Succeeded = Manager.ChangeState();
                return;
            }

            // If fault
            if (IsFaulted(_systemStatus))
            {
                // The fault check comes before the remote check, so a faulted controller is
                // reported as faulted even when it is also out of remote mode. After a cancel,
                // GoStop stops the state machine.
                ShowWarningMessageAndLog(
                    ControllerStatusRes.DownloadUploadOnlineChangingCaption,
                    ControllerStatusRes.RemoteModeTransControllerFaultConfirmationMsg,
                    "clear the fault");

                if (UserCancelled) { GoStop(); }
            }
            else if (!IsInRemoteMode(_systemStatus))
            {
                // IMPORTANT: Scan the modes in a sequence:
                //  * Fault => Prog mode => remote mode => space states in remote mode (single scan, remote step, etc.)
                ShowWarningMessageAndLog(
                    ControllerStatusRes.DownloadUploadOnlineChangingCaption,
                    ControllerStatusRes.RemoteModeTransNotInRemoteModeMsg,
                    "change to remote mode");

                if (UserCancelled) { GoStop(); }
            }
            else if ( IsRemoteSingleScan(_systemStatus)
                      || IsRemoteSingleRung(_systemStatus)
                      || IsSuspend(_systemStatus)
                      || IsInDownload(_systemStatus)
                      )
            {
                // Report the remote mode 
                string message = String.Empty;
                // Each check below overwrites message, so only the last matching state is shown,
                // in this order of priority: download, suspend, single rung, single scan. For
                // example, a status with both IsSuspend and IsRemoteSingleScan set shows the
                // suspend message.
                if (IsRemoteSingleScan(_systemStatus))
                {
                    // Device in Remote Single step mode is not supported feature 
                    message = ControllerStatusRes.RmcControllerIsRemoteSingleScanMessage;
                }

                if (IsRemoteSingleRung(_systemStatus))
                {
                    // Device in Remote Single step mode is not supported feature 
                    message = ControllerStatusRes.RmcControllerIsRemoteSingleRungMessage;
                }

                if (IsSuspend(_systemStatus))
                {
                    // Device in suspend mode is not supported feature 
                    message = ControllerStatusRes.RmcControllerIsSuspendMessage;
                }

                if (IsInDownload(_systemStatus))
                {
                    // Device in download mode is not supported feature 
                    message = ControllerStatusRes.RmcControllerIsInDownloadMessage;
                }

                CCWMessageBox.Show(message, ControllerStatusRes.
                                                DownloadUploadOnlineChangingCaption,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                // Unlike the fault and remote-mode cases, these states offer no retry and always
                // stop.
                GoStop();
            }
        }
    }
}
