/*
 * Contract for uninstalling a package directory, with flags for all packages and for updates and a
 * progress callback, plus help and user manual lookups.
 */
using System;
using System.Collections.Generic;
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.PackageInstallMgr
{
    public interface IPackageUninstaller
    {
        void Uninstall(string packageDir, bool isAll = false, bool isUpdate = false, Action<string> progressFeedBackAction = null);
        List<string> GetHelpInfo();
        List<PackageUserManualFileInfoCollection> GetUserManualInfo();

    }
}
