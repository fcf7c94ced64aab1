/*
 * Opens a module help file, found by joining the profile folder and the help file name, with the
 * program the system associates with it.
 */
using System.Diagnostics;
using System.IO;
using SELDALOR.IOFramework.Globalization;
using System.Windows.Forms;
using System.ComponentModel;

namespace SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel
{
    public static class GenericModuleHelpLanucher
    {
        public static void OpenHelpFile(string profileFolderPath, string helpFileName)
        {
            // An empty or null help file name means there is no help to show.
            if (string.IsNullOrEmpty(helpFileName))
            {
                return;
            }

            string helpFilePath = Path.Combine(profileFolderPath, helpFileName);
            if (string.IsNullOrEmpty(helpFilePath))
            {
                return;
            }

            // A missing file is skipped silently.
            if (File.Exists(helpFilePath))
            {
                try
                {
                    Process.Start(helpFilePath);
                }
                catch (Win32Exception)
                {
                    // Raised when the associated program cannot be started.
                    MessageBox.Show(Resource.MissingAcrobatReaderErrorText);
                }
            }
        }
    }
}
