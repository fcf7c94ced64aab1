/*
 * Declares how a user-manual configuration file is backed up, restored and cleared, and where the
 * backup is kept.
 */
using System;

namespace SELDALOR.MSP.UserManualInstallMgr
{
    public interface IUserManualConfigBackupMgr
    {
        String BackupPath { get; }
        String BackupConfigFile { get; }
        bool Backup();
        bool Restore();
        bool Clear();
    }
}
