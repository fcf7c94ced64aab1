namespace SELDALOR.MSP.PackageInstallMgr
{
    using System;
    using System.IO;
    using System.Text;
    using SELDALOR.Logger;
    using SELDALOR.MSP.Globalization;
    using SELDALOR.MSP.PackageToolBase;

    /// <summary>
    /// Defines the <see cref="MMSPPackageHolder" />
    /// </summary>
    public class MMSPPackageHolder : IMMSPPackageHolder
    {
        /// <summary>
        /// Defines the SysRegistrySubKey
        /// </summary>
        private static readonly string SysRegistrySubKey = "SOFTWARE\\Fenlevio Automation\\CCW\\ACP\\1.1";

        /// <summary>
        /// Defines the APP_DATAFOLDER
        /// </summary>
        private static readonly string APP_DATAFOLDER = "APPDATAFOLDER";

        /// <summary>
        /// Defines the MSP_Packages
        /// </summary>
        private static readonly string MSP_Packages = "MSP_Packages";

        /// <summary>
        /// Defines the MMSP_FILES
        /// </summary>
        private const string MMSP_FILES = "*.mmsp";

        /// <summary>
        /// Defines the MMSP_SUFFIX
        /// </summary>
        private const string MMSP_SUFFIX = ".mmsp";

        /// <summary>
        /// Defines the mmspPackageDir
        /// </summary>
        private string mmspPackageDir;

        /// <summary>
        /// Gets the MMSPPackageDir
        /// </summary>
        protected string MMSPPackageDir
        {
            get
            {
                // The directory is looked up once per instance and cached; an empty or whitespace
                // result makes the next access look it up again.
                if (string.IsNullOrWhiteSpace(this.mmspPackageDir))
                {
                    this.mmspPackageDir = this.GetMMSPPackageDir();
                }

                return this.mmspPackageDir;
            }
        }

        /// <summary>
        /// Gets the Logger
        /// </summary>
        private ICCWLogger Logger { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MMSPPackageHolder"/> class.
        /// </summary>
        public MMSPPackageHolder()
        {
            this.Logger = MSPPkgLogger.GetInstallLogger();
        }

        /// <summary>
        /// Add the old installed package to MMSPPackages folder
        /// </summary>
        /// <param name="pkgPath">the package source path</param>
        public void Add(string pkgPath)
        {
            try
            {
                var destPkgPath = Path.Combine(this.MMSPPackageDir, Path.GetFileName(pkgPath));
                // Adding a file that already sits in the archive folder would delete the source
                // before copying it, so that case returns early. The comparison is ordinal and
                // case-sensitive.
                if (string.Equals(destPkgPath, pkgPath))
                {
                    return;
                }

                // The existing archive copy is deleted before the copy even though CopyFile is
                // asked to overwrite.
                if (this.GetFileSystem().FileExists(destPkgPath))
                {
                    this.GetFileSystem().FileDelete(destPkgPath);
                }

                this.GetFileSystem().CopyFile(pkgPath, destPkgPath, true);
            }
            catch
            {
                // Archive failures are logged only; the caller's install is not interrupted.
                this.LogError(string.Format(MSPPackageInstallMgr.WARNING_BACKUP_MMSP_FAILED, pkgPath));
            }
        }

        /// <summary>
        /// Remove the special package from MMSPPackages folder
        /// </summary>
        /// <param name="pkgInfo">the package information</param>
        public void Remove(PackageIdentifyInfo pkgInfo)
        {
            // The archive file name must match the name written by Add, which uses the original
            // package file name; FormatPackageName gives "Vendor_Name_Version.mmsp".
            var pkgPath = Path.Combine(this.MMSPPackageDir, FormatPackageName(pkgInfo.Vendor, pkgInfo.PackageName, pkgInfo.PackageVersion));
            try
            {
                if (this.GetFileSystem().FileExists(pkgPath))
                {
                    this.GetFileSystem().FileDelete(pkgPath);
                }
            }
            catch
            {
                this.LogError(string.Format(MSPPackageInstallMgr.WARNING_REMOVEBACKUP_MMSP_FAILED, pkgPath));
            }
        }

        /// <summary>
        /// Restore all the backup packages
        /// </summary>
        public void RestoreAll()
        {
            // Every archived .mmsp file is reinstalled in turn; a failure on one file is swallowed
            // so the rest are still tried, and nothing about it is logged.
            this.Logger.Info(MSPPackageInstallMgr.INFO_START_RESTOREALL);
            var filesPath = GetFileSystem().SearchFilesByFileName(MMSPPackageDir, MMSP_FILES);
            foreach (var filePath in filesPath)
            {
                try
                {
                    this.GetPkgInstaller().Install(filePath, true, null, null);
                }
                catch
                {
                }
            }

            this.Logger.Info(MSPPackageInstallMgr.INFO_END_RESTOREALL);
        }

        /// <summary>
        /// Get the MMSP package dirctory and fetch a new one if not existed
        /// </summary>
        /// <returns>the MMSPPackages folder full path</returns>
        protected virtual string GetMMSPPackageDir()
        {
            object packageLocationObj = null;
            IMSPRegisterSystem registerSystem = new MSPRegisterSystem();
            packageLocationObj = registerSystem.GetLocalMachinekeyValue(SysRegistrySubKey, APP_DATAFOLDER);
            if (packageLocationObj == null)
            {
                // The formatted message is discarded, so a missing registry value goes on to the
                // cast and Path.Combine below with a null path.
                string.Format(string.Format(MSPPackageInstallMgr.ERROR_READ_REGISTERKEY_FAILED, APP_DATAFOLDER));
            }

            var locationpath = Path.Combine((string)packageLocationObj, MSP_Packages);
            // The archive folder is created on first use and marked hidden.
            if (!Directory.Exists(locationpath))
            {
                this.CreateMMSPPackageDir(locationpath);
            }

            return locationpath;
        }

        /// <summary>
        /// Create the package folder if not existed
        /// </summary>
        /// <param name="packageDir">the new package folder to be created</param>
        protected virtual void CreateMMSPPackageDir(string packageDir)
        {
            var packageInfo = Directory.CreateDirectory(packageDir);
            // Setting Attributes to Hidden replaces the folder's other attributes instead of
            // adding to them.
            packageInfo.Attributes = FileAttributes.Hidden;
        }

        /// <summary>
        /// Format the package name according to the package vendor, name and version
        /// </summary>
        /// <param name="vendor">the package vendor name</param>
        /// <param name="name">the package name</param>
        /// <param name="version">the package version</param>
        /// <returns>the formated package name</returns>
        private string FormatPackageName(string vendor, string name, string version)
        {
            StringBuilder fileName = new StringBuilder();
            fileName.Append(vendor);
            fileName.Append("_");
            fileName.Append(name);
            fileName.Append("_");
            fileName.Append(version);
            fileName.Append(MMSP_SUFFIX);

            return fileName.ToString();
        }

        /// <summary>
        /// write the error message to log
        /// </summary>
        /// <param name="desc">the error message</param>
        private void LogError(string desc)
        {
            if (this.Logger != null)
            {
                this.Logger.ErrorFormat("{0}: {1}", MSPPackageInstallMgr.ENUM_ERROR_TITLE, desc);
            }
        }

        /// <summary>
        /// Get the file system interface
        /// </summary>
        /// <returns>the file sytem interface</returns>
        protected virtual IMSPFileSystem GetFileSystem()
        {
            return new MSPFileSystem();
        }

        /// <summary>
        /// Get the package installer
        /// </summary>
        /// <returns>the package installer interface</returns>
        protected virtual IPackageInstaller GetPkgInstaller()
        {
            return PackagerFactory.GetInstaller();
        }

        /// <summary>
        /// Get the package holder
        /// </summary>
        /// <returns>the package holder interface</returns>
        protected virtual IPackageHolder GetPkgHolder()
        {
            return new PackageHolder();
        }
    }
}
