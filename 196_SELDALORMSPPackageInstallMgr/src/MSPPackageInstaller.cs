/*
 * Installs a package file by extracting it to a temporary folder, reading its configuration,
 * validating it, and then copying its help, user manuals and files into place. Install runs a
 * fixed sequence. GetSrcPackage extracts the file and loads the source identity, and
 * CompareInstalledPacakge looks for an installed package that this one updates. ValidateMSPPackage
 * runs the checks, and then either the old package is uninstalled or a fresh install directory is
 * read from the registry before InstallMSPPackage copies everything. The steps share state through
 * instance fields, chiefly SrcPackageDir, SrcPackageId, TargetPackageId and TargetPackageDir, so
 * they only work in this order. Each failure is added to ErrorIssues and raised as an
 * MSPPackageException carrying that list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SELDALOR.MSP.PackageToolBase;
using System.Runtime.Versioning;
using SELDALOR.Logger;
using SELDALOR.MSP.PackageHelpMgr;
using SELDALOR.MSP.Validation;
using SELDALOR.MSP.Validation.Base;
using SELDALOR.MSP.Validation.RuleSet;
using SELDALOR.MSP.UserManualInstallMgr;

namespace SELDALOR.MSP.PackageInstallMgr
{
    /// <summary>
    /// Each collaborator and several steps are protected virtual, so a subclass can replace
    /// extraction, parsing, validation, copying or registry lookup without changing the Install
    /// sequence.
    /// </summary>
    public class MSPPackageInstaller : IPackageInstaller
    {
        // Private Members of this Class
        private const String CONFIG_FILE_NAME = "PackagingConfig.xml";
        private const String CCW_MSP_INSTALL_PATH = @"Fenlevio Automation\CCW\ModulesToLoad";

        /// <summary>
        /// For an update this is the folder of the installed package being replaced; for a fresh
        /// install it is the path built by GetPackageInstallDirectory. InstallPackageFile copies
        /// the extracted files into it.
        /// </summary>
        private String TargetPackageDir;
        /// <summary>
        /// Read from the extracted configuration by GetMSPConfigurationInfo; nearly every later
        /// step dereferences it, so GetSrcPackage must succeed first.
        /// </summary>
        private PackageIdentifyInfo SrcPackageId;
        /// <summary>
        /// Null unless CompareInstalledPacakge finds an installed package that this one updates.
        /// Null selects the fresh-install branch in Install and turns RestorePackage and
        /// CleanPackageBackup into no-ops.
        /// </summary>
        private PackageIdentifyInfo TargetPackageId;
        private List<String> SrcPkgHelpInfoList;
        /// <summary>
        /// Help and user manual lists of the replaced package, returned by the uninstaller, so that
        /// RestorePackage can put them back if copying fails.
        /// </summary>
        private List<String> TargetPkgHelpInfoList;
        private List<PackageUserManualFileInfoCollection> TargetPkgUserManualInfoList;
        private List<PackageUserManualFileInfoCollection> PackageUserManualInfoCollectionList;
        /// <summary>
        /// Stays null when the configuration lists no resources; CreatePackageInfo then leaves
        /// ResourceFilePath unset.
        /// </summary>
        private List<String> PackageResourceFileList;
        private String PackageModuleProfile;
        private List<ValidationIssue> ErrorIssues;
        /// <summary>
        /// The file name of this path names the temporary folder, and after a successful install
        /// the path is handed to the package holder.
        /// </summary>
        private String FullPath { get; set; }
        private String SrcPackageDir { get; set; }
        private ICCWLogger Logger { get; set; }
        private IMSPFileSystem MSPFileSystem { get; set; }
        private IMSPRegisterSystem MSPRegisterSystem { get; set; }
        /// <summary>
        /// Replaced on every Install call and may be null; ShowProgressAction checks for that.
        /// </summary>
        private Action<String> progressAction;
        /// <summary>
        /// Stays null unless the configuration names a help certification file.
        /// </summary>
        private String SrcHelpCertificationPath;
        // Constructors
        public MSPPackageInstaller()
        {
            MSPFileSystem = new MSPFileSystem();
            SrcPkgHelpInfoList = new List<String>();
            TargetPkgHelpInfoList = new List<String>();
            TargetPkgUserManualInfoList = new List<PackageUserManualFileInfoCollection>();
            PackageUserManualInfoCollectionList = new List<PackageUserManualFileInfoCollection>();
            Logger = MSPPkgLogger.GetInstallLogger();
            MSPRegisterSystem = new MSPRegisterSystem();
            ErrorIssues = new List<ValidationIssue>();
        }

        public MSPPackageInstaller(IMSPFileSystem fileSystem)
        {
            // Only the file system can be injected; the logger and registry helper are always the
            // default ones.
            MSPFileSystem = fileSystem;
            SrcPkgHelpInfoList = new List<String>();
            TargetPkgHelpInfoList = new List<String>();
            TargetPkgUserManualInfoList = new List<PackageUserManualFileInfoCollection>();
            PackageUserManualInfoCollectionList = new List<PackageUserManualFileInfoCollection>();
            Logger = MSPPkgLogger.GetInstallLogger();
            MSPRegisterSystem = new MSPRegisterSystem();
            ErrorIssues = new List<ValidationIssue>();
        }

        //Constants
        private const String SUBKEY_PACKAGETOLOAD = @"SOFTWARE\Fenlevio Automation\CCW\ACP\1.1";
        private const String KEY_PRODUCTPATH = @"PRODUCTPATH";
        private const String MODULES_TO_LOAD = @"ModulesToLoad";

        // Public Methods in this Class
        public void Install(String fullPath, Boolean isRestoreAll = false, Action<Int32> progressValidation = null, Action<String> progressFeedBackAction= null)
        {
            Logger.Info(String.Format(Globalization.MSPPackageInstallMgr.INFO_START_INSTALL, fullPath));
            progressAction = progressFeedBackAction;
            // Extraction and configuration loading set SrcPackageDir and SrcPackageId, which all
            // following steps read.
            GetSrcPackage(fullPath);
            // Must come before validation, because the version check runs only when an installed
            // target was found here.
            CompareInstalledPacakge();
            ValidateMSPPackage(progressValidation);
            if (null != TargetPackageId)
            {
                // An update removes the old package first and keeps its help and user manual lists
                // for rollback; TargetPackageDir is already set by CompareInstalledPacakge.
                UninstallMSPPackage(isRestoreAll);
            }
            else
            {
                TargetPackageDir = GetPackageInstallDirectory(SrcPackageId.Vendor, SrcPackageId.PackageName);
                // A null directory means the registry value was missing and an error issue has
                // already been recorded.
                if (null == TargetPackageDir)
                {
                    DeletePackageTempFolder();
                    throw new MSPPackageException(ErrorIssues);
                }
            }
            InstallMSPPackage(isRestoreAll);
            Logger.Info(Globalization.MSPPackageInstallMgr.INFO_END_INSTALL);
        }

        /// <summary>
        /// Any exception is swallowed and only logged, so a cleanup failure never replaces the
        /// exception that the caller is about to rethrow.
        /// </summary>
        protected virtual void DeletePackageTempFolder()
        {
            try
            {
                if (MSPFileSystem.DirectoryExists(SrcPackageDir))
                {
                    MSPFileSystem.DirectoryDelete(SrcPackageDir);
                }
            }
            catch
            {
                Logger.Info(Globalization.MSPPackageInstallMgr.INFO_DELETE_TEMPFOLDER_FAILED);
            }
        }

        private void SetPackageSourceDir()
        {
            // For example, a package at C:\in\Demo.pkg extracts to the temp path plus Demo. Two
            // packages with the same file name therefore share one extraction folder.
            SrcPackageDir = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(FullPath));
        }

        protected virtual String GetPackageInstallDirectory(String strVendor, String moduleName)
        {            
            // The install root comes from a local machine registry value. If it is missing, an
            // issue is recorded and null is returned instead of throwing, leaving Install to
            // delete the temp folder and throw.
            object rkeyValue =  this.MSPRegisterSystem.GetLocalMachinekeyValue(SUBKEY_PACKAGETOLOAD, KEY_PRODUCTPATH);
            if (rkeyValue == null)
            {
                this.AddErrorIssue(string.Format(Globalization.MSPPackageInstallMgr.ERROR_READ_REGISTERKEY_FAILED, KEY_PRODUCTPATH), 
                    string.Format(Globalization.MSPPackageInstallMgr.SOLUTION_READ_PRODUCTPATH_FAILED, KEY_PRODUCTPATH, SUBKEY_PACKAGETOLOAD));
                return null;
            }
            // With a product path of D:\Prod, vendor VendorA and module PkgB, the result is
            // D:\Prod, then the MODULES_TO_LOAD folder, then VendorA\PkgB.
            return Path.Combine(rkeyValue.ToString(), MODULES_TO_LOAD, strVendor, moduleName);
        }

        /// <summary>
        /// Returns false rather than throwing, so GetSrcPackage can delete the temp folder once
        /// before raising; only MSPPackageException is converted here, and any other exception
        /// propagates.
        /// </summary>
        private Boolean LoadMSPPackageInfo()
        {
            ShowProgressAction(Globalization.MSPPackageInstallMgr.INFO_PROCESS_LOADING_CONFIG_FILE);

            String configFileFullPath = Path.Combine(SrcPackageDir, CONFIG_FILE_NAME);
            if (!MSPFileSystem.FileExists(configFileFullPath))
            {
                AddErrorIssue(String.Format(Globalization.MSPPackageInstallMgr.ERROR_CONFIGFILE_NOTEXIST, SrcPackageDir), 
                    String.Format(Globalization.MSPPackageInstallMgr.SOLUTION_CONFIGFILE_NOTEXIST, SrcPackageDir));
                return false;
            }

            try
            {
                // The loader picks a parser for this file; a null parser and a failed Load are
                // reported with the same message.
                IMSPPackageConfigFileParser parser = GetConfigFileLoader().GetFileParser(configFileFullPath);
                if (null == parser)
                {
                    AddErrorIssue(String.Format(Globalization.MSPPackageInstallMgr.ERROR_LOAD_CONFIGFILE_FAILED, configFileFullPath),
                        Globalization.MSPPackageInstallMgr.SOLUTION_LOAD_CONFIGFILE_FAILED);
                    return false;
                }

                if (!parser.Load(configFileFullPath))
                {
                    AddErrorIssue(String.Format(Globalization.MSPPackageInstallMgr.ERROR_LOAD_CONFIGFILE_FAILED, configFileFullPath),
                        Globalization.MSPPackageInstallMgr.SOLUTION_LOAD_CONFIGFILE_FAILED);
                    return false;
                }

                return GetMSPConfigurationInfo(parser, configFileFullPath);
            }
            catch (MSPPackageException ex)
            {
                AddErrorIssue(String.Format(Globalization.MSPPackageInstallMgr.ERROR_LOAD_CONFIGFILE_EXCEPTION, ex.Message),
                    String.Format(Globalization.MSPPackageInstallMgr.SOLUTION_THROW_EXCEPTION, ex.Message));
                return false;
            }
        }
        
        /// <summary>
        /// Each optional list replaces the current value only when the parser returns non-null.
        /// Otherwise the help and user manual lists keep the empty lists from the constructor, and
        /// the module profile and resource list stay null.
        /// </summary>
        protected virtual Boolean GetMSPConfigurationInfo(IMSPPackageConfigFileParser parser, String configFileFullPath)
        {
            SrcPackageId = parser.GetIdentifyInfo();
            if (null == SrcPackageId)
            {
                AddErrorIssue(String.Format(Globalization.MSPPackageInstallMgr.ERROR_GET_IDINFO_CONFIGFILE_FAILED, configFileFullPath),
                    Globalization.MSPPackageInstallMgr.SOLUTION_GET_IDINFO_CONFIGFILE_FAILED);
                return false;
            }

            var helpFilesInfo = parser.GetHelpFilesInfo();
            if (helpFilesInfo != null)
            {
                SrcPkgHelpInfoList = helpFilesInfo.ToList();
            }

	        var userPromptMessageFileInfo = parser.GetUserManualFilesInfo();
            if (userPromptMessageFileInfo != null)
            {
                PackageUserManualInfoCollectionList = userPromptMessageFileInfo.ToList();
            }

            // The identity is requested a second time here; only a non-null module profile is
            // stored.
            var moduleProfile = parser.GetIdentifyInfo().ModuleProfile;
			if(moduleProfile != null)
			{
				PackageModuleProfile = moduleProfile;
			}

			var resourcesNameList = parser.GetResourcesNameList();
      
			if(resourcesNameList != null)
			{
				PackageResourceFileList = resourcesNameList.ToList();
			}
            // The certification file name is relative to the extraction folder, and blank or
            // whitespace names are ignored.
            var helpFile = parser.GetHelpCertification();
            if (!string.IsNullOrWhiteSpace(helpFile))
            {
                this.SrcHelpCertificationPath = Path.Combine(SrcPackageDir, helpFile);
            }

            return true;
        }

        /// <summary>
        /// Issues accumulate for the lifetime of the instance and are never cleared, so every
        /// MSPPackageException thrown carries the whole list gathered so far.
        /// </summary>
        private void AddErrorIssue(String desc, String solution)
        {
            var title = Globalization.MSPPackageInstallMgr.INSTALL_ERROR_TITLE;
            ValidationIssue issue = new ValidationIssue(title, desc, solution, ValidationIssueLevel.Error);
            ErrorIssues.Add(issue);
            if (null != this.Logger)
            {
                this.Logger.ErrorFormat("{0}: {1}", title, desc);
            }
        }

        /// <summary>
        /// The version check is skipped for a fresh install; the configuration and install-rule
        /// checks always run and throw on the first failing group.
        /// </summary>
        private void ValidateMSPPackage(Action<Int32> progressFeedBackAction = null)
        {
            ShowProgressAction(Globalization.MSPPackageInstallMgr.INFO_PROCESS_VALIDATE_PACKAGE);
            if (null != TargetPackageId)
            {
                Logger.Info(Globalization.MSPPackageInstallMgr.INFO_PACKAGE_VERSION_CHECK);
                ValidatePackageVersion();
            }
            Logger.Info(Globalization.MSPPackageInstallMgr.INFO_PACKAGINGCONFIG_CHECK);
            ValidatePackageConfigFile();
            Logger.Info(Globalization.MSPPackageInstallMgr.INFO_PACKAGE_VERSION_CHECK);
            ValidatePackageInstallRules(progressFeedBackAction);
        }

        /// <summary>
        /// Rolls back only an update: with isRestoreAll, or without an installed target, there is
        /// nothing kept to restore. Help, user manuals and files are restored in that order from
        /// the lists saved during uninstall.
        /// </summary>
        private void RestorePackage(Boolean isRestoreAll)
        {
            if (isRestoreAll)
            {
                return;
            }

            if (null == TargetPackageId)
            {
                return;
            }

            ShowProgressAction(Globalization.MSPPackageInstallMgr.INFO_PROCESS_RESTORE_PACKAGE);
            GetPkgHelpInstaller().Restore(TargetPackageDir, TargetPkgHelpInfoList);
            GetUserManualInstaller().Restore(TargetPackageId, TargetPkgUserManualInfoList);
            GetPkgFileMgr().Restore(TargetPackageDir, TargetPackageId);
        }

        /// <summary>
        /// Same guards as RestorePackage; it runs after a successful copy and again after a
        /// rollback, so the backups are discarded in both cases.
        /// </summary>
        private void CleanPackageBackup(Boolean isRestoreAll)
        {
            if (isRestoreAll)
            {
                return;
            }
            if (null == TargetPackageId)
            {
                return;
            }

            ShowProgressAction(Globalization.MSPPackageInstallMgr.INFO_PROCESS_CLEAN_BACKUP_PACKAGE);
            GetPkgHelpInstaller().CleanBackup(TargetPackageDir, TargetPkgHelpInfoList);
            GetUserManualInstaller().ClearBackupCopies(SrcPackageId);
            GetPkgFileMgr().CleanBackupPackage(TargetPackageId);
        }

        private void ValidatePackageVersion()
        {
            // Version.Parse compares component by component, so 1.10 is newer than 1.9. An
            // installed 2.1 against a source 2.0.5 fails, while equal versions pass and allow
            // reinstalling.
            if (Version.Parse(TargetPackageId.PackageVersion) > Version.Parse(SrcPackageId.PackageVersion))
            {
                DeletePackageTempFolder();
                AddErrorIssue(Globalization.MSPPackageInstallMgr.ERROR_PACKAGE_VERSION_CHECK_FAILED, 
                    Globalization.MSPPackageInstallMgr.SOLUTION_PACKAGE_VERSION_CHECK);
                throw new MSPPackageException(ErrorIssues);
            }
        }

        private void ValidatePackageConfigFile()
        {
            var allValidationIssues = GetPackagingConfigValidationIssues();
            // Any non-empty result aborts the install after removing the temporary folder.
            if (null != allValidationIssues && allValidationIssues.Count != 0)
            {
                DeletePackageTempFolder();
                IEnumerable<KeyValuePair<Guid, IEnumerable<ValidationIssue>>> resultUserMenual =
                    allValidationIssues.Where(p => p.Key == ValidationRuleGUIDConst.PACKAGE_USERMANUALS_GLOABALIZATION);
                // When the user manual globalization rule reported issues, the issues from every
                // rule group are copied as they are; otherwise they are all replaced by one
                // generic corrupt-package issue.
                if (resultUserMenual != null && resultUserMenual.Count() != 0)
                {
                    var resourcesFolderList = allValidationIssues.Values;
                    foreach (var resourcesFolder in resourcesFolderList)
                    {
                        foreach (var issue in resourcesFolder)
                        {
                            ErrorIssues.Add(issue);
                        }
                    }
                }
                else
                {
                    AddErrorIssue(Globalization.MSPPackageInstallMgr.ERROR_CORRUPT_PACKAGE,
                        Globalization.MSPPackageInstallMgr.SOLUTION_CORRUPT_PACKAGE);
                }
                throw new MSPPackageException(ErrorIssues);
            }
        }
        /// <summary>
        /// Validates the module profile and resource files, which CreatePackageInfo resolves to
        /// absolute paths. The progress callback receives integer progress from the validator.
        /// </summary>
        protected virtual void ValidatePackageInstallRules(Action<Int32> progressFeedBackAction = null)
        {
            IRuleSet installRuleSet = new XamlInstallRuleSet(CreatePackageInfo(), null, this.Logger);
            var validationIssues = PackageValidator.Validate(installRuleSet, progressFeedBackAction);
            if (validationIssues.Any())
            {
                DeletePackageTempFolder();
                // Only the two compatibility rules' issues are passed through in detail; issues
                // from any other rule collapse into the generic corrupt-package message.
                IEnumerable<KeyValuePair<Guid,IEnumerable<ValidationIssue>>> result = validationIssues.Where(p => p.Key == ValidationRuleGUIDConst.PKG_RESOURCE_CCW_COMPATIBILITY || p.Key == ValidationRuleGUIDConst.PKG_SDK_VERSION_CCW_COMPATIBILITY);
                if (result != null && result.Count() != 0)
                {
                    foreach(var pair in result)
                    {
                        ErrorIssues.AddRange(pair.Value);
                    }
                }
                else
                {
                    AddErrorIssue(Globalization.MSPPackageInstallMgr.ERROR_CORRUPT_PACKAGE,
                        Globalization.MSPPackageInstallMgr.SOLUTION_CORRUPT_PACKAGE);
                }
                throw new MSPPackageException(ErrorIssues);
            }
        }

        private XamlPackageInfo CreatePackageInfo()
        {
            XamlPackageInfo pkgInfo = new XamlPackageInfo();
            if (null != PackageModuleProfile)
            {
                // Configuration paths are relative to the package root, so they are joined to the
                // extraction folder before validation.
                pkgInfo.ModuleProfileInfoPath = Path.Combine(SrcPackageDir, PackageModuleProfile);
            }
			if (null != PackageResourceFileList)
			{
				pkgInfo.ResourceFilePath = new List<String>();
				foreach (String resourceRelativePath in PackageResourceFileList)
				{
					pkgInfo.ResourceFilePath.Add(Path.Combine(SrcPackageDir, resourceRelativePath));
				}
			}
            return pkgInfo;
        }


        /// <summary>
        /// Scans installed packages and stops at the first one whose module profile this package
        /// updates, setting both target fields. If none matches, they stay unset and the install is
        /// treated as new.
        /// </summary>
        private void CompareInstalledPacakge()
        {
            ShowProgressAction(Globalization.MSPPackageInstallMgr.INFO_PROCESS_FIND_INSTALLED_PACKAGE);
            IDictionary<String, PackageIdentifyInfo> allPackagesInDirectory;
            try
            {
                allPackagesInDirectory = GetPackagesEnumerator().GetInstalledPackages();
            }
            catch(MSPPackageException)
            {
                // Enumeration failures remove the temporary folder before rethrowing, since
                // nothing has been installed yet.
                DeletePackageTempFolder();
                throw;
            }
            if (allPackagesInDirectory.Count() != 0)
            {
                foreach (var packageInfo in allPackagesInDirectory)
                {
                    // Each key is a file path inside an installed package, so its directory is
                    // taken as that package's folder.
                    String targetPackageDir = Path.GetDirectoryName(packageInfo.Key);
                    if (ComparePackage(targetPackageDir, packageInfo.Value))
                    {
                        TargetPackageId = packageInfo.Value;
                        TargetPackageDir = targetPackageDir;
                        return;
                    }
                }
            }
        }

        private Boolean ComparePackage(String targertPkgDir, PackageIdentifyInfo targertPkgInfo)
        {
            // Both module profile paths are resolved against their own package folders before
            // comparison.
            String targetModuleProfileInfoPath = Path.Combine(targertPkgDir, targertPkgInfo.ModuleProfile);
            String srcModuleProfileInfoPath = Path.Combine(SrcPackageDir, SrcPackageId.ModuleProfile);
            if (GetModuleProfileIdentification().IsUpdatePackage(targetModuleProfileInfoPath, srcModuleProfileInfoPath))
            {
                // A profile match alone is not enough: vendor and package name must also match, or
                // the whole install is aborted.
                PackagInfoCheck(targertPkgInfo);
                return true;
            }
            return false;
        }

        private void PackagInfoCheck(PackageIdentifyInfo targetPkgInfo)
        {
            // Ordinal comparison is case-sensitive, so a vendor that differs only in letter case
            // still fails.
            if (!String.Equals(targetPkgInfo.Vendor, SrcPackageId.Vendor, StringComparison.Ordinal) ||
                 !String.Equals(targetPkgInfo.PackageName, SrcPackageId.PackageName, StringComparison.Ordinal))
            {
                AddErrorIssue(Globalization.MSPPackageInstallMgr.ERROR_UPDATEPACKAGE_VENDOR_ERROR, 
                    String.Format(Globalization.MSPPackageInstallMgr.SOLUTION_UPDATEPACKAGE_VENDOR_ERROR, targetPkgInfo.Vendor, 
                        targetPkgInfo.PackageName, targetPkgInfo.PackageName));
                throw new MSPPackageException(ErrorIssues);
            }
        }

        protected virtual void GetSrcPackage(String fullPath)
        {
            // Checked before any temporary folder exists, so this failure and a failed extraction
            // have nothing to clean up.
            if (!MSPFileSystem.FileExists(fullPath))
            {
                AddErrorIssue(String.Format(Globalization.MSPPackageInstallMgr.ERROR_PACKAGE_NOTEXIST,fullPath), 
                    String.Format(Globalization.MSPPackageInstallMgr.SOLUTION_PACKAGE_NOTEXIST, fullPath));
                throw new MSPPackageException(ErrorIssues);
            }

            FullPath = fullPath;
            SetPackageSourceDir();
            Logger.Info(Globalization.MSPPackageInstallMgr.INFO_START_EXTRACT);
            ShowProgressAction(Globalization.MSPPackageInstallMgr.INFO_PROCESS_EXTRACT_PACKAGE);
            if (!GetExtractioner().Extract(fullPath, SrcPackageDir))
            {
                AddErrorIssue(Globalization.MSPPackageInstallMgr.ERROR_EXTRACT_FAILED, Globalization.MSPPackageInstallMgr.SOLUTION_CHECK_LOGFILE);
                throw new MSPPackageException(ErrorIssues);
            }
            Logger.Info(Globalization.MSPPackageInstallMgr.INFO_END_EXTRACT);
            Logger.Info(Globalization.MSPPackageInstallMgr.INFO_START_LOADCONFIGFILE);
            // Loading failures are collected as issues by LoadMSPPackageInfo and raised here
            // together.
            if (!LoadMSPPackageInfo())
            {
                DeletePackageTempFolder();
                throw new MSPPackageException(ErrorIssues);
            }
            Logger.Info(Globalization.MSPPackageInstallMgr.INFO_END_LOADCONFIGFILE);
        }

        /// <summary>
        /// On MSPPackageException the old package is restored, backups are discarded and the temp
        /// folder is removed before rethrowing. Other exception types skip this rollback.
        /// </summary>
        protected virtual void InstallMSPPackage(Boolean isRestoreAll)
        {
            try
            {
                InstallPackageHelp();
                InstallPackageUserManuals();
                InstallPackageFile();
                // Backups are dropped only after all three copy steps succeeded, and the holder is
                // updated last so a failed copy never registers the new package.
                CleanPackageBackup(isRestoreAll);
                BackupMMSPPackage(isRestoreAll);
            }
            catch(MSPPackageException)
            {
                RestorePackage(isRestoreAll);
                CleanPackageBackup(isRestoreAll);
                DeletePackageTempFolder();
                throw;
            }
            DeletePackageTempFolder();
        }

        private void InstallPackageUserManuals()
        {
            // Skipped when the configuration listed no user manuals, which leaves the list empty.
            if (PackageUserManualInfoCollectionList.Count != 0)
            {
                ShowProgressAction(Globalization.MSPPackageInstallMgr.INFO_PROCESS_INSTALL_USERMANUAL);
                Logger.Info(Globalization.MSPPackageInstallMgr.INFO_START_INSTALL_USERMANUAL);
                GetUserManualInstaller().Install(SrcPackageId, SrcPackageDir, PackageUserManualInfoCollectionList);
                Logger.Info(Globalization.MSPPackageInstallMgr.INFO_END_INSTALL_USERMANUAL);
            }
        }

        private void InstallPackageHelp()
        {
            // Skipped when the configuration listed no help files; the certification path may be
            // null here.
            if (SrcPkgHelpInfoList.Count != 0)
            {
                ShowProgressAction(Globalization.MSPPackageInstallMgr.INFO_PROCESS_INSTALL_HELP);
                Logger.Info(Globalization.MSPPackageInstallMgr.INFO_START_INSTALL_HELP);
                GetPkgHelpInstaller().Install(SrcPackageDir, SrcPkgHelpInfoList, this.SrcHelpCertificationPath);
                Logger.Info(Globalization.MSPPackageInstallMgr.INFO_END_INSTALL_HELP);
            }
        }

        private void InstallPackageFile()
        {
            Logger.Info(Globalization.MSPPackageInstallMgr.INFO_START_COPYPACKAGE);
            GetPkgFileMgr().Install(SrcPackageDir, TargetPackageDir);
            Logger.Info(Globalization.MSPPackageInstallMgr.INFO_END_COPYPACKAGE);
        }

        /// <summary>
        /// The replaced package's entry is removed even when isRestoreAll is set, but the new file
        /// path is recorded only for a normal install.
        /// </summary>
        private void BackupMMSPPackage(Boolean isRestoreAll)
        {
            if (null != TargetPackageId)
            {
                GetMMSPPkgHolder().Remove(TargetPackageId);
            }
            if (!isRestoreAll)
            {
                GetMMSPPkgHolder().Add(FullPath);
            }
        }

        /// <summary>
        /// Only called from Install when a target was found, so isUpdatePackage is true there. The
        /// help and user manual lists the uninstaller reports are kept for RestorePackage.
        /// </summary>
        protected virtual void UninstallMSPPackage(Boolean isRestoreAll)
        {
            try
            {
                IPackageUninstaller uninstaller = PackagerFactory.GetUninstaller();
                Boolean isUpdatePackage = (null != TargetPackageId);
                uninstaller.Uninstall(this.TargetPackageDir, isRestoreAll, isUpdatePackage, progressAction);
                this.TargetPkgHelpInfoList = uninstaller.GetHelpInfo();
                this.TargetPkgUserManualInfoList = uninstaller.GetUserManualInfo();
            }
            catch(MSPPackageException)
            {
                // Deletes the temporary folder when uninstalling fails, then rethrows the original
                // exception.
                DeletePackageTempFolder();
                throw;
            }
        }

        /// <summary>
        /// Each factory returns a new object on every call, so install, restore and cleanup calls
        /// share no helper instance; any state between them must live in the helpers' own storage.
        /// </summary>
        protected virtual IMSPPackageExtraction GetExtractioner()
        {
            return new MSPPackageExtraction();
        }

        protected virtual IUserManualInstaller GetUserManualInstaller()
        {
            return new UserManualInstaller();
        }

        protected virtual IMSPPackageConfigFileLoader GetConfigFileLoader()
        {
            return new MSPPackageConfigFileLoader();
        }

        protected virtual IPackageHolder GetPackagesEnumerator()
        {
            return new PackageHolder();
        }

        protected virtual IDictionary<Guid, IEnumerable<ValidationIssue>> GetPackagingConfigValidationIssues()
        {
            // Rules run against the extracted configuration file, with no progress callback.
            IRuleSet ruleSet = new ManifestInstallRuleSet(Path.Combine(SrcPackageDir, CONFIG_FILE_NAME), this.Logger);
            return PackageValidator.Validate(ruleSet, null);
        }

        protected virtual IPackageModuleProfileIdentification GetModuleProfileIdentification()
        {
            return new PackageModuleProfileIdentification(this.Logger);
        }

        protected virtual IHelpInstaller GetPkgHelpInstaller()
        {
            return new HelpInstaller();
        }

        protected virtual IPackageFileMgr GetPkgFileMgr()
        {
            return new PackageFileMgr();
        }

        protected virtual IMMSPPackageHolder GetMMSPPkgHolder()
        {
            return new MMSPPackageHolder();
        }

        /// <summary>
        /// Progress messages are optional; with no callback they are dropped silently.
        /// </summary>
        private void ShowProgressAction(String action)
        {
            if (progressAction != null)
            {
                progressAction.Invoke(action);
            }
        }
    }
}
