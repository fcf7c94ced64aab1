using System.IO;
using SELDALOR.Logger;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.PackageToolBase;
using SELDALOR.MSP.Validation.Base;
using System.Collections.Generic;

namespace SELDALOR.MSP.PackageInstallMgr
{
    /// <summary>
    /// Finds installed packages by searching the ModulesToLoad folder under the product path read
    /// from the registry for package config files, and can uninstall them all.
    /// </summary>
    public class PackageHolder : IPackageHolder
    {
        #region Properties

        /// <summary>
        /// Gets or sets the MSPConfigFileLoader
        /// </summary>
        private IMSPPackageConfigFileLoader MSPConfigFileLoader { get; set; }

        /// <summary>
        /// Gets or sets the MSPFileSystem
        /// </summary>
        private IMSPFileSystem MSPFileSystem { get; set; }

        /// <summary>
        /// Gets or sets the MSPRegisterSystem
        /// </summary>
        private IMSPRegisterSystem MSPRegisterSystem { get; set; }

        /// <summary>
        /// Gets or sets the Logger
        /// </summary>
        private ICCWLogger Logger { get; set; }

        /// <summary>
        /// Defines the ConfigFileName
        /// </summary>
        private const string ConfigFileName = "PackagingConfig.xml";

        /// <summary>
        /// Defines the SUBKEY_PACKAGETOLOAD
        /// </summary>
        private const string SUBKEY_PACKAGETOLOAD = "SOFTWARE\\Fenlevio Automation\\CCW\\ACP\\1.1";

        /// <summary>
        /// Defines the KEY_PRODUCTPATH
        /// </summary>
        private const string KEY_PRODUCTPATH = "PRODUCTPATH";

        /// <summary>
        /// Defines the MODULES_TO_LOAD
        /// </summary>
        private const string MODULES_TO_LOAD = "ModulesToLoad";

        /// <summary>
        /// Defines the ErrorIssues
        /// </summary>
        private List<ValidationIssue> ErrorIssues;

