/*
 * Contract for holding packages: add one by file path, remove one by its identity info, and
 * restore all held packages.
 */
using SELDALOR.Logger;
using System;
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.PackageInstallMgr
{
    public interface IMMSPPackageHolder
    {
        void Add(String pkgPath);
        void Remove(PackageIdentifyInfo pkgInfo);
        void RestoreAll();
    }
}
