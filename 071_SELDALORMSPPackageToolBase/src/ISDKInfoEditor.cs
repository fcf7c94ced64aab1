using System;

namespace SELDALOR.MSP.PackageToolBase
{
    /// <summary>
    /// Provide method operate the SDK_Info.xml file.
    /// </summary>
    public interface ISDKInfoEditor
    {
        /// <summary>
        /// Creat a SDK_Info.xml to record sdk version.
        /// </summary>
        /// <param name="folderPath"> File storage location.</param>
        void CreatInfoFile(string folderPath);

        /// <summary>
        /// Get SDK_Info.xml info
        /// </summary>
        /// <param name="folderPath"> File storage location.</param>
        /// <returns>SDK version</returns>
        Version ParserSDKVersion(string folderPath);
    }
}
