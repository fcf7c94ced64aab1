using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.PVcPrjOrgPackage.Interfaces.Events;
using JALROTIX.PVcReportViewerLibrary;

namespace JALROTIX.PVcPrjOrgPackage.Interfaces
{
    /// <summary>
    /// Selects which publisher event a subscribe or unsubscribe call refers to; the generic handler
    /// type passed with it must match that event's argument type.
    /// </summary>
    public enum PVcProjectOrganizerEventType
    {
        PVcApplicationCreated,
        PVcApplicationClosed,
        PVcApplicationSaved,
        /// <summary>
        /// This value and PVcScreenRenamed and PVcApplicationUploaded sit beside events of
        /// different names in the publisher, so mapping each value to an event must be kept in step
        /// by hand.
        /// </summary>
        PVcApplicationRenamed,
        PVcApplicationUploaded, 
        PVcScreenNumberChanged,
        PVcScreenNameChanged,
        PVcScreenDeleted,
        PVcScreenAdded,    
        PVcScreenRenamed,
        PVcTagAddressDoubleClicked,
        PVcValidityChanged,
        PVcApplicationDirty,
        PVcChangeCatalog,
        CCWHMINodeAdded,
        CCWHMINodeRemoved,
        /// <summary>
        /// Appending new values at the end keeps the numbers of the existing ones unchanged, which
        /// matters because the service interface is COM visible.
        /// </summary>
        PVcImportTags
    }

    /// <summary>
    /// Identifies which organizer node a hierarchy and item id are stored for or fetched from by
    /// UpdateNodeHierarchy and GetNodeHierarchy.
    /// </summary>
    public enum PVcNodeHierarchy
    {
        PVcTagNodeHierarchy,
        PVcRecipeNodeHierarchy,
        PVcAlarmNodeHierarchy,
        PVcSettingsNodeHierarchy,
        PVcScreenSettingsNodeHierarchy,
        PVcScreenNodeHierarchy
    }

    /// <summary>
    /// Tells whether the organizer runs on its own or hosted in CCW; set and read through
    /// SetPVcShellEnvironment and GetPVcShellEnvironment.
    /// </summary>
    public enum PVcShellEnvironment
    {
        PVcStandalone,
        PVcinCCW
    }

    /// <summary>
    /// The interface is exposed to COM under this fixed GUID; changing it, or reordering members,
    /// breaks callers already bound to it.
    /// </summary>
    [Guid("F065449F-B1F4-4c37-8067-C3418AA1E643")]
    [ComVisible(true)]
    public interface IPVcPrjOrgService
    {
        
        /// <summary>
        /// Sets the status if PVc Context is Active
        /// </summary>
        void SetPVcContext(bool bPvcContext);
        
        /// <summary>
        /// Updates NodeHierarchy
        /// </summary>
        void UpdateNodeHierarchy(PVcNodeHierarchy nodeType, IVsHierarchy hierarchy, uint itemId);
        
        /// <summary>
        /// Gets NodeHierarchy
        /// </summary>
        void GetNodeHierarchy(PVcNodeHierarchy nodeType, out IVsHierarchy hierarchy, out uint itemId);
        
        /// <summary>
        /// Gets the status if PVc Context is Active
        /// </summary>
        bool GetPVcContext();

        /// <summary>
        /// Sets the shall environment
        /// </summary>
        void SetPVcShellEnvironment(PVcShellEnvironment environment);

        /// <summary>
        /// Gets the shall environment.
        /// </summary>
        PVcShellEnvironment GetPVcShellEnvironment();
        
        
        /// <summary>
        /// Gets collection of platform information
        /// </summary>
        bool GetPlatformInfoList(out List<PlatformInfo> platformInfoList);

        /// <summary>
        /// Initializes the PVc Organizer.
        /// </summary>
        bool Initialize(string applicationPath);

        /// <summary>
        /// Uninitializes the PVc Organizer.
        /// </summary>
        bool Uninitialize(bool bSavePrompt);

        /// <summary>
        /// Open Tag Editor.
        /// </summary>
        bool OpenTagEditor();

