/*
 * Copies a package's user manual configuration file to and from a backup folder so the file can be
 * put back later. The constructor fixes both paths once. If the registry value giving the
 * configuration folder is missing, both paths stay null, and Backup, Restore and Clear all return
 * false without touching the disk. Exceptions inside each operation are logged and reported as
 * false rather than thrown.
 */
using SELDALOR.Logger;
using SELDALOR.MSP.PackageToolBase;
using System;
using System.IO;

namespace SELDALOR.MSP.UserManualInstallMgr
{
    public class UserManualConfigBackupMgr : UserManualConfgFileBase, IUserManualConfigBackupMgr
    {
        /// <summary>
        /// This folder is placed inside the directory that GetDirectoryParent returns for the
        /// configuration file path.
        /// </summary>
        private const string BACKUP_FOLDER_NAME = @"MSP_USER_MANUAL_BAK";

        protected ICCWLogger logger = null;

        public string BackupPath { get; private set; }

        public string BackupConfigFile { get; private set; }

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

        public UserManualConfigBackupMgr(string originalConfig, string backupConfig) : base(originalConfig)
        {
            SetSysManualConfgFilePath();
			if (!string.IsNullOrWhiteSpace(SysUserManualConfigFile))
			{
				BackupPath = Path.Combine(MspIOSystem.GetDirectoryParent(SysUserManualConfigFile), BACKUP_FOLDER_NAME);
				// The backup keeps the .bak name passed in, such as
				// Manual2-MSPModules-V_P_1.0.bak.
				BackupConfigFile = Path.Combine(BackupPath, backupConfig);

				Logger.InfoFormat("Initialize user manual backup configuration file successfully: {0}", BackupConfigFile);
			}
        }

        public bool Backup()
        {
            if (null != BackupConfigFile)
            {
                try
                {
                    // The folder is created on demand, so Backup may be the first call.
                    if (!MspIOSystem.DirectoryExists(BackupPath))
                    {
                        MspIOSystem.DirectoryCreate(BackupPath);
                    }

                    // Overwrites any earlier backup of the same package.
                    MspIOSystem.CopyFile(SysUserManualConfigFile, BackupConfigFile, true);

                    return true;
                }
                catch (Exception ex)
                {
                    Logger.ErrorFormat("Exception occurs when doing backup: {0}", ex.Message);
                }
            }

            return false;
        }

        public bool Restore()
        {
            if (null != BackupConfigFile)
            {
                try
                {
                    // Overwrites the live configuration file with the saved copy.
                    MspIOSystem.CopyFile(BackupConfigFile, SysUserManualConfigFile, true);

                    return true;
                }
                catch (Exception ex)
                {
                    Logger.ErrorFormat("Exception occurs when restoring: {0}", ex.Message);
                }
            }

            return false;
        }

        public bool Clear()
        {
			if (null != BackupConfigFile)
			{
				try
				{
					// The file is deleted before its folder.
					MspIOSystem.FileDelete(BackupConfigFile);
					MspIOSystem.DirectoryDelete(BackupPath);

					return true;
				}
				catch (Exception ex)
				{
					Logger.ErrorFormat("Exception occurs when doing clear: {0}", ex.Message);
				}
			}

            return false;
        }
    }
}
