using Microsoft.Win32;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Static class used to interact with the Windows registry for accessing User settings
    /// </summary>
    public static class UserSettings
    {
        /// <summary>
        /// Helper function for accessing a subregion of the registry with a specific default value in case the value or sub regions do not yet exist 
        /// </summary>
        public static int GetRegistrySetting(RegistryHive rootHive, string keyPath, string valuePath, int defaultValue, bool createPathIfMissing = true)
        {
            RegistryKey baseKey = null;
            RegistryKey resultKey = null;

            try
            {
                switch (rootHive)
                {
                    case RegistryHive.ClassesRoot:
                        baseKey = Registry.ClassesRoot;
                        break;
                    case RegistryHive.CurrentUser:
                        baseKey = Registry.CurrentUser;
                        break;
                    case RegistryHive.LocalMachine:
                        baseKey = Registry.LocalMachine;
                        break;
                    case RegistryHive.Users:
                        baseKey = Registry.Users;
                        break;
                    case RegistryHive.PerformanceData:
                        baseKey = Registry.PerformanceData;
                        break;
                    case RegistryHive.CurrentConfig:
                        baseKey = Registry.CurrentConfig;
                        break;
                    default:
                        // An unknown hive returns the default without touching the registry.
                        return defaultValue; // unknown hive
                }

                resultKey = baseKey.OpenSubKey(keyPath);

                if (resultKey.IsNull())
                {
                    if (createPathIfMissing)
                    {
                        // Creating the key stores the default as a DWORD, so later reads find a
                        // value and the setting can be edited in place.
                        resultKey = baseKey.CreateSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                        resultKey.SetValue(valuePath, defaultValue, RegistryValueKind.DWord);
                    }
                    return defaultValue;
                }

                object value = resultKey.GetValue(valuePath, null);

                if (value.IsNull())
                {
                    if (createPathIfMissing)
                    {
                        resultKey.Dispose();
                        // The key is reopened writable because the first open was read-only.
                        resultKey = baseKey.OpenSubKey(keyPath, true);
                        resultKey.SetValue(valuePath, defaultValue, RegistryValueKind.DWord);
                    }
                    return defaultValue;
                }

                // A value of another kind, such as a string, is not converted and yields the
                // default.
                if (!(value is int))
                {
                    return defaultValue;
                }

                return (int)value;
            }
            catch
            {
                return defaultValue;
            }
            finally
            {
                // Only the subkey is released; the base hive keys are shared static objects.
                if (resultKey.IsNotNull())
                {
                    resultKey.Close();
                    resultKey.Dispose();
                }
            }
        }


        /// <summary>
        /// Helper function for accessing a subregion of the HKEY_CURRENT_USER\Software\Fenlevio Automation\UDC registry with a specific default value in case the value or sub regions do not yet exist 
        /// </summary>
        public static int GetUdcRegistrySetting(string subFolder, string valuePath, int defaultValue, bool createPathIfMissing = true)
        {
            const string keyBasePath = @"Software\Fenlevio Automation\UDC\4";
            string keyPath;
            // A null or empty subfolder reads directly under the base path.
            if (subFolder.IsNullOrEmpty())
            {
                keyPath = keyBasePath;
            }
            else
            {
                keyPath = keyBasePath + @"\" + subFolder;
            }

            return GetRegistrySetting(RegistryHive.CurrentUser, keyPath, valuePath, defaultValue, createPathIfMissing);
        }
    }
}
