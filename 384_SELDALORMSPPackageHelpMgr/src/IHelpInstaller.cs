using System.Collections.Generic;

namespace SELDALOR.MSP.PackageHelpMgr
{
    /// <summary>
    /// Installs and removes the help content (.msha files, given relative to the package folder)
    /// that a module support package brings, with a backup for an update that fails.
    /// </summary>
    public interface IHelpInstaller
    {
        void Install(string packageDir, List<string> helpFiles, string certificationPath);

        void UnInstall(string packageDir, List<string> helpFiles, bool isCleanAll);

        void Backup(string packageDir, List<string> helpFiles);

        void Restore(string packageDir, List<string> helpFiles);

        void CleanBackup(string packageDir, List<string> helpFiles);
    }
}
