/*
 * Declares per-collection manual operations: registering and unregistering a manual collection,
 * and copying its files to and from a given backup folder.
 */
using System;
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.UserManualInstallMgr
{
    public interface IUserManualRegister
    {
        void Register(PackageUserManualFileInfoCollection userManualInfo);
        void Unregister(PackageUserManualFileInfoCollection userManualInfo, bool ignoreConfigFile = false);
        void BackupManuals(PackageUserManualFileInfoCollection userManualInfo, String backupfolder);
        void RestoreManuals(PackageUserManualFileInfoCollection userManualInfo, String backupfolder);
    }
}
