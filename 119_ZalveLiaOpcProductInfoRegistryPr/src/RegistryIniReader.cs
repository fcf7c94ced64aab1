/*
 * Reads the Registry entry of the PRODUCT section in an INI file through the Win32
 * GetPrivateProfileString call, and returns it prefixed with SOFTWARE\. A missing file, an empty
 * path or an absent entry each throws.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalveLia.Opc.ProductInfo.RegistryProvider
{
    static class NativeMethods
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileString(
          string section,
          string key,
          string def,
          StringBuilder retVal,
          int size,
          string filePath);
    }

    static class RegistryIniReader
    {
        internal static string ReadRegistrySubKey(string registryFilePath)
        {
            if (string.IsNullOrEmpty(registryFilePath))
            {
                throw new ArgumentNullException(nameof(registryFilePath));
            }

            if (!File.Exists(registryFilePath))
            {
                throw new FileNotFoundException(registryFilePath);
            }

            var result = new StringBuilder(255);
            // A missing or empty entry copies zero characters and is treated as invalid data;
            // longer values are cut to fit the buffer.
            if (NativeMethods.GetPrivateProfileString("PRODUCT", "Registry", "", result, 255, registryFilePath) <= 0)
            {
                throw new InvalidDataException(registryFilePath);
            }

            // For example, an entry Vendor\App yields SOFTWARE\Vendor\App.
            return $"SOFTWARE\\{result}";
        }
    }
}
