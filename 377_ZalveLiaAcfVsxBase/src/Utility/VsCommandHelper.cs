namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Runs the shell's standard commands (096's Properties menu item).
    /// </summary>
    public static class VsCommandHelper
    {
        /// <summary>
        /// Shows the shell's Properties window; nothing happens without a shell.
        /// </summary>
        public static void ShowPropertiesWindow()
        {
            var uiShell = Utilities.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
            if (uiShell == null)
            {
                return;
            }
            Guid commandGroup = VSConstants.GUID_VSStandardCommandSet97;
            object argument = null;
            uiShell.PostExecCommand(ref commandGroup, (uint)VSConstants.VSStd97CmdID.PropertiesWindow, 0, ref argument);
        }
    }
}
