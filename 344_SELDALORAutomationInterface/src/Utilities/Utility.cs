/*
 * Reads the workbench install location and major version from the local machine registry, using
 * the Wow6432Node key on 64-bit systems, and caches both in static fields. A missing registry key
 * makes the install path throw but makes the version return 0. GetCcwPackagesToLoadDirectoryInfo
 * builds on the install path and returns null when the PackagesToLoad folder is absent.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace SELDALOR.AutomationInterface.Utilities
{
    internal static class Utility
    {
        #region Registry

        private const string _ccwRegKey64Bit = "SOFTWARE\\Wow6432Node\\Fenlevio Automation\\CCW";
        private const string _ccwRegKey32Bit = "SOFTWARE\\Fenlevio Automation\\CCW";
        private const string _installLocationValueName = "InstallLocation";
        private const string _versionValueName = "Version";
        private static string _installPath;

        internal static string GetCcwInstallPath()
        {
            // The cached path is reused only when it is non-empty, so an empty value causes
            // another registry read.
            if (!String.IsNullOrEmpty(_installPath))
            {
                return _installPath;
            }

            var key = GetCcwRegistryKey();
            if (key != null)
            {
                _installPath = key.GetValue(_installLocationValueName).ToString();
                // Example: an InstallLocation of C:\Apps gives C:\Apps\CCW.
                _installPath = Path.Combine(_installPath, "CCW");
            }
            else
            {
                throw new InvalidOperationException("Connected Components Workbench is not installed");
            }

            return _installPath;
        }

        private static RegistryKey GetCcwRegistryKey()
        {
            if (Environment.Is64BitOperatingSystem)
            {
                return Registry.LocalMachine.OpenSubKey(_ccwRegKey64Bit);
            }

            return Registry.LocalMachine.OpenSubKey(_ccwRegKey32Bit);
        }

        /// <summary>
        /// Gets the CCW version
        /// </summary>
        /// <returns>CCW Version or 0 if not installed</returns>
        internal static int GetCcwVersion()
        {
            if (_ccwVersion == null)
            {
                RegistryKey key = GetCcwRegistryKey();
                // A missing key is not cached, so each later call reads the registry again.
                if (key == null)
                    return 0;

                // Only the major part is kept: "12.0.1" splits to "12" and is stored as 12.
                // Convert.ToInt16 throws on text that is not a number or that falls outside Int16
                // range.
                var versionString = key.GetValue(_versionValueName).ToString().Split('.')[0];
                _ccwVersion = Convert.ToInt16(versionString);
            }
            return _ccwVersion.Value;
        }

        internal static DirectoryInfo GetCcwPackagesToLoadDirectoryInfo()
        {
            var ccwPackagesToLoadPath = Path.Combine(GetCcwInstallPath(), "PackagesToLoad");

            // When the folder is missing, this returns null rather than throwing. An absent
            // install still throws from GetCcwInstallPath.
            if (!Directory.Exists(ccwPackagesToLoadPath))
            {
                return null;
            }

            return new DirectoryInfo(ccwPackagesToLoadPath);
        }

        /// <summary>
        /// the ccw version
        /// </summary>
        private static int? _ccwVersion;

        #endregion
    }
}
