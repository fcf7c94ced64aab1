/*
 * Reads CCW settings. Three values come straight from the Visual Studio configuration registry
 * root through GetVSRegistryValue. The installed version comes from the version resource of
 * CCW.Shell.exe inside the registered install directory. A separate helper reads any value under
 * HKEY_LOCAL_MACHINE and logs and swallows failures. IsRsLinxEnterprise reports whether the
 * current RSLinx edition preference is Enterprise.
 */
using System;
using Microsoft.Win32;
using System.IO;
using SELDALOR.ShellInterop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Diagnostics;

namespace TORLELIX.Utility
{
    public static class CCWRegUtilities
    {
        private const string CCWShellName = "CCW.Shell.exe";
        private const string InstallDirRegKey = "InstallDir";
        private const string DefaultProjectsLocationRegKey = "DefaultProjectsLocation";
        private const string ProductVersionRegKey = "ProductVersion";
        private static Logger.GSRLogger logger_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Logger.GSRLogger Logger
        {
            get
            {
                // Created lazily. The type given is the class that declares this getter.
                if (logger_ == null)
                {
                    logger_ = TORLELIX.Logger.GSRLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        /// <summary>
        /// Get the CCW default new project location.
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultNewProjectLocation()
        {
            // Returns null if the value is missing or stored as a non-string type, because the as
            // cast does not convert.
            return GetVSRegistryValue(DefaultProjectsLocationRegKey) as string;
        }

        /// <summary>
        /// Get CCW product version from VS registry. should be only one registry key for all version of CCW installation.
        /// </summary>
        /// <returns></returns>
        public static string GetCCWProductVersion()
        {
            return GetVSRegistryValue(ProductVersionRegKey) as string;
        }

        /// <summary>
        /// Get CCW installation version from CCW.Shell.exe.
        /// </summary>
        /// <returns>The CCW.Shell.exe file version.</returns>
        public static string GetCCWInstallationVersion()
        {
            // The install directory value must be present, since a null directory makes
            // Path.Combine throw ArgumentNullException before the file check runs.
            string installDir = GetVSRegistryValue(InstallDirRegKey) as string;
            string ccShellFileName = Path.Combine(installDir, CCWShellName);
            if (File.Exists(ccShellFileName))
            {
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(ccShellFileName);
                // This is the product version string from the file's version resource, read from
                // the file on disk.
                return fileVersionInfo.ProductVersion;
            }
            return null;
        }

        /// <summary>
        /// get VS registry value.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static object GetVSRegistryValue(string name)
        {
            // The value is read directly on the configuration root key, not on a subkey. The using
            // block disposes the key.
            using (RegistryKey userRoot =
                Microsoft.VisualStudio.Shell.VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_Configuration))
            {
                if (userRoot != null)
                {
                    return userRoot.GetValue(name);
                }
            }
            return null;
        }

        /// <summary>
        /// Get a value from the local machine registry
        /// </summary>
        /// <param name="subkeyPath"></param>
        /// <param name="subkeyItemName"></param>
        /// <returns></returns>
        public static object GetLocalMachineRegistryValue(string subkeyPath, string subkeyItemName)
        {
            try
            {
                // The key is opened read-only. A missing key or value yields null. Exceptions such
                // as access denial are logged and turned into null.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(subkeyPath, false);
                if (rk != null)
                {
                    return rk.GetValue(subkeyItemName);
                }
            }
            catch(Exception ex)
            {
                Logger.Error(string.Format("Read the registry from local machine failed. Message: {0}", ex.Message));
            }
            return null;
        } 

        /// <summary>
        /// Only the Enterprise edition gives true; every other edition value gives false.
        /// </summary>
        public static bool IsRsLinxEnterprise()
        {
            RSLinxEdition edition = PreferencesRSLinxEdition.GetCurrentRSLinxEdition();
            if (edition == RSLinxEdition.Enterprise)
            {
                return true;
            }
            return false;
        }
    }
}
