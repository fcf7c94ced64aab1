/*
 * Declares the queries made against a user-manual configuration file: a title lookup per culture,
 * a node index lookup, an existence check, and the file's name.
 */
using System;
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.UserManualInstallMgr
{
    public interface IUserManualConfgFileParser
    {
        bool HasTitle(string title, string culture);
        int GetNodeIndex(PackageUserManualFileInfoCollection manualInfo);
        bool ConfigurationFileExist();

        String ConfigFileName { get; }
    }
}
