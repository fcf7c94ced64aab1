using System.Linq;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;


namespace JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager
{
    /// <summary>
    /// The Application Manager Interface provides methods and events for controlling
    /// applications on the PVc Runtime Engine (i.e., server application).  The type
    /// of application specific to the Application Manager are the .PVCA (development) 
    /// applications.  This type of application is the one loaded on to the PVc Runtime
    /// Engine after conversion to standard applications (.PVCD).  The standard 
    /// applications (.VPCD) are controlled by the Runtime Manager.
    /// </summary>
    public interface IPVcApplicationManager
    {
        /// <summary>
        /// Gets the initial application Name from PVc Runtime Engine
        /// </summary>
        /// <param name="applicationName">name of the loaded application</param>
        /// <returns>true if successful otherwise false</returns>
        bool GetApplicationName(out string applicationName);


        /// <summary>
        /// Gets the current monitor size from the RTE
        /// </summary>
        /// <param name="application">the current monitor resolution</param>
        /// <returns>true if successful, otherwise false</returns>
        bool GetMonitorSize(ref JALROTIX.CommonLibrary.Runtime.ApplicationManager.PVcApplication application);

        /// <summary>
        /// Checks if the application currently running on the Runtime Engine has been modified
        /// </summary>
        /// <param name="isModified">true if modification has been made otherwise false</param>
        /// <returns>true if method executed successfully otherwise false</returns>
        bool IsApplicationModified(out bool isModified);


        /// <summary>
        /// Checks if the application has been saved previously to the file system
        /// </summary>
        /// <param name="isPreviouslySaved">true if application has been previously saved to the file system otherwise false</param>
        /// <returns>true if method was successfully executed otherwise false</returns>
        bool IsApplicationPreviouslySaved(out bool isPreviouslySaved);


        /// <summary>
        /// Sets the status of the specified application
	    /// For ex: PVC_STATUS_RUNNING
	    /// PVC_STATUS_STOPPED
	    /// PVC_STATUS_NOT_LOADED
        /// </summary>
        /// <param name="appId">App Id of the application being queried</param>
        /// <param name="status">desired state of the application</param>
        /// <returns>true if method successful otherwise false</returns>
        bool SetApplicationStatus(int appId, JALROTIX.CommonLibrary.Runtime.ApplicationStatusEnum status);


        /// <summary>
        /// Unloads the currently loaded application on the PVcRuntime.
        /// An explicit call to this method must be made prior to downloading an application.
        /// </summary>
        /// <returns>true if method was successfully otherwise false</returns>
        bool UnloadApplication();

        /// <summary>
        /// Gets the thumbnail image for a specified image name
        /// </summary>
        /// <param name="imageName">name of the image for which the thumbnail is being requested</param>
        /// <param name="imagePath">path to the thumbnail image</param>
        /// <returns>true if method is successful otherwise false</returns>
        bool GetImageThumbnail(string imageName, out string imagePath);

        /// <summary>
        /// Sets the modified state of the application currently loaded on the PVc Runtime Engine
        /// </summary>
        /// <param name="isModified">set true to modify application; false to not modify application</param>
        /// <returns>true if method is successful otherwise false</returns>
        bool SetApplicationModified(bool isModified);

        /// <summary>
        /// Gets the validity of the application currently loaded on the PVc Runtime Engine
        /// </summary>
        /// <param name="isValid">true if modification has been made otherwise false</param>
        /// <returns>true if method is successful otherwise false</returns>
        bool IsApplicationValid(out bool isValid);

        /// <summary>
        /// Mimics the validation state on an application, but does not actually validate the content
        /// Sets the validity of the application currently loaded on the PVc Runtime Engine
        /// </summary>
        /// <param name="isApplicationValid">set true to validate the application; false to set it as not valid</param>
        /// <returns>true if method is successful otherwise false</returns>
        bool SetApplicationValidity(bool isApplicationValid);

        /// <summary>
        /// Informs the Bridge that CMX is enabled or disabled
        /// </summary>
        /// <param name="CMX">whether CMX is enabled or disabled</param>
        /// <returns>true if method is successful otherwise false</returns>
        bool SetCmxSupportValue(JALROTIX.CommonLibrary.Runtime.CMXSupport CMX);

        /// <summary>
        /// Informs the Bridge that the download is about to begin
        /// </summary>
        void DownloadBegin();


        /// <summary>
        /// Informs the Bridge that the download operation is complete
        /// </summary>
        void DownloadEnd();
    }
}
