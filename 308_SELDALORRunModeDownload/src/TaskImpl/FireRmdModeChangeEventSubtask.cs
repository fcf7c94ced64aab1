/*
 * Subtask that fires ModeChanged through FireSync with itself as sender and arguments holding the
 * mode read from the shared mode manager at execute time. Both collaborators are fetched when the
 * subtask is constructed.
 */
using SELDALOR.RunModeDownload;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.RunModeDownload.TaskImpl
{
    internal class FireRmdModeChangeEventSubtask : IRmdExecutableTask
    {
        private IEventManager eventManager = RmdUtilities.GetRmdEventManager();

        private IRmdModeManager rmdModeManager = RmdModeManager.Instance;

        public void Execute()
        {
            eventManager.FireSync(RmdEventTypes.ModeChanged, this,
                new RmdModeChangedEventArgs(rmdModeManager.GetMode()));
        }
    }
}
