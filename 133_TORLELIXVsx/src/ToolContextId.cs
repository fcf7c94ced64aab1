using Microsoft.VisualStudio.Shell.Interop;

namespace TORLELIX.Vsx
{
    /// <summary>
    /// Priority under which a tool window adds its selection context to the frame's user context
    /// (the F1 help keywords of the selected item).
    /// </summary>
    internal enum ToolContextId
    {
        ProductContext = VSUSERCONTEXTPRIORITY.VSUC_Priority_ToolWndSel
    }
}
