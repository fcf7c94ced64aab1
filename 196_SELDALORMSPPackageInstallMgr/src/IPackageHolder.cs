/*
 * Contract that returns installed packages keyed by string, and cleans all of them.
 */
using System.Collections.Generic;
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.PackageInstallMgr
{
    public interface IPackageHolder
    {
        IDictionary<string, PackageIdentifyInfo> GetInstalledPackages();

        void CleanAll();
    }
}
