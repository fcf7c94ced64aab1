namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Tells whether the current project open came from the command line (a path handed to the
    /// open command), so that the controller transactions report to the error list instead of
    /// showing message boxes.
    /// </summary>
    public static class DteCommandLineFlags
    {
        public static bool IsCommandExecutedFromCommandLine { get; set; }
    }
}
