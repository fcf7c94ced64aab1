/*
 * Contract for reading the current RmdMode and for entering or leaving both RMD mode and
 * test-logic mode.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.RunModeDownload
{
    public interface IRmdModeManager
    {
        RmdMode GetMode();

        void EnterRmdMode();

        void ExitRmdMode();

        void EnterTestLogicMode();

        void ExitTestLogicMode();
    }
}
