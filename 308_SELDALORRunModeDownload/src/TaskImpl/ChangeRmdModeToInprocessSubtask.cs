/*
 * Subtask that calls EnterRmdMode on the shared RmdModeManager instance each time it executes.
 */
using SELDALOR.Logger;

namespace SELDALOR.RunModeDownload.TaskImpl
{
    internal class ChangeRmdModeToInProcessSubtask : IRmdExecutableTask
    {
        private IRmdModeManager _rmdModeMgr = RmdModeManager.Instance;

        public void Execute()
        {
            _rmdModeMgr.EnterRmdMode();
        }
    }
}
