/*
 * Works out, on first use, the product's identity strings and the registry key its settings live
 * under. InitializeProductIniPath finds Product.ini next to the executing assembly, stepping up
 * out of a PackagesToLoad folder, or falls back to the bare file name.
 * InitializeBaseRegistryKeyname reads that file through ProductIniInfo and fills the shared static
 * fields. It either takes the file's explicit BaseRegistryKey or builds a key name from its
 * entries. If that key cannot be opened, it reverts to a fixed default. The public getters call
 * that routine whenever their backing field is still null and then return the field.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using Microsoft.Win32;

namespace ZalveLia.Setup
{
    public static class Acf
    {
        /// <summary>
        /// The default package registry root.
        /// </summary>
        public const string DEFAULT_PACKAGE_REGISTRY_ROOT = @"Software\ZalveLia\Acp\6.7";

        /// <summary>
        /// InitializeProductIniPath strips this folder name from the end of the assembly directory
        /// before it looks for the ini file.
        /// </summary>
        public const string FOLDER_NAME_PACKAGES_TO_LOAD = "PackagesToLoad";

        #region AAM Assembly properties

        /// <summary>
        /// These are constants, so their values are compiled into every assembly that references
        /// them, and a change reaches those assemblies only after they are rebuilt.
        /// </summary>
        public const string AAM_ASSEMBLY_VERSION = "1.5";
        public const string AAM_ASSEMBLY_FILE_VERSION = "1.5.0.0";
        public const string AAM_ASSEMBLY_INFORMATIONAL_VERSION = "6.7.0";

        #endregion

        /// <summary>
        /// ASSEMBLY_VERSION is also part of DefaultRegistryRootKeyName, so changing it moves the
        /// last-resort registry key as well.
        /// </summary>
        public const string ASSEMBLY_VERSION = "6.7";
        public const string ASSEMBLY_FILE_VERSION = "6.7.0.0";
        public const string ASSEMBLY_INFORMATIONAL_VERSION = "6.7";

        public const string ASSEMBLY_COMPANY = "Fenlevio Automation Canada, Ltd.";
        /// <summary>
        /// The product name.
        /// AssemblyProduct
        /// </summary>
        public const string ASSEMBLY_PRODUCT = "Automation Collaborative Platform";
        /// <summary>
        /// AssemblyCopyright
        /// </summary>
        public const string ASSEMBLY_COPYRIGHT = "Copyright © 1990-2017, Fenlevio Automation Canada, Ltd. All Rights Reserved.";
        /// <summary>
        /// AssemblyTrademark
        /// </summary>
        public const string ASSEMBLY_TRADEMARK = "ZalveLia™ is a registered trademark of Fenlevio Automation Canada, Ltd.";
        public const string ASSEMBLY_DESCRIPTION = "Automation collaborative framework's Abstract Automation Model (AAM)";

        public const string FILE_NAME_PRODUCT_INI = "Product.ini";

        private const string DefaultCompanyName = @"ZalveLia";
        private const string DefaultProductName = @"ZalveLia";
        private const string DefaultAcfName = @"ACP";
        private const string DefaultZalveLiaRoot = @"SOFTWARE\ZalveLia\";
        /// <summary>
        /// Resolves to SOFTWARE\ZalveLia\6.7\ACP, the last-resort root when no ini is found or the
        /// chosen key does not open.
        /// </summary>
        private const string DefaultRegistryRootKeyName = DefaultZalveLiaRoot + ASSEMBLY_VERSION + @"\" + DefaultAcfName;

        /// <summary>
        /// Holds the resolved key name; once it is set, RegistryRootKeyname returns it without
        /// reading the ini file or the registry again.
        /// </summary>
        private static string _registryRootKeyname;
        private static string _productIniPath;

        /// <summary>
        /// These four fields are assigned only by InitializeBaseRegistryKeyname, and only when the
        /// ini file exists.
        /// </summary>
        private static string _companyName;
        private static string _productName;
        private static string _acfName;
        private static string _displayVersion;

        public static string RegistryRootKeyname
        {
            get { return _registryRootKeyname ?? InitializeBaseRegistryKeyname(); }
        }

        public static string ProductIniPath
        {
            get { return _productIniPath ?? InitializeProductIniPath(); }
        }

        public static string CompanyName
        {
            get
            {
                // While the field is null, each read reruns the whole initialization, which also
                // resets _registryRootKeyname and checks the registry key again.
                if (_companyName == null)
                {
                    // force initializtion of _companyName
                    InitializeBaseRegistryKeyname();
                }
                return _companyName;
            }
        }

        public static string ProductName
        {
            get
            {
                if (_productName == null)
                {
                    // force initializtion of _productName
                    InitializeBaseRegistryKeyname();
                }
                return _productName;
            }
        }

        public static string WorkbenchName
        {
            get
            {
                if (_acfName == null)
                {
                    // force initializtion of _AcfName
                    InitializeBaseRegistryKeyname();
                }
                return _acfName;
            }
        }

        public static string DisplayVersion
        {
            get
            {
                if (_displayVersion == null)
                {
                    // force initializtion of _displayVersion
                    InitializeBaseRegistryKeyname();
                }
                return _displayVersion;
            }
        }

        private static string InitializeProductIniPath()
        {
            // Always takes the location of the running assembly
            Assembly currentLouncherAssembly = Assembly.GetExecutingAssembly();
            // Location is the loaded assembly file, for example C:\App\PackagesToLoad\Pkg.dll,
            // which gives the directory C:\App\PackagesToLoad.
            string currentAssemblyDirectory = Path.GetDirectoryName(currentLouncherAssembly.Location);

            if (string.IsNullOrEmpty(currentAssemblyDirectory))
            {
                currentAssemblyDirectory = string.Empty;
            }
            // Example: C:\App\PackagesToLoad becomes C:\App, so assemblies loaded from that
            // subfolder share the product's ini file; the comparison is case-sensitive.
            if (currentAssemblyDirectory.EndsWith(Acf.FOLDER_NAME_PACKAGES_TO_LOAD, StringComparison.CurrentCulture))
            {
                int lastIndexOfBackward = currentAssemblyDirectory.LastIndexOf(Path.DirectorySeparatorChar);
                if (lastIndexOfBackward != -1)
                {
                    currentAssemblyDirectory = currentAssemblyDirectory.Remove(lastIndexOfBackward);
                }
            }
            _productIniPath = Path.Combine(currentAssemblyDirectory, FILE_NAME_PRODUCT_INI);

            FileInfo productIniFileInfo = new FileInfo(_productIniPath);
            // When no file is found, the bare name Product.ini is kept, and FileInfo resolves that
            // name against the process's current directory.
            if (!productIniFileInfo.Exists)
            {
                _productIniPath = FILE_NAME_PRODUCT_INI;
            }

            return _productIniPath;
        }

        private static string InitializeBaseRegistryKeyname()
        {
            // Starting from the default means a missing ini file still yields a usable name.
            _registryRootKeyname = DefaultRegistryRootKeyName;

            // Read in the Product.ini
            FileInfo productIniFileInfo = new FileInfo(ProductIniPath);
            if (productIniFileInfo.Exists)
            {
                ProductIniInfo productIniInfo = new ProductIniInfo(productIniFileInfo);
                _companyName = string.IsNullOrEmpty(productIniInfo.CompanyName) ? DefaultCompanyName : productIniInfo.CompanyName;
                _productName = string.IsNullOrEmpty(productIniInfo.ProductName) ? DefaultProductName : productIniInfo.ProductName;
                _acfName = string.IsNullOrEmpty(productIniInfo.AcfName) ? DefaultAcfName : productIniInfo.AcfName;
                // The version is copied with no default, so an empty ProductFolderVersion drops
                // the version segment from the built name.
                _displayVersion = productIniInfo.DisplayVersion;

                // A non-empty BaseRegistryKey is used exactly as written and overrides the built
                // name.
                _registryRootKeyname = productIniInfo.BaseRegistryKey;
                if (string.IsNullOrEmpty(_registryRootKeyname))
                {
                    // Example: company ZalveLia, module Acp, version 6.7 and name ACP give
                    // SOFTWARE\ZalveLia\Acp\6.7\ACP; empty module or version parts are dropped
                    // with their separator.
                    _registryRootKeyname = @"SOFTWARE\" + _companyName +
                                           (string.IsNullOrEmpty(productIniInfo.ModuleName)
                                                ? ""
                                                : @"\" + productIniInfo.ModuleName) +
                                           (string.IsNullOrEmpty(_displayVersion) ? "" : @"\" + _displayVersion) +
                                           @"\" + _acfName;
                }
            }

            // An ini-derived name is kept only if OpenSubKeyRecursive returns a non-null key, and
            // the default that replaces it is not checked itself. The key is opened only for this
            // test and is disposed at once.
            using (RegistryKey ubsRegKey = RegistryUtility.OpenSubKeyRecursive(_registryRootKeyname))
            {
                if (ubsRegKey == null)
                {
                    _registryRootKeyname = DefaultRegistryRootKeyName;
                }
            }

            return _registryRootKeyname;
        }
    }
}
