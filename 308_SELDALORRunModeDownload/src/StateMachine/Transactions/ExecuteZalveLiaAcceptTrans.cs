/*
 * Execute asks the run-mode-change operations object to accept the logic changes for the current
 * resource. Each expected exception becomes a ZalveLiaExceptionType kept on the instance instead
 * of escaping. Only when nothing was caught does it exit run-mode-change on the operations object,
 * advance the state manager and run the ExitRmdMode task; otherwise Succeeded is false.
 * HandleFailureStates reads the same stored type to choose a retry prompt, a message pop-up or a
 * stop and exit, so its choice depends on Execute having run first.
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
    /// Accepts the tested logic changes through the ZalveLia run-mode-change operations, then leaves
    /// run-mode-change mode.
    /// </summary>
    internal class ExecuteZalveLiaAcceptTrans : TransactionBase
    {
        public ExecuteZalveLiaAcceptTrans(IStateMgr stateMgr) : base(stateMgr) { }

        private static SELDALOR.Logger.ICCWLogger _logger;
        /// <summary>
        /// Starts as None and is set only in Execute's catch blocks, so None means the accept call
        /// returned normally.
        /// </summary>
        private ZalveLiaExceptionType currentExceptionType = ZalveLiaExceptionType.None;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static SELDALOR.Logger.ICCWLogger Logger
        {
            get { return _logger ?? (_logger = SELDALOR.Logger.CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType)); }
        }

        public override bool CheckPreconditions()
        {
            IRmdStatusQuerier querier = RmdFacade.GetRmdStatusQuerier();
            // Runs only while the controller is online and run-mode-change is active.
            return (SELDALOR.Micro800Controller.ConnectedController.Instance.IsOnline && querier.IsInRmd());
        }

        public override void Execute()
        {
            ICcwRmddOperations rmdOperator = RmdUtilities.GetCcwRmddOperations();
            IAcfResource acfResource = RmdFacade.GetAcfResource();
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The flag is raised around the accept call and lowered in finally, together with
                // the cursor, whether the call returns or throws.
                RmdOperationMonitor.Instance.IsExecutingZalveliaAcceptCancel = true;
                rmdOperator.AcceptLogicChanges(acfResource);
            }
            catch (CcwRmddBackupProjectException ccwRmddBackupProjectException)
            {
                // Backup and accept failures map to distinct types that HandleFailureStates
                // handles differently; any other exception maps to Unknown.
                currentExceptionType = ZalveLiaExceptionType.AcceptBackupFailed;
                RmdLogUtilities.Error(Logger, ccwRmddBackupProjectException.Message);
            }
            catch (CcwRmddAcceptFailedException ccwRmddAcceptFailedException)
            {
                currentExceptionType = ZalveLiaExceptionType.AcceptFailed;
                RmdLogUtilities.Error(Logger, ccwRmddAcceptFailedException.Message);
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
                rmdOperator.ExitRunModeChange(false);
                // Here the state advances before the ExitRmdMode task runs, the reverse of the
                // order the revert transaction uses.
                Succeeded = Manager.ChangeState();
                IRmdExecutableTask exitRmdTask = RmdFacade.GetExecutableTask(TaskTypes.ExitRmdMode);
                exitRmdTask.Execute();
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
                case ZalveLiaExceptionType.AcceptFailed:
                    // The retry helper receives the current UserCancelled and its return value
                    // replaces it.
                    UserCancelled = RMDHandleZalveLiaExceptionUtils.HandleWithRetryAction(Manager, currentExceptionType, UserCancelled);
                    break;
                case ZalveLiaExceptionType.AcceptBackupFailed:
                    RMDHandleZalveLiaExceptionUtils.HandleWithMessagePopUp(Manager, currentExceptionType);
                    break;
                case ZalveLiaExceptionType.None:
                    // With no recorded exception, the state machine is stopped and exited instead
                    // of showing a message.
                    RMDHandleZalveLiaExceptionUtils.StopStateMachineAndExit(Manager);
                    break;
                default:
                    RMDHandleZalveLiaExceptionUtils.HandleWithMessagePopUp(Manager, ZalveLiaExceptionType.Unknown);
                    break;
            }
        }

    }
}
