/*
 * Declares package-level user-manual operations for a package identity. Install and uninstall take
 * an install path and a list of manual collections. Backup and restore take the same list, and
 * backup copies are cleared per package. Uninstall can be told to tolerate a missing configuration
 * record.
 */
using System.Collections.Generic;
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.UserManualInstallMgr
{
    public interface IUserManualInstaller
    {
        void Install(PackageIdentifyInfo packageInfo, string installPath, List<PackageUserManualFileInfoCollection> userManualInfoList);
        void Uninstall(PackageIdentifyInfo packageInfo, string installPath, List<PackageUserManualFileInfoCollection> userManualInfoList, bool ignoreConfigFile = false);
        void Backup(PackageIdentifyInfo packageInfo, List<PackageUserManualFileInfoCollection> userManualInfoList);
        void Restore(PackageIdentifyInfo packageInfo, List<PackageUserManualFileInfoCollection> userManualInfoList);
        void ClearBackupCopies(PackageIdentifyInfo packageInfo);
    }
}
