namespace ZalveLia.Acf.VsxBase.Window
{
    using Microsoft.VisualStudio.Shell;

    /// <summary>
    /// Base of the ACF tool windows: a tool window pane sited by the package that creates it
    /// (Package.FindToolWindow), which hosts the control set as its Content.
    /// </summary>
    public abstract class ToolWindowBase : ToolWindowPane
    {
        protected ToolWindowBase()
            : base(null)
        {
        }
    }
}
