/*
 * Reads installation details from the Windows registry: the UI culture from the current user hive,
 * and the working edition and install location from the local machine hive. Each method opens its
 * key read-only and closes it before returning a value, or closes it in the catch. A missing key,
 * a missing or wrongly typed value, or any other exception becomes a default: English culture,
 * CommonUser or an empty path. The two path methods add fixed relative folders to the same
 * InstallLocation value.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

namespace ModuleProfileTool
{
    /// <summary>
    /// Supply the convinience for module profile tool to manipulate the registry
    /// </summary>
    public static class RegistryOperator
    {
        private static string CCWUILanguagePath = @"SOFTWARE\Fenlevio Automation\CCW\6.0\General";
        /// <summary>
        /// LCID 1033 is English (United States), the fallback whenever the stored language cannot
        /// be read.
        /// </summary>
        private static CultureInfo DefaultCultureInfo = new CultureInfo(1033);
        private static string CCWWorkingEditionPath = @"SOFTWARE\Fenlevio Automation\CCW\SDK";
        private static string CCWInstalledPath = @"SOFTWARE\Fenlevio Automation\CCW";
        private const string partialPath = @"CCW\ModulesToLoad\GenericProfile";
        private const string moduleProfileToolPath = @"CCW\ModuleProfileTool";

   
        /// <summary>
        /// Get the current culture info while user launching the CCW from registey,if something 
        /// wrong occurs, return the default value (Engilsh).
        /// </summary>
        /// <returns>current system culture info, default value is English.</returns>
        public static CultureInfo GetCurrentCCWCultureInfo()
        {
            RegistryKey uiLanguageKey = null;
            try
            {
                uiLanguageKey = Registry.CurrentUser.OpenSubKey(CCWUILanguagePath, false);

                if (uiLanguageKey == null)
                {
                    return DefaultCultureInfo;
                }

                // The unboxing cast needs a DWORD value; a missing value or a string value throws,
                // and the catch returns the default culture. An unknown culture ID also throws in
                // the CultureInfo constructor and falls back in the same way.
                int uiCultureID = (int) uiLanguageKey.GetValue("UILanguage");
                uiLanguageKey.Close();
                return new CultureInfo(uiCultureID);
            }
            catch (Exception)
            {
                if (uiLanguageKey != null)
                {
                    uiLanguageKey.Close();
                }
                return DefaultCultureInfo;
            }
        }

        /// <summary>
        /// Get the current working edition which use the CCW, if some error occurs, return default value CommonUser.
        /// </summary>
        /// <returns> CommonUser or EncompassPartner.</returns>

        public static WorkingEdition GetCurrentCCWWorkingEdition()
        {
            RegistryKey edition = null;
            try
            {
                edition = Registry.LocalMachine.OpenSubKey(CCWWorkingEditionPath, false);

                if (edition == null)
                {
                    return WorkingEdition.CommonUser;
                }

                int editionValue = (int) edition.GetValue("Installed");
                edition.Close();
                // Only a value of exactly 1 means the partner edition; 0, 2 or any other number
                // gives CommonUser.
                return editionValue == 1 ? WorkingEdition.EncompassPartner : WorkingEdition.CommonUser;
            }
            catch (Exception)
            {
                if (edition != null)
                {
                    edition.Close();
                }
                return WorkingEdition.CommonUser;
            }
        }

        public static string GetGenericModuleInstalledPath()
        {
            RegistryKey installKey = null;
            try
            {
                installKey = Registry.LocalMachine.OpenSubKey(CCWInstalledPath, false);
                if (installKey == null)
                {
                    return string.Empty;
                }

                string installedPath = (string) installKey.GetValue("InstallLocation");
                installKey.Close();
                // Example: InstallLocation "C:\App" gives "C:\App\" followed by partialPath. A
                // missing value makes Path.Combine throw on null, and the catch returns an empty
                // string.
                return Path.Combine(installedPath, partialPath);
            }
            catch (Exception)
            {
                if (installKey != null)
                {
                    installKey.Close();
                }
                return string.Empty;
            }
        }

        public static string GetGenericModuleToolPath()
        {
            RegistryKey installKey = null;
            try
            {
                installKey = Registry.LocalMachine.OpenSubKey(CCWInstalledPath, false);
                if (installKey == null)
                {
                    return string.Empty;
                }

                string installedPath = (string)installKey.GetValue("InstallLocation");
                installKey.Close();
                // Reads the same key and value as GetGenericModuleInstalledPath but appends the
                // tool folder instead; OpenHelp looks for its .chm files in this folder.
                return Path.Combine(installedPath, moduleProfileToolPath);
            }
            catch (Exception)
            {
                if (installKey != null)
                {
                    installKey.Close();
                }
                return string.Empty;
            }
        }
    }
}
