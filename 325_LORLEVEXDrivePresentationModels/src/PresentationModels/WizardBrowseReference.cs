using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using LORLEVEX.Utilities;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Represents a reference to the DLL belonging to wizard browser
    /// </summary>
    public class WizardBrowseReference
    {
        /// <summary>
        /// WizardBrowse reference to the IWizardBrowser object if it can be found.
        /// </summary>
        private static IWizardBrowser m_wizardBrowser;

        /// <summary>
        /// Initializes static members of the <see cref="WizardBrowseReference"/> class.
        /// </summary>
        static WizardBrowseReference()
        {
            // Any failure in this block leaves m_wizardBrowser null, and GetWizardBrowser then
            // returns null instead of throwing.
            try
            {
                string wizardBrowserPath;

                // 32 bit operating systems will have IntPtr.Size == 4, 64 bit will have IntPtr.Size == 8
                // A 32-bit process running on a 64-bit system will have IntPtr.Size == 4 but 
                //  "C:\\Program Files (x86)" != null
                // A 64-bit process running on a 64-bit system will have IntPtr.Size == 8 but 
                //  "C:\\Program Files (x86)" == null
                bool is64BitOperatingSystem = IntPtr.Size == 8 || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"));
                // A missing registry key, missing value or bad URI throws here and falls through
                // to the fixed install path below.
                try
                {
                    object subRegisteredObject;

                    // This works around the fact that that RSLinx supports both 32-bit and 64-bit
                    // Common folder files, while explorer will always return the 32-bit version the registry
                    // based on this logic, it should find the location of the 64 or 32-bit version
                    // based on the OS
                    if (is64BitOperatingSystem)
                    {
                        subRegisteredObject =
                            Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Classes\\CLSID\\{60BA0D4C-B8AF-11D3-9495-0060B0F8E92E}\\InprocServer32", false).GetValue("CodeBase");
                    }
                    else
                    {
                        subRegisteredObject = 
                            Registry.LocalMachine.OpenSubKey("SOFTWARE\\Classes\\CLSID\\{60BA0D4C-B8AF-11D3-9495-0060B0F8E92E}\\InprocServer32", false).GetValue("CodeBase");
                    }

                    // The registry CodeBase value is a file URI; LocalPath turns it into a plain
                    // file system path.
                    Uri subRegisteredUri = new Uri((string)subRegisteredObject);
                    wizardBrowserPath = subRegisteredUri.LocalPath;
                }
                catch
                {
                    // Uses the 32-bit Program Files folder on 64-bit systems, matching the
                    // Wow6432Node key read above.
                    if (is64BitOperatingSystem)
                    {
                        wizardBrowserPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                    }
                    else
                    {
                        wizardBrowserPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    }

                    wizardBrowserPath += "\\Fenlevio Automation\\Common\\Wizards\\GalroLia.dll";
                }

                var fileInfo = new FileInfo(wizardBrowserPath);
                // Only the directory of the helper DLL is used; the managed wizard browser
                // assembly must sit beside it.
                var wizardBrowserAssembly = Assembly.LoadFrom(fileInfo.DirectoryName + "\\LORLEVEX.WizardBrowser.dll");
                m_wizardBrowser = (IWizardBrowser)Activator.CreateInstance(wizardBrowserAssembly.GetType("LORLEVEX.WizardBrowser.CoWizardBrowseUDC4"));
            }
            catch
            {
            }
        }

        /// <summary>
        /// GetWizardBrowser method to return a new instance of a wizardBrowser object.
        /// </summary>
        /// <returns>An instance of a WizardBrowser object.</returns>
        public static IWizardBrowser GetWizardBrowser()
        {
            // Null when the static load failed, so callers must handle a null return.
            if (m_wizardBrowser.IsNotNull())
            {
                // Each call hands back a fresh browser built by the loaded instance, not the
                // cached object itself.
                return m_wizardBrowser.CreateNewBrowser();
            }
            else
            {
                return null;
            }
        }
    }
}
