/*
 * Static failure handlers that transactions call from HandleFailureStates, passing their state
 * manager and the recorded ZalveLiaExceptionType. Each handler either moves the state machine on
 * as it stands or first switches the operation to Stop. The popup and retry handlers take their
 * text from GetExceptionHandleMessage. HandleWithRetryAction is the only handler that can return
 * without moving the state, which lets the caller run the failed step again.
 */
using SELDALOR.CCWShellUtilities;
using System.Windows.Forms;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.UI.Framework;
using SELDALOR.Micro800.Globalization;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    internal static class RMDHandleZalveLiaExceptionUtils
    {
        public static void HandleWithNoAction(IStateMgr Manager)
        {
            // Moves on without showing a message, and the error list window is raised after the
            // state change is requested.
            Manager.ChangeState();

            ErrorListWindowUtility.BringUpErrorListWindow(true, true);
        }

        public static void HandleWithMessagePopUp(IStateMgr Manager, ZalveLiaExceptionType currentExceptionType)
        {
            string caption = ControllerStatusRes.DownloadUploadOnlineChangingCaption;
            CCWMessageBox.ShowError(GetExceptionHandleMessage(currentExceptionType), caption);

            Manager.ChangeState();
        }

        /// <summary>
        /// Returns the new UserCancelled value for the caller to store. Retry returns false and
        /// changes neither the operation nor the state. Cancel, or a call made with UserCancelled
        /// already true, switches to Stop, moves the state and returns true, so a later call with
        /// that value goes straight to the stop without prompting.
        /// </summary>
        public static bool HandleWithRetryAction(IStateMgr Manager, ZalveLiaExceptionType currentExceptionType, bool UserCancelled)
        {
            string caption = ControllerStatusRes.DownloadUploadOnlineChangingCaption;
            string handlingMessage = GetExceptionHandleMessage(currentExceptionType);

            if (!UserCancelled)
            {
                if (CCWMessageBox.Show(handlingMessage,
                    caption, MessageBoxButtons.RetryCancel,
                    MessageBoxIcon.Warning) == DialogResult.Retry)
                {
                    return false;
                }
            }

            // We have to send the message to close the ZalveLia Client.
            Manager.ChangeOperation(EVerbs.Stop);
            Manager.ChangeState();

            return true;
        }

        public static void StopStateMachineAndExit(IStateMgr Manager)
        {
            Manager.ChangeOperation(EVerbs.Stop);
            Manager.ChangeState();
        }

        private static string GetExceptionHandleMessage(ZalveLiaExceptionType currentExceptionType)
        {
            switch (currentExceptionType)
            {
                case ZalveLiaExceptionType.TestLogicDownloadFailed:
                    return PresentationAndUIRes.RmcTestDownloadFailedMessage;
                case ZalveLiaExceptionType.DebugFailed:
                    return PresentationAndUIRes.RmcDebugFailedMessage;
                case ZalveLiaExceptionType.AcceptFailed:
                    return PresentationAndUIRes.RmcAcceptFailedMessage;
                case ZalveLiaExceptionType.AcceptBackupFailed:
                    return PresentationAndUIRes.RmcAcceptBackupProjectMessage;
                case ZalveLiaExceptionType.MissingBackup:
                    return PresentationAndUIRes.RmcMissingBackUpMessage;
                case ZalveLiaExceptionType.RevertFailed:
                    return PresentationAndUIRes.RmcRevertFailedMessage;
                case ZalveLiaExceptionType.RevertBuildFailed:
                    return PresentationAndUIRes.RmcRevertBuildFiledMessage;
                case ZalveLiaExceptionType.RevertDownloadFaild:
                    return PresentationAndUIRes.RmcRevertDownloadFailedMessage;
                case ZalveLiaExceptionType.RevertBackupFailed:
                    return PresentationAndUIRes.RmcRevertBackupProjectMessage;
                // Any type without its own case, such as Memory, TestFailed or Unknown, falls back
                // to the unknown-exception message.
                default:
                    return PresentationAndUIRes.RmcUnknownExceptionMessage;
            }
        }
    }
}
