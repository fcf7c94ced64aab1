/*
 * Locates the ControlFLASH executable, first through Windows Installer products that share a fixed
 * upgrade code and then through the App Paths registry key. The public property runs the whole
 * lookup on every read, so nothing is cached and a later install or uninstall is picked up. Each
 * step returns an empty string rather than null when it finds nothing, so the caller can test both
 * results with string.IsNullOrEmpty.
 */
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// This class is used to get the control flash path on both 32/64-bits operating system.
    /// </summary>

    public class ControlFlashPathProvider : IControlFlashPathProvider
    {
        /// <summary>
        /// Holds a braced product-code GUID: 38 characters plus the terminating null.
        /// </summary>
        private const int _productCodeLength = 39;
        /// <summary>
        /// Starting capacity, in characters, for the install-location buffer, and the in/out length
        /// passed to MsiGetProductInfo.
        /// </summary>
        private const int _installDirectoryLength = 2048;
        private const string _installedpropertyInstalllocation = "InstallLocation";
        private const string _controlFlashUpgradeCode = "{A81E491C-E65B-4A62-AB91-C68E92794F26}";

        #region members

        public string ControlFlashExecutablePath
        {
            get
            {
                return GetControlFlashFullPath();
            }
        }
        #endregion

        #region member functions



        private string GetControlFlashExeFullPathThroughMSI()
        {
            var productCodeBuilder = new StringBuilder(_productCodeLength);

            var index = 0;
            // Enumerates related products by index from zero; the loop ends on the first result
            // other than Results.SUCCESS, including the end-of-list result.
            while (NativeMethods.MsiEnumRelatedProducts(_controlFlashUpgradeCode, 0, index, productCodeBuilder) ==
                   (uint)Results.SUCCESS)
            {
                var productCode = productCodeBuilder.ToString();
                // Reset for each product because MsiGetProductInfo overwrites the length argument
                // with the length it wrote.
                var installDirectoryLength = _installDirectoryLength;
                var installDirectoryBuilder = new StringBuilder(_installDirectoryLength);

                if (NativeMethods.MsiGetProductInfo(productCode, _installedpropertyInstalllocation,
                        installDirectoryBuilder, ref installDirectoryLength) ==
                    (int)Results.SUCCESS)
                {
                    var installLocation = installDirectoryBuilder.ToString();
                    // A product with an empty InstallLocation is skipped and enumeration moves on
                    // to the next index.
                    if (!string.IsNullOrEmpty(installLocation))
                    {
                        // The installed directory will be appended with the "ControlFLASH.exe"
                        return Path.Combine(installLocation, "ControlFLASH.exe");
                    }
                }

                index++;
            }
            return string.Empty;
        }

        private string GetControlFlashExeFullPathThroughRegistry()
        {
            RegistryKey key = null;
            const string keyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\ControlFLASH.exe";
            // Opened read-only; a missing key yields null, which falls through to the empty
            // result.
            using (key = Registry.LocalMachine.OpenSubKey(keyPath, false))
            {
                if (key != null)
                {
                    var installLocation = key.GetValue("path").ToString();
                    if (!string.IsNullOrEmpty(installLocation))
                    {
                        // The installed directory will be appended with the "ControlFLASH.exe"
                        return Path.Combine(installLocation, "ControlFLASH.exe");
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// This method is used to get the control flash full path
        /// </summary>
        private string GetControlFlashFullPath()
        {
            // The MSI lookup wins; the registry is read only when it yields nothing.
            var controlFlashPath = this.GetControlFlashExeFullPathThroughMSI();
            if (string.IsNullOrEmpty(controlFlashPath))
            {
                return this.GetControlFlashExeFullPathThroughRegistry();
            }
            else
            {
                return controlFlashPath;
            }
        }
        #endregion
        #region member variables

        #endregion
    }
}
