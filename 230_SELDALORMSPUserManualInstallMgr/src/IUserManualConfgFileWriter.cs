/*
 * Declares edits to a user-manual configuration file: appending a manual collection for a module
 * type, or removing one by index.
 */
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.UserManualInstallMgr
{
    public interface IUserManualConfgFileWriter
    {
        bool AppendNewManual(PackageUserManualFileInfoCollection newUserManual, ModuleType type);
        bool RemoveManual(int index);
    }
}
