/*
 * Reads and writes per-user preferences as named values under the Visual Studio registry root
 * returned by VSRegistry.RegistryRoot. Each property opens that key for a single read or write and
 * disposes it, so nothing is cached between calls. Getters fall back to defaults when a value is
 * missing. Most folder paths chain into DefaultNewProjectFolder, which itself falls back to the
 * Documents folder plus \CCW. Every setter opens the key writable and does nothing when it cannot
 * be opened.
 */
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using System;
using System.IO;

namespace SELDALOR.ShellInterop
{
    public static class AppRegUtils
    {
        /// <summary>
        /// Value name read from the configuration root rather than user settings, as the third
        /// fallback of DefaultOpenFolder.
        /// </summary>
        const string DefaultProjectsLocation = "DefaultProjectsLocation";
        /// <summary>
        /// Appended to the Documents path, which has no trailing separator, so the leading
        /// backslash is required; the datalog and recipe postfixes below work the same way.
        /// </summary>
        const string OpenfolderLocationPostfix = "\\CCW";

        const string DefaultNewProjectLocation = "DefaultNewProjectLocation";

        const string DatalogLocation = "DatalogLocation";
        const string DatalogFolderPathPostfix = "\\CCW\\Datalog";

        /// <summary>
        /// The setters pass a bool to SetValue, so these values hold the text True or False, which
        /// the getters parse back.
        /// </summary>
        const string UploadDatalogFilesToProjectLocation = "UploadDatalogFilesToProject";
        const string UploadRecipeFilesToProjectLocation = "UploadRecipeFilesToProject";

        const string RecipeLocation = "RecipeLocation";
        const string RecipeFolderPathPostfix = "\\CCW\\Recipe";

        const string DatalogFolderHierarchyStructureLocation = "DatalogFolderHierarchyStructure";

        /// <summary>
        /// Subkey under the user settings root, and the value inside it, that
        /// LastLoadedProjectFullPath returns.
        /// </summary>
        const string projectMru = "ProjectMRU";
        const string targetEntry = "Entry0";

        const string noExportCipSymbolic = "NoExportCIPSymbolic";

        const string communicationTimeoutValue = "CommunicationTimeout";

        /// <summary>
        /// Inclusive bounds for CommunicationTimeout; a stored value outside them is replaced by
        /// the minimum rather than clamped.
        /// </summary>
        const int COMMUNICATION_TIMEOUT_MIN = 300;
        const int COMMUNICATION_TIMEOUT_MAX = 15000;

        /// <summary>
        /// These three fall back to DefaultNewProjectFolder, unlike DatalogLocation and
        /// RecipeLocation, which fall back to fixed folders under Documents.
        /// </summary>
        const string CCWModbusLocation = "CCWModbusLocation"; 
        const string CCWDatalogLocation = "CCWDatalogLocation";
        const string CCWRecipeLocation = "CCWRecipeLocation";

        /// <summary>
        /// Stored as its integer value; the getter maps a missing or unreadable value to
        /// PreserveSourceFolderStructure.
        /// </summary>
        public enum DatalogHierarchyStructurePreference
        {
            PreserveSourceFolderStructure = 0,
            SingleFolderStructure = 1
        }


        /// <summary>
        /// Returns the first non-empty of four sources: the folder two levels above the last loaded
        /// project file, DefaultNewProjectFolder, the configuration DefaultProjectsLocation value,
        /// then Documents plus \CCW.
        /// </summary>
        public static string DefaultOpenFolder
        {
            get
            {
                string str;
                if (!string.IsNullOrEmpty(AppRegUtils.LastLoadedProjectFullPath))
                {
                    // GetDirectoryName drops the file name and the appended .\..\ climbs one more
                    // level; for C:\A\B\p.sln this gives C:\A\B.\..\, which GetFullPath resolves
                    // to C:\A\.
                    str = Path.GetFullPath(Path.GetDirectoryName(AppRegUtils.LastLoadedProjectFullPath) + ".\\..\\");
                    if (!string.IsNullOrEmpty(str))
                    {
                        return str;
                    }
                }
                // DefaultNewProjectFolder already substitutes Documents for an empty value, so the
                // steps below run only when it returns null because the user settings root key
                // could not be opened.
                str = AppRegUtils.DefaultNewProjectFolder;
                if (!string.IsNullOrEmpty(str))
                {
                    return str;
                }
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_Configuration))
                {
                    if (key != null)
                    {
                        str = (string)key.GetValue(DefaultProjectsLocation);
                    }
                }