        /// <summary>
        /// Open Tag Editor for the specified Tag.
        /// </summary>
        bool OpenTagEditor(String tagName);

        /// <summary>
        /// Open Recipe Editor.
        /// </summary>
        bool OpenRecipeEditor();

        /// <summary>
        /// Open Alarm Editor.
        /// </summary>
        bool OpenAlarmEditor();

        /// <summary>
        /// Open Settings Editor.
        /// </summary>
        bool OpenSettingsEditor();

        /// <summary>
        /// Open Screen Settings Editor.
        /// </summary>
        bool OpenScreenSettingsEditor();

        /// <summary>
        /// Open Screen Editor.
        /// </summary>
        bool OpenScreenEditor();

        /// <summary>
        /// Shows the PVcProjectOrganizer Window within the user interface.
        /// </summary>
        /// <param name="bShow">if set to <c>true</c> [b show].</param>
        void ShowPVcProjectOrganizer(bool bShow);

        /// <summary>
        /// Shows the PVcDeviceToolbox Window within the user interface.
        /// </summary>
        /// <param name="bShow">if set to <c>true</c> [b show].</param>
        void ShowPVcDeviceToolbox(bool bShow);

        /// <summary>
        /// Creates a new PanelView Plus application for the specified platform.
        /// </summary>
        bool CreateNewApplication(string platformName);

        /// <summary>
        /// Gets the current application information.
        /// </summary>
        bool GetCurrentApplicationInfo(out ApplicationInfo applicationInfo);

          /// <summary>
          /// Gets the Active PVc Application Information
          /// </summary>
          PVcApplication GetCurrentApplicationInfo();
        
        /// <summary>
        /// Closes the current open application information.
        /// </summary>
        bool CloseApplication();

        /// <summary>
        /// Determines whether application is open.
        /// </summary>
        bool IsApplicationOpen();

        /// <summary>
        /// Opens the application.
        /// </summary>
        bool OpenApplication();

        /// <summary>
        /// Opens the specified application.
        /// </summary>
        bool OpenApplication(string applicationName, string applicationPath);

        /// <summary>
        /// Saves the application.
        /// </summary>
        bool SaveApplication();

        /// <summary>
        /// Saves the application to the specified application path.
        /// </summary>
        bool SaveApplication(string applicationPath);

        /// <summary>
        /// Saves the application as.
        /// </summary>
        bool SaveAsApplication();

        /// <summary>
        /// Validates the application.
        /// </summary>
        bool ValidateApplication();

        /// <summary>
        /// Cleanups the application temp directory.
        /// </summary>
        bool CleanupApplicationTempDirectory();

        /// <summary>
        /// Renames the application.
        /// </summary>
        bool RenameApplication(string newApplicationName);

        /// <summary>
        /// Gets information about the active screens.
        /// </summary>
        bool GetScreenInfoList(out List<ScreenInfo> screenInfoList);

        /// <summary>
        /// Shows the startup screen.
        /// </summary>
        bool ShowStartupScreen();

        /// <summary>
        /// Shows the specified screen.
        /// </summary>
        bool ShowScreen(int screenNum);
        
        /// <summary>
        /// Creates a new screen with a unique name that made up of the
        /// screen name plus the screen number.
        /// </summary>
        bool CreateNewScreen();
        
        /// <summary>
        /// Deletes the specified screen.
        /// </summary>
        bool DeleteScreen(int screenNum);

        /// <summary>
        /// Sets the startup screen to the specified screen number.
        /// </summary>
        /// <param name="screenNum">The number of the screen.</param>
        bool SetStartupScreen(int screenNum);

        /// <summary>
        /// Gets the startup screen number.
        /// </summary>
        bool GetStartupScreenNumber(out int screenNum);

        /// <summary>
        /// Gets the number of the currently displayed screen.
        /// </summary>
        bool GetCurrentScreenNumber(out int screenNum);

        /// <summary>
        /// Sets the name of the screen to the given name.
        /// </summary>
        bool SetScreenName(int screenNum, string screenName);

