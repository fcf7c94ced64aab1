using System.Collections.Generic;

namespace SELDALOR.MSP.PackageToolBase
{
    public interface IMSPPackageConfigFileParser
    {
        /// <summary>
        /// Load xml file and get xml document from file.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>  
        bool Load(string file);

        /// <summary>
        /// Get identify info from document.
        /// </summary>
        /// <returns></returns>
        PackageIdentifyInfo GetIdentifyInfo();

        /// <summary>
        /// Get help file names
        /// </summary>
        /// <returns></returns>
        IEnumerable<string> GetHelpFilesInfo();

         /// <summary>
        /// Get user manual file info
        /// </summary>
        /// <returns></returns>
        IEnumerable<PackageUserManualFileInfoCollection> GetUserManualFilesInfo();

        /// <summary>
        /// Null when the Resources element is missing; entries with a blank name are left out.
        /// </summary>
        IEnumerable<string> GetResourcesNameList();

        /// <summary>
        /// Reads an attribute on the Helps element; empty when either one is missing.
        /// </summary>
        string GetHelpCertification();
    }
}
