/*
 * Declares the COM-visible contract for managing one application in the design tool: creating,
 * opening, saving and unloading it, and tracking its platform, status, validity and modified
 * state. Runtime validation is started by one call, and its messages are read through a separate
 * call. Most members return a bool flag and pass their data back through out or ref parameters.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;

namespace JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager
{
    /// <summary>
    /// The Guid sets the interface identity that COM clients bind to, so changing it or reordering
    /// members changes the COM contract.
    /// </summary>
    [ComVisibleAttribute(true),
    Guid("0D411B89-E8A3-4ca7-8264-90759776078F")]
    public interface IPVcApplicationManager
    {

        bool GetApplicationIdFromName(string applicationName, out int appId);

        bool SetPlatformType(string platformName);


        string GetPlatformType();


        bool SetApplicationStatus(int appId, ApplicationStatusEnum status);

        bool CreateNewApplication(out int appId);

        bool OpenExistingApplication(string fileName, out int appId);


        bool SaveApplication(string fileName);


        bool ValidateRTE();

        bool GetValidationMessages(out List<ValidationMsg> validationMsgList);

        /// <summary>
        /// The application is passed by value here, unlike GetMonitorSize, which takes it by ref
        /// and so may replace the caller's instance.
        /// </summary>
        bool GetApplication(int appId, PVcApplication application);

        bool GetApplicationPlatform(int appId, out string platformName);

        /// <summary>
        /// The return value and isModified are separate outputs, so callers must read the out flag
        /// for the modified state.
        /// </summary>
        bool IsApplicationModified(out bool isModified);

        bool IsApplicationPreviouslySaved(out bool isPreviouslySaved);

        bool UnloadApplication();


        bool GetApplicationName(out string applicationName);

        bool GetImageThumbnail(string imageName, out string imagePath);


        bool SetApplicationModified(bool isModified);

        bool IsApplicationValid(out bool isValid);

        bool SetApplicationValidity(bool isApplicationValid);

        bool GetMonitorSize(ref PVcApplication application);

        bool SetCmxSupportValue(CMXSupport CmxSupport);

        /// <summary>
        /// These two calls return void, so unlike the other members they give no success flag.
        /// </summary>
        void DownloadBegin();

        void DownloadEnd();

        bool SetPlatformMajorVersion(long majorVersion);

        bool SetPlatformMinorVersion(long minorVersion);
    }
}
