using EnvDTE;
using Microsoft.VisualStudio.Shell;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Runs the shell's menu commands through the development environment's automation model.
    /// </summary>
    public static class DTECommandsUtility
    {
        /// <summary>
        /// Raises the command cmdId of the command set cmdSetGuid ("{...}") with its input; the
        /// command's result comes back in output. Outside the shell nothing is run.
        /// </summary>
        public static void ExecuteShellMenuCommand(string cmdSetGuid, int cmdId, ref object input, ref object output)
        {
            DTE dte = Package.GetGlobalService(typeof(DTE)) as DTE;
            if (dte != null)
            {
                dte.Commands.Raise(cmdSetGuid, cmdId, ref input, ref output);
            }
        }

        /// <summary>
        /// Saves all open documents and the project (the shell's File.SaveAll). Outside the shell
        /// nothing is saved.
        /// </summary>
        public static void ExecuteSave()
        {
            DTE dte = Package.GetGlobalService(typeof(DTE)) as DTE;
            if (dte != null)
            {
                dte.ExecuteCommand("File.SaveAll");
            }
        }
    }
}
