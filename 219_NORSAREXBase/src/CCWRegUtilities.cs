using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using NORSAREX.Logger;

namespace NORSAREX.Base
{
    /// <summary>
    /// Reads values from the development environment's registry configuration and from the local
    /// machine hive.
    /// </summary>
    public static class CCWRegUtilities
    {
        private const string ProductVersionRegKey = "ProductVersion";

        /// <summary>
        /// Returns null when the ProductVersion value is absent or is not a string.
        /// </summary>
        public static string GetCCWProductVersion()
        {
            return GetVSRegistryValue(ProductVersionRegKey) as string;
        }

        //
        // Summary:
        //     Gets the registry value of specified item
        //
        // Parameters:
        //   name:
        //     The name of the item to get
        //
        // Returns:
        //     The value of the specified item; null if fail to get it.
        private static object GetVSRegistryValue(string name)
        {
            // Opens the environment's configuration root; a null key, or no environment to read
            // (a process outside the shell), yields null instead of throwing.
            try
            {
                using (RegistryKey key = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_Configuration))
                    return key?.GetValue(name);
            }
            catch (System.Exception ex)
            {
                LcLogger.Error(typeof(CCWRegUtilities).ToString(), "Read the environment registry failed. Message: " + ex.Message);
                return null;
            }
        }

        //
        // Summary:
        //     Gets the registry value of specified item
        //
        // Parameters:
        //   subkeyPath: the path of the subkey to get; ie: "SOFTWARE\Microsoft\VisualStudio\12.0_Config"
        //
        //   subkeyItemName: The name of the item to get from the subkey
        //
        // Returns:
        //     The value of the specified item; null if fail to get it.
        public static object GetLocalMachineRegistryValue(string subkeyPath, string subkeyItemName)
        {
            // Any exception while opening or reading is logged and turns into a null result. The
            // opened key is not disposed here.
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(subkeyPath, false);
                return key?.GetValue(subkeyItemName);
            }
            catch (System.Exception ex)
            {
                string message = string.Format("Read the registry from local machine failed. Message: {0}", ex.Message);
                LcLogger.Error(typeof(CCWRegUtilities).ToString(), message);
            }

            return null;
        }
    }
}