                if (!string.IsNullOrEmpty(str))
                {
                    return str;
                }
                // With Documents at D the result is D\CCW; the folder is not created here.
                str = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                str = str + OpenfolderLocationPostfix;
                return str;
            }
        }

        /// <summary>
        /// The getter returns null only when the user settings root key cannot be opened; a missing
        /// or empty value yields Documents plus \CCW.
        /// </summary>
        public static string DefaultNewProjectFolder
        {
            get
            {
                string result = null;
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        result = (string)key.GetValue(DefaultNewProjectLocation);
                        if (string.IsNullOrEmpty(result))
                        {
                            result = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                            result += OpenfolderLocationPostfix;
                        }
                    }
                }
                return result;
            }
            set
            {
                // The second argument opens the root for writing; when that fails the assignment
                // is dropped without error.
                using (RegistryKey rootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    if (rootKey != null)
                    {
                        rootKey.SetValue(DefaultNewProjectLocation, value);
                    }
                }
            }
        }

        /// <summary>
        /// A missing or empty value gives Documents plus \CCW\Datalog; the result is null when the
        /// root key cannot be opened.
        /// </summary>
        public static string DatalogFolderPath
        {
            get
            {
                string result = null;
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        result = (string)key.GetValue(DatalogLocation);
                        if (string.IsNullOrEmpty(result))
                        {
                            result = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                            result += DatalogFolderPathPostfix;
                        }
                    }
                }
                return result;
            }
            set
            {
                using (RegistryKey rootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    if (rootKey != null)
                    {
                        rootKey.SetValue(DatalogLocation, value);
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to true when the value is missing or empty; otherwise the stored text is parsed
        /// with bool.Parse, matching the True or False text the setter writes.
        /// </summary>
        public static bool UploadDatalogFilesToProject
        {
            get
            {
                bool result = true;
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        string _res = (string)key.GetValue(UploadDatalogFilesToProjectLocation);
                        if (!string.IsNullOrEmpty(_res))
                        {
                            result = bool.Parse(_res);
                        }
                    }
                }
                return result;
            }
            set
            {
                using (RegistryKey rootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    if (rootKey != null)
                    {
                        rootKey.SetValue(UploadDatalogFilesToProjectLocation, value);
                    }
                }
            }
        }

        /// <summary>
        /// Same storage and default-true rule as UploadDatalogFilesToProject, under its own value
        /// name.
        /// </summary>
        public static bool UploadRecipeFilesToProject
        {
            get
            {
                bool result = true;
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        string _res = (string)key.GetValue(UploadRecipeFilesToProjectLocation);
                        if (!string.IsNullOrEmpty(_res))
                        {
                            result = bool.Parse(_res);
                        }
                    }
                }
                return result;
            }
            set
            {
                using (RegistryKey rootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    if (rootKey != null)
                    {
                        rootKey.SetValue(UploadRecipeFilesToProjectLocation, value);
                    }
                }
            }
        }


        /// <summary>
        /// Same pattern as DatalogFolderPath, with Documents plus \CCW\Recipe as the fallback.
        /// </summary>
        public static string RecipeFolderPath
        {
            get
            {
                string result = null;
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        result = (string)key.GetValue(RecipeLocation);
                        if (string.IsNullOrEmpty(result))
                        {
                            result = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                            result += RecipeFolderPathPostfix;
                        }
                    }
                }
                return result;
            }
            set
            {
                using (RegistryKey rootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    if (rootKey != null)
                    {
                        rootKey.SetValue(RecipeLocation, value);
                    }
                }
            }
        }

        /// <summary>
        /// Starts from an empty string and tests with IsNullOrWhiteSpace. A whitespace-only value
        /// therefore also falls back to DefaultNewProjectFolder. The result is empty rather than
        /// null when the root key cannot be opened.
        /// </summary>
        public static string CCWModbusFolderPath
        {
            get
            {
                string result = string.Empty;
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        // Checking the name list first means GetValue is called only for an
                        // existing value, so ToString never runs on the null a missing value would
                        // give.
                        if (IsExistKey(key.GetValueNames(), CCWModbusLocation))
                        {
                            result = key.GetValue(CCWModbusLocation).ToString();
                        }

                        if (string.IsNullOrWhiteSpace(result))
                        {
                            result = AppRegUtils.DefaultNewProjectFolder;
                        }
                    }
                }
                return result;
            }
            set
            {
                using (RegistryKey rootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    if (rootKey != null)
                    {
                        rootKey.SetValue(CCWModbusLocation, value);
                    }
                }
            }
        }

        /// <summary>
        /// The stored path is read only if its name is present; an empty value falls back to
        /// DefaultNewProjectFolder, and null is returned when the root key cannot be opened.
        /// </summary>
        public static string CCWDatalogFolderPath
        {
            get
            {
                string result = null;
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        if (IsExistKey(key.GetValueNames(), CCWDatalogLocation))
                        {
                            result = (string)key.GetValue(CCWDatalogLocation);
                        }

                        if (string.IsNullOrEmpty(result))
                        {
                            result = AppRegUtils.DefaultNewProjectFolder;
                        }
                    }
                }
                return result;
            }
            set
            {
                using (RegistryKey rootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    if (rootKey != null)
                    {
                        rootKey.SetValue(CCWDatalogLocation, value);
                    }
                }
            }
        }


        /// <summary>
        /// Same lookup and fallback as CCWDatalogFolderPath, under the CCWRecipeLocation name.
        /// </summary>
        public static string CCWRecipeFolderPath
        {
            get
            {
                string result = null;
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        if (IsExistKey(key.GetValueNames(), CCWRecipeLocation))
                        {
                            result = (string)key.GetValue(CCWRecipeLocation);
                        }

                        if (string.IsNullOrEmpty(result))
                        {
                            result = AppRegUtils.DefaultNewProjectFolder;
                        }
                    }
                }
                return result;
            }
            set
            {
                using (RegistryKey rootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    if (rootKey != null)
                    {
                        rootKey.SetValue(CCWRecipeLocation, value);
                    }
                }
            }
        }
        
        public static DatalogHierarchyStructurePreference DatalogFolderHierarchyStructure
        {
            get
            {
                DatalogHierarchyStructurePreference result = DatalogHierarchyStructurePreference.PreserveSourceFolderStructure;
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        try
                        {
                            // Unboxes the stored DWORD straight to the enum. A missing value
                            // yields null, which throws on the cast, and a string value fails the
                            // cast too; both end in the catch with the default. An integer other
                            // than 0 or 1 comes back unchanged as an unnamed enum value.
                            result = (DatalogHierarchyStructurePreference)key.GetValue(DatalogFolderHierarchyStructureLocation);
                        }
                        catch (Exception)
                        {
                            return result;
                        }
                    }
                }
                return result;
            }
            set
            {
                using (RegistryKey rootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    if (rootKey != null)
                    {
                        // Cast to int so SetValue stores a DWORD that the getter can unbox.
                        rootKey.SetValue(DatalogFolderHierarchyStructureLocation, (int)value);
                    }
                }
            }
        }

        /// <summary>
        /// The result always lies from 300 to 15000. Only a DWORD is read; a missing value, any
        /// other kind or an out-of-range number gives 300.
        /// </summary>
        public static int CommunicationTimeout
        {
            get
            {
                int result = COMMUNICATION_TIMEOUT_MIN;
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        try
                        {
                            // GetValueKind throws when the value does not exist, and the catch
                            // turns that into the minimum.
                            if (key.GetValueKind(communicationTimeoutValue) == RegistryValueKind.DWord)
                            {
                                result = (int)key.GetValue(communicationTimeoutValue);
                            }
                        }
                        catch (Exception)
                        {
                            result = COMMUNICATION_TIMEOUT_MIN;
                        }
                    }
                }

                // Out-of-range values drop to the minimum, not the nearest bound: both 20000 and
                // 100 give 300.
                if (result > COMMUNICATION_TIMEOUT_MAX || result < COMMUNICATION_TIMEOUT_MIN)
                {
                    result = COMMUNICATION_TIMEOUT_MIN;
                }

                return result;
            }
            set
            {
                using (RegistryKey rootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    if (rootKey != null)
                    {
                        // Written without range checks; the getter applies the bounds on every
                        // read.
                        rootKey.SetValue(communicationTimeoutValue, value);
                    }
                }
            }
        }

        /// <summary>
        /// Read-only. It returns null when the root key, the subkey or a string Entry0 value is
        /// missing; DefaultOpenFolder derives its first choice from this path.
        /// </summary>
        public static string LastLoadedProjectFullPath
        {
            get
            {
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        using (RegistryKey projectKey = key.OpenSubKey(projectMru))
                        {
                            // The as cast yields null for a non-string value instead of throwing.
                            return (projectKey != null ? projectKey.GetValue(targetEntry) as string : null);
                        }
                    }
                    return null;
                }
            }
        }


        /// <summary>
        /// True when the value exists as a non-empty string, whatever its text, so even 0 or false
        /// turns it on; there is no setter.
        /// </summary>
        public static bool NoExportCIPSymbolic
        {
            get
            {
                bool result = false;
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (key != null)
                    {
                        if (!string.IsNullOrEmpty((string)key.GetValue(noExportCipSymbolic, null)))
                        {
                            result = true;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Compares each name with string.Equals, which is ordinal and case-sensitive, so only an
        /// exact-case match counts; a null list gives false.
        /// </summary>
        private static bool IsExistKey(string[] keyNames, string key)
        {
            bool result = false;

            if (keyNames == null)
            {
                return false;
            }

            foreach (string keyItem in keyNames)
            {
                if (keyItem.Equals(key))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
