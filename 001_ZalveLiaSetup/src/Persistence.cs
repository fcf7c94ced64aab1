/*
 * Finds and reads the appSettings section of the .config file that belongs to whichever assembly
 * calls in, and picks two folders for persisted settings. Each public method first records its
 * caller through SetCallingAssembly, and the private helpers build the config path from that
 * recorded assembly's CodeBase. ReadConfig parses the file into a dictionary, and the bool and
 * string-list readers build on it, optionally throwing for a missing file or key. The all-users
 * folder comes from a registry value under Acf.RegistryRootKeyname and the current-user folder
 * from SpecialPath.UserMyDocumentFolder. Each is used only after a create-and-delete write probe
 * succeeds, otherwise the temp folder is used, and the answer is cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Xml;
using Microsoft.Win32;

namespace ZalveLia.Setup
{
    public static class Persistence
    {
        /// <summary>
        /// Registry value name read under Acf.RegistryRootKeyname for the all-users folder.
        /// </summary>
        private const string REGISTRY_PERSISTENCE_PATH = @"APPDATAFOLDER";
        private const string FOLDER_NAME_PACKAGES_TO_LOAD = "PackagesToLoad";
        private const string FILE_EXTENSION_CONFIG = ".config";
        private const string NODE_NAME = "appSettings";

        public const string PERSISTENCE_FOLDER_NAME = "AcpPersistence";
        public const string PERSISTENCE_FILE_EXTENSION = ".acpsettings";

        private static string _allUsersPersistencePath;
        private static string _currentUserPersistencePath;

        /// <summary>
        /// Shared state that every public entry point sets and the private helpers read. It is
        /// never cleared, so the last outside caller decides which config file the helpers use.
        /// </summary>
        private static Assembly _currentCallingAssembly;

        public static string AllUsersGlobalPersistencePath
        {
            get
            {
                return _allUsersPersistencePath ?? GetAllUsersGlobalPersistencePath();
            }
        }

        public static string CurrentUserGlobalPersistencePath
        {
            get
            {
                return _currentUserPersistencePath ?? GetCurrentUserAccountGlobalPersistencePath();
            }
        }

        public static IDictionary ReadConfig()
        {
            // This method is also called from within this assembly, for example by the bool and
            // list readers. SetCallingAssembly ignores those calls, so the outside caller recorded
            // earlier stays in place.
            SetCallingAssembly(Assembly.GetCallingAssembly());
            string appCodeBase = _currentCallingAssembly.CodeBase + FILE_EXTENSION_CONFIG;

            try
            {
                using (XmlTextReader reader = new XmlTextReader(appCodeBase))
                {
                    // Clearing both resolvers stops the reader and the document from fetching DTDs
                    // or other external resources the file refers to.
                    reader.XmlResolver = null;
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(reader);
                    // Matching elements come back in document order. The first appSettings element
                    // is turned into a key/value dictionary by DictionarySectionHandler, and any
                    // later ones are ignored.
                    XmlNodeList nodeList = doc.GetElementsByTagName(NODE_NAME);

                    foreach (XmlNode node in nodeList)
                    {
                        if (string.Equals(node.LocalName, NODE_NAME, StringComparison.Ordinal))
                        {
                            DictionarySectionHandler handler = new DictionarySectionHandler();
                            return (IDictionary)handler.Create(null, null, node);
                        }
                    }
                }
            }
            catch (ArgumentException argEx)
            {
                System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", appCodeBase, argEx);
            }
            catch (IOException ioEx)
            {
                System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", appCodeBase, ioEx);
            }
            catch (InvalidOperationException invOpEx)
            {
                System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", appCodeBase, invOpEx);
            }
            catch (UriFormatException uriEx)
            {
                System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", appCodeBase, uriEx);
            }
            catch (XmlException xmlEx)
            {
                System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", appCodeBase, xmlEx);
            }

            // Null means there was no appSettings element or one of the caught read or parse
            // errors occurred; other exception types propagate to the caller.
            return null;
        }

        public static string GetConfigFilePath()
        {
            SetCallingAssembly(Assembly.GetCallingAssembly());
            return GetCallingAssemblyConfigPath();
        }

        /// <summary>
        /// Tests the local file path derived from CodeBase, not the URI itself.
        /// </summary>
        public static bool VerifyIfConfigFileExists()
        {
            SetCallingAssembly(Assembly.GetCallingAssembly());

            return File.Exists(GetCallingAssemblyConfigPath());
        }

        public static bool GetBoolKeyFromConfig(string keyName)
        {
            SetCallingAssembly(Assembly.GetCallingAssembly());
            return GetBoolKeyFromConfigInternal(keyName, false);
        }

        public static bool GetBoolKeyFromConfig(string keyName, bool throwExceptionOnError)
        {
            SetCallingAssembly(Assembly.GetCallingAssembly());
            return GetBoolKeyFromConfigInternal(keyName, throwExceptionOnError);
        }

        /// <summary>
        /// A missing file gives false or FileNotFoundException, and a missing key gives false or
        /// KeyNotFoundException. A value that bool.TryParse rejects, such as yes or 1, gives false,
        /// while True and false parse regardless of case.
        /// </summary>
        private static bool GetBoolKeyFromConfigInternal(string keyName, bool throwExceptionOnError)
        {
            bool returnedValue = false;

            if (VerifyIfConfigFileExists())
            {
                IDictionary configDictionary = ReadConfig() ?? new Hashtable();
                // ReadConfig can return null here if the file exists but has no appSettings
                // section or fails to parse; that is treated as an empty section.
                if (!configDictionary.Contains(keyName))
                {
                    if (throwExceptionOnError)
                    {
                        throw new KeyNotFoundException("Key " + keyName + " not found in configuration file.");
                    }
                }

                if (configDictionary.Contains(keyName) && !bool.TryParse(configDictionary[keyName].ToString(), out returnedValue))
                {
                    returnedValue = false;
                }
            }
            else
            {
                if (throwExceptionOnError)
                {
                    throw new FileNotFoundException("Configuration file " + GetCallingAssemblyConfigPath() + " not found.");
                }
            }

            return returnedValue;
        }

        public static IEnumerable<string> GetStringListKeyFromConfig(string keyName)
        {
            SetCallingAssembly(Assembly.GetCallingAssembly());
            return GetStringListKeyFromConfigInternal(keyName, ';', false);
        }

        public static IEnumerable<string> GetStringListKeyFromConfig(string keyName, char delimiter)
        {
            SetCallingAssembly(Assembly.GetCallingAssembly());
            return GetStringListKeyFromConfigInternal(keyName, delimiter, false);
        }

        public static IEnumerable<string> GetStringListKeyFromConfig(string keyName, char delimiter, bool throwExceptionOnError)
        {
            SetCallingAssembly(Assembly.GetCallingAssembly());
            return GetStringListKeyFromConfigInternal(keyName, delimiter, throwExceptionOnError);
        }

        /// <summary>
        /// Example with the default ';': a;b;;c yields a, b, an empty string and c, because entries
        /// are neither trimmed nor dropped. A missing file or key yields an empty list unless
        /// throwExceptionOnError is set.
        /// </summary>
        private static IEnumerable<string> GetStringListKeyFromConfigInternal(string keyName, char delimiter, bool throwExceptionOnError)
        {
            IEnumerable<string> returnedValue = new List<string>();
            if (VerifyIfConfigFileExists())
            {
                IDictionary configDictionary = ReadConfig() ?? new Hashtable();
                if (!configDictionary.Contains(keyName))
                {
                    if (throwExceptionOnError)
                    {
                        throw new KeyNotFoundException("Key " + keyName + " not found in configuration file.");
                    }
                }

                if (configDictionary.Contains(keyName))
                {
                    string stringList = configDictionary[keyName].ToString();
                    // The key is stored as an object, so ToString is used before splitting.
                    returnedValue = stringList.Split(delimiter);
                }
            }
            else
            {
                if (throwExceptionOnError)
                {
                    throw new FileNotFoundException("Configuration file " + GetCallingAssemblyConfigPath() + " not found.");
                }
            }

            return returnedValue;
        }

        /// <summary>
        /// Skipping this assembly keeps the outside caller that a public method recorded, even when
        /// that method's helpers call other public methods.
        /// </summary>
        private static void SetCallingAssembly(Assembly callingAssembly)
        {
            if (callingAssembly != Assembly.GetExecutingAssembly())
            {
                _currentCallingAssembly = callingAssembly;
            }
        }

        /// <summary>
        /// Computed once: the registry value is used only if it names an existing directory that
        /// passes the write probe; otherwise Path.GetTempPath is used.
        /// </summary>
        private static string GetAllUsersGlobalPersistencePath()
        {
            if (string.IsNullOrEmpty(_allUsersPersistencePath))
            {
                bool useTempPath = true;
                string allUsersPersistencePath = RegistryUtility.ReadRegistryString(Acf.RegistryRootKeyname, REGISTRY_PERSISTENCE_PATH);

                if (!string.IsNullOrEmpty(allUsersPersistencePath) && Directory.Exists(allUsersPersistencePath))
                {
                    try
                    {
                        // Random names are drawn again until one is unused, so the probe never
                        // opens or deletes an existing file. ReadWrite access with FileShare.None
                        // requires full write rights.
                        string fullPath = Path.Combine(allUsersPersistencePath, Path.GetRandomFileName());
                        while (File.Exists(fullPath))
                        {
                            fullPath = Path.Combine(allUsersPersistencePath, Path.GetRandomFileName());
                        }
                        FileStream fileStream = File.Open(fullPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                        fileStream.Dispose();
                        File.Delete(fullPath);
                        useTempPath = false;
                    }
                    catch (ArgumentException argEx)
                    {
                        System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", REGISTRY_PERSISTENCE_PATH, argEx);
                    }
                    catch (PathTooLongException pathTooLongEx)
                    {
                        System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", REGISTRY_PERSISTENCE_PATH, pathTooLongEx);
                    }
                    catch (DirectoryNotFoundException dirNotFoundEx)
                    {
                        System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", REGISTRY_PERSISTENCE_PATH, dirNotFoundEx);
                    }
                    catch (IOException ioEx)
                    {
                        System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", REGISTRY_PERSISTENCE_PATH, ioEx);
                    }
                    catch (UnauthorizedAccessException uaEx)
                    {
                        System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", REGISTRY_PERSISTENCE_PATH, uaEx);
                    }
                    catch (NotSupportedException nsEx)
                    {
                        System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}", REGISTRY_PERSISTENCE_PATH, nsEx);
                    }
                }

                // The temp fallback is cached too, so a folder created or made writable later is
                // not picked up during this process.
                _allUsersPersistencePath = useTempPath ? Path.GetTempPath() : allUsersPersistencePath;
            }

            return _allUsersPersistencePath;
        }

        private static string GetCurrentUserAccountGlobalPersistencePath()
        {
            if (string.IsNullOrEmpty(_currentUserPersistencePath))
            {
                bool useTempPath = true;
                // UserMyDocumentFolder gives the user's Personal folder, with SpecialPath's own
                // fallbacks when it is unavailable.
                string currentUserPersistencePath = SpecialPath.UserMyDocumentFolder;

                if (!string.IsNullOrEmpty(currentUserPersistencePath) && Directory.Exists(currentUserPersistencePath))
                {
                    try
                    {
                        string fullPath = Path.Combine(currentUserPersistencePath, Path.GetRandomFileName());
                        while (File.Exists(fullPath))
                        {
                            fullPath = Path.Combine(currentUserPersistencePath, Path.GetRandomFileName());
                        }
                        FileStream fileStream = File.Open(fullPath, FileMode.OpenOrCreate, FileAccess.ReadWrite,
                                                          FileShare.None);
                        fileStream.Dispose();
                        File.Delete(fullPath);
                        useTempPath = false;
                    }
                    catch (ArgumentException argEx)
                    {
                        System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}",
                            REGISTRY_PERSISTENCE_PATH, argEx);
                    }
                    catch (PathTooLongException pathTooLongEx)
                    {
                        System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}",
                            REGISTRY_PERSISTENCE_PATH, pathTooLongEx);
                    }
                    catch (DirectoryNotFoundException dirNotFoundEx)
                    {
                        System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}",
                            REGISTRY_PERSISTENCE_PATH, dirNotFoundEx);
                    }
                    catch (IOException ioEx)
                    {
                        System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}",
                            REGISTRY_PERSISTENCE_PATH, ioEx);
                    }
                    catch (UnauthorizedAccessException uaEx)
                    {
                        System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}",
                            REGISTRY_PERSISTENCE_PATH, uaEx);
                    }
                    catch (NotSupportedException nsEx)
                    {
                        System.Diagnostics.Trace.TraceError("Exception during read of {0}: {1}",
                            REGISTRY_PERSISTENCE_PATH, nsEx);
                    }
                }

                _currentUserPersistencePath = useTempPath ? Path.GetTempPath() : currentUserPersistencePath;
            }

            return _currentUserPersistencePath;
        }

        private static string GetCallingAssemblyConfigPath()
        {
            string appCodeBase = _currentCallingAssembly.CodeBase + FILE_EXTENSION_CONFIG;
            Uri appFullPath = new Uri(appCodeBase);
            if (!string.IsNullOrEmpty(appFullPath.LocalPath))
            {
                return Uri.UnescapeDataString(appFullPath.LocalPath);
            }

            return _currentCallingAssembly.Location;
        }
    }
}
