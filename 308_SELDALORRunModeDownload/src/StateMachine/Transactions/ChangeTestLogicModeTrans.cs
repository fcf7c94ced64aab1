using System.Diagnostics;
using SELDALOR.CCWShellUtilities;
using ZalveLia.Acf.Control;
using ZalveLia.JALRITO.ClientBase.Rmdd;
using System.Windows.Forms;
using System;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System.Reflection;
using SELDALOR.Logger;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    /// <summary>
    /// The transaction to "enter run mode change" or "apply test changes".
    /// </summary>
    class ChangeTestLogicModeTrans : TransactionBase
    {
        /// <summary>
        /// Filled lazily on first use of Logger; two threads racing here would at worst each fetch
        /// a logger, and the last one written is kept.
        /// </summary>
        private static ICCWLogger _logger;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ICCWLogger Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return _logger;
            }
        }

        /// <summary>
        /// Left at its default until a call in Execute throws; HandleFailureStates reads it to pick
        /// a handler, and it is never reset back to None here.
        /// </summary>
        private ZalveLiaExceptionType currentExceptionType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stateMgr"></param>
        public ChangeTestLogicModeTrans(IStateMgr stateMgr) : base(stateMgr) { }

        /// <summary>
        /// Check if the device is connected and is in run mode.
        /// </summary>
        /// <returns>True if the device is connected and is in run mode; false otherwise.</returns>
        public override bool CheckPreconditions()
        {
            // Both the controller connection and the run-mode editing state must hold before the
            // ZalveLia calls are attempted.
            IRmdStatusQuerier rmdStatusQuerier = RmdFacade.GetRmdStatusQuerier();
            return ConnectedController.IsOnline && rmdStatusQuerier.IsInRmd();
        }

        /// <summary>
        /// Call ZalveLia APIs to go to "Test Logic Changes", "Apply Test Changes" or "Exit Test Logic Changes".
        /// The state will move on to the "Programming mode" or "run mode change" state.
        /// 
        /// 1. Upon success of the calls to ZalveLia APIs, the state will move on.
        /// 2. Upon failure of the calls, the state will not move.
        /// 
        /// </summary>
        public override void Execute()
        {            
            IRmdStatusQuerier rmdStatusQuerier = RmdFacade.GetRmdStatusQuerier();
            // Read before the ZalveLia call because that call changes the test-logic state; reading
            // afterwards would choose the wrong branch.
            bool testLogicInprogress = rmdStatusQuerier.IsInTestLogic();

            // A second read of the same flag taken before the call, later used to pick which post
            // task runs once the state has moved.
            bool renewDebug = rmdStatusQuerier.IsInTestLogic();
            ICcwRmddOperations rmdOp = RmdUtilities.GetCcwRmddOperations();
            IAcfResource resource = RmdFacade.GetAcfResource();

            try
            {
                // The wait cursor stays on only for the duration of the blocking ZalveLia call and
                // is restored in finally even when the call throws.
                Cursor.Current = Cursors.WaitCursor;

                if (testLogicInprogress)
                {
                    // Already testing, so this call takes the controller back into run mode
                    // change.
                    rmdOp.EnterRunModeChange();
                }
                else
                {
                    // Not testing yet, so the current resource is built, downloaded and started as
                    // test logic.
                    rmdOp.TestLogicChanges(resource);
                }
            }
            catch (CcwRmddBuildFailedException e)
            {
                currentExceptionType = ZalveLiaExceptionType.TestLogicBuildFailed;
                RmdLogUtilities.Error(Logger, e.Message);
            }
            catch (CcwRmddMemoryException e)
            {
                currentExceptionType = ZalveLiaExceptionType.Memory;
                RmdLogUtilities.Error(Logger, e.Message);
            }
            catch (CcwRmddTestFailedException e)
            {
                currentExceptionType = ZalveLiaExceptionType.TestFailed;
                RmdLogUtilities.Error(Logger, e.Message);
            }
            catch (CcwRmddDownloadFailedException e)
            {
                currentExceptionType = ZalveLiaExceptionType.TestLogicDownloadFailed;
                RmdLogUtilities.Error(Logger, e.Message);
            }
            catch (CcwRmddDebugFailedException e)
            {
                currentExceptionType = ZalveLiaExceptionType.DebugFailed;
                RmdLogUtilities.Error(Logger, e.Message);
            }
            catch (Exception e)
            {
                currentExceptionType = ZalveLiaExceptionType.Unknown;
                RmdLogUtilities.Error(Logger, e.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // None means no catch block ran during this call, so the state may advance.
            if (currentExceptionType == ZalveLiaExceptionType.None)
            {
                Succeeded = Manager.ChangeState();

                // Runs only after the state change, using the flag read before the ZalveLia call.
                ExecuteTestLogicPostTasks(renewDebug);
            }
            else
            {
                // The state is not advanced; the caller is expected to go on to
                // HandleFailureStates.
                Succeeded = false;
            }

            // Runs on success and on failure so the logged error or result is visible to the user.
            OutputWindowUtility.ActivateGeneralOutputPane();
        }

        private void ExecuteTestLogicPostTasks(bool testLogicInprogress)
        {
            // True maps to leaving test logic for run mode change, false maps to entering test.
            RmdFacade.GetExecutableTask((testLogicInprogress) ? TaskTypes.ExitTestLogic : TaskTypes.EnterTestLogic).Execute();
        }

        public override void HandleFailureStates()
        {
            switch (currentExceptionType)
            {
                case ZalveLiaExceptionType.TestLogicBuildFailed:
                case ZalveLiaExceptionType.TestFailed:
                case ZalveLiaExceptionType.Memory:
                    // Build, test and memory failures keep the session going and open the error
                    // list instead of a dialog.
                    RMDHandleZalveLiaExceptionUtils.HandleWithNoAction(Manager);
                    break;

                case ZalveLiaExceptionType.DebugFailed:
                    RMDHandleZalveLiaExceptionUtils.HandleWithMessagePopUp(Manager, currentExceptionType);
                    break;

                case ZalveLiaExceptionType.TestLogicDownloadFailed:
                    // Returns true when the user chose Cancel or had already cancelled, in which
                    // case the state machine is told to stop.
                    UserCancelled = RMDHandleZalveLiaExceptionUtils.HandleWithRetryAction(Manager, currentExceptionType, UserCancelled);
                    break;

                case ZalveLiaExceptionType.None:
                    // Reached when there was no exception yet the transaction still failed, such
                    // as when the state change was refused, so the session is stopped.
                    RMDHandleZalveLiaExceptionUtils.StopStateMachineAndExit(Manager);
                    break;

                default:
                    RMDHandleZalveLiaExceptionUtils.HandleWithMessagePopUp(Manager, ZalveLiaExceptionType.Unknown);
                    break;
            }
        }
    }
}
