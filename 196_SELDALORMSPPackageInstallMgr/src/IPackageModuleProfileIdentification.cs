/*
 * Contract that decides from a target path and a source path whether a package is an update.
 */
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.PackageInstallMgr
{
    public interface IPackageModuleProfileIdentification
    {
        bool IsUpdatePackage(string targetPath, string sourcePath);
    }
}
