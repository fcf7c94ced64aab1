using System;
using System.Collections.Generic;
using System.IO;
using SELDALOR.Logger;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.PackageToolBase;
using SELDALOR.MSP.Validation.Base;

namespace SELDALOR.MSP.PackageHelpMgr
{
    /// <summary>
    /// Each help file's folder (the .msha with the content files beside it) goes to
    /// PRODUCTPATH\Help\&lt;help name&gt;, where the workbench's help viewer reads it; registration
    /// with an outside help library manager is not done here. Backups sit in the temp folder.
    /// </summary>
    public class HelpInstaller : IHelpInstaller
    {
        private const string SUBKEY_PRODUCT = @"SOFTWARE\Fenlevio Automation\CCW\ACP\1.1";
        private const string KEY_PRODUCTPATH = "PRODUCTPATH";
        private const string HELP_FOLDER = "Help";
        private const string BACKUP_FOLDER = "CCW_MSP_HelpBackup";

        private readonly ICCWLogger logger = MSPPkgLogger.GetInstallLogger();
        private readonly IMSPFileSystem fileSystem = new MSPFileSystem();

        public void Install(string packageDir, List<string> helpFiles, string certificationPath)
        {
            logger.Info(MSPPackageHelpMgr.INFO_START_HELP_INSTALL);
            foreach (var help in helpFiles)
            {
                var source = Path.Combine(packageDir, help);
                Run(MSPPackageHelpMgr.PACKAGE_HELP_INSTALL_TITLE, MSPPackageHelpMgr.ERROR_COPYHELPFILES_FAILED, () =>
                {
                    var target = GetHelpDir(help);
                    fileSystem.CopyFolder(Path.GetDirectoryName(source), target);
                    if (!string.IsNullOrWhiteSpace(certificationPath))
                    {
                        fileSystem.CopyFile(certificationPath, Path.Combine(target, Path.GetFileName(certificationPath)), true);
                    }
                });
            }
            logger.Info(MSPPackageHelpMgr.INFO_END_HELP_INSTALL);
        }

        public void UnInstall(string packageDir, List<string> helpFiles, bool isCleanAll)
        {
            logger.Info(MSPPackageHelpMgr.INFO_START_HELP_UNINSTALL);
            foreach (var help in helpFiles)
            {
                Run(MSPPackageHelpMgr.PACKAGE_HELP_UNINSTALL_TITLE, MSPPackageHelpMgr.ERROR_REMOVEHELPFILES_FAILED, () => Delete(GetHelpDir(help)));
            }
            logger.Info(MSPPackageHelpMgr.INFO_END_HELP_UNINSTALL);
        }

        public void Backup(string packageDir, List<string> helpFiles)
        {
            logger.Info(MSPPackageHelpMgr.INFO_START_HELP_BACKUP);
            foreach (var help in helpFiles)
            {
                Run(MSPPackageHelpMgr.PACKAGE_HELP_COMMAND_TITLE, MSPPackageHelpMgr.ERROR_BACKUPHELPFILES_FAILED, () =>
                {
                    if (fileSystem.DirectoryExists(GetHelpDir(help)))
                    {
                        fileSystem.CopyFolder(GetHelpDir(help), GetBackupDir(help));
                    }
                });
            }
            logger.Info(MSPPackageHelpMgr.INFO_END_HELP_BACKUP);
        }

        public void Restore(string packageDir, List<string> helpFiles)
        {
            logger.Info(MSPPackageHelpMgr.INFO_START_HELP_RESTORE);
            foreach (var help in helpFiles)
            {
                Run(MSPPackageHelpMgr.PACKAGE_HELP_COMMAND_TITLE, MSPPackageHelpMgr.ERROR_RESTOREHELPFILES_FAILED, () =>
                {
                    if (fileSystem.DirectoryExists(GetBackupDir(help)))
                    {
                        Delete(GetHelpDir(help));
                        fileSystem.CopyFolder(GetBackupDir(help), GetHelpDir(help));
                    }
                });
            }
            logger.Info(MSPPackageHelpMgr.INFO_END_HELP_RESTORE);
        }

        public void CleanBackup(string packageDir, List<string> helpFiles)
        {
            logger.Info(MSPPackageHelpMgr.INFO_START_HELP_CLEANBACKUP);
            foreach (var help in helpFiles)
            {
                Run(MSPPackageHelpMgr.PACKAGE_HELP_COMMAND_TITLE, MSPPackageHelpMgr.ERROR_CLEANBACKUPHELPFILES_FAILED, () => Delete(GetBackupDir(help)));
            }
            logger.Info(MSPPackageHelpMgr.INFO_END_HELP_CLEANBACKUP);
        }

        private string GetHelpDir(string help)
        {
            var productPath = new MSPRegisterSystem().GetLocalMachinekeyValue(SUBKEY_PRODUCT, KEY_PRODUCTPATH) as string;
            if (string.IsNullOrWhiteSpace(productPath))
            {
                throw new MSPPackageException(new List<ValidationIssue>
                {
                    new ValidationIssue(MSPPackageHelpMgr.PACKAGE_HELP_COMMAND_TITLE, MSPPackageHelpMgr.ERROR_READ_CCW_HELP_INSTALL_DIR,
                        string.Format(MSPPackageHelpMgr.SOLUTION_READ_REGISTER_FAILED, KEY_PRODUCTPATH, SUBKEY_PRODUCT))
                });
            }
            return Path.Combine(productPath, HELP_FOLDER, Path.GetFileNameWithoutExtension(help));
        }

        private static string GetBackupDir(string help)
        {
            return Path.Combine(Path.GetTempPath(), BACKUP_FOLDER, Path.GetFileNameWithoutExtension(help));
        }

        private void Delete(string dir)
        {
            if (fileSystem.DirectoryExists(dir))
            {
                fileSystem.DirectoryDelete(dir);
            }
        }

        /// <summary>
        /// A file system failure becomes an MSPPackageException, which the installer answers by
        /// restoring the previous copy.
        /// </summary>
        private void Run(string title, string error, Action action)
        {
            try
            {
                action();
            }
            catch (MSPPackageException)
            {
                throw;
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("{0}: {1}", error, ex.Message);
                throw new MSPPackageException(new List<ValidationIssue>
                {
                    new ValidationIssue(title, error, string.Format(MSPPackageHelpMgr.SOLUTION_THROW_EXCEPTION, ex.Message))
                });
            }
        }
    }
}
