using System;
using System.Collections.Generic;

namespace JALROTIX.PVcGlobalDataService.Interfaces
{
   /// <summary>
   /// Unit test is a cut down version of the environment.
   /// - UnitTestWDDownloadGroupService has an AppManager object, but no WD_MANAGER
   /// - but we also need PVcCDManager for the file copy rule 
   /// (copyPVcGDSFilesForRSView32 for PVC v8.1 or copyApplicationProfileImageWithFileVersionNum for PVC v8.3)
   /// </summary>
   internal class PVcUnittestHelper
   {
      /// <summary>
      /// The constructor takes no arguments and sets no state, so creating an instance has no side
      /// effects. Being internal, it can only be called from this assembly or from an assembly
      /// granted access to its internals, and so never from COM clients of the public interface
      /// below.
      /// </summary>
      internal PVcUnittestHelper()
      {
      }
   }
   /// <summary>
   /// This interface is to provide the properties and API for Global Data Service.
   /// </summary>
   [System.Runtime.InteropServices.Guid("604C65F7-D6EA-42e7-AC7C-D0135B41642B")]
   [System.Runtime.InteropServices.ComVisible(true)]
   public interface IPVcGlobalDataService
   {
      /// <summary>
      /// This function initialize the interface with client's culture, set up the working directory.
      /// </summary>
      void InitializeGlobalDataService();

      /// <summary>
      /// This function return the system defined font name.
      /// </summary>
      /// <param name="fontList">the returned font list</param>
      void GetFontList(out List<string> fontList);

      /// <summary>
      /// This function return the display name for the given screen number.
      /// </summary>
      /// <param name="screenNum">the screen number</param>
      /// <returns>the display name</returns>
      string GetScreenDisplayName(UInt32 screenNum);

      /// <summary>
      /// This function return a list of screen number.
      /// </summary>
      /// <param name="screenNumList">the returned screen number list</param>
      void GetScreenNumberList(out List<uint> screenNumList);

      /// <summary>
      /// This function return a list of defined tag name.
      /// </summary>
      /// <param name="tagList">the returned tag list</param>
      void GetTagList(out List<string> tagList);

      /// <summary>
      /// This function return a list of supported access right for PanelView.
      /// </summary>
      /// <param name="rightList">the returned right list</param>
      void GetAccessRightList(out List<string> rightList);

      /// <summary>
      /// This function return a list of supported system image for PanelView.
      /// </summary>
      /// <param name="imageList">the returned system image list.</param>
      void GetSystemImageList(out List<string> imageList);

      /// <summary>
      /// This function return a list of application image file in APP_IMAGE_DIR folder.
      /// </summary>
      /// <param name="imageList">the returned application image list</param>
      void GetAppImageList(out List<string> imageList);

      /// <summary>
      /// This function return applicationName.
      /// </summary>
      /// <param name="applicationName">the returned applicationName</param>
      void GetApplicationName(out string applicationName);

      /// <summary>
      /// This function return the thumbnail of the given image file.
      /// </summary>
      /// <param name="imageName">the image file name</param>
      /// <param name="imagePath">the path to the thumbnail file</param>
      /// <returns>true if the image is a system image or a application image, otherwise false</returns>
      bool GetImageThumbnail(string imageName, out string imagePath);
      
      /// <summary>
      /// This function return whether the application is valid or not.
      /// </summary>
      /// <param name="isValid">Boolean value indicating the validity of application</param>
      /// <returns>
      /// True if the function is successful; otherwise false.
      /// </returns>        
      bool IsApplicationValid(out bool isValid);

      /// <summary>
      /// This function returns value of MV RTE Process Number in registry.
      /// </summary>
      /// <returns>
      /// The value of MV RTE Process Number.
      /// </returns>
      int GetMvRTEProcessNumber();

      /// <summary>
      /// Get Current Application Series.
      /// </summary>
      /// <param name="CurrentAppSeries">The function assigns the current application series.</param>
      /// <returns>Return true, if application series is fetched.
      /// Return false, if any error occurs.
      /// </returns>
      bool GetCurrentApplicationSeries(ref int CurrentAppSeries);

      /// <summary>
      /// This function set the RSLinx browser name
      /// </summary>
      /// <param name="browserName">RSLinxBrowser name</param>
      void SetRSLinxBrowserName(string browserName);

      /// <summary>
      /// Get the RSLinx browser name.
      /// </summary>
      /// <returns>Get the browser name associated with this application.</returns>
      string GetRSLinxBrowserName();

      /// <summary>
      /// This function returns a list of application trend associated with this application.
      /// </summary>
      /// <param name="trendList"> The list to return.</param>
      void GetTrendList(out List<string> trendList);


      /// <summary>
      /// This function returns relative filepath of trend.
      /// </summary>
      /// <param name="name">Trend name</param>
      /// <returns>file path of trend</returns>
      string GetTrendFileLocation(string name);


      /// <summary>
      /// This function gets the PVcBridgeServices exposed by local PVC
      /// </summary>
      /// <returns>PVcBridgeServices</returns>
      object GetPVcBridgeServicesLocal();

      /// <summary>
      /// Marks the application as modified when the image count changes.
      /// </summary>
      bool SetAppModifiedWhenImageCountChange();
      
   }

}
