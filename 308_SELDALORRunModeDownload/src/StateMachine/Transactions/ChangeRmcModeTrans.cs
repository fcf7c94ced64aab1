using SELDALOR.Micro800Controller;
using ZalveLia.JALRITO.ClientBase.Rmdd;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.Logger;

namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
#region Activate RMC command

    /// <summary>
    /// The transaction to handl the operations inside "run mode change" state:
    /// 1: ApplyLogic
    /// 2: QuitLogic
    /// 3: Revert
    /// </summary>
    class ChangeRmcModeTrans : TransactionBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stateMgr"></param>
        public ChangeRmcModeTrans(IStateMgr stateMgr) : base(stateMgr) {}

        /// <summary>
        /// Execute the action, either to apply logic or to quit logic.
        /// The state is moved to ControllerRmdmIdleChanges after Apply Logic 
        /// The state is moved to ControllerOnline  after Quit Logic
        /// </summary>
        public override void Execute()
        {
            // Any other user action keeps EnterRmdMode as the post task with no ZalveLia call made.
            ICcwRmddOperations ccwOP = RmdUtilities.GetCcwRmddOperations();
            TaskTypes currentTask = TaskTypes.EnterRmdMode;

            if (Manager.CurrentUserAction == UserAction.QuitRmc)
            {
                // ExitRunModeChange receives the manager's StopDebugging flag.
                ccwOP.ExitRunModeChange(RmcStateManager.StopDebugging);
                currentTask = TaskTypes.ExitRmdMode;
            }
            else if (Manager.CurrentUserAction == UserAction.EnterRmc)
            {
                ccwOP.EnterRunModeChange();
                currentTask = TaskTypes.EnterRmdMode;
            }
            
            // Execute additional tasks.
            RmdFacade.GetExecutableTask(currentTask).Execute();

            // Entering the Test Logic Changes mode if required.
            if (RmcStateManager.EnterTestMode && Manager.CurrentUserAction == UserAction.EnterRmc)
            {
                // Only on entry, and only when EnterRmcUncommittedTrans set EnterTestMode for
                // uncommitted, already tested changes.
                RmdUtilities.EnterTestModeForUncommittedChanges();
            }

            // Go offline after leaving the RMD/RMC mode if required.
            if (RmcStateManager.GoOffline && Manager.CurrentUserAction == UserAction.QuitRmc)
            {
                // Done after the exit tasks so that they still run against an online controller.
                ConnectedController.GoOffline();
            }

            Succeeded = Manager.ChangeState();
        }
    }
#endregion
}
