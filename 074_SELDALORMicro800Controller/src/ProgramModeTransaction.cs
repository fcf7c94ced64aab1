using System;
using System.Windows.Forms;
using System.Reflection;
using SELDALOR.Logger;
using SELDALOR.Micro800.Globalization;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.IXL;
using CCWUtilities = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using Micro800DeviceDetailsDataModel = TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// - Check Preconditions
    ///      If DownloadActionNeedsProgramModeChange and in HardRun mode
    /// Prompt is user can change the key mode, if not cancel go offline operation
    ///      If Controller is online
    ///         If controller is in HardProgram - Check that controller is not faulted
    ///         If controller is in Remote - Check that controller is not faulted and is not running
    ///         If controller is in HardRun - return false
    ///      return true
    /// 
    /// - TakeCorectiveAction
    ///      If Controller is online // need this check since previously we could have taken the action to retry.
    ///      Not a mutually exclusive loop since we have to take care of scenario when controller key switch is HardProgram and Remote mode
    ///      with faults
    ///         If controller is faulted, prompt the user that there are few alternatives to clear the faults:
    ///             controller is in HardProgram - ask the user to clear the fault
    ///             controller is in Remote - ask the user to move the key switch to Remote Program and clear the fault
    ///         If controller is in Remote, prompt the user for change key move to Program mode.
    ///  - Execute
    ///      Ask the user for the download option and reset the controller password if required
    ///      Set controller to program mode by changing the state
    ///  - CheckPostconditions
    ///      If user cancelled do nothing, return true, better would be to handle all the scenarios and make decisions but since we 
    ///      know the user cancelled we just return.
    ///      If Successful return true, we basically need to make sure controller is still in program mode
    ///  - Handle Failure states
    ///      If controller is not connected, prompt the user to go connect and retry
    ///      If controller mode is in either Hard Run, Remote states without fault return and stop the operation
    ///      If controller is in HardProgram or Remote and faulted, return and stop the operation
    /// </summary>

    public sealed class ProgramModeTransaction : DownloadUploadTransactionBase
    {
        /// <summary>
        /// Each step of the transaction is driven through the overridden methods below, and the
        /// shared Manager holds the controller, its status and the download options between them.
        /// </summary>
        public ProgramModeTransaction(DownloadUploadManager mgr)
            : base(mgr)
        {

        }

        /// <summary>
        /// Returns true only when the controller is online and able to enter program mode now. A
        /// false result leads to TakeCorrectiveAction or HandleFailureStates.
        /// </summary>
        public override bool CheckPreconditions()
        {
            logger_.DebugFormat("Check Preconditions");

            //
            // We need to update the controller mode, because we may be coming back 
            // after a corrective action.
            //
            if (Manager.Controller.IsOnline)
            {
                // The status is refreshed only while online, so offline runs go straight to the
                // final else and return false.
                Manager.UpdateControllerStatus(true);
            }

            //
            // The first thing to do is to check if we were HardRun mode instead of RemoteRun because
            // this state is NOT handled by the changed controller mode strategy.
            //
            if (Manager.DownloadActionNeedsProgramModeChange() && Manager.ControllerStatus.InHardRun) // If (HardRun) PutInProgMode...
            {
                // HardRun can only be left by turning the physical key, so Retry just logs and
                // falls through. The mode checks below then re-read the same status and return
                // false for HardRun.
                if (ShowMessage(ControllerStatusRes.ProgramModeTransactionNotInProgModeMessage, //If PutInProgMode
                                ControllerStatusRes.DownloadUploadDownloadingCaption,
                                MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                {
                    // User has switch back to REM PROG, retry this state
                    logger_.DebugFormat("Retry: user needs to move the keyswitch");
                }
                else
                {
                    logger_.DebugFormat("Cancel: stop the {0}", UserActionNameToLog);
                    // GoOffline takes the controller offline, so the IsOnline check below returns
                    // false after a cancel.
                    GoOffline();
                }

            }

            //
            // Now continue checking the controller mode.
            //
            if (Manager.Controller.IsOnline)
            {
                if (Manager.ControllerStatus.InHardProgram)
                {
                    return !Manager.ControllerStatus.IsFaulted;
                }
                else if (Manager.ControllerStatus.InRemote)
                {
                    // Below major revision 7, and on a Micro810 at any revision, a Remote
                    // controller still in run mode fails the precondition. Newer controllers only
                    // need to be free of faults.
                    if ((Manager.Controller.ProductID.Revision.MajorRev < 7) || Micro800DeviceDetailsDataModel.DeviceInfo.Instance.Controller.IsMicro810())
                    {
                        return !Manager.ControllerStatus.IsFaulted && !Manager.ControllerStatus.IsInRunMode;
                    }
                    else
                    {
                        return !Manager.ControllerStatus.IsFaulted;
                    }
                }
                else if (Manager.ControllerStatus.InHardRun)
                {
                    // The key switch blocks any software mode change, so no corrective action here
                    // can satisfy this case.
                    return false;
                }
                else
                {
                    // Online in any other mode, such as already in program without a HardProgram
                    // key, needs no action.
                    return true;
                }
            }
            else
            {
                // An offline controller always fails, which sends the flow to HardFailureStates
                // and its reconnect prompt.
                return false;
            }
        }

        /// <summary>
        /// The online check is repeated because an earlier Retry may have left the controller
        /// disconnected. Fault handling and the remote-run mode change are decided here, and then
        /// one prompt covers both.
        /// </summary>
        public override void TakeCorrectiveAction()
        {
            if (Manager.Controller.IsOnline)
            {
                bool clearFault = false,
                     goRemoteProgram = false;

                // An empty prompt text means there is nothing to ask, and no action is taken.
                string askUser = String.Empty;

                // Set whether faults can be cleared or if the mode needs to be changed.
                if (Manager.ControllerStatus.IsFaulted)
                {
                    // Only HardProgram and Remote get a query. In any other faulted mode the query
                    // stays empty and no prompt is shown.
                    string query = String.Empty;

                    if (Manager.ControllerStatus.InHardProgram)
                    {
                        query = ControllerStatusRes.ProgramModeTransactionClearFaultConfirmMessage;
                        // With the key in HardProgram the software can clear the major fault
                        // itself.
                        clearFault = true;
                    }
                    else if (Manager.ControllerStatus.InRemote)
                    {
                        query = ControllerStatusRes.ProgramModeTransactionClearFaultToRemoteProgramMessage;
                        // In Remote, switching to program mode is the corrective step for a
                        // faulted controller.
                        goRemoteProgram = true;
                    }

                    if (query.Length > 0)
                    {
                        // The code is shown as four hex digits, so 258 becomes "0x0102". The query
                        // format expects the hex text as {0} and the description as {1}.
                        string errorHex = String.Format("0x{0:X4}", Manager.ControllerStatus.MajorErrorCode);
                        string errorDesc = Micro800DeviceDetailsDataModel.SystemStatus.GetMajorErrorCodeDescription(Manager.ControllerStatus.MajorErrorCode);
                        askUser = String.Format(query, errorHex, errorDesc);
                    }
                }
                else if (Manager.ControllerStatus.InRemote && Manager.ControllerStatus.IsInRunMode)
                {
                    // This mirrors the revision rule in CheckPreconditions. Only older controllers
                    // and the Micro810 need an explicit switch out of remote run here.
                    if ((Manager.Controller.ProductID.Revision.MajorRev < 7) || Micro800DeviceDetailsDataModel.DeviceInfo.Instance.Controller.IsMicro810())
                    {
                        askUser = ControllerStatusRes.DownloadUploadModeTransactionInRemoteRunModeMessage;
                        goRemoteProgram = true;
                    }
                    else
                    {
                        // Newer controllers are switched during Execute instead, so no prompt is
                        // raised here.
                        goRemoteProgram = false;
                    }
                }

                if (askUser.Length > 0)
                {
                    // A command-line run has no user to ask, so the same action is taken without
                    // confirming.
                    if (CCWUtilities.DteCommandLineFlags.IsCommandExecutedFromCommandLine == false)
                    {
                        // Ask the user for the action
                        string caption = ControllerStatusRes.DownloadUploadDownloadingCaption;
                        MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                        DialogResult result = CCWMessageBox.Show(askUser, caption, buttons, MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes)
                        {
                            // The format argument is not referenced by the format string, so only
                            // the fixed text is logged.
                            logger_.DebugFormat("Yes: clear the fault", UserActionNameToLog);
                            if (goRemoteProgram)
                            {
                                Manager.SetControllerToProgram();
                            }
                            else if (clearFault)
                            {
                                Micro800DeviceDetailsDataModel.DeviceInfo.Instance.ClearMajorError();
                            }
                        }
                        else
                        {
                            // Declining marks the run as cancelled, so CheckPostconditions reports
                            // success and no failure prompt follows.
                            UserCancelled = true;
                            logger_.DebugFormat("Execute the action: User cancelled, go offline.");
                            GoOffline();
                        }
                    }
                    else
                    {
                        // This duplicates the Yes branch above for unattended command-line runs.
                        logger_.DebugFormat("Yes: clear the fault", UserActionNameToLog);
                        if (goRemoteProgram)
                        {
                            Manager.SetControllerToProgram();
                        }
                        else if (clearFault)
                        {
                            Micro800DeviceDetailsDataModel.DeviceInfo.Instance.ClearMajorError();
                        }
                    }
                }

                // Last check!!!!!!!!!!!!!!!!!!!!
                // For Remote mode with keyswitch in Program (this has been a rare case with 2080), we need
                // to make sure that the Program Mode is set.
                if (goRemoteProgram == true && Manager.ControllerStatus.IsInProgramMode == false)
                {
                    // Set the program mode again after fault clearance.
                    Manager.SetControllerToProgram();
                }
            }
        }

        /// <summary>
        /// This step picks the download options, leaves download mode, moves out of remote run,
        /// resets the password if needed, and then advances the state machine. Every cancel path
        /// goes offline and returns before ChangeState.
        /// </summary>
        public override void Execute()
        {
            //
            // Check that the current controller revision is catching up to latest.
            //
            if ((Manager.Controller.ProductID.Revision.MajorRev >= 7) && (Micro800DeviceDetailsDataModel.DeviceInfo.Instance.Controller.IsMicro810() == false))
            {
                //
                // Check what option the user wants for this download operation.
                //
                Manager.DownloadOptions = Manager.Controller.ShowDownloadOptionDialog(Manager.Controller.RequirePasswordResetForDownload);

                //
                // If the user wants to cancel
                //
                if (Manager.DownloadOptions == 0)
                {
                    UserCancelled = true;
                    GoOffline();
                    return;
                }
            }
            else
            {
                // Older controllers and the Micro810 get no options dialog, so a fixed option
                // value of 1 is used.
                Manager.DownloadOptions = 1;
                // The password-reset warning is shown only in interactive runs. A command-line run
                // continues silently to the reset.
                if (Manager.Controller.RequirePasswordResetForDownload == true && CCWUtilities.DteCommandLineFlags.IsCommandExecutedFromCommandLine == false)
                {
                    MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
                    if (CCWMessageBox.Show(PresentationAndUIRes.PasswordResetRequiredForDownloadWarning,
                                    PresentationAndUIRes.DownloadConfirmationDialogTitle,
                                    buttons,
                                    MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.OK)
                    {
                        UserCancelled = true;
                        GoOffline();
                        return;
                    }
                }
            }

            // Always reset the download mode
            if (Manager.ControllerStatus.IsInDownload)
            {
                // The controller is taken out of download mode before the mode change and the
                // password reset.
                SELDALOR.CCWShellUtilities.Micro800Utility.ResetDownloadMode();
            }

            // Also, if we were in remote run mode, we need to go into program mode before
            // the protection is removed, because otherwise it may trigger a fault because
            // the remote run mode is still active.
            if (Manager.ControllerStatus.InRemote && Manager.ControllerStatus.IsInRunMode)
            {
                // This must come before the password reset. The existing comment notes that
                // removing protection while in remote run may fault the controller.
                Manager.SetControllerToProgram();
            }

            //
            // If the controller password must be reset before the download,
            // then do it.
            //

            if (Manager.Controller.RequirePasswordResetForDownload == true)
            {
                //
                // Send the Challenge Key pw.
                //
                Manager.Controller.ResetControllerPasswordBeforeDownload();

                //
                // Now refresh the configuration.
                //
                Manager.Controller.UploadIXLConfigClass();


                //
                // If the password is not reset to NULL, just warn and return
                //
                if (Manager.Controller.ConnectedDeviceProtectionStatus.KeyedState != IXLConfigStandard.KeyedState.Idle_Unprotected)
                {
                    if (CCWUtilities.DteCommandLineFlags.IsCommandExecutedFromCommandLine == false)
                    {
                        CCWMessageBox.Show(PresentationAndUIRes.ControllerPasswordCannotBeCleared,
                                                PresentationAndUIRes.DownloadAction,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
                    }
                    UserCancelled = true;
                    GoOffline();
                    return;
                }
            }

            //
            // Update the Status of the controller
            //
            Manager.UpdateControllerStatus(true);

            // Succeeded comes from the state machine transition, not from a separate check of the
            // controller mode.
            Succeeded = Manager.ChangeState();
            logger_.DebugFormat("Execute the action: set controller mode to program.");
        }

        public override bool CheckPostconditions()
        {
            logger_.DebugFormat("Check Postconditions");
            // A cancel counts as success so that HandleFailureStates does not prompt again.
            // GoOffline has already moved the manager to Stop.
            if (UserCancelled)
            {
                // User decided to cancel changing the controller state
                return true;
            }
            return Succeeded;
        }

        /// <summary>
        /// Cases are checked in priority order: disconnected, then unreadable status, then mode or
        /// fault problems. Only the first matching case runs.
        /// </summary>
        public override void HandleFailureStates()
        {
            logger_.DebugFormat("HandleFailureStates");

            // Different messages depending on the previous state.
            string caption = ControllerStatusRes.DownloadUploadDownloadingCaption;
            string message = String.Empty;
            string errorHex = String.Empty;
            string errorDesc = String.Empty;

            // Handle the different cases
            if (!Manager.Controller.IsOnline)
            {
                message = String.Format(ControllerStatusRes.ProgramModeTransactionNotConnectedMessage, UserActionName);
                // In a command-line run nobody is asked: the operation stops, as on a "No".
                if (CCWUtilities.DteCommandLineFlags.IsCommandExecutedFromCommandLine == false)
                {
                    DialogResult result = ShowMessage(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        logger_.DebugFormat("Yes: go online and then restart {0}", UserActionNameToLog);
                        // Going online alone does not resume the operation. The Restart verb
                        // followed by ChangeState starts the transaction again from the beginning.
                        Manager.Controller.GoOnline(Manager.CurrentUserAction);
                        Manager.ChangeOperation(DownloadUploadManager.eVerbs.Restart);
                        Manager.ChangeState();
                    }
                    else
                    {
                        logger_.DebugFormat("No: stop the {0}", UserActionNameToLog);
                        GoOffline();
                    }
                }
                else
                {
                    GoOffline();
                }
            }
            else if (!Manager.ControllerStatusIsOK)
            {
                // This prompt is shown even in command-line runs, unlike the disconnected case
                // above.
                message = ControllerStatusRes.ProgramModeTransactionFailedGetControllerModeMessage;

                DialogResult result = ShowMessage(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    logger_.DebugFormat("Yes: go online and then restart {0}", UserActionNameToLog);
                    Manager.Controller.GoOnline(Manager.CurrentUserAction);
                    Manager.ChangeOperation(DownloadUploadManager.eVerbs.Restart);                    
                    Manager.ChangeState();
                }
                else
                {
                    logger_.DebugFormat("No: stop the download");
                    GoOffline();
                }
            }
            else if (Manager.DownloadActionNeedsProgramModeChange()) // Controller status must be OK
            {
                // A faulted controller in HardProgram or Remote has to be cleared by the user. The
                // helper handles what follows, so this method returns right away.
                if (Manager.ControllerStatus.IsFaulted == true)
                {
                    if (Manager.ControllerStatus.InHardProgram || Manager.ControllerStatus.InRemote)
                    {
                        message = ControllerStatusRes.ProgramModeTransactionClearFaultManuallyMessage;
                        CorrectiveActionFailureHelper(caption, message, "clear the fault");
                        return;
                    }
                }
                // A Remote controller that is not faulted but still failed needs its mode changed
                // by hand.
                if (Manager.ControllerStatus.InRemote)
                {
                    message = ControllerStatusRes.ProgramModeTransactionChangeModeManuallyMessage;
                    CorrectiveActionFailureHelper(caption, message, "change to mode to Remote Program");
                    return;
                }
                else
                {
                    // Remaining modes, in practice HardRun, ask the user to turn the key switch.
                    // The text includes the fault code when the controller is faulted.
                    if (Manager.ControllerStatus.IsFaulted)
                    {
                        errorHex = String.Format("0x{0:X4}", Manager.ControllerStatus.MajorErrorCode);
                        errorDesc = Micro800DeviceDetailsDataModel.SystemStatus.GetMajorErrorCodeDescription(Manager.ControllerStatus.MajorErrorCode);
                        message = String.Format(ControllerStatusRes.ProgramModeTransactionMoveKeySwitchToClearFaultMessage, errorHex, errorDesc);
                    }
                    else
                    {
                        message = ControllerStatusRes.ProgramModeTransactionNotInProgModeMessage;
                    }

                    // Retry does nothing here. The transaction is expected to run
                    // CheckPreconditions again after the key has moved.
                    if (ShowMessage(message, caption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                    {
                        // User has switch back to REM PROG, retry this state
                        logger_.DebugFormat("Retry: user needs to move the keyswitch");
                    }
                    else
                    {
                        logger_.DebugFormat("Cancel: stop the {0}", UserActionNameToLog);
                        GoOffline();
                    }
                }
            }
        }

        /// <summary>
        /// GoOffline stops the operation. Disconnecting, the Stop verb, a status refresh and
        /// ChangeState are done in this order so the state machine sees the offline status. It
        /// overwrites Succeeded with the transition result.
        /// </summary>
        private void GoOffline()
        {
            Manager.Controller.GoOffline();
            Manager.ChangeOperation(DownloadUploadManager.eVerbs.Stop);
            Manager.UpdateControllerStatus(true);
            Succeeded = Manager.ChangeState();
        }

        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