        #endregion Properties

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageHolder"/> class.
        /// </summary>
        public PackageHolder()
        {
            this.MSPFileSystem = new MSPFileSystem();
            this.MSPRegisterSystem = new MSPRegisterSystem();
            this.ErrorIssues = new List<ValidationIssue>();
            this.Logger = MSPPkgLogger.GetInstallLogger();
            this.MSPConfigFileLoader = new MSPPackageConfigFileLoader();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageHolder"/> class.
        /// </summary>
        /// <param name="registerSystem">the register system interface</param>
        /// <param name="fileLoader">the config file loader interface</param>
        /// <param name="fileSystem">the file system interface</param>
        public PackageHolder(IMSPRegisterSystem registerSystem, IMSPPackageConfigFileLoader fileLoader, IMSPFileSystem fileSystem)
        {
            // Test constructor: no logger is set here, so code that calls Logger without a null
            // check, such as CleanAll and PackageIdentityInfo, will fail on a null Logger.
            this.MSPFileSystem = fileSystem;
            this.MSPRegisterSystem = registerSystem;
            this.MSPConfigFileLoader = fileLoader;
            this.ErrorIssues = new List<ValidationIssue>();
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Get all the installed packages
        /// </summary>
        /// <returns>all the installed packages' full path and packages' idenity information</returns>
        public IDictionary<string, PackageIdentifyInfo> GetInstalledPackages()
        {
            string mspPkgDir = this.GetMSPPackageDirectory();
            // A missing install folder is an error, not an empty result, so callers receive an
            // exception.
            if (!this.MSPFileSystem.DirectoryExists(mspPkgDir))
            {
                AddErrorIssue(
                    MSPPackageInstallMgr.ERROR_PACKAGE_INSTALL_DIRNOTEXIST,
                    string.Format(MSPPackageInstallMgr.SOLUTION_DIRCTORY_NOTEXIST, mspPkgDir));

                throw new MSPPackageException(ErrorIssues);
            }

            IDictionary<string, PackageIdentifyInfo> pkgInfo = new Dictionary<string, PackageIdentifyInfo>();
            // Each match is keyed by its full config file path, which makes keys unique; the
            // package folder is that file's directory.
            string[] configFiles = this.MSPFileSystem.SearchFilesByFileName(mspPkgDir, ConfigFileName);
            foreach (string config in configFiles)
            {
                try
                {
                    PackageIdentifyInfo info = this.PackageIdentityInfo(config);
                    if (info == null)
                    {
                        // Config files that cannot be parsed or give no identity are skipped, so
                        // the result may hold fewer entries than files found.
                        continue;
                    }

                    pkgInfo.Add(config, info);
                }
                catch (MSPPackageException ex)
                {
                    // A parse exception is recorded but not rethrown, so one bad config file does
                    // not stop the listing.
                    AddErrorIssue(string.Format(MSPPackageInstallMgr.ERROR_GET_IDINFO_CONFIGFILE_EXCEPTION, config, ex.Message), MSPPackageInstallMgr.SOLUTION_LOAD_CONFIGFILE_FAILED);
                }
            }

            return pkgInfo;
        }

        /// <summary>
        /// Uninstall all the installed packages
        /// </summary>
        public void CleanAll()
        {
            this.Logger.Info(MSPPackageInstallMgr.INFO_START_CLEANALL);
            var pkgHolder = this.GetInstalledPackages();
            // Each package folder is uninstalled on its own; failures are swallowed so the
            // remaining packages are still removed.
            foreach (var configPath in pkgHolder.Keys)
            {
                try
                {
                    this.GetPkgUninstaller().Uninstall(Path.GetDirectoryName(configPath), true, false, null);
                }
                catch
                {
                }
            }

            this.Logger.Info(MSPPackageInstallMgr.INFO_END_CLEANALL);
        }

        #endregion Public Method

        #region Private Method

        /// <summary>
        /// Gets the MSP package install dirctory according to the registry
        /// </summary>
        /// <returns>the MSP package install dictory</returns>
        protected virtual string GetMSPPackageDirectory()
        {
            object mspPkgDir = null;
            // PRODUCTPATH under the local machine key gives the product root; if it is missing,
            // nothing can be listed and an exception is thrown.
            mspPkgDir = this.MSPRegisterSystem.GetLocalMachinekeyValue(SUBKEY_PACKAGETOLOAD, KEY_PRODUCTPATH);
            if (mspPkgDir == null)
            {
                AddErrorIssue(
                    string.Format(MSPPackageInstallMgr.ERROR_READ_REGISTERKEY_FAILED, KEY_PRODUCTPATH),
                    string.Format(MSPPackageInstallMgr.SOLUTION_READ_PRODUCTPATH_FAILED, KEY_PRODUCTPATH, SUBKEY_PACKAGETOLOAD));

                throw new MSPPackageException(ErrorIssues);
            }

            return Path.Combine(mspPkgDir.ToString(), MODULES_TO_LOAD);
        }

        /// <summary>
        /// Gets the package identify information
        /// </summary>
        /// <param name="configFileFullPath">the package config file path</param>
        /// <returns>the package identify information</returns>
        protected virtual PackageIdentifyInfo PackageIdentityInfo(string configFileFullPath)
        {
            var parser = this.MSPConfigFileLoader.GetFileParser(configFileFullPath);
            if (parser == null)
            {
                // A missing parser is recorded in ErrorIssues, while load and identity failures
                // below are only logged; all three return null so the file is skipped.
                AddErrorIssue(
                    string.Format(MSPPackageInstallMgr.ERROR_LOAD_CONFIGFILE_FAILED, configFileFullPath),
                    MSPPackageInstallMgr.SOLUTION_LOAD_CONFIGFILE_FAILED);

                return null;
            }

            if (!parser.Load(configFileFullPath))
            {
                this.Logger.ErrorFormat(string.Format(MSPPackageInstallMgr.ERROR_LOAD_CONFIGFILE_FAILED, configFileFullPath));
                return null;
            }

            PackageIdentifyInfo info = parser.GetIdentifyInfo();
            if (info == null)
            {
                this.Logger.ErrorFormat(string.Format(MSPPackageInstallMgr.ERROR_GET_IDINFO_CONFIGFILE_FAILED, configFileFullPath));
                return null;
            }

            return info;
        }

        #endregion Private Method

        /// <summary>
        /// Add the error message to log
        /// </summary>
        /// <param name="desc">the description for exception</param>
        /// <param name="solution">the solution for exception</param>
        private void AddErrorIssue(string desc, string solution)
        {
            // Issues build up for the lifetime of this instance, so a later exception also carries
            // earlier, non-fatal issues.
            string title = MSPPackageInstallMgr.ENUM_ERROR_TITLE;

            var issue = new ValidationIssue(title, desc, solution, ValidationIssueLevel.Error);
            ErrorIssues.Add(issue);

            if (this.Logger != null)
            {
                this.Logger.ErrorFormat("{0}: {1}", title, desc);
            }
        }

        /// <summary>
        /// Get thepackage uninstaller
        /// </summary>
        /// <returns>the package uninstaller interface</returns>
        protected virtual IPackageUninstaller GetPkgUninstaller()
        {
            return PackagerFactory.GetUninstaller();
        }
    }
}
