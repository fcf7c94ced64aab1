/*
 * Reads and writes one boolean preference stored as a named value under the Visual Studio per-user
 * settings registry root. The getter opens the root read-only, parses the stored text and falls
 * back to false when the root or the value is absent or empty. The setter opens the same root
 * writable. Each access opens and disposes its own key, so nothing is cached between calls.
 */
using System.Resources;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace JALROTIX.PVcShellInterop
{
    /// <summary>
    /// Some utility methods to obtain and change the VS application registry settings.
    /// </summary>
    public static class AppRegUtils
    {
              
        private const string ValueNameOfSynchronizeTagName = "SynchronizeTagName";

        public static bool SynchronizeTagName
        {
            get
            {
                bool retVal = false;
                using (RegistryKey regKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    if (regKey != null)
                    {
                        object obj = regKey.GetValue(ValueNameOfSynchronizeTagName);
                        string str = (string)obj;
                        if (!string.IsNullOrEmpty(str))
                        {
                            // bool.Parse accepts "True" or "False" in any letter case and throws
                            // FormatException for other text.
                            retVal = bool.Parse(str);
                        }
                    }
                }
                return retVal;
            }
            set
            {
                using (RegistryKey regKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings, true))
                {
                    if (regKey != null)
                    {
                        // Passing a bool to SetValue stores its ToString text, "True" or "False",
                        // as a string value, which is the form the getter parses back.
                        regKey.SetValue(ValueNameOfSynchronizeTagName, value);
                    }
                }
            }
        }
	}
}
