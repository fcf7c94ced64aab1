/*
 * Contract for installing a package from a full path, with optional restore-all flag and progress
 * callbacks.
 */
using System;

namespace SELDALOR.MSP.PackageInstallMgr
{
    public interface IPackageInstaller
    {
        void Install(string fullPath, bool isRestoreAll = false, Action<int> progressValidation = null, Action<string> progressFeedBackAction = null);
    }
}
