/*
 * Contract for package file operations on directories: install from a source directory to a
 * target, uninstall, back up and restore by source package identity, and clean a backup.
 */
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.PackageInstallMgr
{
    public interface IPackageFileMgr
    {   
        void Install(string srcPackageDir, string targetPackageDir);

        void UnInstall(string packageDir);

        void Backup(string packageDir, PackageIdentifyInfo srcPackageId);

        void Restore(string packageDir, PackageIdentifyInfo srcPackageId);

        void CleanBackupPackage(PackageIdentifyInfo srcPackageId);
    }   
}
