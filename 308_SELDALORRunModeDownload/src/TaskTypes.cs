/*
 * Kinds of RMD tasks, covering mode entry, exit, cleanup, download and test logic.
 */
namespace SELDALOR.RunModeDownload
{
    public enum TaskTypes
    {
        EnterRmdMode = 0,
        ExitRmdMode = 1,
        CleanRmdMode = 2,
        DownloadAction = 3,
        EnterTestLogic = 4,
        ExitTestLogic = 5
    }
}
