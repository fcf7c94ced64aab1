/*
 * Uninstalls an installed package folder. It first checks that the folder exists, that no file in
 * it is in use, and that its configuration file loads. It then backs up the package, help and
 * user-manual files, removes them, and restores them from the backup if removal throws, unless
 * clean-all was requested. Uninstall drives every step. The parsed identity, help list and manual
 * list are stored in fields that the later steps and the two getters read. Each failure adds a
 * ValidationIssue to ErrorIssues, and Uninstall throws MSPPackageException carrying that list.
 * Collaborators come from virtual factory methods that subclasses can replace.
 */
using SELDALOR.Logger;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.PackageHelpMgr;
using SELDALOR.MSP.PackageToolBase;
using SELDALOR.MSP.UserManualInstallMgr;
using SELDALOR.MSP.Validation.Base;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SELDALOR.MSP.PackageInstallMgr
{
    public class MSPPackageUninstaller : IPackageUninstaller
    {
        /// <summary>
        /// Name of the configuration file expected directly inside the package folder.
        /// </summary>
        const string ConfigFileName = "PackagingConfig.xml";
        private string PackageDirectory { get; set; }

        private ICCWLogger Logger { get; set; }

        /// <summary>
        /// Help entries from the last parsed configuration; empty until GetPackagingConfigFile
        /// succeeds, and handed out by reference from GetHelpInfo.
        /// </summary>
        private List<string> PackageHelpInfoList;

        private List<PackageUserManualFileInfoCollection> PackageUserManualInfoCollectionList;

        private PackageIdentifyInfo PackageIdentifyInfo;

        /// <summary>
        /// Accumulates issues for the life of the instance and is never cleared, so a second
        /// Uninstall on the same object also carries the earlier issues.
        /// </summary>
        private List<ValidationIssue> ErrorIssues;

        /// <summary>
        /// Replaced on each Uninstall call and may be null, in which case ShowProgressAction does
        /// nothing.
        /// </summary>
        private Action<string> ProgressFeedBack;

        public MSPPackageUninstaller()
        {
            PackageHelpInfoList = new List<string>();
            PackageUserManualInfoCollectionList = new List<PackageUserManualFileInfoCollection>();
            this.Logger = MSPPkgLogger.GetInstallLogger();
            ErrorIssues = new List<ValidationIssue>();
        }

        /// <summary>
        /// 卸载安装包
        /// </summary>
        /// <param name="packageDir"></param>
        public void Uninstall(string packageDir, bool isCleanAll = false, bool isUpdate = false, Action<string> progressFeedBackAction = null)
        {
            Logger.InfoFormat(string.Format(MSPPackageInstallMgr.INFO_START_UNINSTALL, packageDir));
            // Stored before any check so that progress messages from every later step reach the
            // caller's callback.
            ProgressFeedBack = progressFeedBackAction;
            //目录不存在
            if (!GetMSPFileSystem().DirectoryExists(packageDir))
            {
                AddErrorIssue(MSPPackageInstallMgr.ERROR_UNINSTALLPACKAGE_NOTEXIST, string.Format(MSPPackageInstallMgr.SOLUTION_DIRCTORY_NOTEXIST, packageDir));
                throw new MSPPackageException(ErrorIssues);
            }

            // Every later step reads PackageDirectory rather than the parameter, so it must be set
            // before PackageIsUsingCheck runs.
            PackageDirectory = packageDir;

            //包正在使用
            if (PackageIsUsingCheck())
            {
                AddErrorIssue(string.Format(MSPPackageInstallMgr.ERROR_PACKAGE_USINGBYCCW, packageDir), MSPPackageInstallMgr.SOLUTION_PACKAGE_USINGBYCCW);
                throw new MSPPackageException(ErrorIssues);
            }
            //配置文件检查,不存在的话，抛出异常
            string configFileFullPath = Path.Combine(PackageDirectory, ConfigFileName);
            if (!GetMSPFileSystem().FileExists(configFileFullPath))
            {
                AddErrorIssue(string.Format(MSPPackageInstallMgr.ERROR_CONFIGFILE_NOTEXIST, packageDir), string.Format(MSPPackageInstallMgr.SOLUTION_CONFIGFILE_NOTEXIST, packageDir));
                throw new MSPPackageException(ErrorIssues);
            }

            //package info
            if (!GetPackageInfo(configFileFullPath))
            {
                // GetPackageInfo has already recorded the specific reason in ErrorIssues before
                // returning false.
                throw new MSPPackageException(ErrorIssues);
            }

            //backup
            BackupPackage(isCleanAll);

            //卸载包
            if (!UninstallPackage(isCleanAll, isUpdate))
            {
                // UninstallPackage has already run the rollback and added its issue, so the thrown
                // list describes both the failure and the restore attempt.
                throw new MSPPackageException(ErrorIssues);
            }

            Logger.InfoFormat(MSPPackageInstallMgr.INFO_END_UNINSTALL);
        }

        /// <summary>
        /// 获得帮助文件卸载信息
        /// </summary>
        /// <returns></returns>
        public List<string> GetHelpInfo()
        {
            return PackageHelpInfoList;
        }

        /// <summary>
        /// 获得用户手册卸载信息
        /// </summary>
        /// <returns></returns>
        public List<PackageUserManualFileInfoCollection> GetUserManualInfo()
        {
            return PackageUserManualInfoCollectionList;
        }

        private bool GetPackageInfo(string configFileFullPath)
        {
            ShowProgressAction(MSPPackageInstallMgr.INFO_PROCESS_LOADING_CONFIG_FILE);
            //get config file parser
            IMSPPackageConfigFileParser parser = GetMSPConfigFileLoader().GetFileParser(configFileFullPath);
            if (parser == null)
            {
                AddErrorIssue(string.Format(MSPPackageInstallMgr.ERROR_LOAD_CONFIGFILE_FAILED, configFileFullPath), MSPPackageInstallMgr.SOLUTION_LOAD_CONFIGFILE_FAILED);
                return false;
            }

            //load config file
            if (!parser.Load(configFileFullPath))
            {
                AddErrorIssue(string.Format(MSPPackageInstallMgr.ERROR_LOAD_CONFIGFILE_FAILED, configFileFullPath), MSPPackageInstallMgr.SOLUTION_LOAD_CONFIGFILE_FAILED);
                return false;
            }

            return GetPackagingConfigFile(parser, configFileFullPath);
        }

        private bool UninstallPackage(bool isCleanAll, bool isUpdate)
        {
            try
            {
                // Help and user manuals are removed even for an update. Only the package files,
                // the holder entry and the backup cleanup depend on isUpdate. With isUpdate true,
                // the backup taken earlier is not cleaned up on success.
                UnInstallHelp(isCleanAll);
                UnInstallUserManuals(isCleanAll);
                if (!isUpdate)
                {
                    // The holder entry and the backup are removed only after the package files are
                    // gone, so a failure in UnInstallPackageFile falls through to RestorePackage with
                    // both intact.
                    UnInstallPackageFile();
                    RemoveBackupMMSPPackage(isCleanAll);
                    CleanPackageBackup(isCleanAll);
                }
            }
            catch (MSPPackageException ex)
            {
                // Only MSPPackageException triggers the rollback; any other exception type leaves
                // Uninstall with no restore or backup cleanup. With isCleanAll, both calls return
                // at once, since no backup was taken.
                RestorePackage(isCleanAll);
                CleanPackageBackup(isCleanAll);
                // The issue wraps the caught message in the user-manual failure text, whichever of
                // the steps actually threw.
                AddErrorIssue(
                    string.Format(MSPPackageInstallMgr.ERROR_UNINSTALLED_USERMANUAL_FAILED, ex.Message),
                    string.Format(MSPPackageInstallMgr.SOLUTION_THROW_EXCEPTION, ex.Message));
                return false;
            }

            return true;
        }

        private bool GetPackagingConfigFile(IMSPPackageConfigFileParser parser, string configFileFullPath)
        {
            // The three reads are checked for null in turn, stopping at the first missing one.
            // Fields assigned before that stop keep their new values.
            PackageIdentifyInfo packageId = parser.GetIdentifyInfo();
            //validate
            if (packageId == null)
            {
                AddErrorIssue(
                    string.Format(MSPPackageInstallMgr.ERROR_GET_IDINFO_CONFIGFILE_FAILED, configFileFullPath),
                    MSPPackageInstallMgr.SOLUTION_GET_IDINFO_CONFIGFILE_FAILED);
                return false;

            }
            PackageIdentifyInfo = packageId;

            //获得帮助文件信息
            IEnumerable<String> helpFiles = parser.GetHelpFilesInfo();
            //check structure
            if (helpFiles == null)
            {
                AddErrorIssue(
                    string.Format(MSPPackageInstallMgr.ERROR_GET_HELPINFO_CONFIGFILE_FAILED, configFileFullPath),
                    MSPPackageInstallMgr.SOLUTION_GET_HELPINFO_CONFIGFILE_FAILED);
                return false;
            }


            // ToList copies the sequence into a new list that replaces the one created in the
            // constructor.
            PackageHelpInfoList = helpFiles.ToList();

            //获得用户手册信息
            var packageUserMannualInfoCollection = parser.GetUserManualFilesInfo();
            //check structure
            if (packageUserMannualInfoCollection == null)
            {
                AddErrorIssue(
                    string.Format(MSPPackageInstallMgr.ERROR_GET_USERMANUALINFO_CONFIGFILE_FAILED, configFileFullPath),
                    MSPPackageInstallMgr.SOLUTION_GET_USERMANUALINFO_CONFIGFILE_FAILED);
                return false;
            }

            PackageUserManualInfoCollectionList = packageUserMannualInfoCollection.ToList();

            return true;
        }

        /// <summary>
        /// 增加错误信息
        /// </summary>
        /// <param name="desc"></param>
        /// <param name="solution"></param>
        private void AddErrorIssue(string desc, string solution)
        {
            string title = MSPPackageInstallMgr.UNINSTALL_ERROR_TITLE;
            ValidationIssue issue = new ValidationIssue(title, desc, solution, ValidationIssueLevel.Error);

            ErrorIssues.Add(issue);

            // Logger is assigned in the constructor, so this check only matters if
            // GetInstallLogger returned null.
            if (Logger != null)
            {
                Logger.ErrorFormat("{0}: {1}", title, desc);
            }
        }

        protected virtual bool PackageIsUsingCheck()
        {
            // Returns true at the first file reported in use, and false for an empty folder. Each
            // GetMSPFileSystem call builds a new file-system object.
            IEnumerable<string> fileList = GetMSPFileSystem().SearchFilesByFileName(PackageDirectory, "*.*");

            foreach (var fileName in fileList)
            {
                if (GetMSPFileSystem().IsFileInUse(fileName))
                    return true;
            }

            return false;
        }

        private void UnInstallPackageFile()
        {
            GetPkgFileMgr().UnInstall(PackageDirectory);
        }

        protected virtual void RemoveBackupMMSPPackage(bool isCleanAll)
        {
            // The holder entry is removed only for a normal uninstall; with isCleanAll it is left
            // in place.
            if (!isCleanAll)
            {
                IMMSPPackageHolder mmspHolder = new MMSPPackageHolder();
                mmspHolder.Remove(PackageIdentifyInfo);    
            }
        }

        private void UnInstallUserManuals(bool isCleanAll)
        {
            ShowProgressAction(MSPPackageInstallMgr.INFO_PROCESS_UNINSTALL_USERMANUAL);
            Logger.Info(MSPPackageInstallMgr.INFO_START_UNINSTALL_USERMANUAL);
            //UserManualInstaller
            GetPkgUserManualInstaller().Uninstall(PackageIdentifyInfo, PackageDirectory, PackageUserManualInfoCollectionList, isCleanAll);
            Logger.Info(MSPPackageInstallMgr.INFO_END_UNINSTALL_USERMANUAL);
        }

        private void UnInstallHelp(bool isCleanAll)
        {
            ShowProgressAction(MSPPackageInstallMgr.INFO_PROCESS_UNINSTALL_HELP);
            Logger.Info(MSPPackageInstallMgr.INFO_START_UNINSTALL_HELP);
            GetPkgHelpInstaller().UnInstall(PackageDirectory, PackageHelpInfoList, isCleanAll);
            Logger.Info(MSPPackageInstallMgr.INFO_END_UNINSTALL_HELP);
        }

        private void BackupPackage(bool isCleanAll)
        {
            // A clean-all uninstall takes no backup, which is why RestorePackage and
            // CleanPackageBackup also return early for it.
            if (isCleanAll)
            {
                return;
            }
            ShowProgressAction(MSPPackageInstallMgr.INFO_PROCESS_BACKUP_PACKAGE);
            Logger.InfoFormat(MSPPackageInstallMgr.INFO_START_BACKUP);
            //backup package files
            GetPkgFileMgr().Backup(PackageDirectory, PackageIdentifyInfo);

            //backup user manual files
            GetPkgUserManualInstaller().Backup(PackageIdentifyInfo, PackageUserManualInfoCollectionList);

            //backup help files
            GetPkgHelpInstaller().Backup(PackageDirectory, PackageHelpInfoList);

            Logger.InfoFormat(MSPPackageInstallMgr.INFO_END_BACKUP);
        }

        private void RestorePackage(bool isCleanAll)
        {
            if (isCleanAll)
            {
                return;
            }
            ShowProgressAction(MSPPackageInstallMgr.INFO_PROCESS_RESTORE_PACKAGE);
            Logger.Info(MSPPackageInstallMgr.INFO_START_RESTORE);
            //restore files
            GetPkgFileMgr().Restore(PackageDirectory, PackageIdentifyInfo);

            //restore user manual files
            GetPkgUserManualInstaller().Restore(PackageIdentifyInfo, PackageUserManualInfoCollectionList);

            //restore help files
            GetPkgHelpInstaller().Restore(PackageDirectory, PackageHelpInfoList);
            Logger.Info(MSPPackageInstallMgr.INFO_END_RESTORE);
        }

        private void CleanPackageBackup(bool isCleanAll)
        {
            if (isCleanAll)
            {
                return;
            }
            ShowProgressAction(MSPPackageInstallMgr.INFO_PROCESS_CLEAN_BACKUP_PACKAGE);
            Logger.Info(MSPPackageInstallMgr.INFO_START_CLEANBACKUP);
            //clean user manual files
            GetPkgUserManualInstaller().ClearBackupCopies(PackageIdentifyInfo);

            //clean help files
            GetPkgHelpInstaller().CleanBackup(PackageDirectory, PackageHelpInfoList);

            //clean backupfile
            GetPkgFileMgr().CleanBackupPackage(PackageIdentifyInfo);
            Logger.Info(MSPPackageInstallMgr.INFO_END_CLEANBACKUP);  
        }

        private void ShowProgressAction(string action)
        {
            // With no callback supplied, progress messages are simply dropped; they are still
            // logged by the callers.
            if (ProgressFeedBack != null)
            {
                ProgressFeedBack(action);
            }
        }

        protected virtual IUserManualInstaller GetPkgUserManualInstaller()
        {
            // Each factory call builds a new instance, so no state is kept between calls;
            // subclasses override these to supply other implementations.
            return new UserManualInstaller();
        }

        protected virtual IMSPPackageConfigFileLoader GetMSPConfigFileLoader()
        {
            return new MSPPackageConfigFileLoader();
        }

        protected virtual IMSPFileSystem GetMSPFileSystem()
        {
            return new MSPFileSystem();
        }

        protected virtual SELDALOR.MSP.PackageHelpMgr.IHelpInstaller GetPkgHelpInstaller()
        {
            return new HelpInstaller();
        }

        protected virtual IPackageFileMgr GetPkgFileMgr()
        {
            return new PackageFileMgr();
        }

    }
}
