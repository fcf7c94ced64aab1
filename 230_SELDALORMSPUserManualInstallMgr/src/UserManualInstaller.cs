/*
 * Entry point for installing, removing, backing up and restoring a package's user manuals. Install
 * and Uninstall throw MSPPackageException on null or blank input. Otherwise they hand each manual
 * collection to one UserManualRegister built for the package and install path. Backup and Restore
 * pair that register with the per-package backup manager: the configuration file is saved before
 * the manuals are copied, and put back after them. ClearBackupCopies removes the configuration
 * backup and its folder.
 */
using SELDALOR.Logger;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.PackageToolBase;
using SELDALOR.MSP.Validation.Base;
using System.Collections.Generic;

namespace SELDALOR.MSP.UserManualInstallMgr
{
    public class UserManualInstaller : IUserManualInstaller
    {
        protected ICCWLogger logger = null;

        protected ICCWLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = MSPPkgLogger.GetLogger();
                }
                return logger;
            }
            set { logger = value; }
        }

        public void Install(PackageIdentifyInfo packageInfo, string installPath, List<PackageUserManualFileInfoCollection> userManualInfoList)
        {
            if (null == packageInfo || string.IsNullOrWhiteSpace(installPath) || null == userManualInfoList)
            {
                // A single validation issue describes the register or unregister failure.
                throw new MSPPackageException(new List<ValidationIssue>() {new ValidationIssue(MSPUserManualResource.UserManualTitle, MSPUserManualResource.RegistUnregistErrorDes, MSPUserManualResource.RegistUnregistErrorSln)});
            }

            if (userManualInfoList.Count == 0)
            {
                // An empty list is not an error; nothing is registered.
                return;
            }
            // One register is shared across all collections of the package.
            IUserManualRegister manualRegister = new UserManualRegister(packageInfo, installPath);

            foreach (PackageUserManualFileInfoCollection manualCollection in userManualInfoList)
            {
                manualRegister.Register(manualCollection);
            }
        }

        public void Uninstall(PackageIdentifyInfo packageInfo, string installPath, List<PackageUserManualFileInfoCollection> userManualInfoList, bool ignoreConfigFile = false)
        {
            if (null == packageInfo || string.IsNullOrWhiteSpace(installPath) || null == userManualInfoList)
            {
                throw new MSPPackageException(new List<ValidationIssue>() { new ValidationIssue(MSPUserManualResource.UserManualTitle, MSPUserManualResource.RegistUnregistErrorDes, MSPUserManualResource.RegistUnregistErrorSln) });
            }
            if (userManualInfoList.Count == 0)
            {
                return;
            }
            IUserManualRegister manualRegister = new UserManualRegister(packageInfo, installPath);

            foreach (PackageUserManualFileInfoCollection manualCollection in userManualInfoList)
            {
                // ignoreConfigFile is passed unchanged to each unregister call.
                manualRegister.Unregister(manualCollection, ignoreConfigFile);
            }
        }

        public void Backup(PackageIdentifyInfo packageInfo, List<PackageUserManualFileInfoCollection> userManualInfoList)
        {
            IUserManualConfigBackupMgr backupMgr = ManualsConfigFileMgr.GetBackupMgr(packageInfo);
            // If the configuration file can't be copied, the manual files are not backed up
            // either.
            if (!backupMgr.Backup())
            {
                return;
            }
            if (null == packageInfo || null == userManualInfoList || userManualInfoList.Count == 0)
            {
                return;
            }
            // Built with no install path; only the backup folder from the manager is passed on.
            IUserManualRegister manualRegister = new UserManualRegister(packageInfo, null);
            foreach (PackageUserManualFileInfoCollection manualCollection in userManualInfoList)
            {
                manualRegister.BackupManuals(manualCollection, backupMgr.BackupPath);
            }
        }

        public void Restore(PackageIdentifyInfo packageInfo, List<PackageUserManualFileInfoCollection> userManualInfoList)
        {
            IUserManualConfigBackupMgr backupMgr = ManualsConfigFileMgr.GetBackupMgr(packageInfo);
            // With nothing to restore, the configuration file is left as it is too.
            if (null == packageInfo || null == userManualInfoList || userManualInfoList.Count == 0)
            {
                return;
            }
            IUserManualRegister manualRegister = new UserManualRegister(packageInfo, null);
            foreach (PackageUserManualFileInfoCollection manualCollection in userManualInfoList)
            {
                manualRegister.RestoreManuals(manualCollection, backupMgr.BackupPath);
            }
            // The configuration file is put back only after every collection's manuals.
            backupMgr.Restore();
        }

        public void ClearBackupCopies(PackageIdentifyInfo packageInfo)
        {
            IUserManualConfigBackupMgr backupMgr = ManualsConfigFileMgr.GetBackupMgr(packageInfo);
            backupMgr.Clear();
        }
    }
}
