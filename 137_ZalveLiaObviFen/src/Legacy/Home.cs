/*
 * Finds the platform install folder from the INSTALLDIR value under the base key from
 * Isa5Registry, caches it on first access, and derives its Bin folder, from which the legacy tools
 * are launched.
 */
namespace ZalveLia.ObviFen.Legacy
{
    using System;
    using ZalveLia.Setup;
    using System.IO;
    using Microsoft.Win32;
    using ZalveLia.ObviFen;
    using ZalveLia.Acf.VsxBase.Utility;
    using ZalveLia.ObviFen.Globalization;

    public class Home
    {
        #region Fields (2) 

        private static readonly string InstallDirKeyValue = "INSTALLDIR";
        /// <summary>
        /// Null until first read; an empty string after a failed lookup is cached and not retried.
        /// </summary>
        private static string installPath;

        #endregion Fields 

        #region Properties (3) 

        public static string InstallPath
        {
            get
            {
                if (installPath == null)
                    InitializeInstallPath();
                return installPath;
            }
        }

        public static string BinPath
        {
            get
            {
                string path = InstallPath;
                // With an empty install path this yields the relative "Bin", so callers check
                // IsValid first.
                return Path.Combine(path, "Bin");
            }
        }

        public static bool IsValid 
        {
            get 
            {
                bool ret = InstallPath != null && !String.Equals(InstallPath, String.Empty);
                return ret;
            }
        }
        #endregion Properties 

        #region Methods (1) 
        // Private Methods (1) 

        private static string InitializeInstallPath()
        {
            // Set before the lookup, so every failure path caches an empty string.
            installPath = String.Empty;
            // Abrindo a chave principal do ISa5
            RegistryKey regKey = null;
            regKey = RegistryUtility.OpenSubKeyRecursive(Isa5Registry.BaseISa5RegistryKeyname);

            // caminho da plataforma para todos os projetos
            if (regKey != null)
            {
                object val = regKey.GetValue(InstallDirKeyValue);
                if (val != null)
                {
                    string path = (string)val;
                    // Strips surrounding quotes, e.g. "\"C:\Prog\"" becomes C:\Prog.
                    installPath = path.Trim(new char[] { '"' }); 
                }
            }
            return installPath;
        }
        #endregion Methods 
    }
}
