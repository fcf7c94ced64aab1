/*
 * Reads and writes per-user settings under the Visual Studio user-settings registry root.
 * SetProjectPath opens that root writable and stores the project path, and GetProjectPath reads
 * the same value back. DefaultNewProjectFolder reads a separate value and, when it is missing or
 * blank, falls back to the user's Documents folder with a CCW subfolder appended.
 */
using System;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace NORSAREX.Vsx
{
    static class CCWSettings
    {
        const string LcProjectPathKey = "LightCurtainProjectLocation";
        const string DefaultNewProjectLocation = "DefaultNewProjectLocation";
        const string CCWSubFolder = @"\CCW";

        internal static void SetProjectPath(string path)
        {
            using (var key = Microsoft.VisualStudio.Shell.VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_UserSettings, true))
            {
                key.SetValue(LcProjectPathKey, path, RegistryValueKind.String);
            }
        }
        internal static string GetProjectPath()
        {
            using (var key = Microsoft.VisualStudio.Shell.VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_UserSettings))
            {
                // Returns null when the value has never been written; the cast throws if the
                // stored value is not a string.
                string value = (string)key.GetValue(LcProjectPathKey);
                return value;
            }
        }

        public static string DefaultNewProjectFolder
        {
            get
            {
                string folder;
                using (var key = Microsoft.VisualStudio.Shell.VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_UserSettings))
                {
                    folder = (string)key.GetValue(DefaultNewProjectLocation);
                    if (string.IsNullOrWhiteSpace(folder))
                    {
                        folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                        // CCWSubFolder already starts with a backslash, so a Documents path D
                        // becomes D\CCW with no extra separator needed.
                        folder += CCWSubFolder;
                    }
                }
                return folder;
            }
        }

    }
}
