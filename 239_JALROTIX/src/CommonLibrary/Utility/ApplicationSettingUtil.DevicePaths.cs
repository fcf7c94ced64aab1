using System;
using System.Linq;
using Microsoft.Win32;

namespace JALROTIX.CommonLibrary.Utility
{
    /// <summary>
    /// The communication paths used for each application file: the paths tried before and the one
    /// selected for the next download or upload. Kept per user under
    /// HKCU\Software\JALROTIX\PVc\DevicePaths, by application path: Selected holds the selected
    /// path, History the others.
    /// </summary>
    public static partial class ApplicationSettingUtil
    {
        private const string SelectedPathKey = @"Software\JALROTIX\PVc\DevicePaths\Selected";
        private const string PathHistoryKey = @"Software\JALROTIX\PVc\DevicePaths\History";

        /// <summary>The path selected for an application, or an empty string.</summary>
        public static string GetAppLastSelectedPath(string appPath)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SelectedPathKey))
            {
                return (key == null ? null : key.GetValue(appPath ?? string.Empty) as string) ?? string.Empty;
            }
        }

        /// <summary>Selects a path for an application; an empty path clears the selection.</summary>
        public static void SelectAppDevicePath(string appPath, string devicePath)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SelectedPathKey))
            {
                key.SetValue(appPath ?? string.Empty, devicePath ?? string.Empty);
            }
        }

        /// <summary>Adds a path to those of an application and, where asked, selects it.</summary>
        public static void SaveAppDevicePath(string appPath, string devicePath, bool select)
        {
            if (!string.IsNullOrEmpty(devicePath))
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PathHistoryKey))
                {
                    string[] paths = key.GetValue(appPath ?? string.Empty) as string[] ?? new string[0];
                    if (!paths.Contains(devicePath, StringComparer.OrdinalIgnoreCase))
                    {
                        key.SetValue(appPath ?? string.Empty, paths.Concat(new[] { devicePath }).ToArray(), RegistryValueKind.MultiString);
                    }
                }
            }
            if (select)
            {
                SelectAppDevicePath(appPath, devicePath);
            }
        }
    }
}
