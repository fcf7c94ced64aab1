/*
 * Contract for extracting a package file into a target path, reporting success as a bool.
 */
using System.IO.Packaging;
using SELDALOR.Logger;

namespace SELDALOR.MSP.PackageInstallMgr
{
    public interface IMSPPackageExtraction
    {
        bool Extract(string packageFileFullPath, string targetFullPath);
    }   
}
