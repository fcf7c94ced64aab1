using System;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace SELDALOR.ShellInterop
{
    /// <summary>
    /// The communication server edition that the workbench talks through.
    /// </summary>
    public enum RSLinxEdition
    {
        RSLC = 0,
        FTL = 1,
        Enterprise = FTL
    }

    /// <summary>
    /// Holds the communication server edition chosen for this session.
    /// </summary>
    public static class PreferencesRSLinxEdition
    {
        /// <summary>
        /// The edition in use; RSLC until another one is set.
        /// </summary>
        public static RSLinxEdition CurrentRSLinxEdition { get; private set; } = RSLinxEdition.RSLC;

        public static void SetCurrentRSLinxEdition(RSLinxEdition edition)
        {
            CurrentRSLinxEdition = edition;
        }

        public static RSLinxEdition GetCurrentRSLinxEdition()
        {
            return CurrentRSLinxEdition;
        }

        /// <summary>
        /// True when RSLinx Classic is installed: its server class (the ProgID the install plug-in
        /// starts) is registered.
        /// </summary>
        public static bool IsRSLCInstalled
        {
            get
            {
                using (var progId = Registry.ClassesRoot.OpenSubKey("RSLinx.RSLinx.1"))
                {
                    return progId != null;
                }
            }
        }

        /// <summary>
        /// True when FactoryTalk Linx is installed. No file says how this is detected, so the
        /// client library that the RSLinx Enterprise browser loads is looked for on the DLL search
        /// path.
        /// </summary>
        public static bool IsFTLInstalled
        {
            get
            {
                var folders = new[] { AppDomain.CurrentDomain.BaseDirectory, Environment.SystemDirectory }
                    .Concat((Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator));
                return folders.Any(folder => !string.IsNullOrEmpty(folder) && File.Exists(Path.Combine(folder, "DTL_LINXE.dll")));
            }
        }

        /// <summary>
        /// True when the IDE shell has a solution open (asked of the shell, so it needs the shell).
        /// </summary>
        public static bool GetSolutionOpenStatus()
        {
            var solution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
            object isOpen;
            return solution != null
                && solution.GetProperty((int)__VSPROPID.VSPROPID_IsSolutionOpen, out isOpen) == 0
                && isOpen is bool && (bool)isOpen;
        }
    }
}
