/*
 * Choices offered in RMC dialogs; their int values become command link ids.
 */
namespace SELDALOR.RunModeDownload.StateMachine
{
    internal enum RmcAction
    {
        Cancel = 0,
        JustEnterRmc = 1,
        EnterRmcAndTestChanges = 2,
        JustQuitRmc = 3,
        CommitChangesAndQuitRmc = 4,
        CancelChangesAndQuitRmc = 5
    }
}
