using System;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32;

namespace ZalveLia.Opc.ProductInfo.RegistryProvider
{
    internal static class RegistryHandler
    {

        /// <summary>
        /// Reads the string value of a key.
        /// </summary>
        /// <param name="root">The root hive key.</param>
        /// <param name="registryKeyname">Name of the registry key.</param>
        /// <param name="registryValueName">Name of the registry value.</param>
        /// <param name="defaultValue">If the key is missing this is the return value (can be null).</param>
        /// <returns>The value of the key (or the <paramref name="defaultValue"/> if not found).</returns>
        public static object ReadRegistryValue(RegistryKey root, string registryKeyname,
            string registryValueName, object defaultValue)
        {
            // When the key name is null or empty, or the key cannot be opened, the default is
            // returned unchanged.
            object success = defaultValue;
            RegistryKey key = null;
            if (!string.IsNullOrEmpty(registryKeyname))
            {
                key = OpenSubKeyRecursive(root, registryKeyname, false);
            }
            if (key != null)
            {
                try
                {
                    // A null default uses the one-argument overload, so a missing value yields
                    // null.
                    success = defaultValue != null ? key.GetValue(registryValueName, defaultValue) : key.GetValue(registryValueName);
                }
                finally
                {
                    // Opened keys hold native handles, so the key is closed even when GetValue
                    // throws.
                    key.Close();
                }
            }

            return success;
        }

        /// <summary>
        /// Opens the sub key (recursively) by supporting using key\subkey\subkey.
        /// </summary>
        /// <param name="root">The registry root.</param>
        /// <param name="registryKeyName">The string key.</param>
        /// <param name="writable">if set to <c>true</c> the returned key can be written on.</param>
        /// <returns>The regsitry sub key or null if it does not exist.</returns>
        public static RegistryKey OpenSubKeyRecursive(RegistryKey root, string registryKeyName, bool writable)
        {
            RegistryKey outKey = null;
            // Walks the path one segment at a time, reusing the last opened key as parent for the
            // next.
            while (registryKeyName.IndexOf(@"\", StringComparison.CurrentCulture) != -1)
            {
                string subKeyName = registryKeyName.Substring(0, registryKeyName.IndexOf(@"\", StringComparison.CurrentCulture));
                // Empty segments from doubled or leading backslashes are skipped, so "A\\B" opens
                // A then B.
                if (!string.IsNullOrEmpty(subKeyName))
                {
                    outKey = outKey == null ? root.OpenSubKey(subKeyName, writable) : outKey.OpenSubKey(subKeyName, writable);
                }
                // A missing segment stops the walk and the method returns null.
                if (outKey == null)
                {
                    break;
                }
                // Only intermediate keys are reassigned without being closed; the caller closes
                // the returned key.
                registryKeyName = registryKeyName.Substring(registryKeyName.IndexOf(@"\", StringComparison.CurrentCulture) + 1);
            }
            // A name with no backslash leaves outKey null and returns null, so a top-level key
            // under root is never opened.
            if (outKey != null && !string.IsNullOrEmpty(registryKeyName))
            {
                outKey = outKey.OpenSubKey(registryKeyName, writable);
            }
            return outKey;
        }

    }
}
