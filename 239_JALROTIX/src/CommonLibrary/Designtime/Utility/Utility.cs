using System;
using System.IO;

namespace JALROTIX.CommonLibrary.Designtime.Utility
{
    public static class Utility
    {
        /// <summary>
        /// Set by the automation interface when it drives the designer without the IDE.
        /// </summary>
        public static bool IsAutomationInterfaceApp { get; set; }

        /// <summary>
        /// True for a path on another machine: a UNC path (\\server\share\...) or a path on a
        /// mapped network drive. Files to import or export must be local.
        /// </summary>
        public static bool IsNetworkPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            if (path.StartsWith(@"\\", StringComparison.Ordinal) || path.StartsWith("//", StringComparison.Ordinal))
            {
                return true;
            }
            try
            {
                string root = Path.GetPathRoot(Path.GetFullPath(path));
                return !string.IsNullOrEmpty(root) && new DriveInfo(root).DriveType == DriveType.Network;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
