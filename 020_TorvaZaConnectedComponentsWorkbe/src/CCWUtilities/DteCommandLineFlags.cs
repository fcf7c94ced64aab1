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

        /// <summary>
        /// The controller password given on the command line; the password prompt takes it once
        /// in place of the dialog and clears it.
        /// </summary>
        public static string ControllerPassword { get; set; }

        /// <summary>Download from the command line: with the project's logical values.</summary>
        public static bool IsDownloadWithProjectValue { get; set; }

        /// <summary>Download from the command line: put the controller in run mode afterwards.</summary>
        public static bool IsSwitchToRunModeAfterDownload { get; set; }

        /// <summary>From the command line: apply the project's communication settings.</summary>
        public static bool IsApplyCommSetting { get; set; }
    }
}
