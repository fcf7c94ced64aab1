/*
 * Subtask that calls ExitRmdMode on the shared RmdModeManager instance each time it executes.
 */
namespace SELDALOR.RunModeDownload.TaskImpl
{
    internal class ChangeRmdModeToNoneSubtask : IRmdExecutableTask
    {
        private IRmdModeManager _rmdModeMgr = RmdModeManager.Instance;

        public void Execute()
        {
            _rmdModeMgr.ExitRmdMode();
        }
    }
}
