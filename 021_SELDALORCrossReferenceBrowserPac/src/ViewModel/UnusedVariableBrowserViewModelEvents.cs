using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using ZalveLia.Acf.DebugEngine;

namespace SELDALOR.CrossReferenceBrowserPackage.ViewModel
{
    /// <summary>
    /// The shell events that switch the delete button: the debugger's mode changes and the
    /// start and end of a build.
    /// </summary>
    public sealed partial class UnusedVariableBrowserViewModel
    {
        private IAcfDebuggerListener _debuggerListener;

        /// <summary>
        /// Kept in a field so that the COM event source stays alive.
        /// </summary>
        private EnvDTE.BuildEvents _buildEvents;

        private void InitializeEvents()
        {
            using (Microsoft.VisualStudio.Shell.ServiceProvider provider = SolutionItemsUtil.GetServiceProvider())
            {
                if (provider == null)
                {
                    return;
                }
                _debuggerListener = provider.GetService(typeof(IAcfDebuggerListener)) as IAcfDebuggerListener;
                if (_debuggerListener != null)
                {
                    _debuggerListener.OnDebugModeChanged += OnDebugModeChanged;
                }
                EnvDTE.DTE dte = provider.GetService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
                if (dte != null)
                {
                    _buildEvents = dte.Events.BuildEvents;
                    _buildEvents.OnBuildBegin += BuildEvents_OnBuildBegin;
                    _buildEvents.OnBuildDone += BuildEvents_OnBuildDone;
                }
            }
        }
    }
}
