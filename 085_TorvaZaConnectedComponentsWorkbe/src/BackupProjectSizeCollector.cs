/*
 * Computes a backup project size by adding up the byte lengths of certain .xtc files under the
 * Micro800 project folder. The size of the first file named IDS00103 found there is added on top.
 * The folder comes from the shell utilities service. A file name prefix taken from the current
 * controller decides which .xtc files count. Every failure is turned into 0 or a partial sum
 * rather than an exception, so callers cannot tell a failure from an empty project.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using System;
using System.IO;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// Retrieves the backup project size.
    /// </summary>
    public class BackupProjectSizeCollector : IBackupProjectSizeCollector
    {
        /// <summary>
        /// Used as the result when there is no path, no matching file, or a read error, and as the
        /// starting value of the running sum.
        /// </summary>
        private const long DefaultProjectSize = 0;

        /// <summary>
        /// Retrieves the size of backup project.
        /// </summary>
        /// <returns>If successful, returns the size of project; otherwise, returns 0</returns>
        public long GetBackupProjectSize()
        {
            var projectFilePath = GetProjectFilePath();
            // A null, empty or whitespace-only path skips all file access and yields 0.
            if (!String.IsNullOrWhiteSpace(projectFilePath))
            {
                return CalculateProjectFileSize(projectFilePath);
            }

            return DefaultProjectSize;
        }

        private string GetProjectFilePath()
        {
            // The "as" cast turns both a missing provider and one of another type into null, and
            // that gives an empty path.
            var ccwShellUtilities = CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_CCWShellUtilities) as ICCWShellUtilities;
            if (ccwShellUtilities == null)
            {
                return string.Empty;
            }

            var projectFilePath = ccwShellUtilities.GetMicro800ProjectPath();
            // A whitespace-only path is turned into an empty string, so callers need only one
            // test.
            return String.IsNullOrWhiteSpace(projectFilePath) ? String.Empty : projectFilePath;
        }

        private long CalculateProjectFileSize(string projectFilePath)
        {
            long projectSize = DefaultProjectSize;
            if (String.IsNullOrWhiteSpace(projectFilePath))
            {
                return projectSize;
            }

            // If enumeration throws partway through, the catch returns the sum collected so far,
            // and the IDS00103 file is not added.
            try
            {
                // Searches every subfolder. Only the file name part of each match is then tested
                // against the backup name rules.
                foreach (var fileName in Directory.EnumerateFiles(projectFilePath, "*.xtc", SearchOption.AllDirectories))
                {
                    string fileNameOnly = Path.GetFileName(fileName);
                    if (!String.IsNullOrWhiteSpace(fileNameOnly) && IsBackupFile(fileNameOnly))
                    {
                        projectSize += GetFileSize(fileName);
                    }
                }

                // This size is added after the .xtc loop. GetZipFileSize catches its own errors,
                // so it contributes 0 rather than aborting the sum.
                var vcaProjectSize = GetZipFileSize(projectFilePath);
                projectSize += vcaProjectSize;
            }
            catch (Exception)
            {
                // Ignore all exceptions temporarily
                return projectSize;
            }

            return projectSize;
        }

        private bool IsBackupFile(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            // The prefix is worked out again for every file. When the controller matches none of
            // the five families, the prefix is empty, all four name checks fail, and only the
            // IDS00103 file can add to the size.
            var currentPrefix = GetCurrentMicro800PrefixString();
            return IsPouFileName(fileName, currentPrefix) || IsResourceFileName(fileName, currentPrefix) ||
                   IsNetworkFileName(fileName, currentPrefix) || IsUserDataFileName(fileName, currentPrefix);
        }

        /// <summary>
        /// Tested in order, and the first family that matches wins.
        /// </summary>
        private string GetCurrentMicro800PrefixString()
        {
            if (DeviceInfo.Instance.Controller.IsMicro810())
            {
                return "MICRO810";
            }

            if (DeviceInfo.Instance.Controller.IsMicro820())
            {
                return "MICRO820";
            }
            
            if (DeviceInfo.Instance.Controller.IsMicro830())
            {
                return "MICRO830";
            }

            if (DeviceInfo.Instance.Controller.IsMicro850())
            {
                return "MICRO850";
            }

            if (DeviceInfo.Instance.Controller.IsMicro870())
            {
                return "MICRO870";
            }

            return String.Empty;
        }

        private long GetZipFileSize(string projectFilePath)
        {
            if (string.IsNullOrWhiteSpace(projectFilePath))
            {
                return DefaultProjectSize;
            }

            try
            {
                // Matches a file named exactly IDS00103 with no extension, in any subfolder. Only
                // the first hit is used, and which one comes first depends on enumeration order.
                var vcaProjectFilePath = Directory.EnumerateFiles(projectFilePath, "IDS00103", SearchOption.AllDirectories).FirstOrDefault();
                return string.IsNullOrWhiteSpace(vcaProjectFilePath) ? DefaultProjectSize : GetFileSize(vcaProjectFilePath);
            }
            catch (Exception)
            {
                return DefaultProjectSize;
            }
        }

        private long GetFileSize(string fileFullPath)
        {
            if (string.IsNullOrWhiteSpace(fileFullPath))
            {
                return DefaultProjectSize;
            }

            try
            {
                // A file that disappears after enumeration makes Length throw; the exception is
                // caught here and that file counts as 0.
                var fileInfo = new FileInfo(fileFullPath);
                return fileInfo.Length;
            }
            catch (Exception)
            {
                return DefaultProjectSize;
            }
        }

        private bool IsPouFileName(string fileName, string prefixFileName)
        {
            if (string.IsNullOrWhiteSpace(prefixFileName) || string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            var target = prefixFileName + "_Pou_PROG";
            // Unlike the other three rules, this is a case-sensitive substring test anywhere in
            // the name. For example, prefix MICRO850 matches both MICRO850_Pou_PROG.xtc and
            // MICRO850_Pou_PROG2.xtc.
            return fileName.Contains(target);
        }

        private bool IsResourceFileName(string fileName, string prefixFileName)
        {
            if (string.IsNullOrWhiteSpace(prefixFileName) || string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            var resourceFileName = prefixFileName + "_Conf.xtc";
            // A whole-name, case-insensitive match. For example, prefix MICRO850 accepts
            // micro850_conf.xtc but not MICRO850_Conf_old.xtc.
            return String.Equals(fileName, resourceFileName, StringComparison.OrdinalIgnoreCase);
        }

        private bool IsNetworkFileName(string fileName, string prefixFileName)
        {
            if (string.IsNullOrWhiteSpace(prefixFileName) || string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            var networkFileName = prefixFileName + "_NetworkConf.xtc";
            // A whole-name, case-insensitive match against the prefix plus _NetworkConf.xtc.
            return String.Equals(fileName, networkFileName, StringComparison.OrdinalIgnoreCase);
        }

        private bool IsUserDataFileName(string fileName, string prefixFileName)
        {
            if (string.IsNullOrWhiteSpace(prefixFileName) || string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            var userDataFileName = prefixFileName + "_SymbolsTarget.xtc";
            // A whole-name, case-insensitive match against the prefix plus _SymbolsTarget.xtc.
            return String.Equals(fileName, userDataFileName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
