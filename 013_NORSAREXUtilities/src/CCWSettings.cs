using System;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace NORSAREX.Utilities
{
    /// <summary>
    /// Represents settings that are stored in the CCW user settings registry key,
    /// including settings data such as the default light curtain project path.
    /// </summary>
    public static class CCWSettings
    {
        /// <summary>
        /// Registry entry representing the Light Curtain project path.
        /// </summary>
        private const string LcProjectPathKey = @"LightCurtainProjectLocation";
        private const string DefaultNewProjectLocation = "DefaultNewProjectLocation";
        /// <summary>
        /// Appended as text, so the result uses a backslash separator, for example
        /// "...\Documents\CCW".
        /// </summary>
        private const string CCWSubFolder = @"\CCW";  //if path is default new project folder, append CCW sub folder
        /// <summary>
        /// Set the project path (location for saving Light Curtain project) in the registry.
        /// </summary>
        /// <param name="path">LC project path.</param>
        public static void SetProjectPath(string path)
        {
            // Opened writable (true) because SetValue needs write access; the read paths open the
            // key read-only.
            using (RegistryKey reg = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
            {
                // Stored as a string value, overwriting any earlier path. A null path is passed on
                // to SetValue unchanged.
                reg.SetValue(LcProjectPathKey, path, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Gets the LC project path stored in the registry. 
        /// </summary>
        public static string GetProjectPath()
        {
            using (RegistryKey reg = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
            {
                // Returns null when the value has never been written. A value of another kind
                // would make this cast throw.
                string sReturn = (string)reg.GetValue(LcProjectPathKey);
                return sReturn;
            }
        }

        /// <summary>
        /// Reads the default new-project location from the shell's user settings.
        /// </summary>
        public static string DefaultNewProjectFolder
        {
            get
            {
                string location;
                using (RegistryKey reg = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    location = (string)reg.GetValue(DefaultNewProjectLocation);
                    //If 'DefaultNewProjectLocation' is empty, use '$[Documents]\CCW'.
                    if (string.IsNullOrWhiteSpace(location))
                    {
                        location = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                        location += CCWSubFolder;
                    }
                }
                return location;
            }
        }
    }
}
