/*
 * Supplies the host application's display name and the runtime install folder, both read from the
 * registry. The static constructor starts from a fixed default name and replaces it with the
 * AppName value under the Visual Studio configuration registry root when that key and value exist.
 * GetInstallFolder prefers an InstallLocation registry value; otherwise it builds a path under
 * Program Files, choosing between two fixed subfolders by m_bCCW.
 */
namespace JALROTIX.CommonLibrary.Designtime
{
    using System;
    using System.Linq;
    using Microsoft.Win32;
    using Microsoft.VisualStudio.Shell;

    public static class SystemInfo
    {
        /// <summary>
        /// Public flag that callers set before calling GetInstallFolder; it is read only when the
        /// registry value is missing or empty.
        /// </summary>
        public static bool m_bCCW;
        //get application name from registry
        static SystemInfo()
        {
            CurrentApplicationName = "Connected Components Workbench";
            using (RegistryKey key = VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_Configuration))
             {
                 if (key != null)
                 {
                     object appName = key.GetValue("AppName");
                     if (appName != null)
                         CurrentApplicationName = appName.ToString();
                 }
             }
        }

        public static string CurrentApplicationName { get; set; }

        public static string GetInstallFolder()
        {
            // Registry.GetValue returns null when the key is absent and the empty default when the
            // value is absent; both lead to the fallback below.
            string sInstallFolder = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\AB\\MVR\\ApplicationConfigInfo", "InstallLocation", string.Empty);
            //If not found in above path. Constructing app path from Environment.SpecialFolder.
            if (string.IsNullOrEmpty(sInstallFolder))
            {
                if (m_bCCW)
                {
                    //CCW installation
                    sInstallFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\TorvaZa\CCW\PVcRuntime";
                }
                else
                {
                    //Std UC Configurator installation
                    sInstallFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\MileDex\PanelView Component DesignStation\PVcRuntime";
                }
            }

            return sInstallFolder;
        }

       
    }
}
