using System;
using System.Windows;

using Microsoft.Win32;
using UtilityViewModelBase;

namespace SdCardUtilityToolBase
{
    /// <summary>
    /// The control flash class.
    /// </summary>
    public class ControlFlash
    {
        /// <summary>
        /// Gets the ControlFlash path.
        /// </summary>
        public string ControlFlashPath
        {
            get; private set;
        }
      
        /// <summary>
        /// Checks whether control flash is installed and exits when it is not.
        /// </summary>
        public void IsControlFlashInstalled()
        {
            // On failure this ends the process, so it returns only when ControlFlashPath has been
            // set.
            if (!GetControlFlashPath())
            {                
                ShowUninstallationdMessage();
            }
        }

        /// <summary>
        /// Show uninstallation info and exit.
        /// </summary>
        private void ShowUninstallationdMessage()
        {
            MessageBox.Show(SdCardUtilityToolBaseResx.Message, SdCardUtilityToolBaseResx.Caption, MessageBoxButton.OK, MessageBoxImage.Hand);
            // Exit code 0 is used even though the tool could not start.
            Environment.Exit(0);
        }

        /// <summary>
        /// Get ControlFash path from registry.
        /// </summary>
        /// <returns>Returns if gets ControlFash path successfully</returns>
        private bool GetControlFlashPath()
        {
            var exeName = "ControlFLASH";
            var value = "Path";
            var regPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + exeName + ".exe";
            // Read-only lookup of the App Paths entry under HKLM; on a 64-bit system a 32-bit
            // process sees the redirected view.
            var localKey = Registry.LocalMachine.OpenSubKey(regPath, false);
            if (localKey == null)
            {
                return false;
            }

            var obj = localKey.GetValue(value);
            if (obj == null)
            {
                return false;
            }

            // Stored as is; callers append a relative folder to it directly, so it must end with a
            // path separator for the joined path to resolve.
            ControlFlashPath = obj.ToString();
            return true;
        }
    }
}
