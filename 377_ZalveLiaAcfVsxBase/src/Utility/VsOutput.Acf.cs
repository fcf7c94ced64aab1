namespace ZalveLia.Acf.VsxBase.Utility
{
    using ZalveLia.Acf.Core.Shell;

    /// <summary>The output writer as the ACF output service (registered by the ACF package).</summary>
    public sealed partial class VsOutput : IAcfOutput
    {
        void IAcfOutput.PrintToOutputWindow(string message) { PrintToOutputWindow(message); }
        void IAcfOutput.PrintToOutputWindow(string message, bool show) { PrintToOutputWindow(message, show); }
        void IAcfOutput.PrintToOutputWindow(string message, bool show, bool activeFocus) { PrintToOutputWindow(message, show, activeFocus); }
        void IAcfOutput.PrintToOutputWindow(string message, string wndName) { PrintToOutputWindow(message, wndName); }
        void IAcfOutput.PrintToOutputWindow(string message, bool show, string wndName) { PrintToOutputWindow(message, show, wndName); }
        void IAcfOutput.PrintToDebugOutputWindow(string message, bool show) { PrintToDebugOutputWindow(message, show); }
        void IAcfOutput.ClearOutputWindow() { ClearOutputWindow(); }
        void IAcfOutput.ClearOutputWindow(string wndName) { ClearOutputWindow(wndName); }
        void IAcfOutput.WriteToStatusBar(string message) { WriteToStatusBar(message); }
    }
}
