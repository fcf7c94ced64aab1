/*
 * Resolves the base registry key name from the product ini file and the application data path
 * stored under that key, and caches both in static fields. BaseISa5RegistryKeyname is filled on
 * first access from the REGISTRY/RegistryKey entry of the ini file. DiamondIniPath and
 * ReadRegistry depend on that key: they open it under HKEY_LOCAL_MACHINE one path segment at a
 * time and read a named value from it. Lookup failures are printed to the output window and leave
 * an empty or null result.
 */
namespace ZalveLia.ObviFen
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using ZalveLia.Acf.VsxBase.Utility;
    using ZalveLia.ObviFen.Globalization;
    using ZalveLia.Setup;
    using log4net;
    using Microsoft.Win32;

    /// <summary>
    /// Definition of the registry key.
    /// </summary>
    public static class Isa5Registry
    {
        #region Constant Fields 

        /// <summary>
        /// Name of the value under the base key whose folder, with "Bin" appended, becomes
        /// DiamondIniPath.
        /// </summary>
        private const string APPDATAFOLDERREGISTRYKEY = "APPDATAFOLDER"; // the documents folder
        #endregion Constant Fields 

        #region Fields 

        /// <summary>
        /// Null means not yet initialized; an empty string means initialization ran and is not
        /// repeated.
        /// </summary>
        private static string baseISa5RegistryKeyname;
        private static string diamondIniPath;

        #endregion Fields 

        #region Methods 

        /// <summary>
        /// Returns the number of characters copied, so 0 means the entry was missing or empty and
        /// the "" default was used.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        public static extern int GetPrivateProfileString(String section, String key, String def, StringBuilder retVal, int size, String filePath);
        #endregion Methods 

        #region Properties 

        public static string DiamondIniPath
        {
            get
            {
                // The initializer writes the field itself; its return value is not used here.
                if (diamondIniPath == null)
                    InitializeDiamondIniPath();

                return diamondIniPath;
            }
        }

        public static string BaseISa5RegistryKeyname
        {
            get
            {
                if (baseISa5RegistryKeyname == null)
                    InitializeBaseRegistryKeyname();

                return baseISa5RegistryKeyname;
            }
        }
        #endregion Properties 
        private static string InitializeDiamondIniPath()
        {
            diamondIniPath = String.Empty;

            // Abrindo a chave principal do ISa5
            RegistryKey regKey = null;
            // An empty base key name opens nothing, because OpenSubKeyRecursive returns null when
            // there is no backslash.
            regKey = OpenSubKeyRecursive(BaseISa5RegistryKeyname);

            // caminho do Projeto: para todos os projetos - alem das ferramentas que vamos fazer para ISa-V4 e ISa-V5 
            if (regKey != null)
            {
                diamondIniPath = (string)regKey.GetValue(APPDATAFOLDERREGISTRYKEY);
                if (diamondIniPath != null)
                {
                    // The property returns the field just read because it is no longer null, so
                    // "C:\Data" becomes "C:\Data\Bin"; the path is kept even when the folder is
                    // missing.
                    diamondIniPath = Path.Combine(DiamondIniPath, "Bin");
                    if (!Directory.Exists(diamondIniPath))
                    {
                        VsOutput.PrintToOutputWindow(DeviceManagement.RegistryKeyError + APPDATAFOLDERREGISTRYKEY);
                    }
                }
                else
                {
                    // The field is left null here, so the next property access runs the lookup
                    // again.
                    VsOutput.PrintToOutputWindow(DeviceManagement.RegistryKeyError + APPDATAFOLDERREGISTRYKEY);
                }
            }

            return diamondIniPath;
        }
        private static string InitializeBaseRegistryKeyname()
        {
            bool found = false;
            baseISa5RegistryKeyname = String.Empty;

            // processando a chave do arquivo ini
            string iniFilename = Acf.ProductIniPath;
            FileInfo fileInfo = new FileInfo(iniFilename);

            if (fileInfo.Exists)
            {
                StringBuilder strRegKey = new StringBuilder(255);

                // lendo as chaves de configuracao do arquivo Diamond.ini
                if (GetPrivateProfileString("REGISTRY", "RegistryKey", "", strRegKey, 255, fileInfo.FullName) > 0)
                {
                    baseISa5RegistryKeyname = strRegKey.ToString();
                    found = true;
                }
            }

            // if we did not find, show a message
            if (!found)
            {
                ILog log = log4net.LogManager.GetLogger(typeof(Isa5Registry));
                string message = string.Format(Authoring.MissingFile, iniFilename);
                log.Error(message);
                // The empty name stays cached, so ReadRegistry returns null from then on.
                VsOutput.PrintToOutputWindow(message);
            } // else: try to initialize the default key if it is invalid
            else if (RegistryUtility.OpenSubKeyRecursive(baseISa5RegistryKeyname) == null)
            {
                // The fallback key is used without checking that it exists.
                baseISa5RegistryKeyname = @"Software\ZalveLia\CAMObviFen\5.2";
            }

            return baseISa5RegistryKeyname;
        }

        /// <summary>
        /// Returns the named value under the base key with a trailing separator, e.g. "C:\Proj"
        /// becomes "C:\Proj\"; null when the key is empty, cannot be opened or lacks the value.
        /// </summary>
        public static string ReadRegistry(string registryKeyName)
        {
            string dir = null;
            RegistryKey regKey = null;
            if (!String.Equals(BaseISa5RegistryKeyname, String.Empty))
                regKey = OpenSubKeyRecursive(BaseISa5RegistryKeyname);
            if (regKey != null)
            {
                // caminho do Projeto: para todos os projetos - alem das ferramentas que vamos fazer para ISa-V4 e ISa-V5 
                dir = (string)regKey.GetValue(registryKeyName);
                if (dir != null)
                    if (!dir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                        dir += @"\";
            }
            return dir;

        }

        private static RegistryKey OpenSubKeyRecursive(string registryKeyName)
        {
            RegistryKey regKey = null;
            string remaining = registryKeyName;
            bool first = true;
            // For "Software\ZalveLia\CAMObviFen\5.2" the loop opens Software under
            // HKEY_LOCAL_MACHINE, then ZalveLia and CAMObviFen, and 5.2 is opened after the loop;
            // a missing segment keeps regKey null for the rest.
            while (remaining.IndexOf("\\") != -1)
            {
                string part = remaining.Substring(0, remaining.IndexOf("\\"));
                if (first)
                {
                    regKey = Registry.LocalMachine.OpenSubKey(part);
                    first = false;
                }
                else if (regKey != null)
                {
                    regKey = regKey.OpenSubKey(part);
                }
                remaining = remaining.Substring(remaining.IndexOf("\\") + 1);
            }
            // A trailing backslash leaves remaining empty, so the last opened key is returned; a
            // name without any backslash returns null.
            if (!remaining.Equals(string.Empty) && regKey != null)
            {
                regKey = regKey.OpenSubKey(remaining);
            }
            return regKey;
        }
    }
}
