/*
 * Subtask that calls EnterTestLogicMode on the shared RmdModeManager instance each time it
 * executes.
 */
namespace SELDALOR.RunModeDownload.TaskImpl
{
    internal class ChangeTestLogicModeToInProcessSubtask : IRmdExecutableTask
    {
        private IRmdModeManager _rmdModeMgr = RmdModeManager.Instance;

        public void Execute()
        {
            _rmdModeMgr.EnterTestLogicMode();
        }
    }
}
