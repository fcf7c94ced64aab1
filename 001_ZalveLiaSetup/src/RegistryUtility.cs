using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace ZalveLia.Setup
{
    ///<summary>
    /// Provides method for working with the registry.
    /// </summary>
    public static class RegistryUtility
    {
        /// <summary>
        /// Read the serialized registry path from registry, and expands all embedded environment variables
        /// if the requested value is found.
        /// </summary>
        /// <param name="registryKeyname">The registry keyname.</param>
        /// <param name="registryValueName">The registry value name.</param>
        /// <returns>Expanded path.</returns>
        public static string ReadRegistryPath(string registryKeyname, string registryValueName)
        {
            // Passing null as the default keeps "not found" apart from a stored empty string, so
            // only values that exist get expanded.
            string path = ReadRegistryString(registryKeyname, registryValueName, null);

            if (path != null)
            {
                // Expands %NAME% tokens with the current process environment. Unknown names are
                // left as they are.
                path = Environment.ExpandEnvironmentVariables(path);
            }

            return path;
        }

        /// <summary>
        /// Read the serialized registry string in HKLM (LocalMachine) registry hive.
        /// </summary>
        /// <param name="registryKeyname">The registry keyname.</param><param name="registryValueName">The registry value name.</param>
        /// <returns>registry string</returns>
        public static string ReadRegistryString(string registryKeyname, string registryValueName)
        {
            return ReadRegistryString(registryKeyname, registryValueName, null);
        }

        /// <summary>
        /// Read the serialized registry string in HKLM (LocalMachine) registry hive.
        /// </summary>
        /// <param name="registryKeyname">The registry keyname.</param><param name="registryValueName">The registry value name.</param><param name="defaultValue">default value in case registry key or value is not found.</param>
        /// <returns>registry string or default value if not found in registry.</returns>
        public static string ReadRegistryString(string registryKeyname, string registryValueName, string defaultValue)
        {
            // This cast throws InvalidCastException if the stored value is not a string, for
            // example a DWORD or a multi-string.
            return (string)ReadRegistryValue(__VsLocalRegistryRootHandle.RegHandle_LocalMachine,
                registryKeyname, registryValueName, defaultValue);
        }

        /// <summary>
        /// Opens a registry subkey recursively.
        /// </summary>
        /// <param name="registryKeyName">Name of the registry key.</param>
        /// <returns>opened registry subkey recursively.</returns>
        public static RegistryKey OpenSubKeyRecursive(string registryKeyName)
        {
            return OpenSubKeyRecursive(__VsLocalRegistryRootHandle.RegHandle_LocalMachine, registryKeyName, false);
        }

        /// <summary>
        /// Writes the given registry value for the root and registry key name provided.
        /// </summary>
        /// <param name="root">Registry root to write to.</param>
        /// <param name="registryKeyname">Registry keyname to write to.</param>
        /// <param name="registryValueName">Registry value name to write to.</param>
        /// <param name="value">Value to save.</param>
        [CLSCompliant(false)]
        public static void WriteRegistryValue(__VsLocalRegistryRootHandle root, string registryKeyname,
            string registryValueName, object value)
        {
            RegistryKey keyToWriteValueTo = null;

            if(!String.IsNullOrEmpty(registryKeyname))
            {
                // The key is opened writable. Writing fails silently if the key does not exist,
                // because keys are never created here.
                keyToWriteValueTo = OpenSubKeyRecursive(root, registryKeyname, true);
            }
            
            // A null key, from an empty name or a missing path, means nothing is written and no
            // error is raised.
            if(keyToWriteValueTo != null)
            {
                try
                {
                    // Permission, disposal and I/O failures are dropped, so the caller cannot tell
                    // whether the value was stored.
                    keyToWriteValueTo.SetValue(registryValueName, value);
                }
                catch (System.Security.SecurityException)
                {
                    // Write no permission no opt...
                }
                catch(ObjectDisposedException)
                {
                    // Do nothing.
                }
                catch(System.IO.IOException)
                {
                    // Do nothing.
                }
                catch(UnauthorizedAccessException)
                {
                    // Do nothing.
                }
                finally
                {
                    // Closes the key whether or not the write succeeded, so the handle is released
                    // on every path.
                    keyToWriteValueTo.Close();
                }
            }
        }

        /// <summary>
        /// Opens a registry subkey recursively.
        /// </summary>
        /// <param name="root">The 32-bit or 64-bit registry hive.</param>
        /// <param name="registryKeyName">Name of the registry key.</param>
        /// <param name="writable">Indicates whether key will be writable true or not false.</param>
        /// <returns>opened registry subkey recursively.</returns>
        [CLSCompliant(false)]
        public static RegistryKey OpenSubKeyRecursive(__VsLocalRegistryRootHandle root, string registryKeyName, bool writable)
        {
            RegistryKey returnedSubKey = null;

            // Parse sub string until IndexOf '\' == -1.
            string keyFragment;
            string subKeyName = registryKeyName;
            // Walks the path one segment at a time, opening each level from the previous key. For
            // "A\B\C" it opens A, then B under A, and leaves "C" for the final open below. Only
            // '\' separates levels, so "A/B" is one name.
            while (subKeyName.IndexOf(@"\", StringComparison.CurrentCulture) != -1)
            {
                // Keys opened at middle levels are replaced by the next level and are never closed
                // here. Only the key returned to the caller is closed by it.
                keyFragment = subKeyName.Substring(0, subKeyName.IndexOf(@"\", StringComparison.CurrentCulture));
                // An empty segment, as from a doubled or leading backslash, is skipped, and the
                // walk carries on from the key already opened.
                if (!String.IsNullOrEmpty(keyFragment))
                {
                    try
                    {
                        // Any root other than CurrentUser, including unknown values, reads from
                        // LocalMachine.
                        switch (root)
                        {
                            case __VsLocalRegistryRootHandle.RegHandle_CurrentUser:
                                returnedSubKey = (returnedSubKey == null) ?
                                    Registry.CurrentUser.OpenSubKey(keyFragment, writable) :
                                    returnedSubKey.OpenSubKey(keyFragment, writable);
                                break;

                            case __VsLocalRegistryRootHandle.RegHandle_LocalMachine:
                            default:
                                returnedSubKey = (returnedSubKey == null) ?
                                    Registry.LocalMachine.OpenSubKey(keyFragment, writable) :
                                    returnedSubKey.OpenSubKey(keyFragment, writable);
                                break;
                        }
                    }
                    catch (ArgumentException)
                    {
                        // Do nothing.
                    }
                    catch (ObjectDisposedException)
                    {
                        // Do nothing.
                    } 
                    catch (System.Security.SecurityException)
                    {
                        // Do nothing.
                    }
                }

                // If the current returned key is null, return this as the answer.
                if (returnedSubKey == null)
                {
                    // A missing or unreadable level stops the walk, and the method returns null
                    // instead of opening deeper keys from the wrong parent.
                    break;
                }

                // Continue the recursive loop
                subKeyName = subKeyName.Substring(subKeyName.IndexOf(@"\", StringComparison.CurrentCulture) + 1);
            }

            // Return last subkey name value.
            if ((returnedSubKey != null) && (!String.IsNullOrEmpty(subKeyName)))
            {
                try
                {
                    // The last segment is opened only when something remains after the final
                    // backslash. A path ending in '\' returns the key for the level before it.
                    returnedSubKey = returnedSubKey.OpenSubKey(subKeyName, writable);
                }
                catch(ArgumentException)
                {
                    // Do nothing.
                }
                catch(ObjectDisposedException)
                {
                    // Do nothing.
                }
                catch(System.Security.SecurityException)
                {
                    // Do nothing.
                }
            }

            // Returns null when the path is absent, access is denied or the path is empty. Callers
            // must check for null and must close the key they get.
            return returnedSubKey;
        }

        /// <summary>
        /// Read the registry value in the given registry hive.
        /// </summary>
        /// <param name="root">The root.</param><param name="registryKeyname">The registry keyname.</param><param name="registryValueName">The registry value name.</param><param name="defaultValue">The default value.</param>
        /// <returns>
        /// registry or default value.
        /// </returns>
        [CLSCompliant(false)]
        public static object ReadRegistryValue(__VsLocalRegistryRootHandle root, string registryKeyname,
            string registryValueName, object defaultValue)
        {
            object registryObject = defaultValue;
            RegistryKey keyRetrieved = null;

            // An empty or null key name leaves the default in place without touching the registry.
            if (!String.IsNullOrEmpty(registryKeyname))
            {
                keyRetrieved = OpenSubKeyRecursive(root, registryKeyname, false);
            }
            
            if (keyRetrieved != null)
            {
                try
                {
                    // The default is also returned when the key exists but the value name does
                    // not.
                    registryObject = keyRetrieved.GetValue(registryValueName, defaultValue);
                }
                catch (System.Security.SecurityException)
                {
                    // Do nothing.. Read did not have permission. Let's return the default value then.
                }
                catch (ObjectDisposedException)
                {
                    // Do nothing.. Resource manager is already disposed. Let's return the default value then.
                }
                catch (System.IO.IOException)
                {
                    // Do nothing..
                }
                catch (UnauthorizedAccessException)
                {
                    // Do nothing..
                }
                finally
                {
                    keyRetrieved.Close();
                }
            }
            return registryObject;
        }

        /// <summary>
        /// Verify if software is installed.
        /// </summary>
        /// <param name="softwareName">Name of the software.</param>
        /// <param name="softwareVersion">The software version.</param>
        /// <returns> true if software is installed.
        /// </returns>
        public static bool IsSoftwareInstalled(string softwareName, string softwareVersion)
        {
            if (softwareName != null && softwareVersion != null)
            {
                const string registryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

                // Searches the machine-wide uninstall entries. When this key cannot be opened, key
                // is null and the loop below throws NullReferenceException.
                using (RegistryKey key = OpenSubKeyRecursive(registryKey))
                {
                    foreach (string subKeyName in key.GetSubKeyNames())
                    {
                        using (RegistryKey subKey = key.OpenSubKey(subKeyName))
                        {
                            try
                            {
                                // DisplayName must match exactly, including case, while
                                // DisplayVersion only has to start with the given text, ignoring
                                // case. With "2.1", both "2.1.0" and "2.10" match.
                                if (subKey != null && subKey.GetValue("DisplayName") != null &&
                                    subKey.GetValue("DisplayName").Equals(softwareName) &&
                                    subKey.GetValue("DisplayVersion") != null &&
                                    subKey.GetValue("DisplayVersion").ToString().StartsWith(softwareVersion, StringComparison.OrdinalIgnoreCase))
                                {
                                    // Returns at the first matching entry. Each using block still
                                    // disposes its keys on the way out.
                                    return true;
                                }
                            }
                            catch (System.Security.SecurityException)
                            {
                                // no op / try next key.
                            } 
                            catch (ObjectDisposedException)
                            {
                                // no op / try next key.
                            }
                            catch (UnauthorizedAccessException)
                            {
                                // no op / try next key.
                            }
                            catch (System.IO.IOException)
                            {
                                // no op / try next key.
                            }
                            catch (ArgumentNullException)
                            {
                                // NoOp!
                            }
                            catch (ArgumentException)
                            {
                                // no op / try next key.
                            }
                        }
                    }
                }
            }

            // Also reached when either argument is null.
            return false;
        }
    }
}
