/*
 * Kind of pending changes: none, uncommitted, or untested.
 */
namespace SELDALOR.RunModeDownload
{
    public enum RmcPendingChangesType
    {
        NoPendingChanges = 0,
        Uncommitted = 1,
        Untested = 2
    }
}
