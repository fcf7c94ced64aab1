/*
 * Read-only queries of run-mode status: the current RmdMode, online state, which mode is active,
 * whether RMC, test logic, accept or cancel are available, and whether operations are in progress.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.RunModeDownload
{
    public interface IRmdStatusQuerier
    {
        RmdMode GetCurrentMode();

        bool IsOnline();

        bool IsInRmd();

        bool IsInTestLogic();

        bool IsRmcSupported();

        bool IsRmcAvailable();

        bool IsRmcUiEnabled();

        bool IsTestLogicAvailable();

        bool IsAcceptAvailable();

        bool IsCancelAvailable();

        bool IsDeveloperEdition();

        bool IsExecuteUploadDownloadByEnterRmc();

        bool IsExecutingZalveliaAcceptCancel();
    }
}
