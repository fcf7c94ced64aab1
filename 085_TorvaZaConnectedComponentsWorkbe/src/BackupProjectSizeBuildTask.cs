/*
 * Checks that the backup project size stays within a byte limit for the controller family. Only
 * Micro830, Micro850 and Micro870 targets are checked. The size comes from
 * BackupProjectSizeCollector, and at most one error is returned.
 */
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// Validates backup project size.
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class BackupProjectSizeBuildTask : Micro800BuildTask
    {
        /// <summary>
        /// 3MB: 3 * 1024 * 1024
        /// </summary>
        private const long MaxBackupProjectSizeMicro870 = 3 * 1024 * 1024;

        /// <summary>
        /// 790KB: 790 * 1024
        /// </summary>
        private const long MaxBackupProjectSizeMicro830AndMicro850 = 790 * 1024;

        public override List<Micro800BuildError> Execute()
        {
            var buildErrors = new List<Micro800BuildError>();

            // Any other controller family gets an empty list right away, so the project folder is
            // never scanned for it.
            if (!SuperTDB.Instance.IsMicro830 && !SuperTDB.Instance.IsMicro850 && !SuperTDB.Instance.IsMicro870)
            {
                return buildErrors;
            }


            var collector = new BackupProjectSizeCollector();
            // The collector returns 0 when the project path is missing or reading fails, so those
            // cases always pass this check.
            var actualProjectSize = collector.GetBackupProjectSize();
            // Past the guard, only Micro870 reaches the else branch, which uses the 3,145,728-byte
            // limit (3 * 1024 * 1024). Micro830 and Micro850 share 808,960 bytes (790 * 1024).
            if (SuperTDB.Instance.IsMicro830 || SuperTDB.Instance.IsMicro850)
            {
                // The comparison is strict, so a project of exactly 808,960 bytes passes.
                if (actualProjectSize > MaxBackupProjectSizeMicro830AndMicro850)
                {
                    // The message gets the actual size and the limit, both in bytes, as its two
                    // format arguments.
                    buildErrors.Add(new Micro800BuildError
                    {
                        Description = String.Format(PresentationAndUIRes.BackupProjectSizeExceedErrorMessage, actualProjectSize, MaxBackupProjectSizeMicro830AndMicro850),
                        Type = CCWBuildErrorType.Error
                    });
                }
            }
            else
            {
                if (actualProjectSize > MaxBackupProjectSizeMicro870)
                {
                    buildErrors.Add(new Micro800BuildError
                    {
                        Description = String.Format(PresentationAndUIRes.BackupProjectSizeExceedErrorMessage, actualProjectSize, MaxBackupProjectSizeMicro870),
                        Type = CCWBuildErrorType.Error
                    });
                }
            }

            return buildErrors;
        }
    }
}
