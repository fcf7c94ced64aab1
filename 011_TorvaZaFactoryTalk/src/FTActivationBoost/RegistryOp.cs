/*
 * Wraps HKLM access for value reads, key existence checks, typed writes, subtree deletes and
 * subkey listing. Every operation works relative to one base key chosen at construction:
 * Registry.LocalMachine by default, or the 64-bit view on request. HKLMRead, HKLMWrite,
 * HKLMRecursiveDelete and HKLMGetSubKeyNames close the subkeys they open before returning.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Security.AccessControl;



namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    public class RegistryOp : IRegistryOp
    {
        private readonly RegistryKey hklm;

        public RegistryOp()
             : this(false)
        {

        }

        public RegistryOp(bool use64BitRegistryView)
        {
            // Registry.LocalMachine uses the process's own view, so a 32-bit process sees the
            // redirected 32-bit keys unless true is passed.
            hklm = use64BitRegistryView ? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64) : Registry.LocalMachine;
        }

        /// <summary>
        /// Returns null when the key is missing; GetValue likewise returns null when the value is
        /// missing.
        /// </summary>
        public object HKLMRead(string keyPath, string valueName)
        {
            RegistryKey subKey = null;

            try
            {
                subKey = hklm.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadSubTree);

                if (subKey == null)
                {
                    return null;
                }

                return subKey.GetValue(valueName);
            }
            finally
            {
                if (subKey != null)
                {
                    subKey.Close();
                }
            }
        }

        public bool DoesHKLMKeyExist(string keyPath)
        {
            RegistryKey subKey = hklm.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadSubTree);

            return subKey != null;
        }


        /// <summary>
        /// With noCreate, only an existing key is opened for writing, and a 64-bit OS gets a second
        /// try in the 64-bit view. Otherwise CreateSubKey creates any missing keys along the path.
        /// If no key results, an Exception with message "nullreturn" is thrown.
        /// </summary>
        public void HKLMWrite(string keyPath, string valueName, string value, string kind, bool noCreate)
        {
            RegistryKey subKey = null;

            try
            {
                if (noCreate)
                {
                    subKey = hklm.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.WriteKey);

                    if (subKey == null && Environment.Is64BitOperatingSystem)
                    {
                        var hklm64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                        subKey = hklm64.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.WriteKey);
                    }
                }
                else
                {
                    subKey = hklm.CreateSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }

                if (subKey == null)
                {
                    throw new Exception("nullreturn");
                }

                switch (kind)
                {
                    case "REG_SZ":
                        subKey.SetValue(valueName, value, RegistryValueKind.String);
                        break;
                    case "REG_DWORD":
                        // The result is discarded. The call only rejects text that is not an
                        // unsigned 32-bit number, such as "-1" or "abc", before anything is
                        // written.
                        Convert.ToUInt32(value);
                        subKey.SetValue(valueName, value, RegistryValueKind.DWord);
                        break;
                    default:
                        // Only the exact strings "REG_SZ" and "REG_DWORD" are accepted.
                        throw new ArgumentException("Unexpected value type.");
                }
            }
            finally
            {
                if (subKey != null)
                {
                    subKey.Close();
                }
            }
        }

        public void HKLMRecursiveDelete(string keyPath)
        {
            if (keyPath == null)
            {
                throw new ArgumentNullException();
            }

            // The path splits at its last backslash, so "A\B\C" gives parent "A\B" and child "C".
            // A path with no backslash, or one only at index 0, returns without deleting anything.
            int pos = keyPath.LastIndexOf('\\');

            if (pos < 1)
            {
                return;
            }

            string parentKeyPath = keyPath.Substring(0, pos);

            if (parentKeyPath.Length < 1)
            {
                return;
            }

            string childKeyPath = keyPath.Substring(pos + 1);

            try
            {
                // Opening requires only Delete rights on the parent, and a missing parent is
                // skipped.
                using (RegistryKey parentKey = hklm.OpenSubKey(parentKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.Delete))
                {
                    if (null != parentKey)
                    {
                        // DeleteSubKeyTree throws ArgumentException when the child does not exist;
                        // the catch below turns that case into a no-op.
                        parentKey.DeleteSubKeyTree(childKeyPath);
                    }
                }
            }
            catch (ArgumentException)
            {
            }
        }

        /// <summary>
        /// Returns an empty list when the key is missing. The names are copied into a list before
        /// the key is disposed.
        /// </summary>
        public IEnumerable<string> HKLMGetSubKeyNames(string keyPath)
        {
            List<string> subKeyNames = new List<string>();

            using (RegistryKey key = hklm.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey))
            {
                if (key != null)
                {
                    subKeyNames.AddRange(key.GetSubKeyNames());
                }
            }

            return subKeyNames;
        }
    }
}
