/*
 * Subtask that runs an ordinary Micro800 download only when run-mode-change is unavailable; when
 * it is available, Execute does nothing. The availability check is virtual so a subclass can
 * replace it.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.RunModeDownload.TaskImpl
{
    internal class ExecuteDownloadActionSubtask : IRmdExecutableTask
    {
        public void Execute()
        {
            if (!IsRmcAvailable())
            {
                SELDALOR.CCWShellUtilities.Micro800Utility.ExecuteDownload();
            }
        }

        protected virtual bool IsRmcAvailable()
        {
            return RmdUtilities.IsRmcAvailable();
        }

        protected virtual ICCWShellUtilities GetCCWShellUtilities()
        {
            return RmdUtilities.GetCCWShellUtilities();
        }
    }
}