        /// <summary>
        /// Subscribes to PVc ProjectOrganizer Event.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="handler">The handler.</param>
        void SubscribePVcProjectOrganizerEvent<T>(PVcProjectOrganizerEventType eventType, EventHandler<T> handler)
            where T : EventArgs;

        /// <summary>
        /// Unsubscribes to PVc ProjectOrganizer Event.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="handler">The handler.</param>
        void UnsubscribePVcProjectOrganizerEvent<T>(PVcProjectOrganizerEventType eventType, EventHandler<T> handler)
            where T : EventArgs;

        /// <summary>
        /// Sets the tag value.
        /// </summary>
        /// <param name="tagId">The tag id.</param>
        /// <param name="tagDataType">Type of the tag data.</param>
        bool SetTagValue(int tagId, string tagDataType, string tagAddress);

        /// <summary>
        /// Displays the property window.
        /// </summary>
        void ShowPropertyBrowser();

        /// <summary>
        /// Exports the application.
        /// </summary>
        bool ExportApplication();
        
        /// <summary>
        /// Determines whether [is application modified].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is application modified]; otherwise, <c>false</c>.
        /// </returns>
        bool IsApplicationModified();

        /// <summary>
        /// Determines whether [is application valid].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is application valid]; otherwise, <c>false</c>.
        /// </returns>
        bool IsApplicationValid();

        /// <summary>
        /// Determines whether the specified application name and path can be opened.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="applicationPath">The application path.</param>
        /// <param name="maxSupportedVersion">The maximum supported version.</param>
        /// <returns>
        /// 	<c>true</c> if [can open application] [the specified application name]; otherwise, <c>false</c>.
        /// </returns>
        bool CanOpenApplication(string applicationName, string applicationPath, out string maxSupportedVersion);

        /// <summary>
        /// Determines whether [is application renamed].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is application renamed]; otherwise, <c>false</c>.
        /// </returns>
        bool IsApplicationRenamed();

        /// <summary>
        /// Determines whether [is application downloading].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is application downloading]; otherwise, <c>false</c>.
        /// </returns>
        bool IsApplicationDownloading();
        /// <summary>
        /// Generates the application report.
        /// </summary>
        void GenerateApplicationReport();

        /// <summary>
        /// Downloads application from CCW to PVc.
        /// </summary>
        void DownloadApplicationToPvc(string applicationPath, IWin32Window parentWindow);

        /// <summary>
        /// Uploads application from PVc to CCW.
        /// </summary>
        void UploadApplicationFromPvc(IWin32Window parentWindow, string devicePath, string destPath, EventHandler<WorkflowEventArgs> cb);

        /// <summary>
        /// Gets the software version.
        /// </summary>
        /// <param name="versionString">The version string.</param>
        void GetSoftwareVersion(out string versionString);
        
        /// <summary>
        /// Gets the tags report data.
        /// </summary>
        /// <param name="externalTags">The external tag data.</param>
        /// <param name="memoryTags">The memory tag data.</param>
        /// <param name="globalTags">The array of global tags.</param>
        void GetTagReportData(out List<ExternalTagReportData> externalTags, 
                                out List<MemoryTagReportData> memoryTags, 
                                out List<GlobalConnReportData> globalTags);

        /// <summary>
        /// Gets the screen report data.
        /// </summary>
        /// <param name="screenData">The array of screen data.</param>
        void GetScreenReportData(out List<ScreenReportData> screenData);

        /// <summary>
        /// Gets the comms report data.
        /// </summary>
        /// <param name="commsReportData">The comms data.</param>
        void GetCommsReportData(out CommsReportData commsReportData, ref ReportSettings pvcReportSettings, 
            ref ReportSettings contReportSettings);

        /// <summary>
        /// Gets the language report data.
        /// </summary>
        /// <param name="appLang">The application's active language.</param>
        /// <param name="startupLang">The application's startup language.</param>
        /// <param name="langReportdata">The array of language data.</param>
        void GetLanguageReportData(out string appLang, out string startupLang,
            out List<LanguageReportData> langReportdata);

        /// <summary>
        /// Gets the settings report data.
        /// </summary>
        /// <param name="settingData">The array of settings data.</param>
        void GetSettingsReportData(out List<SettingsReportData> settingData);

