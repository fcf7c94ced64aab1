/*
 * Execute asks the run-mode-change operations object to revert the logic changes for the current
 * resource. It maps five expected exception types, and any other exception as Unknown, onto a
 * ZalveLiaExceptionType kept on the instance. On success it exits run-mode-change on the
 * operations object, runs the ExitRmdMode task and only then advances the state manager, whose
 * result becomes Succeeded; on any failure Succeeded is false. HandleFailureStates switches on the
 * stored type: it offers a retry only for a download failure, shows a message pop-up for the other
 * known failures and Unknown, and stops and exits when nothing failed.
 */
using System.Drawing.Drawing2D;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using ZalveLia.ObviFen.Internal;
using ZalveLia.ObviFen;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.JALRITO.ClientBase.Rmdd;
using ZalveLia.VisualStudio.Util;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.Logger;
using SELDALOR.TransactionManager;
using SELDALOR.CCWShellUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.RunModeDownload;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    /// <summary>
    /// Reverts the logic to the backup through the ZalveLia run-mode-change operations, then leaves
    /// run-mode-change mode.
    /// </summary>
    internal class ExecuteZalveLiaRevertTrans : TransactionBase
    {
        public ExecuteZalveLiaRevertTrans(IStateMgr stateMgr) : base(stateMgr) { }

        private static SELDALOR.Logger.ICCWLogger _logger;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static SELDALOR.Logger.ICCWLogger Logger
        {
            get { return _logger ?? (_logger = SELDALOR.Logger.CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType)); }
        }

        /// <summary>
        /// Set only in Execute's catch blocks, so None means the revert call returned normally.
        /// </summary>
        private ZalveLiaExceptionType currentExceptionType = ZalveLiaExceptionType.None;

        public override bool CheckPreconditions()
        {
            IRmdStatusQuerier querier = RmdFacade.GetRmdStatusQuerier();
            // Requires an online controller that is already in run-mode-change.
            return ( SELDALOR.Micro800Controller.ConnectedController.Instance.IsOnline && querier.IsInRmd() );
        }

        public override void Execute()
        {
            ICcwRmddOperations rmdOperator = RmdUtilities.GetCcwRmddOperations();
            IAcfResource acfResource = RmdFacade.GetAcfResource();
            try
            {
                // The same flag the accept transaction uses is raised around the revert call and
                // cleared in finally along with the wait cursor.
                RmdOperationMonitor.Instance.IsExecutingZalveliaAcceptCancel = true;
                Cursor.Current = Cursors.WaitCursor;
                rmdOperator.RevertLogicChanges(acfResource);
            }
            catch (CcwRmddMissingBackupException ccwRmdMissingBackupException)
            {
                currentExceptionType = ZalveLiaExceptionType.MissingBackup;
                RmdLogUtilities.Error(Logger, ccwRmdMissingBackupException.Message);
            }
            catch (CcwRmddRevertFailedException ccwRmdRevertFailedException)
            {
                currentExceptionType = ZalveLiaExceptionType.RevertFailed;
                RmdLogUtilities.Error(Logger, ccwRmdRevertFailedException.Message);
            }
            catch (CcwRmddBuildFailedException ccwRmdBuildFailedException)
            {
                currentExceptionType = ZalveLiaExceptionType.RevertBuildFailed;
                RmdLogUtilities.Error(Logger, ccwRmdBuildFailedException.Message);
            }
            catch (CcwRmddDownloadFailedException ccwRmdDownloadFailedException)
            {
                currentExceptionType = ZalveLiaExceptionType.RevertDownloadFaild;
                RmdLogUtilities.Error(Logger, ccwRmdDownloadFailedException.Message);
            }
            catch (CcwRmddBackupProjectException ccwRmdBackupFailedException)
            {
                // The backup exception the accept transaction records as AcceptBackupFailed is
                // recorded here under a revert-specific type.
                currentExceptionType = ZalveLiaExceptionType.RevertBackupFailed;
                RmdLogUtilities.Error(Logger, ccwRmdBackupFailedException.Message);
            }
            catch (Exception e)
            {
                currentExceptionType = ZalveLiaExceptionType.Unknown;
                RmdLogUtilities.Error(Logger, e.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                RmdOperationMonitor.Instance.IsExecutingZalveliaAcceptCancel = false;
            }

            if (currentExceptionType == ZalveLiaExceptionType.None)
            {
                // Why is the 'ExitRunModeChange(false)' function called after the 'Revert'?
                // If we do not put in the debug configuration explictly, then it shows up as dirty and has to be downloaded even though it was not modified by the RMC session.
                rmdOperator.ExitRunModeChange(false);
                IRmdExecutableTask exitRmdTask = RmdFacade.GetExecutableTask(TaskTypes.ExitRmdMode);
                exitRmdTask.Execute();
                // ChangeState runs only after the ExitRmdMode task has run, and its result alone
                // decides Succeeded.
                Succeeded = Manager.ChangeState();
            }
            else
            {
                Succeeded = false;
            }
            // Activate General output window pane.
            OutputWindowUtility.ActivateGeneralOutputPane();
        }

        public override void HandleFailureStates()
        {
            switch (currentExceptionType)
            {
                // These four failures only inform the user through a pop-up; none of them offers a
                // retry.
                case ZalveLiaExceptionType.MissingBackup:
                case ZalveLiaExceptionType.RevertFailed:
                case ZalveLiaExceptionType.RevertBuildFailed:
                case ZalveLiaExceptionType.RevertBackupFailed:
                    RMDHandleZalveLiaExceptionUtils.HandleWithMessagePopUp(Manager, currentExceptionType);
                    break;
                case ZalveLiaExceptionType.RevertDownloadFaild:
                    // Only a failed download can be retried, and the helper's return value
                    // replaces UserCancelled.
                    UserCancelled = RMDHandleZalveLiaExceptionUtils.HandleWithRetryAction(Manager, currentExceptionType, UserCancelled);
                    break;
                case ZalveLiaExceptionType.None:
                    RMDHandleZalveLiaExceptionUtils.StopStateMachineAndExit(Manager);
                    break;
                default:
                    RMDHandleZalveLiaExceptionUtils.HandleWithMessagePopUp(Manager, ZalveLiaExceptionType.Unknown);
                    break;
            }
        }
    }
}
