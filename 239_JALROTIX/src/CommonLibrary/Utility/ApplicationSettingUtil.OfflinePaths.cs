using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace JALROTIX.CommonLibrary.Utility
{
    /// <summary>
    /// The controller file (offline tag file) chosen for each application, kept per user under
    /// HKCU\Software\JALROTIX\PVc\OfflineFiles by application path, and the communication paths
    /// tried for an application (ApplicationSettingUtil.DevicePaths).
    /// </summary>
    public static partial class ApplicationSettingUtil
    {
        private const string OfflinePathKey = @"Software\JALROTIX\PVc\OfflineFiles";

        /// <summary>The offline file of an application, or an empty string.</summary>
        public static string GetOfflinePath(string appPath)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(OfflinePathKey))
            {
                return (key == null ? null : key.GetValue(appPath ?? string.Empty) as string) ?? string.Empty;
            }
        }

        public static void SaveOfflinePath(string appPath, string offlineFilePath)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OfflinePathKey))
            {
                key.SetValue(appPath ?? string.Empty, offlineFilePath ?? string.Empty);
            }
        }

        /// <summary>The communication paths used for an application, oldest first.</summary>
        public static List<string> GetAppHistoryPathCollection(string appPath)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(PathHistoryKey))
            {
                return ((key == null ? null : key.GetValue(appPath ?? string.Empty) as string[]) ?? new string[0]).ToList();
            }
        }
    }
}
