namespace SELDALOR.MSP.PackageInstallMgr
{
    using System.IO;
    using System.Text;
    using SELDALOR.Logger;
    using SELDALOR.MSP.Globalization;
    using SELDALOR.MSP.PackageToolBase;
    using SELDALOR.MSP.Validation.Base;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines the <see cref="PackageFileMgr" />
    /// </summary>
    public class PackageFileMgr : IPackageFileMgr
    {
        /// <summary>
        /// Defines the MSPBAK
        /// </summary>
        private const string MSPBAK = "bak";

        /// <summary>
        /// Defines the ErrorIssues
        /// </summary>
        private List<ValidationIssue> ErrorIssues;

        /// <summary>
        /// Gets the Logger
        /// </summary>
        private ICCWLogger Logger { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageFileMgr"/> class.
        /// </summary>
        public PackageFileMgr()
        {
            this.Logger = MSPPkgLogger.GetInstallLogger();
            this.ErrorIssues = new List<ValidationIssue>();
        }

        /// <summary>
        /// Install the package from source directory to the target directory
        /// </summary>
        /// <param name="srcPackageDir">the source package folder</param>
        /// <param name="targetPackageDir">the destination package folder</param>
        public void Install(string srcPackageDir, string targetPackageDir)
        {
            // Any failure in the delete or the copy is turned into an MSPPackageException carrying
            // the accumulated ErrorIssues, so callers see one exception type.
            try
            {
                IMSPFileSystem fileSystem = GetFileSystem();
                // An existing target folder is removed first so the copy starts from an empty
                // folder and no files from an earlier install are left mixed with the new package.
                if (fileSystem.DirectoryExists(targetPackageDir))
                {
                    fileSystem.DirectoryDelete(targetPackageDir);
                }

                // A second file system instance is fetched here; a test override of GetFileSystem
                // must be able to serve both calls.
                GetFileSystem().CopyFolder(srcPackageDir, targetPackageDir);
            }
            catch (Exception ex)
            {
                this.ThrowException(
                    string.Format(MSPPackageInstallMgr.ERROR_COPYPACKAGE_FAILED, ex.Message),
                    string.Format(MSPPackageInstallMgr.SOLUTION_THROW_EXCEPTION, ex.Message));
            }
        }

        /// <summary>
        /// UnInstall the package in special folder
        /// </summary>
        /// <param name="packageDir">the specific uninstalled package folder</param>
        public void UnInstall(string packageDir)
        {
            try
            {
                IMSPFileSystem fileSystem = GetFileSystem();
                // The package folder is deleted before its parent is checked, so the parent's file
                // count reflects what remains after this package is gone.
                fileSystem.DirectoryDelete(packageDir);

                string pkgParent = fileSystem.GetDirectoryParent(packageDir);
                // The parent is removed only when no files match "*.*" in it, so a vendor or group
                // folder is kept while it still holds another package.
                if (fileSystem.SearchFilesByFileName(pkgParent, "*.*").Length == 0)
                {
                    fileSystem.DirectoryDelete(pkgParent);
                }
            }
            catch (Exception ex)
            {
                this.ThrowException(
                    string.Format(MSPPackageInstallMgr.ERROR_REMOVEPACKAGE_FAILED, ex.Message),
                    string.Format(MSPPackageInstallMgr.SOLUTION_THROW_EXCEPTION, ex.Message));
            }
        }

        /// <summary>
        /// back up the package serving for the rollback of intallation
        /// </summary>
        /// <param name="packageDir">the backup package source folder</param>
        /// <param name="srcPackageId">the source package identify infor</param>
        public void Backup(string packageDir, PackageIdentifyInfo srcPackageId)
        {
            // The backup lives in the user's temp folder under a name built from vendor, name and
            // version; Restore and CleanBackupPackage rebuild the same path, so all three must use
            // FormatBakupPackageName unchanged.
            string localpath = Path.GetTempPath();
            string bakdir = Path.Combine(localpath, this.FormatBakupPackageName(srcPackageId.Vendor, srcPackageId.PackageName, srcPackageId.PackageVersion));
            try
            {
                IMSPFileSystem fileSystem = GetFileSystem();
                if (!fileSystem.DirectoryExists(bakdir))
                {
                    fileSystem.DirectoryCreate(bakdir);
                }

                // The copy goes into an existing folder that is not cleared first, so files from
                // an older backup of the same package can remain beside the new ones.
                fileSystem.CopyFolder(packageDir, bakdir);
            }
            catch (Exception ex)
            {
                // Backup failures are only logged and never thrown, so an install can continue
                // without a rollback copy.
                this.LogError(string.Format(MSPPackageInstallMgr.ERROR_BACKUPPACKAGE_FAILED, ex.Message));
            }
        }

        /// <summary>
        /// Restore the backup package
        /// </summary>
        /// <param name="packageDir">the package target folder</param>
        /// <param name="srcPackageId">the source package identify infor</param>
        public void Restore(string packageDir, PackageIdentifyInfo srcPackageId)
        {
            string localpath = Path.GetTempPath();
            string bakdir = Path.Combine(localpath, this.FormatBakupPackageName(srcPackageId.Vendor, srcPackageId.PackageName, srcPackageId.PackageVersion));
            try
            {
                // Restore copies onto the target without clearing it; a failed restore is logged
                // and not thrown, leaving the caller unaware.
                GetFileSystem().CopyFolder(bakdir, packageDir);
            }
            catch (Exception ex)
            {
                this.LogError(string.Format(MSPPackageInstallMgr.ERROR_RESTOREPACKAGE_FAILED, ex.Message));
            }
        }

        /// <summary>
        /// Clean the backup package folders
        /// </summary>
        /// <param name="srcPackageId">the source package identify infor</param>
        public void CleanBackupPackage(PackageIdentifyInfo srcPackageId)
        {
            try
            {
                string localpath = Path.GetTempPath();
                string bakdir = Path.Combine(localpath, this.FormatBakupPackageName(srcPackageId.Vendor, srcPackageId.PackageName, srcPackageId.PackageVersion));
                this.CleanBackupPkg(bakdir);
            }
            catch (Exception ex)
            {
                // Failure to remove the backup is logged only, since the install outcome does not
                // depend on it.
                this.LogError(string.Format(MSPPackageInstallMgr.ERROR_CLEANBACKUPPACKAGE_FAILED, ex.Message));
            }
        }

        /// <summary>
        /// clean the backup packages
        /// </summary>
        /// <param name="packageDir">the backup package source folder</param>
        private void CleanBackupPkg(string packageDir)
        {
            if (GetFileSystem().DirectoryExists(packageDir))
            {
                GetFileSystem().DirectoryDelete(packageDir);
            }
        }

        /// <summary>
        /// write the error message to log
        /// </summary>
        /// <param name="desc">error message</param>
        private void LogError(string desc)
        {
            if (this.Logger != null)
            {
                this.Logger.ErrorFormat("{0}: {1}", MSPPackageInstallMgr.INSTALL_ERROR_TITLE, desc);
            }
        }

        /// <summary>
        /// Format the back up package name
        /// </summary>
        /// <param name="vendor">the package vendor</param>
        /// <param name="name">the package name</param>
        /// <param name="version">the package version</param>
        /// <returns>the formated backup package name</returns>
        private string FormatBakupPackageName(string vendor, string name, string version)
        {
            StringBuilder fileName = new StringBuilder();
            fileName.Append(vendor);
            fileName.Append("_");
            fileName.Append(name);
            fileName.Append("_");
            fileName.Append(version);
            fileName.Append("_");
            fileName.Append(MSPBAK);

            return fileName.ToString();
        }

        /// <summary>
        /// Throw exception
        /// </summary>
        /// <param name="desc">exception description</param>
        /// <param name="solution">exception solution</param>
        private void ThrowException(string desc, string solution)
        {
            string title = MSPPackageInstallMgr.INSTALL_ERROR_TITLE;

            var issue = new ValidationIssue(title, desc, solution, ValidationIssueLevel.Error);
            // ErrorIssues is never cleared, so each exception thrown by one instance carries every
            // issue recorded by that instance so far.
            ErrorIssues.Add(issue);

            if (this.Logger != null)
            {
                this.Logger.ErrorFormat("{0}: {1}", title, desc);
            }

            throw new MSPPackageException(ErrorIssues);
        }

        /// <summary>
        /// Get the file system interface
        /// </summary>
        /// <returns>the file system interface</returns>
        protected virtual IMSPFileSystem GetFileSystem()
        {
            return new MSPFileSystem();
        }
    }
}
