/*
 * Fourteen error categories, from None to Unknown, covering test, debug, accept, backup and revert
 * failures.
 */
using System;
namespace SELDALOR.RunModeDownload.StateMachine.Transactions
{
    public enum ZalveLiaExceptionType
    {
        /// <summary>
        /// As the first member, None is zero, the default value.
        /// </summary>
        None,
        TestLogicBuildFailed,
        TestLogicDownloadFailed,
        TestFailed,
        Memory,
        DebugFailed,
        AcceptFailed,
        AcceptBackupFailed,
        MissingBackup,
        RevertFailed,
        RevertBuildFailed,
        RevertDownloadFaild,
        RevertBackupFailed,
        Unknown
    }

}