        /// <summary>
        /// Gets the security report data.
        /// </summary>
        /// <param name="securityData">The array of security data.</param>
        /// <param name="rightsTable">The table containing all of the application access rights.</param>
        void GetSecurityReportData(out List<SecurityReportData> securityData,
            out System.Data.DataTable rightsTable, ref ReportSettings reportSettings);

        /// <summary>
        /// Gets the alarm report data.
        /// </summary>
        /// <param name="globalData">The array of global alarm data.</param>
        /// <param name="alarms">The list of alarm data.</param>
        void GetAlarmReportData(out List<AlarmGlobalData> globalData, out List<AlarmReportData> alarms);

        /// <summary>
        /// Gets the recipe report data.
        /// </summary>
        /// <param name="ingredients">The array of recipe ingredients.</param>
        /// <param name="datasets">The table containing all of the recipe datasets.</param>
        void GetRecipeReportData(out List<RecipeReportData> ingredients, out System.Data.DataTable datasets,
            ref ReportSettings reportSettings);

        /// <summary>
        /// Changes the active panel view  Catalog.
        /// </summary>
        /// <param name="newCatalog">The String name of the new catalog.</param>
        bool ChangePVcCatalog(string newCatalog, string applicationPath, string ChangeDlgAppName);

        /// <summary>
        /// Changes the active panel view  Catalog.
        /// </summary>
        /// <param name="applicationPath">The application path.</param>
        bool ChangePVcCatalog( string applicationPath);

        /// <summary>
        /// Gets the List of catalogs.
        /// </summary>
        void GetChangePVcCatalogList(out List<string> changeCatalogList);

        /// <summary>
        /// Sets the German compliance flag.
        /// </summary>
        /// <param name="bSecure">if set to <c>true</c> [b secure].</param>
        void SetApplicationSecure(bool bSecure);

        /// <summary>
        /// Gets the CHA file's properties.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="projectPath">The project path.</param>
        /// <param name="appInfo">The application info.</param>
        bool GetCHAFileProperties(string applicationName, string projectPath,
            out ApplicationInfo appInfo);

        /// <summary>
        /// Get the pvc tag information.
        /// </summary>
        /// <param name="pvcTagInfoList">The list of tag information.</param>
        void GetPVcTagInfoList(out List<PVcTagInfo> pvcTagInfoList);

        /// <summary>
        /// Save the communication path for Upload/Download
        /// </summary>
        void SaveCommunicationPath(string projectpath, string devicepath);

        /// <summary>
        /// Get the communication path for Upload/Download
        /// </summary>
        void GetCurrentCommunicationPath(out string devicepath);
        
        /// <summary>
        /// Gets the FTP settings report data.
        /// </summary>
        /// <param name="ftpData">The FTP data.</param>
        void GetFTPSettingsReportData(out List<FTPData> ftpData);

        /// <summary>
        /// Gets Email settings report data.
        /// </summary>
        /// <param name="emailData">The Email data.</param>
        bool GetEmailSettingsReportData(out List<EmailReportData> emailData);

        /// <summary>
        /// Opens the all screens.
        /// </summary>
        bool OpenAllScreens();

        /// <summary>
        /// Sets the name of the RS Linx Classic Toolbox
        /// browser.
        /// </summary>
        void SetRSLinxBrowserName(string browserName);

        /// <summary>
        /// Downloads the screen saver bitmap and settings to 800.
        /// </summary>
        /// <param name="applicationPath">The application path.</param>
        void DownloadScreenSaverToPV800(string applicationPath, IWin32Window parentWindow);

        /// <summary>
        /// Downloads the barcode font bitmap to 800.
        /// </summary>
        /// <param name="applicationPath">The application path.</param>
        void DownloadFontToPV800(string applicationPath, IWin32Window parentWindow);

        /// <summary>
        /// Imports the tags.
        /// </summary>
        /// <param name="variables">The variables.</param>
        void ImportTags(ICollection<Variable> variables);

        /// <summary>
        /// Activates the output window.
        /// </summary>
        void ActivateOutputWindow();
    }
}
