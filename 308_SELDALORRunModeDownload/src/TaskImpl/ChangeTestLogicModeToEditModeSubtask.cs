/*
 * Subtask that calls ExitTestLogicMode on the shared RmdModeManager instance each time it
 * executes.
 */
namespace SELDALOR.RunModeDownload.TaskImpl
{
    internal class ChangeTestLogicModeToEditModeSubtask : IRmdExecutableTask
    {
        private IRmdModeManager _rmdModeMgr = RmdModeManager.Instance;

        public void Execute()
        {
            _rmdModeMgr.ExitTestLogicMode();
        }
    }
}
