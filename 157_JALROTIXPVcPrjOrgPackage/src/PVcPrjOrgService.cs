/*
 * Manages one design-time application at a time inside Visual Studio: it creates, opens, saves,
 * exports, renames, closes and downloads it, and passes screen, tag, recipe, alarm and settings
 * requests to services looked up through Package.GetGlobalService. Most operations check
 * m_IsAppOpen, then call the bridge application and screen managers in a fixed order, and on
 * failure close the editor windows and show an error box. Shared state lives in m_Application, the
 * open and download flags, and the environment chosen by SetPVcShellEnvironment, which switches
 * between a dialog-driven standalone flow and a path-driven PVcinCCW flow. Bridge and validation
 * events update that state and are re-raised through the organizer's own publisher to subscribers
 * registered with SubscribePVcProjectOrganizerEvent. Creating or opening first closes any open
 * application, and a download waits for a validation pass to finish before it goes on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using PVcBridgePackage.Interfaces;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.CommonLibrary.Runtime.AlarmManager;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.CommonLibrary.Runtime.SystemInfo;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PanelDeviceLibrary;
using static JALROTIX.PanelDeviceLibrary.DeviceManager;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcFileTransferLibrary;
using JALROTIX.PVcFileTransferLibrary.Enumerations;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcPrjOrgPackage.DownloadFont;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcPrjOrgPackage.Interfaces.Events;
using JALROTIX.PVcAlarmPackage;
using JALROTIX.PVcRecipePackage;
using JALROTIX.PVcReportViewerLibrary;
using JALROTIX.PVcScreenEditorPackage;
using JALROTIX.PVcSettingsPackage;
using JALROTIX.PVcTagEditorPackage;
using JALROTIX.PVcTagEditorPackage.VM;
using JALROTIX.PVcValidationUIPackage.Interfaces;
using AppManager = JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using ApplicationStatusEnum = JALROTIX.CommonLibrary.Runtime.ApplicationStatusEnum;
using IVsShell = JALROTIX.CommonLibrary.Utility.IVisualStudioShell;
using MessageBox = System.Windows.Forms.MessageBox;
using IWin32Window = System.Windows.Forms.IWin32Window;
using PVcPackage = Microsoft.VisualStudio.Shell.Package;
using Utility = JALROTIX.CommonLibrary.Designtime.Utility.Utility;

namespace JALROTIX.PVcPrjOrgPackage
{
    /// <summary>
    /// Implements IPVcPrjOrgService and SPVcPrjOrgService together. Nearly every member is an
    /// explicit implementation of IPVcPrjOrgService, so inside the class it can only be reached
    /// through an interface reference. That is why many methods assign this to an IPVcPrjOrgService
    /// local before calling a sibling such as CloseApplication, ShowScreen or SaveApplication.
    /// </summary>
    public class PVcPrjOrgService : IPVcPrjOrgService, SPVcPrjOrgService, IDisposable
    {
        /// <summary>
        /// Hand-off between DownloadApplicationToPvc and OnValidationComplete: the download waits
        /// on it and the validation handler sets it. It is created unsignalled, so a wait blocks
        /// until the first Set.
        /// </summary>
        private AutoResetEvent m_autoEvent = new AutoResetEvent(false);
        /// <summary>
        /// One dialog instance shared by SaveAsApplication and ExportApplication. Its FileOk event
        /// is hooked once in the package constructor, so the name checks in OnSaveFileDialog_FileOk
        /// apply to both callers.
        /// </summary>
        private SaveFileDialog m_SaveFileDialog = new SaveFileDialog();
        /// <summary>
        /// True between the start and end notifications handled by OnAppDownload. Download, upload
        /// and catalog change refuse to start while it is set.
        /// </summary>
        private bool m_bIsDownloading;
        /// <summary>
        /// Gate checked by most editor and save operations. It is set only after a create or open
        /// has got through its main steps, and cleared only when CloseApplication unloads
        /// successfully.
        /// </summary>
        private bool m_IsAppOpen;
        /// <summary>
        /// Single application object reused for every create and open; GetApplication fills it in
        /// place. CreateNewApplication reads Orientation before GetApplication runs, so on
        /// platforms without the orientation dialog it holds whatever value the object already had.
        /// </summary>
        private PVcApplication m_Application;
        private PVcPrjOrgPackagePackage m_Package;
        /// <summary>
        /// Frame returned by the public OpenScreenEditor. CloseApplicationUI closes it and forgets
        /// it only when CloseFrame returns 0.
        /// </summary>
        private IVsWindowFrame m_ScreenEditorWnd;
        /// <summary>
        /// Chooses between the dialog-driven standalone flow and the path-driven PVcinCCW flow in
        /// create, open, save, export and close. The package constructor sets it to PVcStandalone;
        /// the IVsShell constructor leaves the enum's default value.
        /// </summary>
        private PVcShellEnvironment m_PVcShellEnvironment;
        /// <summary>
        /// Keeps the two OpenTagEditor overloads from adding the same tag editor handlers more than
        /// once.
        /// </summary>
        private bool m_bTagEditorEventSubscribed;
        /// <summary>
        /// Fallback project folder used by OpenApplication and SaveApplication in the PVcinCCW flow
        /// when their path argument is empty. Initialize sets it from a non-empty path.
        /// </summary>
        private string m_CCWProjectFolder = string.Empty;
        /// <summary>
        /// Edge trigger for the dirty event. OnAppModified raises the event only while this is
        /// false, and a successful save sets it false. Because it starts true, no dirty event is
        /// raised before the first successful save.
        /// </summary>
        private bool m_bIsAppModified = true;
        private IPVcGlobalDataService m_GlobalDataSvc;
        /// <summary>
        /// Selector strings passed from the two download entry points through DownloadFiles to
        /// GetDownloadFileNameandPath, which compares them to pick the screen saver branch or the
        /// font branch.
        /// </summary>
        private const string DOWNLOAD_SCREENSAVER = "ScreenSaver";
        private const string DOWNLOAD_FONT = "Font";
        /// <summary>
        /// Only stored by SetPVcContext and returned by GetPVcContext.
        /// </summary>
        private bool m_PVcContext;
        /// <summary>
        /// Raised by DownloadApplicationToPvc before validation starts. OnValidationComplete sets
        /// m_autoEvent only while this is true, and then clears it.
        /// </summary>
        private bool m_AppValidationInProgress;

        /// <summary>
        /// Re-raises events to the subscribers registered through
        /// SubscribePVcProjectOrganizerEvent. It is created only in the package constructor.
        /// </summary>
        private PVcProjectOrganizerEventPublisher m_PVcProjectOrganizerEventPublisher;

        // For unit testing only and doesn't subscribe to PVc event publisher
        private IVsShell m_curVSShellInstance;

        // Used in PVc
        private List<PVcNodeHierarchyInfo> m_PVcNodeHierarchyInfoList = new List<PVcNodeHierarchyInfo>();

        /// <summary>
        /// Cache behind the SettingsService property. The other methods look the settings service
        /// up again on each call instead of reading this field.
        /// </summary>
        private ISettingsService m_SettingsSvc;

        #region IDispose

        /// <summary>
        /// Makes Dispose idempotent: a second call finds it true and does nothing.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Releases the dialog and the wait event only on the disposing path. The class declares no
        /// finalizer, so nothing calls this with false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (m_SaveFileDialog != null)
                    {
                        m_SaveFileDialog.Dispose();
                        m_SaveFileDialog = null;
                    }
                    if (m_autoEvent != null)
                    {
                        m_autoEvent.Dispose();
                        m_autoEvent = null;
                    }
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// Public entry of the dispose pattern; after it runs, the shared save dialog and the wait
        /// event fields are null.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Package constructor: wires the bridge and validation events to this instance, builds the
        /// application object around the global data service and fills the node hierarchy list. A
        /// missing publisher or validation service only skips its subscriptions. m_GlobalDataSvc
        /// can end up null, and create and open later call InitializeGlobalDataService on it.
        /// </summary>
        public PVcPrjOrgService(PVcPrjOrgPackagePackage package)
        {
            m_Package = package;
            m_curVSShellInstance = new VisualStudioShellInstance();
            m_PVcShellEnvironment = PVcShellEnvironment.PVcStandalone;
            m_PVcProjectOrganizerEventPublisher = new PVcProjectOrganizerEventPublisher();
            // The same bridge service object is cast to several interfaces in this class: event
            // publisher, application manager, screen manager, system info, alarm manager, panel
            // devices and security manager. A failed cast gives null, and the block that needs it
            // is skipped.
            var publisher = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;
            if (publisher != null)
            {
                EventHandler<ScreenEventArgs> screenNumberChangeHandler = OnScreenNumberChanged;
                publisher.SubscribePVcScreenManagerEvent(PVcScreenManagerEventType.ScreenNumberChanged, screenNumberChangeHandler);

                EventHandler<ScreenEventArgs> screenNameChangeHandler = OnScreenNameChanged;
                publisher.SubscribePVcScreenManagerEvent(PVcScreenManagerEventType.ScreenNameChanged, screenNameChangeHandler);

                EventHandler<ScreenEventArgs> screenDeletedHandler = OnScreenDeleted;
                publisher.SubscribePVcScreenManagerEvent(PVcScreenManagerEventType.ScreenDeleted, screenDeletedHandler);

                EventHandler<ScreenEventArgs> screenAddedHandler = OnScreenAdded;
                publisher.SubscribePVcScreenManagerEvent(PVcScreenManagerEventType.ScreenAdded, screenAddedHandler);

                EventHandler<EventArgs> appInvalidHandler = OnAppInvalid;
                publisher.SubscribePVcApplicationManagerEvent(PVcApplicationManagerEventType.ApplicationInvalid, appInvalidHandler);

                EventHandler<EventArgs> appModifiedHandler = OnAppModified;
                publisher.SubscribePVcApplicationManagerEvent(PVcApplicationManagerEventType.ApplicationModified, appModifiedHandler);

                EventHandler<NameEventArgs> appDownloadHandler = OnAppDownload;
                publisher.SubscribePVcApplicationManagerEvent(PVcApplicationManagerEventType.ApplicationDownload, appDownloadHandler);
            }

            var validationSvc = PVcPackage.GetGlobalService(typeof(SValidationUIService)) as IValidationUIService;
            if (validationSvc != null)
            {
                EventHandler<EventArgs> validationCompleteHandler = OnValidationComplete;
                validationSvc.SubscribePVcValidationEvent(PVcValidationUIPackageEventType.ValidationComplete,
                    validationCompleteHandler);
            }
            m_GlobalDataSvc = PVcPackage.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            m_Application = new PVcApplication(m_GlobalDataSvc);
            // Hooked only here, so with the IVsShell constructor the save dialog does no name
            // checks.
            m_SaveFileDialog.FileOk += OnSaveFileDialog_FileOk;

            // One entry for each PVcNodeHierarchy value. This is what lets UpdateNodeHierarchy and
            // GetNodeHierarchy use Single on this list.
            foreach (PVcNodeHierarchy val in Enum.GetValues(typeof(PVcNodeHierarchy)))
            {
                m_PVcNodeHierarchyInfoList.Add(new PVcNodeHierarchyInfo(val));
            }
        }


        /// <summary>
        /// Constructor that sets only the shell instance. Every other field keeps its initializer,
        /// so m_Application, m_Package and the event publisher stay null and the node list stays
        /// empty. Members that use those fields need the package constructor; lookups made through
        /// m_curVSShellInstance work with either one.
        /// </summary>
        public PVcPrjOrgService(IVsShell vsShellInstance)
        {
            m_curVSShellInstance = vsShellInstance;
        }

        /// <summary>
        /// Looks up the settings service on the first read and caches it. A null lookup is not
        /// cached, so the next read tries again. The setter replaces the cached instance.
        /// </summary>
        public ISettingsService SettingsService
        {
            get
            {
                if (m_SettingsSvc == null)
                {
                    m_SettingsSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
                }
                return m_SettingsSvc;
            }
            set
            {
                m_SettingsSvc = value;
            }
            
        }
        // IPVcPrjOrgService implementations
        void IPVcPrjOrgService.ShowPVcProjectOrganizer(bool bShow)
        {
            // Get the instance number 0 of this tool window. This window is single instance so this instance
            // is actually the only one.
            // The last flag is set to true so that if the tool window does not exists it will be created.
            var window = m_Package.FindToolWindow(typeof(ProjectOrganizerToolWindow), 0, bShow);
            // With bShow false, FindToolWindow does not create the window, so hiding a window that
            // was never shown returns here quietly.
            if ((null == window) || (null == window.Frame))
            {
                return;
            }
            var windowFrame = (IVsWindowFrame)window.Frame;
            if (bShow)
            {
                // ThrowOnFailure turns a failing HRESULT from Show or Hide into an exception for
                // the caller.
                ErrorHandler.ThrowOnFailure(windowFrame.Show());
            }
            else
            {
                ErrorHandler.ThrowOnFailure(windowFrame.Hide());
            }
        }


        void IPVcPrjOrgService.ShowPVcDeviceToolbox(bool bShow)
        {
            // Same pattern as ShowPVcProjectOrganizer: the window is created only when it is being
            // shown, an absent window or frame returns quietly, and a failed Show or Hide throws.
            var window = m_Package.FindToolWindow(typeof(DeviceToolboxToolWindow), 0, bShow);
            if ((null == window) || (null == window.Frame))
            {
                return;
            }
            var windowFrame = (IVsWindowFrame)window.Frame;
            if (bShow)
            {
                ErrorHandler.ThrowOnFailure(windowFrame.Show());
            }
            else
            {
                ErrorHandler.ThrowOnFailure(windowFrame.Hide());
            }

        }

        void IPVcPrjOrgService.SetPVcShellEnvironment(PVcShellEnvironment environment)
        {
            m_PVcShellEnvironment = environment;

            // by default the modification is prompt popup with message box
            // so here need to set up the CCW context and disable the prompt support
            if (m_PVcShellEnvironment == PVcShellEnvironment.PVcinCCW)
            {
                // Sets a static flag on SystemInfo that this class never clears, so switching back
                // to another environment leaves it true.
                SystemInfo.m_bCCW = true;
            }

        }

        PVcShellEnvironment IPVcPrjOrgService.GetPVcShellEnvironment()
        {
            return m_PVcShellEnvironment;
        }

        bool IPVcPrjOrgService.GetPlatformInfoList(out List<PlatformInfo> platformInfoList)
        {
            // Always returns true. The list follows PlatformList.Items in order and is empty when
            // that list is.
            platformInfoList = new List<PlatformInfo>();
            foreach (var platform in JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformList.Items)
            {
                platformInfoList.Add(new PlatformInfo(platform));
            }
            return true;
        }

        bool IPVcPrjOrgService.GetCurrentApplicationInfo(out ApplicationInfo applicationInfo)
        {
            applicationInfo = null;
            // With no application open, the out value stays null and the method returns false.
            // Otherwise a new ApplicationInfo is built from the shared m_Application.
            if (!m_IsAppOpen)
            {
                return false;
            }
            applicationInfo = new ApplicationInfo(m_Application);
            return true;
        }

        PVcApplication IPVcPrjOrgService.GetCurrentApplicationInfo()
        {
            // Returns the live shared object even when no application is open, so callers see
            // whatever the last create or open left in it.
            return m_Application;
        }

        bool IPVcPrjOrgService.GetScreenInfoList(out List<ScreenInfo> screenTreeNodeInfoList)
        {
            var success = false;
            screenTreeNodeInfoList = null;
            // Returns false with a null list when there is no application object. It also returns
            // false when the screen manager is missing, because success is still false at the end.
            if (m_Application == null)
            {
                return false;

            }
            var svcScreenMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
            List<JALROTIX.CommonLibrary.Runtime.Device> screenList;
            string screenName = null;
            int screenNum = 0;
            if (svcScreenMgr != null)
            {
                success = svcScreenMgr.GetScreens(out screenList);
                if (!success)
                {
                    return false;
                }
                screenTreeNodeInfoList = new List<ScreenInfo>();
                foreach (var screen in screenList)
                {
                    var screenInfo = new ScreenInfo();
                    // The per-screen lookup supplies the name and number. The first failure stops
                    // the loop, and the method returns false with the partly filled list still in
                    // the out parameter.
                    success = svcScreenMgr.GetScreen(screen.Id, out screenName, out screenNum);
                    if (!success)
                        break;
                    screenInfo.Id = screen.Id;
                    screenInfo.Name = screenName;
                    screenInfo.ScreenNum = screenNum;
                    screenTreeNodeInfoList.Add(screenInfo);
                }
                if (!success)
                {
                    return false;
                }
                // Sorted by screen number, not by id or by the order GetScreens returned; for
                // example screens numbered 3, 1, 2 come back as 1, 2, 3.
                screenTreeNodeInfoList.Sort(ScreenInfo.CompareScreenByScreenNum);
            }
            return success;
        }

        /// <summary>
        /// Creates a new application on the named platform. It closes any open one, asks for an
        /// orientation where the platform supports it, sets platform type and version in the
        /// bridge, creates and loads the application, then shows the startup screen. A true result
        /// can also mean the user backed out, by declining to close the current application or
        /// cancelling the orientation dialog. On false it closes the editor windows and shows
        /// FailedCreateApp.
        /// </summary>
        bool IPVcPrjOrgService.CreateNewApplication(string platformName)
        {
            var bSuccess = false;

            int appId = 0;
            var prevCursor = Cursor.Current;
            bool bClose = true;
            IPVcPrjOrgService prjOrgSvc = this;
            if (m_IsAppOpen)
            {
                bClose = prjOrgSvc.CloseApplication();
            }

            // CloseApplication returns false only when the user pressed Cancel on its save prompt.
            // That counts as success here, so no error box follows.
            if (!bClose)
            {
                bSuccess = true;
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                var svcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
                if (svcAppMgr != null)
                {
                    // currentPlatform is assigned before the null check. An unknown name therefore
                    // leaves it null and bSuccess false, which ends in the failure message.
                    var platform = PlatformList.FindPlatform(platformName);
                    PlatformList.currentPlatform = platform;
                    if (platform != null)
                    {
                        if (platform.PlatformCapabilities.SupportsOrientation)
                        {
                            var dialog = new OrientationDialog();

                            // Cancelling the orientation dialog is a deliberate stop: the method
                            // reports success and no application is created.
                            if (dialog.ShowDialog() == DialogResult.Cancel)
                            {
                                bSuccess = true;
                                goto Cleanup;
                            }

                            m_Application.Orientation = dialog.Orientation;
                        }

                        // The platform type name given to the bridge depends on orientation; any
                        // value other than Landscape uses the portrait name.
                        if (m_Application.Orientation == PlatformOrientation.Landscape)
                            bSuccess = svcAppMgr.SetPlatformType(platform.PlatformName.PlatformNameLandscape);
                        else
                            bSuccess = svcAppMgr.SetPlatformType(platform.PlatformName.PlatformNamePortrait);

                        if (bSuccess)
                        {
                            // SetPlatformVersion copies the running platform's major and minor
                            // version into the bridge before the application is created.
                            bSuccess = SetPlatformVersion();
                            if (bSuccess)
                            {
                                bSuccess = svcAppMgr.CreateNewApplication(out appId);
                                if (bSuccess)
                                {
                                    // GetApplication fills the shared m_Application in place.
                                    // Validity is then forced to false, so a new application
                                    // starts unvalidated until OnValidationComplete reports
                                    // otherwise.
                                    bSuccess = svcAppMgr.GetApplication(appId, m_Application);
                                    if (bSuccess)
                                    {
                                        m_Application.Validity = false;

                                        bSuccess = svcAppMgr.GetMonitorSize(ref m_Application);
                                        if (bSuccess)
                                        {
                                            var svcScreenMgr =
                                                PVcPackage.GetGlobalService(typeof (SPVcBridgeServices)) as
                                                    IPVcScreenManager;
                                            if (svcScreenMgr != null)
                                            {
                                                int screenNum = 0;
                                                // The result of GetStartupScreen is not checked, so
                                                // screenNum stays 0 if the call fails.
                                                svcScreenMgr.GetStartupScreen(out screenNum);
                                                m_Application.StartupScreen = screenNum;


                                                if (m_PVcShellEnvironment == PVcShellEnvironment.PVcStandalone)
                                                {
                                                    IPVcPrjOrgService prjSvc = this;
                                                    prjSvc.ShowPVcProjectOrganizer(true);
                                                }

                                                // Indicate to Global Color service if we are mono or color for system colors.
                                                // This ensures that all other components use the correct color value.
                                                ColorPalette.IsMono = !m_Application.Platform.PlatformCapabilities.
                                                    SupportsColors;
                                                // Set before the steps below because
                                                // OpenSettingsEditor returns false unless an
                                                // application is marked open.
                                                m_IsAppOpen = true;
                                                m_GlobalDataSvc.InitializeGlobalDataService();

                                                // initialize default comm driver setting for CCW env
                                                if (m_PVcShellEnvironment == PVcShellEnvironment.PVcinCCW)
                                                {
                                                    var settingSvc =
                                                        PVcPackage.GetGlobalService(typeof (SSettingsService)) as
                                                            ISettingsService;
                                                    if (settingSvc != null)
                                                    {
                                                        // The default comms driver is set from this fixed
                                                        // identifier only in the PVcinCCW flow.
                                                        settingSvc.InitializeDefaultComms("miledex_micro800_serial");
                                                    }
                                                }

                                                var svcPVcPanelDevices =
                                                    PVcPackage.GetGlobalService(typeof (SPVcBridgeServices)) as
                                                        IPVcPanelDevices;

                                                // Its return value is ignored, so a missing service
                                                // or a failed screen lookup does not stop creation.
                                                AddGotoCfgToScreen(svcScreenMgr, screenNum, svcPVcPanelDevices,
                                                    m_Application.Platform.PlatformType);
                                                bSuccess = prjOrgSvc.ShowStartupScreen();
                                                if (bSuccess)
                                                {
                                                    // A new application has no folder yet. With Path
                                                    // empty, SaveAsApplication, RenameApplication and
                                                    // UploadApplicationFromPvc key their remembered
                                                    // settings by the bare name instead of by folder
                                                    // plus name.
                                                    if (!string.IsNullOrEmpty(m_Application.Path))
                                                    {
                                                        m_Application.Path = string.Empty;
                                                    }
                                                    if (m_PVcShellEnvironment == PVcShellEnvironment.PVcinCCW)
                                                    {
                                                        bSuccess = prjOrgSvc.OpenSettingsEditor();
                                                        if (!bSuccess)
                                                        {
                                                            goto Cleanup;
                                                        }
                                                    }

                                                    // Open and create raise the same created event, so a
                                                    // subscriber cannot tell them apart from the event
                                                    // alone.
                                                    m_PVcProjectOrganizerEventPublisher.
                                                        FirePVcApplicationCreatedEvent();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Every early exit inside the else branch jumps here, so the wait cursor is
                // restored before the result is checked.
                Cleanup:
                Cursor.Current = prevCursor;
            }
            // Any failure, including an unknown platform or a missing bridge service, closes the
            // editor windows and shows FailedCreateApp. m_IsAppOpen stays true when the failing
            // step came after it was set.
            if (!bSuccess)
            {
                CloseApplicationUI();
                MessageBox.Show(PVcPrjOrgPkgStrRes.FailedCreateApp, PVcPrjOrgPkgStrRes.Error, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            return bSuccess;
        }

        /// <summary>
        /// Adds the goto configuration object to a screen
        /// </summary>
        public bool AddGotoCfgToScreen(IPVcScreenManager screenSvc, int screenNum, IPVcPanelDevices deviceSvc,
            PlatformTypeEnum platform)
        {
            // Missing services count as failure, while the platform check below counts as success.
            if (screenSvc == null || deviceSvc == null)
            {
                return false;
            }
            // This relies on the order of PlatformTypeEnum values. Every platform declared before
            // the 2711R terminals counts as success without getting a goto-config device.
            if (platform < PlatformTypeEnum.PVc_2711R_T10T)
            {
                return true;
            }
            int screenId;
            string screenName;
            // The screen number is turned into a screen id because CreatePanelDevice is given the
            // id.
            if (!screenSvc.GetScreenByNumber(screenNum, out screenId, out screenName))
            {
                return false;
            }
            int deviceId;

            return deviceSvc.CreatePanelDevice(EnumPanelDeviceType.GotoConfig, int.MaxValue, int.MaxValue,
                0, 0, screenId, out deviceId);
        }


        /// <summary>
        /// Closes the open application. In the standalone flow it asks whether to save when the
        /// application or its comms settings changed. It returns false only when the user cancels
        /// that prompt; every other path returns true, including a missing application manager and
        /// no open application. On success it saves to the bridge, clears alarm trigger addresses,
        /// unloads, cleans the temp folder and raises the closed event.
        /// </summary>
        bool IPVcPrjOrgService.CloseApplication()
        {
            var bSuccess = true;
            IPVcPrjOrgService prjOrgSvc = this;

            var svcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            if (svcAppMgr == null)
            {
                return bSuccess;
            }
            if (m_IsAppOpen)
            {
                var bModified = false;
                try
                {
                    // If the modified query fails or throws, the user is told to restart and the
                    // editor windows are closed. The method then returns true without unloading
                    // and without clearing m_IsAppOpen.
                    if (!svcAppMgr.IsApplicationModified(out bModified))
                    {
                        MessageBox.Show(PVcPrjOrgPkgStrRes.RestartApplicationMessage, PVcPrjOrgPkgStrRes.CCW,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        CloseApplicationUI();
                        return bSuccess;
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(PVcPrjOrgPkgStrRes.RestartApplicationMessage, PVcPrjOrgPkgStrRes.CCW,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    CloseApplicationUI();
                    return bSuccess;
                }
                var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
                if (settingSvc != null)
                {
                    // Comms changes held by the settings service count as modifications too; they
                    // are OR-ed into the application flag.
                    var bModifed = settingSvc.IsCommsModified();
                    bModified |= bModifed;
                }


                // In the PVcinCCW flow no prompt is shown. bSuccess keeps its initial true, so the
                // application goes straight on to be unloaded.
                if (bModified)
                {
                    if (m_PVcShellEnvironment == PVcShellEnvironment.PVcStandalone)
                    {
                        string appNamePrompt = string.Format(PVcPrjOrgPkgStrRes.SaveAppMsgBoxMessage, m_Application.NewApplicationName);
                        var title = PVcPrjOrgPkgStrRes.SaveAppMsgBoxTitle;

                        DialogResult result = MessageBox.Show(appNamePrompt, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                        if (result == DialogResult.Yes)
                        {
                            // The save result is ignored here. A failed save shows its own error
                            // box, and the close still carries on and unloads.
                            prjOrgSvc.SaveApplication();
                            bSuccess = true;
                        }
                        else if (result == DialogResult.No)
                        {
                            bSuccess = true;
                        }
                        else if (result == DialogResult.Cancel)
                        {
                            bSuccess = false;
                        }
                    }
                    // for CCW, force to save the app in the temp location
                }
                else
                {
                    bSuccess = true;
                }

                if (bSuccess)
                {
                    var bUnloaded = false;
                    var bSavedAppModified = false;

                    // Only the out value is used; the bool returned is overwritten on the next
                    // line. bSavedAppModified later decides how much of the temp folder is
                    // deleted.
                    bUnloaded = svcAppMgr.IsApplicationPreviouslySaved(out bSavedAppModified);
                    // This is the bridge save under the current Name. No AppPackFile call follows,
                    // so the project's .cha file is not repacked here.
                    bUnloaded = svcAppMgr.SaveApplication(m_Application.Name);

                    var svcAlarm = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcAlarmManager;
                    if (svcAlarm != null)
                    {
                        List<AlarmConfigSpec> alarmConfigSpecs = null;
                        if (svcAlarm.GetAlarmConfigSpecs(out alarmConfigSpecs))
                        {
                            foreach (AlarmConfigSpec alarmConfigSpec in alarmConfigSpecs)
                            {
                                // Each alarm configuration's TriggerAddress property is set to an
                                // empty string before the unload.
                                svcAlarm.SetAlarmConfigSpecProperty(alarmConfigSpec.Id, "TriggerAddress", string.Empty);
                            }
                        }
                    }

                    // Only a successful unload leads to the temp cleanup, clearing m_IsAppOpen and
                    // the closed event. A failed unload leaves the application marked open and the
                    // method still returns true.
                    bUnloaded = svcAppMgr.UnloadApplication();

                    if (bUnloaded)
                    {
                        // If the app was a new app, clean up the default temp folder
                        // else clean up the application's project folder
                        if (bSavedAppModified)
                        {
                            // With false, CleanupDirectory keeps the root folder and any .chma
                            // files in it; with true it removes them as well. For example, a temp
                            // folder holding a.chma and b.xml keeps a.chma in this branch and is
                            // removed completely in the other.
                            CleanupDirectory(m_Application.GetCurrentApplicationTempPath(), false);
                        }
                        else
                        {
                            CleanupDirectory(m_Application.GetCurrentApplicationTempPath(), true);
                        }
                        m_IsAppOpen = false;
                        CloseApplicationUI();
                        m_PVcProjectOrganizerEventPublisher.FirePVcApplicationClosedEvent();

                    }
                }
            }

            // Clears the download output pane on every call, including when no application was
            // open.
            var outputSvc = PVcPackage.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;
            WriteToOutputWindowGeneralPane(outputSvc, "", true);
            return bSuccess;
        }

        bool IPVcPrjOrgService.IsApplicationOpen()
        {
            return m_IsAppOpen;
        }

        /// <summary>
        /// Two empty strings make the standalone flow show the open dialog. In the PVcinCCW flow
        /// the folder falls back to m_CCWProjectFolder, but the empty name ends in failure.
        /// </summary>
        bool IPVcPrjOrgService.OpenApplication()
        {
            IPVcPrjOrgService prjOrgSvc = this;
            return prjOrgSvc.OpenApplication(string.Empty, string.Empty);
        }

        /// <summary>
        /// Loads a packed application. It unpacks the .cha file, finds its id, fills m_Application,
        /// rejects a file newer than the platform, applies platform type, version and monitor size,
        /// and authenticates when the design is secured. It then opens the application and, outside
        /// PVcinCCW, shows the startup screen and the settings editor. A cancelled dialog, a
        /// declined close or a failed authentication returns true with nothing loaded; other
        /// failures close the editor windows and show FailedOpenApp.
        /// </summary>
        bool IPVcPrjOrgService.OpenApplication(string applicationName, string projectPath)
        {
            var bSuccess = false;

            int appId = 0;
            var prevCursor = Cursor.Current;
            var bClose = true;
            string appName;
            string appPath;
            IPVcPrjOrgService prjOrgSvc = this;
            if (m_IsAppOpen)
            {
                bClose = prjOrgSvc.CloseApplication();
            }

            if (!bClose)
            {
                bSuccess = true;
            }
            else
            {
                var svcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
                if (svcAppMgr != null)
                {
                    if (m_PVcShellEnvironment == PVcShellEnvironment.PVcStandalone)
                    {
                        // In the standalone flow, if either the name or the folder is empty the
                        // file dialog is shown, and the chosen file supplies both. For example,
                        // picking Line1.cha in folder Proj gives appName Line1 and appPath Proj.
                        if (projectPath == string.Empty || applicationName == string.Empty)
                        {
                            var dlgOpenApplication = new OpenFileDialog { Filter = PVcPrjOrgPkgStrRes.PVcFileDialogFilter };
                            if (dlgOpenApplication.ShowDialog() == DialogResult.OK)
                            {
                                string fullFileName = dlgOpenApplication.FileName;
                                appName = Path.GetFileNameWithoutExtension(fullFileName);
                                appPath = Path.GetDirectoryName(fullFileName);
                            }
                            else
                            {
                                bSuccess = true;
                                goto Cleanup;
                            }
                        }
                        else
                        {
                            appName = applicationName;
                            appPath = projectPath;
                        }
                    }
                    else
                    {
                        projectPath = projectPath == string.Empty ? m_CCWProjectFolder : projectPath;
                        // Jumping to Cleanup with bSuccess still false leads to the FailedOpenApp
                        // message.
                        if (!(projectPath != string.Empty && applicationName != string.Empty))
                        {
                            goto Cleanup;
                        }

                        appName = applicationName;
                        appPath = projectPath;
                    }
                    Cursor.Current = Cursors.WaitCursor;
                    var appController = new AppManager.AppController();
                    // AppUnPackFile gets the bare name and the folder, not the full file path. The
                    // same name is then used for the id lookup and for OpenExistingApplication.
                    bSuccess = appController.AppUnPackFile(appName, appPath);
                    if (bSuccess)
                    {
                        bSuccess = svcAppMgr.GetApplicationIdFromName(appName, out appId);
                        if (bSuccess)
                        {
                            bSuccess = svcAppMgr.GetApplication(appId, m_Application);
                            if (bSuccess)
                            {
                                var currentPlatform =
                                    JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformList.FindPlatform(
                                        m_Application.Platform.PlatformName.PlatformDisplayName);
                                // The current platform is looked up from the loaded application's
                                // display name, so PlatformList follows the file that was opened.
                                PlatformList.currentPlatform = currentPlatform;

                                var svcSysInfo = PVcPackage.GetGlobalService(typeof (SPVcBridgeServices)) as IPVcSystemInfo;
                                // CompareVersions is true when the file's version is newer, for
                                // example file 3.1 against platform 3.0. This return bypasses the
                                // Cleanup label and the generic FailedOpenApp box, because the
                                // incompatibility message has already been shown.
                                if (svcSysInfo != null && CompareVersions(m_Application.Version, svcSysInfo.GetPlatformVersion(1)))
                                {
                                    var strFmt = string.Format(PVcPrjOrgPkgStrRes.IncompatibleAppVersion,
                                        m_Application.Name, svcSysInfo.GetPlatformVersion(1));
                                    MessageBox.Show(strFmt, PVcPrjOrgPkgStrRes.Error, MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                                    return false;
                                }

                                if (m_Application.Orientation == PlatformOrientation.Landscape)
                                    bSuccess = svcAppMgr.SetPlatformType(m_Application.Platform.PlatformName.PlatformNameLandscape);
                                else bSuccess = svcAppMgr.SetPlatformType(m_Application.Platform.PlatformName.PlatformNamePortrait);
                                if (bSuccess)
                                {
                                    bSuccess = SetPlatformVersion();
                                    if (bSuccess)
                                    {
                                        bSuccess = svcAppMgr.GetMonitorSize(ref m_Application);
                                        if (bSuccess)
                                        {
                                            // A secured design is marked loaded in the bridge
                                            // before authentication and set back to unloaded if
                                            // authentication fails. A failed authentication
                                            // returns true, so no error box appears. If the status
                                            // change itself fails, Cleanup is reached with
                                            // bSuccess still true from GetMonitorSize. With no
                                            // settings service, bSuccess is overwritten below and
                                            // opening carries on without authentication.
                                            if (m_Application.SecuredDesign)
                                            {
                                                if (!svcAppMgr.SetApplicationStatus(appId, ApplicationStatusEnum.APPLICATION_STATUS_LOADED))
                                                {
                                                    goto Cleanup;
                                                }

                                                bSuccess = false;

                                                var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
                                                if (settingSvc != null)
                                                {
                                                    bSuccess = settingSvc.Authenticate(appId);
                                                    if (!bSuccess)
                                                    {
                                                        svcAppMgr.SetApplicationStatus(appId, ApplicationStatusEnum.APPLICATION_STATUS_UNLOADED);
                                                        bSuccess = true;
                                                        goto Cleanup;
                                                    }
                                                }
                                            }
                                            // appId is overwritten with the id returned by the
                                            // open call.
                                            bSuccess = svcAppMgr.OpenExistingApplication(appName, out appId);
                                            if (bSuccess)
                                            {
                                                var svcScreenMgr = PVcPackage.GetGlobalService(typeof (SPVcBridgeServices)) as IPVcScreenManager;
                                                if (svcScreenMgr != null)
                                                {
                                                    var screenNum = 0;
                                                    bSuccess = svcScreenMgr.GetStartupScreen(out screenNum);
                                                    if (bSuccess)
                                                    {
                                                        m_Application.StartupScreen = screenNum;
                                                        m_Application.Path = appPath;
                                                        if (m_PVcShellEnvironment == PVcShellEnvironment.PVcStandalone)
                                                        {
                                                            IPVcPrjOrgService prjSvc = this;
                                                            prjSvc.ShowPVcProjectOrganizer(true);
                                                        }

                                                        // Indicate to Global Color service if we are mono or color for system colors.
                                                        // This ensures that all other components use the correct color value.
                                                        ColorPalette.IsMono = !m_Application.Platform.PlatformCapabilities.
                                                            SupportsColors;
                                                        // As in creation, the flag is set before
                                                        // OpenSettingsEditor, which returns false unless an
                                                        // application is marked open.
                                                        m_IsAppOpen = true;
                                                        m_GlobalDataSvc.InitializeGlobalDataService();

                                                        bool bValid = false;
                                                        bSuccess = svcAppMgr.IsApplicationValid(out bValid);
                                                        if (bSuccess)
                                                        {
                                                            // On open, Validity is read from the bridge;
                                                            // creation instead forces it to false.
                                                            m_Application.Validity = bValid;

                                                            // Outside PVcinCCW, if either step fails control
                                                            // goes to Cleanup with bSuccess false. The result is
                                                            // FailedOpenApp while m_IsAppOpen remains true.
                                                            if (m_PVcShellEnvironment != PVcShellEnvironment.PVcinCCW)
                                                            {
                                                                bSuccess = prjOrgSvc.ShowStartupScreen();
                                                                if (!bSuccess)
                                                                {
                                                                    goto Cleanup;
                                                                }

                                                                bSuccess = prjOrgSvc.OpenSettingsEditor();
                                                                if (!bSuccess)
                                                                {
                                                                    goto Cleanup;
                                                                }
                                                            }
                                                            m_PVcProjectOrganizerEventPublisher.FirePVcApplicationCreatedEvent();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                Cleanup:
                Cursor.Current = prevCursor;
            }
            if (!bSuccess)
            {
                CloseApplicationUI();
                MessageBox.Show(PVcPrjOrgPkgStrRes.FailedOpenApp, PVcPrjOrgPkgStrRes.Error, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            return bSuccess;
        }

        /// <summary>
        /// An empty path means the stored Path is used in the standalone flow and
        /// m_CCWProjectFolder in the PVcinCCW flow.
        /// </summary>
        bool IPVcPrjOrgService.SaveApplication()
        {
            IPVcPrjOrgService prjOrgSvc = this;
            return prjOrgSvc.SaveApplication(string.Empty);
        }

        /// <summary>
        /// Saves the open application in place. Comms changes are written to the runtime first.
        /// When the bridge reports the application as saved before, or the environment is PVcinCCW,
        /// it saves to the bridge and packs Path\NewApplicationName.cha; otherwise it falls back to
        /// SaveAsApplication. With no application open it reports success without writing anything.
        /// A successful return clears m_bIsAppModified, which lets the dirty event fire again.
        /// </summary>
        bool IPVcPrjOrgService.SaveApplication(string projectPath)
        {
            var bSuccess = false;
            var prevCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            var svcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            IPVcPrjOrgService prjOrgSvc = this;
            var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;

            if ((svcAppMgr != null) && (prjOrgSvc != null) && (settingSvc != null))
            {
                if (!m_IsAppOpen)
                {
                    bSuccess = true;
                } else
                {
                    if (m_PVcShellEnvironment == PVcShellEnvironment.PVcinCCW)
                    {
                        // In PVcinCCW the target folder comes from the argument or from the stored
                        // project folder, and it replaces m_Application.Path. An empty result goes
                        // to Cleanup and FailedSaveApp.
                        projectPath = projectPath == string.Empty ? m_CCWProjectFolder : projectPath;
                            
                        if (!(projectPath != string.Empty))
                        {
                            goto Cleanup;
                        }
                        m_Application.Path = projectPath;
                    }

                    
                    var bModifiedFlag = false;
                    try
                    {
                        // An exception here is swallowed and bSuccess stays false, which skips the
                        // save and ends in FailedSaveApp.
                        bSuccess = svcAppMgr.IsApplicationPreviouslySaved(out bModifiedFlag);
                    }
                    catch (Exception)
                    {
                    }

                    if (bSuccess)
                    {
                        var bAppChangeName = false;
                        // Name holds the last saved name and NewApplicationName the pending one
                        // recorded by RenameApplication.
                        if (m_Application.Name != m_Application.NewApplicationName)
                        {
                            bAppChangeName = true;
                        }
                        var bModifed = settingSvc.IsCommsModified();
                        if (bModifed)
                        {
                            bSuccess = settingSvc.SaveCommsToRuntime();
                            if (!bSuccess)
                            {
                                goto Cleanup;
                            }
                        }

                        // bModifiedFlag is the out value of IsApplicationPreviouslySaved. When it
                        // is false outside PVcinCCW, the application is treated as never saved and
                        // the Save As dialog is used.
                        if (bModifiedFlag || m_PVcShellEnvironment == PVcShellEnvironment.PVcinCCW)
                        {
                            IPVcPrjOrgService projOrgSvs = this;
                            // Nothing is written when the folder no longer exists, and the
                            // method then reports failure.
                            if (projOrgSvs.IsApplicationModified() && !Directory.Exists(m_Application.Path))
                            {
                                bSuccess = false;
                            }
                            // When the application is unmodified neither branch runs. bSuccess
                            // keeps the true from IsApplicationPreviouslySaved, so nothing is
                            // written and the call still counts as a successful save.
                            if (projOrgSvs.IsApplicationModified() && Directory.Exists(m_Application.Path))
                            {
                                if (bAppChangeName)
                                {
                                    // A rename that changes only letter case, for example Line1 to
                                    // LINE1, is equal under OrdinalIgnoreCase. In that case the
                                    // old .cha file and temp folder are deleted before saving, and
                                    // the rename is treated as already done.
                                    var bNotDownloaded = m_Application.Name.Equals(m_Application.NewApplicationName,
                                        StringComparison.OrdinalIgnoreCase);
                                    if (bNotDownloaded)
                                    {
                                        DeleteApplication(m_Application.Name, m_Application.Path);
                                        m_Application.Name = m_Application.NewApplicationName;
                                        bAppChangeName = false;
                                    }
                                }
                                // The bridge save uses the new name, and AppPackFile then writes
                                // Path\NewApplicationName.cha; for example, Path Proj and name
                                // Line2 give Proj\Line2.cha.
                                bSuccess = svcAppMgr.SaveApplication(m_Application.NewApplicationName);
                                if (bSuccess)
                                {
                                    var appPath = Path.Combine(m_Application.Path,
                                        m_Application.NewApplicationName + ".cha");

                                    var appController = new AppController();
                                    bSuccess = appController.AppPackFile(m_Application.NewApplicationName, appPath);
                                    if (bSuccess)
                                    {
                                        // For a real rename the old files are deleted only after
                                        // the new file has been packed, and Name then follows
                                        // NewApplicationName. DeleteApplication returns false when
                                        // no temp folder of the old name exists, and this save
                                        // then reports failure.
                                        if (bAppChangeName)
                                        {
                                            bSuccess = DeleteApplication(m_Application.Name, m_Application.Path);
                                            m_Application.Name = m_Application.NewApplicationName;
                                        }
                                        if (bSuccess)
                                        {
                                            m_PVcProjectOrganizerEventPublisher.FirePVcApplicationSavedEvent();
                                        }

                                        // restore the cursor here for the VS context
                                        Cursor.Current = prevCursor;

                                        string offineTagFile;
                                        // The selected offline tag file path is stored under
                                        // Path\NewApplicationName, without an extension, so it can
                                        // be found again by that key.
                                        settingSvc.GetSelectTagFilePath(out offineTagFile);
                                        var filePath = Path.Combine(m_Application.Path, m_Application.NewApplicationName);
                                        ApplicationSettingUtil.SaveOfflinePath(filePath, offineTagFile);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The fallback shows its own error box when it fails, while this
                            // method's result stays true from IsApplicationPreviouslySaved.
                            prjOrgSvc.SaveAsApplication();
                        }
                    }
                }
            }

            Cleanup:
            Cursor.Current = prevCursor;
            if (!bSuccess)
            {
                MessageBox.Show(PVcPrjOrgPkgStrRes.FailedSaveApp, PVcPrjOrgPkgStrRes.Error, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            else
            {
                // Only a successful save lets OnAppModified raise the dirty event again on the
                // next change.
                m_bIsAppModified = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Standalone-only save to a file the user chooses. It writes comms changes, shows the
        /// shared save dialog, saves to the bridge under the chosen name, records the offline tag
        /// path, packs the chosen full path, and then takes the new name and folder as Name,
        /// NewApplicationName and Path. A cancelled dialog or no open application counts as
        /// success; PVcinCCW returns false without a message.
        /// </summary>
        bool IPVcPrjOrgService.SaveAsApplication()
        {
            // this api is only used for VS context
            if (m_PVcShellEnvironment == PVcShellEnvironment.PVcinCCW)
            {
                return false;
            }

            var bSuccess = false;
            var prevCursor = Cursor.Current;

            var strSaveAppName = string.Empty;
            var strSaveAppPath = string.Empty;
            var strSaveAppFullName = string.Empty;
            var svcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            IPVcPrjOrgService prjOrgSvc = this;
            var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;

            if ((svcAppMgr != null) && (prjOrgSvc != null) && (settingSvc != null))
            {
                if (!m_IsAppOpen)
                {
                    bSuccess = true;
                } else
                {
                    var bModifed = settingSvc.IsCommsModified();
                    if (bModifed)
                    {
                        bSuccess = settingSvc.SaveCommsToRuntime();
                        if (!bSuccess)
                        {
                            goto Cleanup;
                        }
                    }

                    var fileName = m_Application.NewApplicationName;
                    m_SaveFileDialog.Filter = PVcPrjOrgPkgStrRes.PVcFileDialogFilter;
                    m_SaveFileDialog.FileName = fileName;

                    if (m_SaveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // The file name is trimmed before it is split. OnSaveFileDialog_FileOk has
                        // already rejected invalid names and shortened long ones.
                        strSaveAppFullName = m_SaveFileDialog.FileName.Trim();
                        strSaveAppName = Path.GetFileNameWithoutExtension(strSaveAppFullName);
                        strSaveAppPath = Path.GetDirectoryName(strSaveAppFullName);

                        bSuccess = svcAppMgr.SaveApplication(strSaveAppName);
                        if (!bSuccess)
                        {
                            goto Cleanup;
                        }
                        if (strSaveAppPath != null)
                        {
                            string tagOfflineFile;
                            settingSvc.GetSelectTagFilePath(out tagOfflineFile);

                            // update the new path to the template device setting
                            var filePath = Path.Combine(strSaveAppPath, strSaveAppName);
                            ApplicationSettingUtil.SaveOfflinePath(filePath, tagOfflineFile);
                        }
                    } else
                    {
                        bSuccess = true;
                        goto Cleanup;
                    }

                    var appController = new AppController();
                    bSuccess = appController.AppPackFile(strSaveAppName, strSaveAppFullName);
                    if (bSuccess)
                    {
                        // For an application that was never saved, the device path remembered
                        // under its bare name is copied to the key made of the new folder and
                        // name, the same key form RenameApplication uses for saved applications.
                        if (string.IsNullOrEmpty(m_Application.Path))
                        {
                            var keyPath = ApplicationSettingUtil.GetAppLastSelectedPath(m_Application.Name);
                            if (!string.IsNullOrEmpty(keyPath))
                            {
                                var filePath = Path.Combine(strSaveAppPath, strSaveAppName);
                                ApplicationSettingUtil.SaveAppDevicePath(filePath, keyPath, true);
                            }
                        }
                        m_Application.Name = strSaveAppName;
                        m_Application.NewApplicationName = m_Application.Name;
                        m_Application.Path = strSaveAppPath;

                        if (bSuccess)
                        {
                            m_PVcProjectOrganizerEventPublisher.FirePVcApplicationSavedEvent();
                        }
                    }
                }
            }

            Cleanup:
            Cursor.Current = prevCursor;
            if (!bSuccess)
            {
                MessageBox.Show(PVcPrjOrgPkgStrRes.FailedSaveApp, PVcPrjOrgPkgStrRes.Error, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            else
            {
                m_bIsAppModified = false;
            }
            return bSuccess;
        }

        // NOTE: Validations no longer happen in Marvel, but this interface is still needed for
        // editor validations (Comm driver, Screen name, Goto Details, etc...)
        bool IPVcPrjOrgService.ValidateApplication()
        {
            var bSuccess = false;
            var svcValidationSvc = PVcPackage.GetGlobalService(typeof(SValidationUIService)) as IValidationUIService;
            if (svcValidationSvc == null)
            {
                return false;
            }

            // Returns the Validate result as it is. DownloadApplicationToPvc ignores it and waits
            // for the completion event instead.
            bSuccess = svcValidationSvc.Validate();
            return bSuccess;
        }

        /// <summary>
        /// Packs a copy of the open application to a file the user chooses, without changing Name,
        /// NewApplicationName or Path. The pack uses the current Name even when the chosen file
        /// name differs. It is available only outside the standalone flow, and every failure
        /// returns false without a message box of its own.
        /// </summary>
        bool IPVcPrjOrgService.ExportApplication()
        {
            if (m_PVcShellEnvironment == PVcShellEnvironment.PVcStandalone)
                return false;

            bool bSuccess = false;
            string exportFilename = string.Empty;
            string exportPath = string.Empty;
            string exportFullname = string.Empty;
            var svcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            IPVcPrjOrgService prjOrgSvc = this;
            var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (svcAppMgr == null || prjOrgSvc == null || settingSvc == null)
                return false;
            if (!m_IsAppOpen)
                return false;
            var isCommsModified = settingSvc.IsCommsModified();
            if (isCommsModified)
            {
                bSuccess = settingSvc.SaveCommsToRuntime();
                if (!bSuccess)
                    return false;
            }

            string fileName = m_Application.NewApplicationName;
            m_SaveFileDialog.Filter = PVcPrjOrgPkgStrRes.PVcFileDialogFilter;
            m_SaveFileDialog.FileName = fileName;

            if (m_SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                exportFullname = m_SaveFileDialog.FileName;
                exportFilename = Path.GetFileNameWithoutExtension(exportFullname);
                exportPath = Path.GetDirectoryName(exportFullname);

                // The bridge save runs only when something changed, and it uses the current Name
                // before packing.
                if (prjOrgSvc.IsApplicationModified())
                {
                    Cursor prevCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    bSuccess = svcAppMgr.SaveApplication(m_Application.Name);
                    Cursor.Current = prevCursor;
                    if (!bSuccess)
                        return false;
                }
            } else
                return false;

            var appController = new AppController();
            bSuccess = appController.AppPackFile(m_Application.Name, exportFullname);

            return bSuccess;
        }

        /// <summary>
        /// Records a pending name; the files on disk change only at the next SaveApplication. Names
        /// longer than 50 characters are cut to 50 with a warning, so a 60-character name keeps its
        /// first 50. When the new name differs from Name, the remembered device path and offline
        /// tag file path are stored under the new key. The method always marks the application
        /// modified and returns true.
        /// </summary>
        bool IPVcPrjOrgService.RenameApplication(string newApplicationName)
        {
            IPVcApplicationManager svcAppMgr;

            if (newApplicationName.Length > 50)
            {
                var message = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate,
                    PVcPanelDeviceLibStrRes.Name, 50);
                newApplicationName = newApplicationName.Substring(0, 50);
                MessageBox.Show(message, PVcPanelDeviceLibStrRes.Warning, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            m_Application.NewApplicationName = newApplicationName;
            // Ordinal comparison, so a change in letter case alone counts as a different name.
            if (String.CompareOrdinal(m_Application.NewApplicationName, m_Application.Name) != 0)
            {
                string applicationPath = "";
                string key = "";

                // An unsaved application keys its settings by bare name. A saved one uses folder
                // plus name, for example Proj\Line1 becoming Proj\Line2.
                if (string.IsNullOrEmpty(m_Application.Path))
                {
                    // in new app
                    applicationPath = ApplicationSettingUtil.GetAppLastSelectedPath(m_Application.Name);
                    key = m_Application.NewApplicationName;
                }
                else
                {
                    var oldPath = Path.Combine(m_Application.Path, m_Application.Name);
                    key = Path.Combine(m_Application.Path, m_Application.NewApplicationName);
                    applicationPath = ApplicationSettingUtil.GetAppLastSelectedPath(oldPath);
                }
                if (!string.IsNullOrEmpty(applicationPath))
                {
                    ApplicationSettingUtil.SaveAppDevicePath(key, applicationPath, true);
                }

                // This lookup goes through m_curVSShellInstance, unlike the bridge lookup below,
                // which uses Package.GetGlobalService.
                var settingSvc = m_curVSShellInstance.GetGlobalService(typeof (SSettingsService)) as ISettingsService;
                if (settingSvc != null)
                {
                    string tagOfflineFile = string.Empty;
                    settingSvc.GetSelectTagFilePath(out tagOfflineFile);

                    ApplicationSettingUtil.SaveOfflinePath(key, tagOfflineFile);

                }

            }
            svcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            if (svcAppMgr != null)
            {
                svcAppMgr.SetApplicationModified(true);
            }

            return true;
        }

        // VS only api
        bool IPVcPrjOrgService.OpenTagEditor()
        {
            bool bSuccess = false;

            if (!m_IsAppOpen)
                return false;
            var tagEditorSvc = PVcPackage.GetGlobalService(typeof(STagEditorService)) as ITagEditorService;
            if (tagEditorSvc == null)
                return bSuccess;

            // The editor is opened before subscribing. The first call of either overload
            // subscribes both handlers, and later calls of either overload add none.
            tagEditorSvc.OpenTagEditor();
            // subscribe to the tag editor events only once
            if (!m_bTagEditorEventSubscribed)
            {
                m_bTagEditorEventSubscribed = true;

                EventHandler<TagEventArgs> tagAddressDoubleClickHandler = OnTagAddressDoubleClicked;
                tagEditorSvc.SubscribePVcTagEditorEvent(PVcTagEditorEventType.PVcTagAddressDoubleClicked,
                    tagAddressDoubleClickHandler);

                EventHandler<EventArgs> importTagsClickedHandler = OnImportTagsClicked;
                tagEditorSvc.SubscribePVcTagEditorEvent(PVcTagEditorEventType.PVcImportTagsClicked, importTagsClickedHandler);
            }
            
            return true;
        }

        // VS only api
        bool IPVcPrjOrgService.OpenTagEditor(string tagName)
        {
            bool bSuccess = false;

            if (!m_IsAppOpen)
                return false;
            var tagEditorSvc = PVcPackage.GetGlobalService(typeof(STagEditorService)) as ITagEditorService;
            if (tagEditorSvc == null)
                return bSuccess;

            tagEditorSvc.OpenTagEditor(tagName);
            // subscribe to the tag editor events only once
            if (!m_bTagEditorEventSubscribed)
            {
                m_bTagEditorEventSubscribed = true;

                EventHandler<TagEventArgs> tagAddressDoubleClickHandler = OnTagAddressDoubleClicked;
                tagEditorSvc.SubscribePVcTagEditorEvent(PVcTagEditorEventType.PVcTagAddressDoubleClicked,
                    tagAddressDoubleClickHandler);

                EventHandler<EventArgs> importTagsClickedHandler = OnImportTagsClicked;
                tagEditorSvc.SubscribePVcTagEditorEvent(PVcTagEditorEventType.PVcImportTagsClicked, importTagsClickedHandler);
            }

            return true;

        }

        // VS only
        bool IPVcPrjOrgService.OpenRecipeEditor()
        {
            // Like the other editor openers here, this returns false with no application open or
            // without its service, and true once the open call has been made.
            if (!m_IsAppOpen)
                return false;
            var recipeSvc = PVcPackage.GetGlobalService(typeof(SRecipeService)) as IRecipeService;
            if (recipeSvc == null)
                return false;
            recipeSvc.OpenRecipeEditor();
            return true;
        }

        //VS only api
        bool IPVcPrjOrgService.OpenAlarmEditor()
        {
            if (!m_IsAppOpen)
                return false;
            var alarmSvc = PVcPackage.GetGlobalService(typeof(SAlarmService)) as IAlarmService;
            if (alarmSvc == null)
                return false;
            alarmSvc.OpenAlarmEditor();
            return true;

        }

        //VS only
        bool IPVcPrjOrgService.OpenSettingsEditor()
        {
            if (!m_IsAppOpen)
                return false;
            var settingsSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settingsSvc == null)
                return false;
            // Create and open depend on this returning true whenever an application is open and
            // the settings service exists.
            settingsSvc.OpenSettings();
            return true;

        }

        //VS only
        bool IPVcPrjOrgService.OpenScreenSettingsEditor()
        {
            if (!m_IsAppOpen)
                return false;


            var settingsSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settingsSvc == null)
                return false;

            settingsSvc.OpenScreenSettings();
            return true;
        }

        //VS only
        bool IPVcPrjOrgService.OpenScreenEditor()
        {
            if (!m_IsAppOpen)
                return false;


            // Opens the editor document when no editor pane exists, and otherwise brings the
            // existing frame forward. Both cases return true, without checking whether opening
            // worked.
            if (!IsEditorOpen())
            {
                OpenScreenEditor();
            } else
            {
                ShowScreenEditor();
            }

            return true;

        }

        /// <summary>
        /// Two steps: read the startup screen number from the screen manager, then show that
        /// screen. The first failure is returned.
        /// </summary>
        bool IPVcPrjOrgService.ShowStartupScreen()
        {
            var success = false;
            var screenNum = 0;
            IPVcPrjOrgService prjSvc = this;
            success = prjSvc.GetStartupScreenNumber(out screenNum);
            if (success)
            {
                success = prjSvc.ShowScreen(screenNum);
            }
            return success;
        }

        /// <summary>
        /// Opens the screen editor document if no editor pane is open, asks the editor to show the
        /// screen, then brings the editor frame to the front. Returns false when either service is
        /// missing, opening fails or the editor rejects the number.
        /// </summary>
        bool IPVcPrjOrgService.ShowScreen(int screenNum)
        {
            var success = false;
            var svcPVcScreenManager = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
            var svcScreenEditor = PVcPackage.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (svcScreenEditor == null || svcPVcScreenManager == null)
                return success;

            var bIsEditorOpen = IsEditorOpen();
            if (!bIsEditorOpen)
            {
                success = OpenScreenEditor();
                if (!success)
                {
                    return false;
                }
            }

            success = svcScreenEditor.ShowScreen(screenNum);
            if (!success)
            {
                return false;
            }
            ShowScreenEditor();
            return success;
        }

        bool IPVcPrjOrgService.CreateNewScreen()
        {
            var success = false;
            var svcPVcScreenManager = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
            if (svcPVcScreenManager == null)
            {
                return false;
            }
            var screenId = 0;
            // Only success is reported; the new screen id is not passed back to the caller.
            success = svcPVcScreenManager.CreateScreen(out screenId);
            if (!success)
            {
                return false;
            }
            return success;
        }

        bool IPVcPrjOrgService.SetStartupScreen(int screenNum)
        {
            var success = false;
            var svcPVcScreenManager = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
            if (svcPVcScreenManager != null)
            {
                success = svcPVcScreenManager.SetStartupScreen(screenNum);
                if (success)
                {
                    // The cached startup number changes only after the screen manager accepts the
                    // new one.
                    m_Application.StartupScreen = screenNum;
                }
            }
            return success;
        }

        bool IPVcPrjOrgService.GetStartupScreenNumber(out int screenNum)
        {
            var success = false;
            screenNum = 0;
            var svcPVcScreenManager = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
            if (svcPVcScreenManager != null)
            {
                success = svcPVcScreenManager.GetStartupScreen(out screenNum);
            }
            return success;
        }

        bool IPVcPrjOrgService.GetCurrentScreenNumber(out int screenNum)
        {
            var success = false;
            screenNum = 0;
            var svcPVcScreenManager = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
            if (svcPVcScreenManager != null)
            {
                success = svcPVcScreenManager.GetCurrentScreenNumber(out screenNum);
            }
            return success;
        }

        bool IPVcPrjOrgService.SetScreenName(int screenNum, string screenName)
        {
            var success = false;
            IPVcPrjOrgService prjSvc = this;
            // ShowScreen opens the editor when it is closed, and its result is ignored. The screen
            // manager branch below runs only when no editor pane is found after that call.
            prjSvc.ShowScreen(screenNum);
            if (IsEditorOpen())
            {
                var svcScreenEditor = PVcPackage.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
                if (svcScreenEditor == null)
                    return false;
                success = svcScreenEditor.SetScreenName(screenNum, screenName);
            }
            else
            {
                var svcPVcScreenManager = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
                if (svcPVcScreenManager != null)
                {
                    var screenId = 0;
                    var screenNo = string.Empty;
                    success = svcPVcScreenManager.GetScreenByNumber(screenNum, out screenId, out screenNo);
                    if (success)
                    {
                        // The 50-character limit is applied only on the screen manager path; the
                        // editor path passes the name on unchanged.
                        if (screenName.Length > 50)
                        {
                            var message = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, PVcPanelDeviceLibStrRes.Name, 50);
                            screenName = screenName.Substring(0, 50);
                            MessageBox.Show(message, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        success = svcPVcScreenManager.SetScreenProperty(screenId, "Name", screenName, typeof(ScreenMetaObject));
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Asks for confirmation first, and declining or an unknown screen number returns false.
        /// Deletion goes through the editor when an editor pane is open, and otherwise straight to
        /// the screen manager.
        /// </summary>
        bool IPVcPrjOrgService.DeleteScreen(int deleteScreenNum)
        {
            //check is confirm deletion
            if (!AcceptedDeleteScreen(deleteScreenNum))
                return false;

            var success = false;

            if (IsEditorOpen())
            {
                string tabName = string.Empty;
                var svcScreenEditor = PVcPackage.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
                if (svcScreenEditor == null)
                    return false;

                success = svcScreenEditor.DeleteScreen(deleteScreenNum);
            }
            else
            {
                var svcPVcScreenManager = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
                if (svcPVcScreenManager != null)
                {
                    var screenId = 0;
                    var screenNo = string.Empty;
                    success = svcPVcScreenManager.GetScreenByNumber(deleteScreenNum, out screenId, out screenNo);
                    if (success)
                    {
                        success = svcPVcScreenManager.DeleteScreen(screenId, deleteScreenNum,screenNo);
                    }
                }
            }
            if (success)
            {
                // The startup number is read again after the deletion. If that read fails, the
                // whole call returns false even though the screen has already been deleted.
                var startupScreenNumber = 0;
                IPVcPrjOrgService prjSvc = this;
                success = prjSvc.GetStartupScreenNumber(out startupScreenNumber);
                if (success)
                {
                    // In case the startup screen is deleted, the new startup screen has also changed
                    m_Application.StartupScreen = startupScreenNumber;
                }
            }
            return success;
        }

        /// <summary>
        /// Cleans the whole application temp path but keeps the root folder and its .chma files,
        /// because bDeleteRoot is false.
        /// </summary>
        bool IPVcPrjOrgService.CleanupApplicationTempDirectory()
        {
            return CleanupDirectory(PVcApplication.GetApplicationTempPath(), false);
        }

        /// <summary>
        /// Casts the generic handler to the delegate type each event needs. If the types do not
        /// match, the cast gives null and the subscription is skipped without any error. For
        /// example, subscribing PVcScreenAdded with EventHandler&lt;EventArgs&gt; does nothing,
        /// because that event takes EventHandler&lt;PVcScreenEventArgs&gt;. Unknown event types are
        /// ignored as well.
        /// </summary>
        void IPVcPrjOrgService.
            SubscribePVcProjectOrganizerEvent<T>(PVcProjectOrganizerEventType eventType, EventHandler<T> handler)
        {
            switch (eventType)
            {
                case PVcProjectOrganizerEventType.PVcApplicationCreated:
                {
                    var appCreatedHandler = handler as EventHandler<EventArgs>;
                    if (appCreatedHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcApplicationCreatedEvent +=
                            appCreatedHandler;
                    }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcScreenNameChanged:
                {
                    var screenNameChangeHandler = handler as EventHandler<PVcScreenEventArgs>;
                    if (screenNameChangeHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcScreenNameChangedEvent +=
                            screenNameChangeHandler;
                    }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcScreenNumberChanged:
                {
                    var screenNumChangeHandler = handler as EventHandler<PVcScreenEventArgs>;
                    if (screenNumChangeHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcScreenNumberChangedEvent +=
                            screenNumChangeHandler;
                    }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcScreenAdded:
                {
                    var screenAddedHandler = handler as EventHandler<PVcScreenEventArgs>;
                    if (screenAddedHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcScreenAddedEvent +=
                            screenAddedHandler;
                    }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcScreenDeleted:
                {
                    var screenDeletedHandler = handler as EventHandler<PVcScreenEventArgs>;
                    if (screenDeletedHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcScreenDeletedEvent +=
                            screenDeletedHandler;
                    }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcApplicationClosed:
                {
                    var appClosedHandler = handler as EventHandler<EventArgs>;
                    if (appClosedHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcApplicationClosedEvent +=
                            appClosedHandler;
                    }
                }
                    break;
                case PVcProjectOrganizerEventType.CCWHMINodeAdded:
                    {
                        var CCWHMINodeAddedHandler = handler as EventHandler<EventArgs>;
                        if (CCWHMINodeAddedHandler != null)
                        {
                            m_PVcProjectOrganizerEventPublisher.CCWHMINodeAddedEvent +=
                                CCWHMINodeAddedHandler;
                        }
                    }
                    break;
                case PVcProjectOrganizerEventType.CCWHMINodeRemoved:
                    {
                        var CCWHMINodeRemovedHandler = handler as EventHandler<EventArgs>;
                        if (CCWHMINodeRemovedHandler != null)
                        {
                            m_PVcProjectOrganizerEventPublisher.CCWHMINodeRemovedEvent +=
                                CCWHMINodeRemovedHandler;
                        }
                    }
                    break;

                case PVcProjectOrganizerEventType.PVcApplicationSaved:
                {
                    var appSavedHandler = handler as EventHandler<EventArgs>;
                    if (appSavedHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcApplicationSavedEvent += appSavedHandler;
                    }
                }
                    break;

                // tag editor related events
                case PVcProjectOrganizerEventType.PVcImportTags:
                {
                    var appSaveHandler = handler as EventHandler<EventArgs>;
                    if (appSaveHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.ImportTagsEvent += appSaveHandler;
                    }
                }
                    break;

                case PVcProjectOrganizerEventType.PVcTagAddressDoubleClicked:
                {
                    var tagAddrDoubleClickHandler = handler as EventHandler<PVcTagEventArgs>;
                    if (tagAddrDoubleClickHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.TagAddressDoubleClickedEvent +=
                            tagAddrDoubleClickHandler;
                    }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcValidityChanged:
                {
                    var appValidityChangeHandler = handler as EventHandler<EventArgs>;
                    if (appValidityChangeHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcValidityChangedEvent +=
                            appValidityChangeHandler;
                    }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcApplicationDirty:
                {
                    var appDirtyHandler = handler as EventHandler<EventArgs>;
                    if (appDirtyHandler!=null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcApplicationDirtyEvent +=
                            appDirtyHandler;
                    }
                } 
                    break;
                case PVcProjectOrganizerEventType.PVcApplicationUploaded:
                {
                    var appUploadHandler = handler as EventHandler<WorkflowEventArgs>;
                    if (appUploadHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcApplicationUploadEvent +=
                            appUploadHandler;
                    
                    }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcChangeCatalog:
                {
                    var catalogChangedHandler = handler as EventHandler<PVcChangeCatalogEventArgs>;
                    if (catalogChangedHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcChangeCatalogEvent += catalogChangedHandler;
                    }
                }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mirror of the subscribe switch. Removing a handler of the wrong type, or one that was
        /// never added, changes nothing.
        /// </summary>
        void IPVcPrjOrgService.UnsubscribePVcProjectOrganizerEvent<T>(PVcProjectOrganizerEventType eventType,
            EventHandler<T> handler)
        {
            switch (eventType)
            {
                case PVcProjectOrganizerEventType.PVcApplicationCreated:
                {
                    var appCreatedHandler = handler as EventHandler<EventArgs>;
                    if (appCreatedHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcApplicationCreatedEvent -=
                            appCreatedHandler;
                        }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcScreenNameChanged:
                {
                    var screenNameChangeHandler = handler as EventHandler<PVcScreenEventArgs>;
                    if (screenNameChangeHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcScreenNameChangedEvent -=
                            screenNameChangeHandler;
                        }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcScreenNumberChanged:
                {
                    var screenNumChangeHandler = handler as EventHandler<PVcScreenEventArgs>;
                    if (screenNumChangeHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcScreenNumberChangedEvent -=
                            screenNumChangeHandler;
                        }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcScreenAdded:
                {
                    var screenAddedHandler = handler as EventHandler<PVcScreenEventArgs>;
                    if (screenAddedHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcScreenAddedEvent -=
                            screenAddedHandler;
                        }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcScreenDeleted:
                {
                    var screenDeletedHandler = handler as EventHandler<PVcScreenEventArgs>;
                    if (screenDeletedHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcScreenDeletedEvent -=
                            screenDeletedHandler;
                        }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcApplicationClosed:
                {
                    var appClosedHandler = handler as EventHandler<EventArgs>;
                    if (appClosedHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcApplicationClosedEvent -=
                            appClosedHandler;
                        }
                }
                    break;
                case PVcProjectOrganizerEventType.CCWHMINodeAdded:
                    {
                        var CCWHMINodeAddedHandler = handler as EventHandler<EventArgs>;
                        if (CCWHMINodeAddedHandler != null)
                        {
                            m_PVcProjectOrganizerEventPublisher.CCWHMINodeAddedEvent -=
                                CCWHMINodeAddedHandler;
                        }
                    }
                    break;
                case PVcProjectOrganizerEventType.CCWHMINodeRemoved:
                    {
                        var CCWHMINodeRemovedHandler = handler as EventHandler<EventArgs>;
                        if (CCWHMINodeRemovedHandler != null)
                        {
                            m_PVcProjectOrganizerEventPublisher.CCWHMINodeRemovedEvent -=
                                CCWHMINodeRemovedHandler;
                        }
                    }
                    break;
                case PVcProjectOrganizerEventType.PVcApplicationSaved:
                {
                    var appSavedHandler = handler as EventHandler<EventArgs>;
                    if (appSavedHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcApplicationSavedEvent -= appSavedHandler;
                        }
                }
                    break;

                // tag editor related events
                case PVcProjectOrganizerEventType.PVcImportTags:
                {
                    var appSaveHandler = handler as EventHandler<EventArgs>;
                    if (appSaveHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.ImportTagsEvent -= appSaveHandler;
                    }
                }
                    break;

                case PVcProjectOrganizerEventType.PVcTagAddressDoubleClicked:
                {
                    var tagAddrDoubleClickHandler = handler as EventHandler<PVcTagEventArgs>;
                    if (tagAddrDoubleClickHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.TagAddressDoubleClickedEvent -=
                            tagAddrDoubleClickHandler;
                        }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcValidityChanged:
                {
                    var appValidityChangeHandler = handler as EventHandler<EventArgs>;
                    if (appValidityChangeHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcValidityChangedEvent -=
                            appValidityChangeHandler;
                        }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcApplicationDirty:
                {
                    var appDirtyHandler = handler as EventHandler<EventArgs>;
                    if (appDirtyHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcApplicationDirtyEvent -=
                            appDirtyHandler;
                        }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcApplicationUploaded:
                {
                        var appUploadHandler = handler as EventHandler<WorkflowEventArgs>;
                        if (appUploadHandler != null)
                        {
                            m_PVcProjectOrganizerEventPublisher.PVcApplicationUploadEvent -=
                                appUploadHandler;
                        }
                }
                    break;
                case PVcProjectOrganizerEventType.PVcChangeCatalog:
                {
                    var catalogChangedHandler = handler as EventHandler<PVcChangeCatalogEventArgs>;
                    if (catalogChangedHandler != null)
                    {
                        m_PVcProjectOrganizerEventPublisher.PVcChangeCatalogEvent -= catalogChangedHandler;
                    }
                }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Initializes the PVcProjectOrganizer
        /// </summary>
        bool IPVcPrjOrgService.Initialize(string projectPath)
        {
            // Only the PVcinCCW flow does anything here. A non-empty path becomes the fallback
            // folder for open and save, and the temp folder is cleaned, keeping its root and .chma
            // files. The method always returns true.
            if (m_PVcShellEnvironment == PVcShellEnvironment.PVcinCCW)
            {
                if (projectPath != string.Empty)
                {
                    m_CCWProjectFolder = projectPath;
                }
                IPVcPrjOrgService prjOrgSvc = this;
                prjOrgSvc.CleanupApplicationTempDirectory();
            }
            return true;
        }

        /// <summary>
        /// Uninitialize the PVc Project Organizer
        /// </summary>
        bool IPVcPrjOrgService.Uninitialize(bool bSavePrompt)
        {
            // Always throws NotSupportedException, whatever bSavePrompt is.
            throw new NotSupportedException();
        }

        bool IPVcPrjOrgService.SetTagValue(int tagId, string tagDataType, string tagAddress)
        {
            var svcTagEditor = PVcPackage.GetGlobalService(typeof(STagEditorService)) as ITagEditorService;
            if (svcTagEditor != null)
            {
                // Returns true whenever the tag editor service exists; SetTagValue's own outcome
                // is not reported.
                svcTagEditor.SetTagValue(tagId, tagDataType, tagAddress);

                return true;
            }

            return false;
        }

        //Callback for import tags button on tag editor
        private void OnImportTagsClicked(object sender, EventArgs args)
        {
            // Passes the tag editor's import click on to organizer subscribers of PVcImportTags.
            m_PVcProjectOrganizerEventPublisher.FireImportTagsClickedEvent();
        }

        /// <summary>
        /// Imports tag variables. Called by alarm editor.
        /// </summary>
        /// <param name="variables">Information on the variables to import.</param>
        void IPVcPrjOrgService.ImportTags(ICollection<Variable> variables)
        {
            var tagEditorSvc = PVcPackage.GetGlobalService(typeof(STagEditorService)) as ITagEditorService;
            if (tagEditorSvc != null)
                tagEditorSvc.ImportTags(variables);
        }

        void IPVcPrjOrgService.ShowPropertyBrowser()
        {
            var shell = (IVsUIShell)PVcPackage.GetGlobalService(typeof(SVsUIShell));
            // The tool window is looked up by this fixed GUID and flag. If no frame comes back
            // nothing is shown, and ShowNoActivate leaves the focus where it was.
            Guid guid = new Guid("{EEFA5220-E298-11D0-8F78-00A0C9110057}");
            IVsWindowFrame frame;
            shell.FindToolWindow(0x00080000, ref guid, out frame);
            if (frame != null)
                frame.ShowNoActivate();
        }


        /// <summary>
        /// False when either service is missing, no application is open or the bridge query fails.
        /// Otherwise true when the bridge or the settings service reports a change.
        /// </summary>
        bool IPVcPrjOrgService.IsApplicationModified()
        {
            var bRet = false;
            var bCommsModified = false;
            var svcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            var svcSettings = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;

            if (svcAppMgr == null || svcSettings == null)
            {
                return false;
            }

            if (!m_IsAppOpen)
                return false;

            if (!svcAppMgr.IsApplicationModified(out bRet))
                return false;

            bCommsModified = svcSettings.IsCommsModified();
            bRet |= bCommsModified;

            return bRet;
        }

        /// <summary>
        /// False when the bridge is missing, nothing is open or the query fails, so a failed query
        /// looks the same to callers as an invalid application.
        /// </summary>
        bool IPVcPrjOrgService.IsApplicationValid()
        {
            var bRet = false;

            var svcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            if (svcAppMgr == null)
            {
                return false;
            }

            if (!m_IsAppOpen)
                return false;

            if (!svcAppMgr.IsApplicationValid(out bRet))
                return false;

            return bRet;
        }


        /// <summary>
        /// Reads the file's properties, which unpacks it into the temp folder and cleans up, and
        /// allows opening only when its version is not newer than the platform version.
        /// maxSupportedVersion is filled only when the system info service exists. For example,
        /// file 2.5 against platform 3.0 is allowed, while 3.1 is not.
        /// </summary>
        bool IPVcPrjOrgService.CanOpenApplication(string applicationName, string projectPath, out string maxSupportedVersion)
        {
            bool bSuccess = false;
            var bCanOpenApp = false;
            maxSupportedVersion = string.Empty;
            ApplicationInfo appInfo;

            IPVcPrjOrgService pPrjOrgSvc = this;

            bSuccess = pPrjOrgSvc.GetCHAFileProperties(applicationName, projectPath, out appInfo);

            
            if (bSuccess)
            {
                var pSvcSysInfo = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSystemInfo;
                if (pSvcSysInfo != null)
                {
                    maxSupportedVersion = pSvcSysInfo.GetPlatformVersion(1);
                    if (!CompareVersions(appInfo.Version, pSvcSysInfo.GetPlatformVersion(1)))
                    {
                        bCanOpenApp = true;
                    }
                }
            }

            return bCanOpenApp;

        }

        /// <summary>
        /// Uses ordinal string inequality, so a change in letter case alone counts as a rename.
        /// </summary>
        bool IPVcPrjOrgService.IsApplicationRenamed()
        {
            return m_Application.Name != m_Application.NewApplicationName;
        }

        bool IPVcPrjOrgService.IsApplicationDownloading()
        {
            return m_bIsDownloading;
        }

        /// <summary>
        /// Collects report data from each editor service, then shows it in a viewer created in a
        /// new AppDomain that has a FullTrust permission set, and unloads that domain after
        /// ShowReport returns. Any exception ends the method without a message. The cursor is then
        /// set to Default, not back to the cursor that was showing before.
        /// </summary>
        void IPVcPrjOrgService.GenerateApplicationReport()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                var pvcPrjOrgSvc = this as IPVcPrjOrgService;
                if (pvcPrjOrgSvc == null)
                    return;

                // get tag report data
                List<ExternalTagReportData> extTags;
                List<MemoryTagReportData> memoryTags;
                List<GlobalConnReportData> globalTags;
                pvcPrjOrgSvc.GetTagReportData(out extTags, out memoryTags, out globalTags);

                // get screen report data
                pvcPrjOrgSvc.OpenScreenEditor();
                List<ScreenReportData> screens;
                pvcPrjOrgSvc.GetScreenReportData(out screens);

                // get application report
                ApplicationInfo appInfo;
                // With no application open appInfo stays null, so the next line throws and the
                // catch below ends the report without a message.
                pvcPrjOrgSvc.GetCurrentApplicationInfo(out appInfo);
                var appReportData = new ApplicationReportData();
                appReportData.Name = appInfo.Name;
                appReportData.Platform = appInfo.PlatformInfo.PlatformDisplayName;
                appReportData.Version = appInfo.Version;

                // get comms report data
                CommsReportData commData;
                var pvcSettings = new ReportSettings();
                var contSettings = new ReportSettings();
                pvcPrjOrgSvc.GetCommsReportData(out commData, ref pvcSettings, ref contSettings);

                // get language report data
                var dtLanguage = Thread.CurrentThread.CurrentUICulture;
                string appLanguage;
                string startupLanguage;
                List<LanguageReportData> languages;
                pvcPrjOrgSvc.GetLanguageReportData(out appLanguage, out startupLanguage, out languages);
                var languageHeader = new LanguageReportHeader();
                languageHeader.AppLanguage = appLanguage;
                languageHeader.DTLanguage = dtLanguage.NativeName;
                languageHeader.StartupLanguage = startupLanguage;

                //get settings report data
                List<SettingsReportData> settings;
                pvcPrjOrgSvc.GetSettingsReportData(out settings);
            
                //get security report data
                List<SecurityReportData> security;
                DataTable rightsTable;
                var securityReportSettings = new ReportSettings();
                pvcPrjOrgSvc.GetSecurityReportData(out security, out rightsTable, ref securityReportSettings);
            
                //get alarm report data
                List<AlarmGlobalData> globalAlarmData; //ignore for now
                List<AlarmReportData> alarms;
                pvcPrjOrgSvc.GetAlarmReportData(out globalAlarmData, out alarms);

                //get ingredient report data
                List<RecipeReportData> ingredients;
                DataTable datasets;
                var ingredientReportSettings = new ReportSettings();
                pvcPrjOrgSvc.GetRecipeReportData(out ingredients, out datasets, ref ingredientReportSettings);

                //show the report viewer with the data gathered above
                //the report viewer library is run in a separate appDomain
                var curAssembly = Assembly.GetExecutingAssembly();
                // A new GUID makes the domain name unique for each report.
                var domName = curAssembly.FullName + ": Sandbox " + Guid.NewGuid();

                // The new domain's base directory is this assembly's folder, so assemblies are
                // looked up there.
                var appDomainSetup = new AppDomainSetup
                {
                    ApplicationBase = Path.GetDirectoryName(curAssembly.Location)
                };
                var trustedPermissionSet = System.Security.Policy.PolicyLevel.CreateAppDomainLevel().GetNamedPermissionSet("FullTrust");
                var newDomain = AppDomain.CreateDomain(domName,null,appDomainSetup, trustedPermissionSet);

                var pvcReportViewLibName = typeof(PVcReportViewerLib).Assembly.FullName;
                var pvcReportViewLibPath = typeof(PVcReportViewerLib).FullName;
                // The viewer is created inside the new domain and a reference to it comes back to
                // this one, so the report data passed to ShowReport crosses the domain boundary.
                var viewer = (PVcReportViewerLib)newDomain.CreateInstanceAndUnwrap(pvcReportViewLibName, pvcReportViewLibPath);

                // Get FTP data
                List<FTPData> ftpData;
                pvcPrjOrgSvc.GetFTPSettingsReportData(out ftpData);

                // Get Email data
                List<EmailReportData> emailReportData;
                pvcPrjOrgSvc.GetEmailSettingsReportData(out emailReportData);

                viewer.ShowReport(screens, extTags, memoryTags, globalTags, appReportData, commData, languageHeader,
                    languages, globalAlarmData, alarms, settings, ingredients, datasets, security, rightsTable,
                    ftpData, emailReportData, pvcSettings, contSettings, securityReportSettings, ingredientReportSettings);
                AppDomain.Unload(newDomain);
            }
            catch (Exception)
            {
                //ignored
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        void IPVcPrjOrgService.GetSoftwareVersion(out string versionString)
        {
            // Registry.GetValue returns the given empty default when the value name is absent, and
            // null when the key itself is absent; the cast passes either one through.
            versionString = (string) Microsoft.Win32.Registry.
                GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\AB\MVR\VERSION", "VersionString", String.Empty);
        }

        /// <summary>
        /// Each report getter from here on sets its out values to null first and leaves them null
        /// when the owning service is missing, so callers must handle null lists.
        /// </summary>
        void IPVcPrjOrgService.GetTagReportData(out List<ExternalTagReportData> externalTags,
            out List<MemoryTagReportData> memoryTags, out List<GlobalConnReportData> globalTags)
        {
            externalTags = null;
            memoryTags = null;
            globalTags = null;
            var tagEditorService = PVcPackage.GetGlobalService(typeof(STagEditorService)) as ITagEditorService;
            if (tagEditorService != null)
            {
                tagEditorService.GetTagReportData(out externalTags, out memoryTags, out globalTags);
            }
        }

        void IPVcPrjOrgService.GetScreenReportData(out List<ScreenReportData> screenData)
        {
            screenData = null;
            var screenEditorSvc = PVcPackage.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
            if (screenEditorSvc != null)
            {
                screenEditorSvc.GetScreenReportData(out screenData);
            }
        }
        void IPVcPrjOrgService.GetCommsReportData(out CommsReportData commsReportData, ref ReportSettings pvcReportSettings, ref ReportSettings contReportSettings)
        {
            commsReportData = null;
            var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settingSvc != null)
            {
                settingSvc.GetCommsReportData(out commsReportData, ref pvcReportSettings, ref contReportSettings);
            }
        }

        void IPVcPrjOrgService.GetLanguageReportData(out string appLang, out string startupLang, out List<LanguageReportData> langReportdata)
        {
            appLang = string.Empty;
            startupLang = string.Empty;
            langReportdata = null;
            var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settingSvc != null)
            {
                settingSvc.GetLanguageReportData(out appLang, out startupLang, out langReportdata);
            }
        }

        void IPVcPrjOrgService.GetSettingsReportData(out List<SettingsReportData> settingData)
        {
            settingData = null;
            var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settingSvc != null)
            {
                settingSvc.GetSettingsReportData(out settingData);
            }
        }

        void IPVcPrjOrgService.GetSecurityReportData(out List<SecurityReportData> securityData, out DataTable rightsTable, ref ReportSettings reportSettings)
        {
            securityData = null;
            rightsTable = null;
            var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settingSvc != null)
            {
                settingSvc.GetSecurityReportData(out securityData, out rightsTable, ref reportSettings);
            }
        }

        void IPVcPrjOrgService.GetAlarmReportData(out List<AlarmGlobalData> globalData, out List<AlarmReportData> alarms)
        {
            globalData = null;
            alarms = null;
            var alarmSvc = PVcPackage.GetGlobalService(typeof(SAlarmService)) as IAlarmService;
            if (alarmSvc != null)
            {
                alarmSvc.GetAlarmReportData(out globalData, out alarms);
            }
        }

        void IPVcPrjOrgService.GetRecipeReportData(out List<RecipeReportData> ingredients, out DataTable datasets, ref ReportSettings reportSettings)
        {
            ingredients = null;
            datasets = null;
            var recipeSvc = PVcPackage.GetGlobalService(typeof(SRecipeService)) as IRecipeService;
            if (recipeSvc != null)
            {
                ApplicationInfo appInfo;
                IPVcPrjOrgService prjSvc = this;
                prjSvc.GetCurrentApplicationInfo(out appInfo);
                if (appInfo != null)
                {
                    // Three terminal types use GetRecipeReportData2 and every other type uses the
                    // original call. With no application open nothing is requested and both
                    // outputs stay null.
                    switch (appInfo.PlatformInfo.PlatformType)
                    {
                        case PlatformTypeEnum.PVc_2711R_T10T:
                        case PlatformTypeEnum.PVc_2711R_T7T:
                        case PlatformTypeEnum.PVc_2711R_T4T:
                            recipeSvc.GetRecipeReportData2(out ingredients, out datasets, ref reportSettings);
                            break;
                        default:
                            recipeSvc.GetRecipeReportData(out ingredients, out datasets, ref reportSettings);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Refuses while a download is running, showing a warning owned by the main window.
        /// Otherwise it shows the catalog dialog, and for an OK with a known platform it maps the
        /// chosen orientation to the landscape or portrait platform name and passes it on. Any
        /// other outcome returns false.
        /// </summary>
        bool IPVcPrjOrgService.
            ChangePVcCatalog(string
                projectPath)
        {


            if (m_bIsDownloading)
            {
                // NativeWindow wraps the main process window handle so that the message box has an
                // owner.
                var owner = new NativeWindow();
                owner.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);
                MessageBox.Show(owner, PVcPrjOrgPkgStrRes.AbortChangeGraphicTerminal,
                    SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }

            var bSuccess = false;
            IPVcPrjOrgService prjOrgSvc = this;
            var dlgChangeCatalog = new ChangeCatalogDialog();
            if ((dlgChangeCatalog.ShowDialog() == DialogResult.OK) &&
                (dlgChangeCatalog.NewCatalog != string.Empty))
            {
                var newPlatform = PlatformList.FindPlatform(dlgChangeCatalog.NewCatalog);
                if (newPlatform != null)
                {
                    var platformName = string.Empty;
                    if (dlgChangeCatalog.NewOrientation == PlatformOrientation.Landscape)
                        platformName = newPlatform.PlatformName.PlatformNameLandscape;
                    else platformName = newPlatform.PlatformName.PlatformNamePortrait;

                    bSuccess = prjOrgSvc.ChangePVcCatalog(platformName, projectPath,
                        dlgChangeCatalog.NewAppName);
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// Moves the open application to another platform. It saves pending changes after a prompt,
        /// renames if the dialog changed the name, sets the new platform type and version, and
        /// converts recipes for three terminal types. It then saves, closes and reopens, so the
        /// application is loaded under the new platform. A secured design is switched off for the
        /// duration and switched back on at every failure exit and at the end. Any failed step up
        /// to the reopen returns false.
        /// </summary>
        bool IPVcPrjOrgService.ChangePVcCatalog(string newCatalog, string projectPath, string ChangeDlgAppName)
        {
            bool bSuccess = false;
            var pPVcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            if (pPVcAppMgr == null)
                return false;

            IPVcPrjOrgService pPVcPrjOrg = this;
            if (pPVcPrjOrg.IsApplicationModified())
            {
                string appNamePrompt = string.Format(PVcPrjOrgPkgStrRes.SaveAppMsgBoxMessage, m_Application.NewApplicationName);
                var title = PVcPrjOrgPkgStrRes.SaveAppMsgBoxTitle;

                // The prompt offers only OK or Cancel. OK saves to projectPath, and a failed save
                // stops the change.
                var userInput = MessageBox.Show(PVcPrjOrgPkgStrRes.ChangeCatalogSavePrompt,
                    PVcPrjOrgPkgStrRes.SaveAppMsgBoxTitle, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question);

                if (userInput == DialogResult.OK)
                {
                    bSuccess = pPVcPrjOrg.SaveApplication(projectPath);
                    if (!bSuccess)
                    {
                        return false;
                    }
                } else if (userInput == DialogResult.Cancel)
                {
                    return false;
                }
            }

            // If the application is still modified after the prompt, the save did not clear the
            // flag, and the change stops here.
            if (pPVcPrjOrg.IsApplicationModified())
            {
                return false;
            }

            // this validation might not be necessary since the newCatalog is actually from the platform manager
            var pPlatformType = JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformList.FindPlatform(newCatalog);
            if (pPlatformType == null)
            {
                return false;
            }

            if (ChangeDlgAppName != m_Application.Name)
            {
                // RenameApplication only records the new name and marks the application modified;
                // the rename reaches disk in the save below.
                pPVcPrjOrg.RenameApplication(ChangeDlgAppName); 
            }

            // change the platform type to be changed
            bSuccess = pPVcAppMgr.SetPlatformType(newCatalog);
            if (!bSuccess)
            {
                return false;
            }

            // set platform version
            bSuccess = SetPlatformVersion();
            if (!bSuccess)
            {
                return false;
            }
            if (pPlatformType.PlatformType == PlatformTypeEnum.PVc_2711R_T10T ||
                pPlatformType.PlatformType == PlatformTypeEnum.PVc_2711R_T7T ||
                    pPlatformType.PlatformType == PlatformTypeEnum.PVc_2711R_T4T)
            {
                var recipeSvc = PVcPackage.GetGlobalService(typeof(SRecipeService)) as IRecipeService;

                if (recipeSvc != null)
                {
                    var reportText = new List<String>();
                    // The converter is given this service and a list to collect report lines; the
                    // list is not read afterwards.
                    recipeSvc.ConvertProject(this, reportText);
                }

            }

            // Marked modified so that the SaveApplication below writes the application instead of
            // treating it as unchanged and writing nothing.
            bSuccess = pPVcAppMgr.SetApplicationModified(true);
            if (!bSuccess)
            {
                return false;
            }

            //turn off security just for the change catalog operation -- for change catalog this is safe
            var securityManager = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSecurityManager;
            if (securityManager == null)
            {
                return false;
            }
            bool turnedOffSecurity = false;
            if (m_Application.SecuredDesign)
            {
                securityManager.SetSecuritySessionProperty("DesignEnvironmentSecure", false);
                turnedOffSecurity = true;
            }

            // save application
            bSuccess = pPVcPrjOrg.SaveApplication(projectPath);
            if (!bSuccess)
            {
                if (turnedOffSecurity)
                    securityManager.SetSecuritySessionProperty("DesignEnvironmentSecure", true);
                return false;
            }

            // close the app
            var applicationName = m_Application.Name;
            var appPath = m_Application.Path;
            bSuccess = pPVcPrjOrg.CloseApplication();
            if (!bSuccess)
            {
                if (turnedOffSecurity)
                    securityManager.SetSecuritySessionProperty("DesignEnvironmentSecure", true);
                return false;
            }
            // Reopening runs the full OpenApplication flow, including the version check and the
            // platform type taken from the loaded file.
            bSuccess = pPVcPrjOrg.OpenApplication(applicationName, appPath);
            if (!bSuccess)
            {
                if (turnedOffSecurity)
                    securityManager.SetSecuritySessionProperty("DesignEnvironmentSecure", true);
                return false;
            }
            //After opening the app again, the last saved security status will be set,
            //so turn security back on for the design environment and save it again
            if (turnedOffSecurity)
            {
                securityManager.SetSecuritySessionProperty("DesignEnvironmentSecure", true);
                m_Application.SecuredDesign = true;
                bSuccess = pPVcPrjOrg.SaveApplication(projectPath);
            }

            // Only the PVcinCCW flow is told about the catalog change, with the application name
            // and the new platform's display name.
            if (pPVcPrjOrg.GetPVcShellEnvironment() == PVcShellEnvironment.PVcinCCW)
            {
                m_PVcProjectOrganizerEventPublisher.FirePVcChangeCatalogChangedEvent(applicationName, pPlatformType.PlatformName.PlatformDisplayName);
            }

            return true;
        }

        /// <summary>
        /// Returns an empty list when no application is open. When the open platform's Series is 1,
        /// platforms with Series 0 are left out; for any other series every platform is listed. For
        /// example, with platforms of series 0, 1 and 2, a series 1 application gets only the last
        /// two.
        /// </summary>
        void IPVcPrjOrgService.GetChangePVcCatalogList(out List<string> changeCatalogList)
        {
            changeCatalogList = new List<string>();
            if (!m_IsAppOpen)
            {
                return;
            }
            IPVcPrjOrgService prjOrgSvc = this;
            List<PlatformInfo> platformInfoList;
            prjOrgSvc.GetPlatformInfoList(out platformInfoList);
            if (m_Application.Platform.Series == 1)
            {
                changeCatalogList.AddRange(from x in platformInfoList
                                           where (x.Series != 0)
                                           select x.PlatformDisplayName);
            }
            else
            {
                changeCatalogList.AddRange(from x in platformInfoList
                                           select x.PlatformDisplayName);
            }

        }

        /// <summary>
        /// Refuses while a download is running. Otherwise it validates and waits for the result,
        /// blocks an invalid application when the comms controller list contains the type checked
        /// below, and saves pending changes. It then opens the download window: on platforms with
        /// SupportsRSLinx set, with the used non-system font files and a device path picker, and
        /// otherwise a plain download window.
        /// </summary>
        void IPVcPrjOrgService.DownloadApplicationToPvc(string projectPath, IWin32Window parentWindow)
        {
            if (m_bIsDownloading)
            {
                var owner = new NativeWindow();
                owner.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);
                MessageBox.Show(owner, PVcPrjOrgPkgStrRes.AbortDownload,
                    SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // before downloading, we are going to validate
            m_AppValidationInProgress = true;
            // Only the presence of the validation service is checked here. The wait below depends
            // on it, not on the result of ValidateApplication.
            var bValidationStarted = PVcPackage.GetGlobalService(typeof(SValidationUIService)) is IValidationUIService;
            ((IPVcPrjOrgService)this).ValidateApplication();
            // Blocks the calling thread until OnValidationComplete calls Set on this event. It
            // only calls Set while m_AppValidationInProgress is true, which is why that flag is
            // raised before Validate is called. ValidateApplication returns false even when the
            // validation has started, so the wait is skipped only when the validation service is
            // missing, and the flag and event are then cleared. The event is an AutoResetEvent,
            // so one Set releases exactly one wait and then resets on its own.
            if (bValidationStarted)
            {
                m_autoEvent.WaitOne();
            }
            else
            {
                m_AppValidationInProgress = false;
                m_autoEvent.Reset();
            }
            var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settingSvc == null)
            {
                return;
            }
            List<CommsConfigControllerInfo> curControllerInfos;
            settingSvc.GetCurrCommsControlInformation(out curControllerInfos);
            if (curControllerInfos != null)
            {
                // A controller whose ControllerType equals this fixed string makes validity a
                // requirement. An invalid application is then reported in the output window and
                // the download is not started.
                var found = curControllerInfos.Any(config=>config.ControllerType.Equals("CompactLogix 5300"));
                if (found)
                {
                    var isValid = ((IPVcPrjOrgService) this).IsApplicationValid();
                    if (!isValid)
                    {
                        // show the output window
                        ActivateOutputWindow();
    
                        // show error message on the output window 
                        var outputWindow = PVcPackage.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;
                        var dlDownloadWindow = new PVcDownloadWindow
                        {
                            iVsOutputWindow = outputWindow
                        };
                        dlDownloadWindow.Clear();
                        dlDownloadWindow.WriteOutput(PVcPrjOrgPkgStrRes.NonValidatedAppDownLoadFailed,MessageType.Error);
                        return;
                    }
                }
            
            }

            IPVcPrjOrgService prjOrgSvc = this;
            var svcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;

            if (svcAppMgr == null)
            {
                return;
            }

            string appName;
            // Both branches end with NewApplicationName, because in the modified case with
            // matching names Name already equals it. So a pending rename is downloaded under its
            // new name. SaveApplication's result is not checked before the download.
            if (prjOrgSvc.IsApplicationModified())
            {
                appName = m_Application.Name;
                if (m_Application.Name != m_Application.NewApplicationName)
                {
                    appName = m_Application.NewApplicationName;
                }
                prjOrgSvc.SaveApplication(projectPath);
            }
            else
            {
                appName = m_Application.NewApplicationName;
            }
            var appPath = m_Application.Path;

            // Activate, clear, and get the output window services
            ActivateOutputWindow();
            var outputSvc = PVcPackage.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;

            // The download window gets callbacks that call the bridge's DownloadBegin and
            // DownloadEnd.
            var dlg = new PVcDownloadWindow(() => svcAppMgr.DownloadBegin(), () => svcAppMgr.DownloadEnd());
            var platform = JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformList.FindPlatform(m_Application.Platform.PlatformName.PlatformDisplayName);
            if (platform == null)
                return;
            if (platform.PlatformCapabilities.SupportsRSLinx)
            {
                // First clear the old CIP Device Path if any, as we need to get a new one in the RSLinx window
                dlg.CIPDevicePath = "";
                List<string> fontList;
                // Only fonts outside the default system list are collected and passed to the
                // device window.
                GetUsedFontFileList(out fontList);
                dlg.DisplayRSLinxWindow(appPath, appName, outputSvc, parentWindow, fontList);
                // A device path chosen in that window is pushed into the settings service; an
                // empty one leaves the stored path as it was.
                if (!string.IsNullOrEmpty(dlg.CIPDevicePath))
                {
                    settingSvc.UpdateCommunicationPath(dlg.CIPDevicePath);
                }
            }
            else
            {
                dlg.DisplayWindow(appPath, appName, outputSvc);
            }
        }

        void IPVcPrjOrgService.DownloadFontToPV800(string projectPath, IWin32Window parentWindow)
        {
            DownloadFiles(DOWNLOAD_FONT, projectPath, parentWindow);
        }

        void IPVcPrjOrgService.DownloadScreenSaverToPV800(string projectPath, IWin32Window parentWindow)
        {
            DownloadFiles(DOWNLOAD_SCREENSAVER, projectPath, parentWindow);
        }
        /// <summary>
        /// Refuses while a download is running. With no devicePath, the last selected device path
        /// is looked up by the open application's name, or by its folder plus name once it has been
        /// saved. Upload results reach the organizer's subscribers first and then the caller's
        /// optional callback.
        /// </summary>
        void IPVcPrjOrgService.UploadApplicationFromPvc(IWin32Window parentWindow, string devicePath, string destPath, EventHandler<WorkflowEventArgs> cb)
        {
            if (m_bIsDownloading)
            {
                var owner = new NativeWindow();
                owner.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);
                MessageBox.Show(owner, PVcPrjOrgPkgStrRes.AbortUpload,
                    SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var outputSvc = PVcPackage.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;


            IPVcPrjOrgService prjOrg = this;
            var selectedPath = devicePath;
            if (string.IsNullOrEmpty(devicePath))
            {
                var pvcAppInfo = prjOrg.GetCurrentApplicationInfo();
                if (string.IsNullOrEmpty(pvcAppInfo.Path))
                {
                    selectedPath = ApplicationSettingUtil.GetAppLastSelectedPath(pvcAppInfo.Name);
                } else
                {
                    var key = Path.Combine(pvcAppInfo.Path, pvcAppInfo.Name);
                    selectedPath = ApplicationSettingUtil.GetAppLastSelectedPath(key);
                }
            }

            var dlg = new PVcDownloadWindow();

            dlg.DisplayUploadWindow(selectedPath, destPath, outputSvc, parentWindow, (sender, args)=>
            {
                m_PVcProjectOrganizerEventPublisher.FirePVcApplicationUploadEvent(args);
                if (cb != null)
                    cb(sender, args);
            
            });
        }
        void IPVcPrjOrgService.SetApplicationSecure(bool bSecure)
        {
            m_Application.SecuredDesign = bSecure;
        }

        /// <summary>
        /// Returns the open application's info directly when the name and folder match it.
        /// Otherwise the file is unpacked, read into a throwaway application object, and its temp
        /// folder removed whatever happened. An ApplicationInfo is always returned, built from the
        /// empty object when loading failed, so callers must check the bool.
        /// </summary>
        bool IPVcPrjOrgService.GetCHAFileProperties(string applicationName, string projectPath, out ApplicationInfo appInfo)
        {
            var bSuccess = false;
            var tmpApp = new PVcApplication(m_GlobalDataSvc);
            appInfo = null;

            // first check if the application is already opened in Marvel, if so return the current one
            if (m_IsAppOpen)
            {
                var currAppPath = Path.Combine(m_Application.Path, m_Application.Name);
                var filePath = Path.Combine(projectPath, applicationName);
                // Both the name and the combined path must match; the same name in another folder
                // is read from the file instead.
                if (m_Application.Name == applicationName && currAppPath == filePath)
                {
                    appInfo = new ApplicationInfo(m_Application);
                    return true;
                }
            }
            var svcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            if (svcAppMgr != null)
            {
                var appController = new AppController();
                bSuccess = appController.AppUnPackFile(applicationName, projectPath);
                if (bSuccess)
                {
                    var appId = 0;
                    bSuccess = svcAppMgr.GetApplicationIdFromName(applicationName, out appId);
                    if (bSuccess)
                    {
                        bSuccess = svcAppMgr.GetApplication(appId, tmpApp);
                    }
                }
            }
            // Runs even when the bridge is missing or unpacking failed; bDeleteRoot true removes
            // the folder and its .chma files as well.
            CleanupDirectory(Path.Combine(PVcApplication.GetApplicationTempPath(), applicationName), true);

            appInfo = new ApplicationInfo(tmpApp);
            return bSuccess;
        }

        void IPVcPrjOrgService.SetPVcContext(bool bPvcContext)
        {
            m_PVcContext = bPvcContext;
        }

        bool IPVcPrjOrgService.GetPVcContext()
        {
            return m_PVcContext;
        }

        // NOTE: the whole purpose of this function is so Marvel can get our HMI nodes and add to our heirarchy (Ex. this is how the Project Tree/Folder area becomes populated)
        void IPVcPrjOrgService.UpdateNodeHierarchy(PVcNodeHierarchy nodeType, IVsHierarchy hierarchy, uint itemId)
        {
            // Single throws unless exactly one entry has this node type. The package constructor
            // adds one entry per enum value; the IVsShell constructor leaves the list empty, so
            // with it both node methods throw.
            var nodeHierarchy = m_PVcNodeHierarchyInfoList.Single(x =>
            {
                return x.NodeType == nodeType;
            });
            nodeHierarchy.Hierarchy = hierarchy;
            nodeHierarchy.ItemId = itemId;

            //ccw:hide PVc editor support context menu commands
            if (nodeType == PVcNodeHierarchy.PVcScreenNodeHierarchy)
            {
                // Only the screen node is handed to the screen editor service for selection
                // tracking.
                var screenSvc = PVcPackage.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
                if (screenSvc != null)
                {
                    screenSvc.TrackNodeSelection(hierarchy, itemId);
                }
            }
        }

        void IPVcPrjOrgService.GetNodeHierarchy(PVcNodeHierarchy nodeType, out IVsHierarchy hierarchy, out uint itemId)
        {
            var nodeHierarchy = m_PVcNodeHierarchyInfoList.Single(x =>
            {
                return x.NodeType == nodeType;
            });
            hierarchy = nodeHierarchy.Hierarchy;
            itemId = nodeHierarchy.ItemId;
        }

        /// <summary>
        /// Provides a list of "external" tags to the caller (command dialog) to be displayed 
        /// </summary>
        void IPVcPrjOrgService.GetPVcTagInfoList(out List<PVcTagInfo> pvcTagInfoList)
        {
            pvcTagInfoList = new List<PVcTagInfo>();

            var tagEditorService = PVcPackage.GetGlobalService(typeof(STagEditorService)) as ITagEditorService;

            // If there's no TagEditorSvc, just return the empty list that was already initialized
            if (tagEditorService == null)
                return;

            List<VMExtTag> extTags;
            tagEditorService.GetExternalTags(out extTags);

            // add tag info list only if there's a tag address set for the tag - filter to find valid tag addresses
            // since tag address is the primary key for external tags, it makes sense to eliminate these
            // from consideration when it is mandatory that external tags have this field set.
            pvcTagInfoList.AddRange(from extTag in extTags
                                    where !string.IsNullOrEmpty(extTag.Address)
                                    select new PVcTagInfo
                                    {
                                        Id = extTag.GetTagId(),
                                        DataType = extTag.Type,
                                        TagName = extTag.Name,
                                        TagAddress = extTag.Address,
                                        AccessType = extTag.AccTypeFromString(extTag.AccessType)
                                    });
        }

        // For CCW: Save the comm path because we want the path to be preserved, under any circumstances
        void IPVcPrjOrgService.SaveCommunicationPath(string projectpath, string devicepath)
        {
            // Stored with false as the third argument, whereas RenameApplication and
            // SaveAsApplication pass true.
            ApplicationSettingUtil.SaveAppDevicePath(projectpath, devicepath, false);

            // select current app device path so that in case user quit without save app
            // we can restore the saved app device path 
            ApplicationSettingUtil.SelectAppDevicePath(projectpath, devicepath);

            // update communication path information in current running app
            if (m_PVcShellEnvironment == PVcShellEnvironment.PVcinCCW)
            {
                var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
                if (settingSvc != null)
                {
                    settingSvc.UpdateCommunicationPath(devicepath);
                }
            }

        }

        // For CCW
        void IPVcPrjOrgService.GetCurrentCommunicationPath(out string devicepath)
        {
            devicepath = string.Empty;
            // Outside PVcinCCW the out value is always empty.
            if (m_PVcShellEnvironment == PVcShellEnvironment.PVcinCCW)
            {
                var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
                if (settingSvc != null)
                {
                    settingSvc.GetCommunicationPath(out devicepath);
                }
            }
        }

        void IPVcPrjOrgService.GetFTPSettingsReportData(out List<FTPData> ftpData)
        {
            ftpData = null;
            var settingSvc = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settingSvc != null)
            {
                settingSvc.GetFTPSettingsReportData(out ftpData);
            }
        }

        void IPVcPrjOrgService.SetRSLinxBrowserName(string browserName)
        {
            var globalDataSvc = PVcPackage.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            if (globalDataSvc != null)
            {
                globalDataSvc.SetRSLinxBrowserName(browserName);
            }
        }
        bool IPVcPrjOrgService.GetEmailSettingsReportData(out List<EmailReportData> emailReportData)
        {
            emailReportData = null;
            // The lookup goes through m_curVSShellInstance, so this also works with the IVsShell
            // constructor. It returns false only when that lookup gives null.
            var settingSvc = m_curVSShellInstance.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settingSvc == null)
            {
                return false;
            }
            settingSvc.GetEmailSettingsReportData(out emailReportData);
            return true;
        }

        bool IPVcPrjOrgService.OpenAllScreens()
        {
            var svcScreenEditor = PVcPackage.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
            // False when the screen editor service is missing, and otherwise whatever
            // OpenAllScreens reports.
            return svcScreenEditor != null && svcScreenEditor.OpenAllScreens();
        }

        // For CCW
        void IPVcPrjOrgService.ActivateOutputWindow()
        {
            ActivateOutputWindow();
        }

        #region event handlers

        //Intercept the PVcScreenEvent target screen number changed event so that
        // we can update our application's start up screen number accordingly!
        private void OnScreenNumberChanged(object sender, ScreenEventArgs args)
        {
            var found = false;

            IPVcPrjOrgService prjSvc = this;
            var startupScreenNumber = 0;
            // Renumbering can move the startup screen, so its number is read again before
            // subscribers are told. The event passes the arguments on unchanged.
            found = prjSvc.GetStartupScreenNumber(out startupScreenNumber);
            if (found)
            {
                m_Application.StartupScreen = startupScreenNumber;
            }

            m_PVcProjectOrganizerEventPublisher.FirePVcScreenNumberChangedEvent(args.Id, args.Number, args.Name);

        }

        private void OnScreenNameChanged(object sender, ScreenEventArgs args)
        {
            m_PVcProjectOrganizerEventPublisher.FirePVcScreenNameChangedEvent(args.Id, args.Number, args.Name);
        }

        private void OnScreenDeleted(object sender, ScreenEventArgs args)
        {
            IPVcPrjOrgService prjSvc = this;
            // With an editor pane open it switches to the startup screen, which after a deletion
            // may be a different screen from before.
            if (IsEditorOpen())
            {
                prjSvc.ShowStartupScreen();
            }

            m_PVcProjectOrganizerEventPublisher.FirePVcScreenDeletedEvent(args.Id, args.Number, args.Name);


        }

        // When a screen is added, the startup Screen number does not change, but selecting
        // the object demonstrates screen switching.
        private void OnScreenAdded(object sender, ScreenEventArgs args)
        {
            IPVcPrjOrgService prjSvc = this;
            // ShowScreen opens the screen editor if it is closed, then shows the added screen.
            prjSvc.ShowScreen(args.Number);
            m_PVcProjectOrganizerEventPublisher.FirePVcScreenAddedEvent(args.Id, args.Number, args.Name);
        }

        // the pvc offline tag file has to be put to the correct location
        private bool CheckOfflineFile()
        {
            // Three checks in order, each with its own error box: the path is not blank, it is not
            // a network path, and the file exists. Returns false without a message when the
            // settings service is missing.
            var settingsSvc = m_curVSShellInstance.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settingsSvc == null)
                return false;

            string offlineFile;
            settingsSvc.GetSelectTagFilePath(out offlineFile);
            if (offlineFile == null || string.IsNullOrEmpty(offlineFile.Trim()))
            {
                MessageBox.Show(PVcPrjOrgPkgStrRes.FileNotExist, SystemInfo.CurrentApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (Utility.IsNetworkPath(offlineFile))
            {
                MessageBox.Show(PVcPrjOrgPkgStrRes.ChooseLocalFile, SystemInfo.CurrentApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (!File.Exists(offlineFile))
            {
                MessageBox.Show(PVcPrjOrgPkgStrRes.FileNotExist, SystemInfo.CurrentApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        // In v2 - we also need to handle tag address double clicked event for CCW
        // Marvel expects VS to expose the CCW tag service
        private void OnTagAddressDoubleClicked(object sender, TagEventArgs args)
        {
            var settingSvc = m_curVSShellInstance.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settingSvc == null)
            {
                return;
            }

            // Any driver name other than the exact string below lets the organizer's subscribers
            // handle the double click. Only that one driver reads tags from the offline file here.
            var driverName = settingSvc.GetCurrentCHMIDriverName();
            // if current driver is not miledex pvc driver, need to let tag editor to 
            // show the tag edit portion
            if (!driverName.Equals("MileDex CompactLogix"))
            {
                m_PVcProjectOrganizerEventPublisher.FireTagAddressDoubleClickedEvent(args.Id, args.Name);
                return;
            }

            if (!CheckOfflineFile())
            {
                return;
            }

            var offlineFile = string.Empty;
            settingSvc.GetSelectTagFilePath(out offlineFile);
            // The extension is upper-cased before the comparison, so .l5x and .L5X both pass; any
            // other extension gets IncorrectFileFormat.
            if (offlineFile != null && (Path.GetExtension(offlineFile).ToUpper() == ".L5X"))
            {
                var tagEditorSvc = PVcPackage.GetGlobalService(typeof (STagEditorService)) as ITagEditorService;
                if (tagEditorSvc != null)
                {
                    tagEditorSvc.ReadTagsFromL5XFile(offlineFile, args.Id);
                }
            }
            else
            {
                MessageBox.Show(PVcPrjOrgPkgStrRes.IncorrectFileFormat, SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        
        // Update the ValidationStatus, so Marvel knows if the app is valid
        // 1.  Update Marvel when an application is created/opened
        // 2.  Update Marvel when a tag/screen name is changed (the app is validated before the screen/tags are changed)
        private void OnValidationComplete(object sender, EventArgs args)
        {
            var pSvcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            if (pSvcAppMgr != null)
            {
                var bValid = false;
                var bValidationChange = false;

                var bSuccess = pSvcAppMgr.IsApplicationValid(out bValid);
                if (bSuccess)
                {
                    // The validity changed event fires only on a real change, for example from
                    // false to true. Repeated results with the same value raise nothing.
                    if (m_Application.Validity != bValid)
                    {
                        bValidationChange = true;
                    }
                    m_Application.Validity = bValid;

                    if (bValidationChange)
                    {
                        m_PVcProjectOrganizerEventPublisher.FirePVcValidityChangedEvent();
                    }
                }
            }

            var shell = PVcPackage.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
            if (shell != null)
                shell.RefreshPropertyBrowser(0);

            // release a download that is waiting for the validation
            if (m_AppValidationInProgress)
            {
                m_autoEvent.Set();
                // Cleared right after Set, so a later validation that no download started does not
                // signal the event.
                m_AppValidationInProgress = false;
            }
        }

        /// <summary>
        /// Unlike OnValidationComplete, this always raises the validity changed event, even when
        /// Validity was already false.
        /// </summary>
        private void OnAppInvalid(object sender, EventArgs args)
        {
            m_Application.Validity = false;

            var shell = PVcPackage.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
            if (shell != null)
                shell.RefreshPropertyBrowser(0);

            m_PVcProjectOrganizerEventPublisher.FirePVcValidityChangedEvent();
        }

        private void OnAppModified(object sender, EventArgs args)
        {
            // Example: after a save sets the flag false, the first modification raises the dirty
            // event and sets the flag true. Later modifications raise nothing until the next
            // successful save.
            if (m_bIsAppModified != true)
            {
                m_PVcProjectOrganizerEventPublisher.FirePVcApplicationDirtyEvent();
                m_bIsAppModified = true;
            }
        }

        private void OnAppDownload(object sender, EventArgs args)
        {
            // Id 0 marks the start of a download and 1 its end. Other ids leave the flag
            // unchanged, and arguments of another type clear it.
            var info = args as NameEventArgs;
            if (info == null)
            {
                m_bIsDownloading = false;
                return;
            }

            if (info.Id == 0)
            {
                m_bIsDownloading = true;
            }
            else if (info.Id == 1)
            {
                m_bIsDownloading = false;
            }
        }

        /// <summary>
        /// Checks the name chosen in either save dialog before the dialog closes. The name is
        /// trimmed, checked by IsValidAppName, and if longer than 50 characters cut to 50 with .cha
        /// appended and a warning shown; a 60-character name keeps its first 50. A name that cannot
        /// be parsed or is invalid shows an error and sets Cancel, which keeps the dialog open.
        /// </summary>
        private void OnSaveFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var bSuccess = true;
            var fileName = string.Empty;
            try
            {
                fileName = Path.GetFileNameWithoutExtension(m_SaveFileDialog.FileName);
            }
            catch
            {
                bSuccess = false;
            }

            if (bSuccess)
            {
                fileName = fileName.Trim();
                bSuccess = PVcApplication.IsValidAppName(fileName);
                if (bSuccess)
                {
                    if (fileName.Length > 50)
                    {
                        var message = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate,
                            PVcPanelDeviceLibStrRes.Name, 50);
                        fileName = fileName.Substring(0, 50);
                        m_SaveFileDialog.FileName = fileName + ".cha";
                        MessageBox.Show(message, PVcPanelDeviceLibStrRes.Warning,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            if (!bSuccess)
            {
                MessageBox.Show(PVcPrjOrgPkgStrRes.InvalidAppNameMessage, PVcPrjOrgPkgStrRes.Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        #endregion

        // Application related helper methods
        public bool DeleteApplication(string applicationName, string projectPath)
        {
            // Deletes the first file in projectPath named exactly name.cha (case-sensitive),
            // clearing read-only first, then removes the temp folder of the same name. Returns
            // true only when that temp folder existed and was cleaned. A deleted .cha with no temp
            // folder still gives false, and any exception gives false.
            var bSuccess = false;
            var appPath = string.Empty;
            try
            {
                var info = new DirectoryInfo(projectPath);
                foreach (var file in info.GetFiles())
                {
                    if (file.Name == (applicationName + ".cha"))
                    {
                        file.IsReadOnly = false;
                        file.Delete();
                        break;
                    }
                }
                appPath = PVcApplication.GetApplicationTempPath();
                var appDir = new DirectoryInfo(appPath);


                IPVcPrjOrgService prjSvc = this;
                foreach (var dir in appDir.GetDirectories())
                {
                    if (dir.Name == applicationName)
                    {
                        bSuccess = CleanupDirectory(dir.FullName, true);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                bSuccess = false;
                // ignore the exception
                var message = e.Message;
            }
            return bSuccess;
        }

        /// <summary>
        /// Opens the screen editor document through the shell with the fixed editor type GUID and
        /// the primary logical view, shows it and stores its frame for CloseApplicationUI. Returns
        /// false when the call fails or gives no frame.
        /// </summary>
        public bool OpenScreenEditor()
        {
            var bSuccess = false;
            var vsOpenSvc = (IVsUIShellOpenDocument)PVcPackage.GetGlobalService(typeof(IVsUIShellOpenDocument));
            var pszMkDocument = PVcPrjOrgPkgStrRes.ScreenEditorDocName;
            var rguidEditorType = new Guid("03074034-32e5-409d-b240-15195bf023b8");
            string pszPhysicalView = null;
            var rguidLogicalView = VSConstants.LOGVIEWID_Primary;
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP;
            IVsUIHierarchy ppHier;
            uint pitemid;
            IVsWindowFrame ppWindowFrame;
            var hr = vsOpenSvc.OpenDocumentViaProjectWithSpecific(pszMkDocument, (uint)__VSSPECIFICEDITORFLAGS.VSSPECIFICEDITOR_DoOpen,
                ref rguidEditorType, pszPhysicalView, ref rguidLogicalView, out ppSP, out ppHier, out pitemid,
                out ppWindowFrame);
            if (hr == VSConstants.S_OK && ppWindowFrame != null)
            {
                ppWindowFrame.Show();
                m_ScreenEditorWnd = ppWindowFrame;
                bSuccess = true;
            }
            return bSuccess;
        }

        /// <summary>
        /// Walks the shell's document windows one frame at a time and stops at the first whose
        /// DocData is an EditorPane; any such pane counts as the screen editor.
        /// </summary>
        public bool IsEditorOpen()
        {
            var bSuccess = false;
            var shell = (IVsUIShell)PVcPackage.GetGlobalService(typeof(SVsUIShell));
            IEnumWindowFrames windowEnumerator;
            shell.GetDocumentWindowEnum(out windowEnumerator);

            var frames = new IVsWindowFrame[1];
            uint fetched;
            while ((windowEnumerator.Next(1, frames, out fetched) == VSConstants.S_OK) && (fetched == 1))
            {
                var windowFrame = frames[0];
                object docData;
                windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out docData);
                var pane = docData as EditorPane;
                if (pane != null)
                {
                    bSuccess = true;
                    break;
                }
            }
            frames = null;
            return bSuccess;
        }

        /// <summary>
        /// Closes the stored screen editor frame and the tag, settings, screen settings, recipe and
        /// alarm editors, hides the UDO library, and clears and closes the validation results.
        /// </summary>
        private void CloseApplicationUI()
        {
            // All steps share one try, so an exception in one step skips the remaining ones and is
            // ignored.
            try
            {
                // Close Screen Editor
                if ((m_ScreenEditorWnd != null) && (m_ScreenEditorWnd.CloseFrame(0x10100u) == 0))

                {
                    // Reached only when CloseFrame returned 0; otherwise the frame reference is
                    // kept for the next attempt.
                    m_ScreenEditorWnd = null;

                }
                // Close Tag Editor
                var tagEditorService = PVcPackage.GetGlobalService(typeof(STagEditorService)) as ITagEditorService;
                if (tagEditorService != null)
                {
                    tagEditorService.CloseTagEditor();
                }
                
                // Close Settings Editor
                var settingsService = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
                if (settingsService != null)
                {
                    settingsService.CloseSettings();
                }

                //close screen settings
                var screenSettingsService = PVcPackage.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
                if (settingsService != null)
                {
                    screenSettingsService.CloseScreenSettings();
                }
                // Close Recipe Editor
                var recipeService = PVcPackage.GetGlobalService(typeof(SRecipeService)) as IRecipeService;
                if (recipeService != null)
                {
                    recipeService.CloseRecipeEditor();
                }

                // Close Alarm Editor
                var alarmService = PVcPackage.GetGlobalService(typeof(SAlarmService)) as IAlarmService;
                if (alarmService != null)
                {
                    alarmService.CloseAlarmEditor();
                }
                var screenEditorService = PVcPackage.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
                if (screenEditorService != null)
                {
                    screenEditorService.ShowUDOLib(false);
                }
                // close the validationUI
                var validationSvc = PVcPackage.GetGlobalService(typeof(SValidationUIService)) as IValidationUIService;
                if (validationSvc != null)
                {
                    validationSvc.ClearValidationResults();
                    validationSvc.CloseValidationResults();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same scan as IsEditorOpen; the first EditorPane frame found is shown and the rest are
        /// left alone.
        /// </summary>
        private void ShowScreenEditor()
        {
            var shell = (IVsUIShell)PVcPackage.GetGlobalService(typeof(SVsUIShell));
            IEnumWindowFrames windowEnumerator;
            shell.GetDocumentWindowEnum(out windowEnumerator);

            var frames = new IVsWindowFrame[1];
            uint fetched;
            while ((windowEnumerator.Next(1, frames, out fetched) == VSConstants.S_OK) && (fetched == 1))
            {
                var windowFrame = frames[0];
                object docData;
                windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out docData);
                var pane = docData as EditorPane;
                if (pane != null)
                {
                    windowFrame.Show();
                    break;
                }
            }
            frames = null;
        }

        // clean up the specified directory. If bDeleteRoot == true, the root folder will also be removed
        // Function used to remove the temp folder of the Application
        private bool CleanupDirectory(string path, bool bDeleteRoot)
        {
            // Empties a folder recursively. Subfolders are always cleaned with bDeleteRoot true.
            // Files whose path contains either AlertRepository name are kept at every level, and
            // .chma files are kept only when bDeleteRoot is false. The root is removed only when
            // bDeleteRoot is true and no files remain in it. An exception at this level returns
            // false, and the results of the recursive calls are ignored.
            var bSuccess = true;
            try
            {
                var info = new DirectoryInfo(path);
                IPVcPrjOrgService prjSvc = this;
                foreach (var dir in info.GetDirectories())
                {
                    CleanupDirectory(dir.FullName, true);
                }
                // if the bDeleteRoot is false, .chma won't get clean up
                foreach (var file in info.GetFiles())
                {
                    // Example with bDeleteRoot false: x.chma and y.xml in the root leave only
                    // x.chma. A subfolder is cleaned with true, so its .chma files are deleted
                    // too.
                    if (!file.FullName.Contains("AlertRepository.cdx") && !file.FullName.Contains("AlertRepository.dbf"))
                    {
                        if (!file.Extension.Contains("chma") || bDeleteRoot)
                        {
                            file.IsReadOnly = false;
                            file.Delete();
                            // A 50 ms pause follows each deleted file, so large folders take
                            // noticeably longer to clean.
                            Thread.Sleep(50);
                        }
                    }
                }
                if (bDeleteRoot && (info.GetFiles().Count() == 0))
                {
                    // DirectoryInfo.Delete without the recursive flag throws when subfolders
                    // remain, and the catch then turns that into false.
                    info.Delete();
                }

            }
            catch (Exception e)
            {
                var message = e.Message;
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// True only when ver1 is strictly newer than ver2, comparing major and then minor as
        /// numbers. For example, 3.1 against 3.0 is true, 3.0 against 3.0 is false, and 10.0
        /// against 9.5 is true. Both strings need at least two dot-separated unsigned integer
        /// parts, or the index or Convert throws. Returns false when the system info service is
        /// missing.
        /// </summary>
        private bool CompareVersions(string ver1, string ver2)
        {
            var svcSysInfo = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSystemInfo;
            if (svcSysInfo != null)
            {
                uint majorVersion1 = 0;
                uint minorVersion1 = 0;
                uint majorVersion2 = 0;
                uint minorVersion2 = 0;

                var tokens = ver1.Split('.');
                majorVersion1 = Convert.ToUInt32(tokens[0]);
                minorVersion1 = Convert.ToUInt32(tokens[1]);

                var tokens1 = ver2.Split('.');
                majorVersion2 = Convert.ToUInt32(tokens1[0]);
                minorVersion2 = Convert.ToUInt32(tokens1[1]);

                if ((majorVersion1 > majorVersion2) ||
                    (majorVersion1 == majorVersion2 && minorVersion1 > minorVersion2))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies the running platform's major and minor version into the bridge's current
        /// application. Because of the &amp;&amp;, the minor version is not set when setting the
        /// major version fails.
        /// </summary>
        private bool SetPlatformVersion()
        {
            // setting the platform version
            var pSvcAppMgr = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            if (pSvcAppMgr == null)
            {
                return false;
            }

            var pSvcSysInfo = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSystemInfo;
            if (pSvcSysInfo == null)
            {
                return false;
            }

            var majorVersion = pSvcSysInfo.GetPlatfomrMajorVersion();
            var minorVersion = pSvcSysInfo.GetPlatfomrMinorVersion();
            return pSvcAppMgr.SetPlatformMajorVersion(majorVersion) && pSvcAppMgr.SetPlatformMinorVersion(minorVersion);

        }

        // Collects the font files of the non-system fonts used by the current application,
        // using System.Drawing support only
        public void GetUsedFontFileList(out List<string> fontFileList)
        {
            var fontManager = new FontManagement();
            fontFileList = new List<string>();
            var systemFonts = new List<string>();
            List<string> usedFonts = fontManager.GetCurrentAppFontList();
            // systemFonts ends up holding the used font names that are not in the default list.
            // This comparison ignores extensions, so a family named Tahoma matches tahoma and is
            // left out.
            foreach (var strFont in usedFonts)
            {
                if (!IsSystemFontFile(strFont, true))
                {
                    systemFonts.Add(strFont);
                }
            }

            var fontPath = SystemInfo.GetInstallFolder();
            fontPath +=  "\\Fonts\\";
            // Only lower-case or all-upper-case extensions are accepted, so a file ending in .Ttf
            // is not considered.
            var files = Directory.GetFiles(fontPath, "*.*", SearchOption.AllDirectories).Where(s => s.EndsWith(".ac3") || s.EndsWith(".ttf") || s.EndsWith(".ttc") || s.EndsWith(".TTF") || s.EndsWith(".TTC") || s.EndsWith(".AC3"));
            var fontFiles = files.ToArray<string>();
            foreach (var val in systemFonts)
            {
                var bFound = false;
                foreach (var fontFile in fontFiles)
                {

                    // Each candidate file is loaded into a PrivateFontCollection to read its
                    // family names, and files with no families are skipped. The first file with a
                    // family equal to the used name is added as a lower-cased full path, only once
                    // even if several used fonts share that file.
                    var pfc = new PrivateFontCollection();
                    pfc.AddFontFile(fontFile);
                    //validate the font file
                    if (!pfc.Families.Any())
                        continue;
                    foreach (var ff in pfc.Families)
                    {
                        if (ff.Name == val)
                        {
                            if (!fontFileList.Contains(Path.GetFullPath(fontFile).ToLower()))
                            {
                                fontFileList.Add(Path.GetFullPath(fontFile).ToLower());
                            }
                            bFound = true;
                            break;
                        }
                    }
                    if (bFound)
                        break;
                }
            }
        }

        /// <summary>
        /// Downloads a font or screen saver file that the user chooses. On platforms without
        /// SupportsRSLinx it returns true and does nothing. Otherwise the user picks the file and
        /// then a device path; a cancelled pick or an empty device path returns false. The chosen
        /// device path is finally stored in the settings service.
        /// </summary>
        public bool DownloadFiles(string fileType, string projectPath, IWin32Window parentWindow)
        {
            var settingSvc = m_curVSShellInstance.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
            if (settingSvc == null)
                return false;

            var fileName = string.Empty;
            var filePath = string.Empty;
            // Get the handle for the RSLinx Interface object
            var svcAppMgr = m_curVSShellInstance.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            if (svcAppMgr == null)
            {
                return false;
            }

            // Activate, clear, and get the output window services
            ActivateOutputWindow();
            var outputSvc = m_curVSShellInstance.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;
           
            var dlg = new PVcDownloadWindow(() => svcAppMgr.DownloadBegin(), () => svcAppMgr.DownloadEnd());
            var platform = JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformList.FindPlatform(m_Application.Platform.PlatformName.PlatformDisplayName);
            if (platform == null)
                return false;
            if (!platform.PlatformCapabilities.SupportsRSLinx) return true;
            var owner = new NativeWindow();
            owner.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);
            // Without a caller window, the main process window becomes the owner of the dialogs.
            if(parentWindow == null)
            {
                parentWindow = owner;
            }

            if (!GetDownloadFileNameandPath(fileType, ref fileName, ref filePath, parentWindow))
            {
                return false;
            }

            var appFullPath = GetApplicationFullPath();
            dlg.DisplayRsLinxWindowforFile(appFullPath, outputSvc, parentWindow);
            if (string.IsNullOrEmpty(dlg.CIPDevicePath))
            {
                return false;
            }
            dlg.CreateThreadForDownloadFile(fileType, filePath, fileName, appFullPath, outputSvc, parentWindow);

            //update device information in settings service, so that setting service knows the right device path
            //settings service will later show the information on device setting page

            settingSvc.UpdateCommunicationPath(dlg.CIPDevicePath);
            return true;
        }
        /// <summary>
        ///  get the full path of the application file
        /// </summary>
        private string GetApplicationFullPath()
        {
            // In every branch the chosen name equals NewApplicationName, because in the modified
            // case with equal names Name already equals it. The result is Path\NewApplicationName
            // with no extension, for example Proj\Line2, or empty when the application has no
            // folder yet.
            var appName = String.Empty;
            var strAppFullPath = string.Empty;
            IPVcPrjOrgService prjOrgSvc = this;
            if (prjOrgSvc.IsApplicationModified())
            {
                appName = m_Application.Name;
                if (m_Application.Name != m_Application.NewApplicationName)
                {
                    appName = m_Application.NewApplicationName;
                }
            }
            else
            {
                appName = m_Application.NewApplicationName;
            }
            if (!string.IsNullOrEmpty(m_Application.Path))
            {
                strAppFullPath = m_Application.Path + "\\" + appName;
            }
            return strAppFullPath;
        }

        /// <summary>
        /// Fills fileName and filePath for the chosen type. Screen saver: a .bmp picked in a file
        /// dialog that exists and has both sides between 1 and 128 pixels, so 128 x 64 passes and
        /// 129 x 10 fails. Font: a dialog listing the non-system font files in the install Fonts
        /// folder. Returns false on a cancel or an unusable bitmap. Any other fileType, or a font
        /// dialog closed without a selection, returns true with both values unchanged.
        /// </summary>
        private bool GetDownloadFileNameandPath(string fileType, ref string fileName, ref string filePath, IWin32Window parentWindow)
        {
            if (fileType == DOWNLOAD_SCREENSAVER)
            {
                //show openfile dialog to select the screen saver - the main goal is to fill the file name and file path
                var dlg = new OpenFileDialog { Filter = "Screen Saver File(*.bmp)|*.bmp" };
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string openFileName = dlg.FileName.Trim();
                    fileName = Path.GetFileName(openFileName);
                    filePath = Path.GetDirectoryName(openFileName);
                    if (!IsScreenSaverValid(openFileName))
                    {
                        MessageBox.Show(parentWindow, PVcPrjOrgPkgStrRes.InVaildScreenSaverType, SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    var infor = new FileInfo(openFileName);
                    var curMap = new Bitmap(openFileName);
                    if (!IsScreenSaverValidEx(infor, curMap))
                    {
                        MessageBox.Show(parentWindow, PVcPrjOrgPkgStrRes.InVaildScreenSaverFile, SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                }
                else
                {
                    return false;
                }



            }
            else if (fileType == DOWNLOAD_FONT)
            {
                var fontFileList = new ObservableCollection<PVcDownloadFontFile>();
                var fontPath = SystemInfo.GetInstallFolder();
                fontPath += "\\Fonts\\";
                var files = Directory.GetFiles(fontPath, "*.*", SearchOption.AllDirectories).Where(s => s.EndsWith(".ac3") || s.EndsWith(".ttf") || s.EndsWith(".ttc") || s.EndsWith(".TTF") || s.EndsWith(".TTC") || s.EndsWith(".AC3"));
                var fontFiles = files.ToArray<string>();
                foreach (var fontFile in fontFiles)
                {
                    var fontItem = new PVcDownloadFontFile();
                    fontItem.FontFileName = Path.GetFileName(fontFile);
                    // Here the comparison includes the extension, so arial.ttf is left out while
                    // arialbd.ttf is listed.
                    if (!IsSystemFontFile(fontItem.FontFileName))
                    {
                        var pfc = new PrivateFontCollection();
                        pfc.AddFontFile(fontFile);
                        //validate the font file
                        if (!pfc.Families.Any())
                            continue;

                        var i = 0;
                        foreach (var f in pfc.Families)
                        {

                            // Family names are joined with commas; a collection file with families
                            // A and B shows as A,B.
                            fontItem.FontNames = fontItem.FontNames + f.Name;
                            i++;

                            if (i < pfc.Families.Count())
                            {
                                fontItem.FontNames = fontItem.FontNames + ",";
                            }
                        }
                        fontFileList.Add(fontItem);
                    }
                }
                var dlg = new PVcDownloadFont();
                dlg.GetVM().FontList = fontFileList;
                var showDialog = new System.Windows.Window
                {
                    Title = PVcPrjOrgPkgStrRes.DownloadFont,
                    Content = dlg,
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                    Height = 300,
                    Width = 400,
                    ResizeMode = System.Windows.ResizeMode.NoResize
                };

                var interopHelper = new System.Windows.Interop.WindowInteropHelper(showDialog);
                // The WPF window is owned by the caller's window, or else by the shell's dialog
                // owner when that can be obtained.
                if (parentWindow != null)
                {
                    interopHelper.Owner = parentWindow.Handle;
                } else
                {
                    var shell = (IVsUIShell)PVcPackage.GetGlobalService(typeof(SVsUIShell));
                    if (shell != null)
                    {
                        IntPtr hwnd;
                        var hr = shell.GetDialogOwnerHwnd(out hwnd);
                        if (hr == VSConstants.S_OK)
                        {
                            interopHelper.Owner = hwnd;
                        }
                    }
                }
                var ret = showDialog.ShowDialog();
                if (ret == false)
                {
                    return false;
                }
                if (dlg.GetVM().SelectedFont != null)
                {
                    // The file name is lower-cased, and filePath is the Fonts folder with its
                    // trailing backslash.
                    fileName = dlg.GetVM().SelectedFont.FontFileName.ToLower();
                    filePath = fontPath;
                }



            }

            return true;
        }

        // checks whether the specified file is one of the default system fonts installed with the product
        public bool IsSystemFontFile(string fileName, bool bingoreExetension = false)
        {
            // Case-insensitive match against four default names; with bingoreExetension the names
            // without extensions are used. For example, ARIAL.TTF matches by default, arial
            // matches only with the flag, and an empty string matches neither.
            bool ret = false;
            var sysFonts = new string[] {"arial.ttf", "cour.ttf", "simsun.ttc", "tahoma.ttf"};
            var sysFontsWoinExetension = new string[] {"arial", "cour", "simsun", "tahoma"};
            if (bingoreExetension)
            {
                sysFonts = sysFontsWoinExetension;
            }

            foreach (var font in sysFonts)
            {
                ret = fileName.Equals(font.ToLower(), StringComparison.OrdinalIgnoreCase);
                if (ret)
                {
                    
                    break;
                }
            }
            return ret;
        }

        // displays the output window
        private void ActivateOutputWindow()
        {
            // Nothing happens when the DTE service is unavailable.
            var dte = PVcPackage.GetGlobalService(typeof(SDTE)) as DTE2;
            if (dte != null)
            {
                try
                {
                    var win = dte.ToolWindows.OutputWindow;
                    if (win != null)
                        win.Parent.Activate();
                }
                catch (COMException)
                {
                    // the output window parent may already be disposed before it can be activated
                }
            }
        }

        /// <summary>
        /// Whatever its name says, this writes to the pane identified by
        /// GuidPVcDownloadOutputWindowPane, creating that pane if needed.
        /// </summary>
        public void WriteToOutputWindowGeneralPane(IVsOutputWindow iVsOutputWindow, string localizedStringToOutput,
            bool clearWindow)
        {
            OutputToWindowPane(PVcGuid.GuidPVcDownloadOutputWindowPane, iVsOutputWindow, localizedStringToOutput,
                clearWindow);
        }

        internal static void OutputToWindowPane(Guid guid, IVsOutputWindow vsOutputWindow,
            string localizedStringToOutput, bool clearWindow)
        {
            if (vsOutputWindow == null)
                return;

            IVsOutputWindowPane iVsOutputWindowPane = null;
            // When the pane does not exist yet it is created with the GraphicTerminal title and
            // fetched again; if that still fails, nothing is written. A null string only activates
            // the pane and, if asked, clears it.
            if (ErrorHandler.Failed(vsOutputWindow.GetPane(ref guid, out iVsOutputWindowPane)) &&
                ErrorHandler.Succeeded(vsOutputWindow.CreatePane(ref guid, PVcPrjOrgPkgStrRes.GraphicTerminal, 1, 1)))
            {
                vsOutputWindow.GetPane(ref guid, out iVsOutputWindowPane);
            }
            if (iVsOutputWindowPane == null)
                return;

            iVsOutputWindowPane.Activate();
            if (clearWindow)
                iVsOutputWindowPane.Clear();
            if (localizedStringToOutput == null)
                return;

            iVsOutputWindowPane.OutputString(localizedStringToOutput);
        }

        /// <summary>
        /// Checks the extension only, ignoring case: photo.BMP passes, while photo.png and a name
        /// with no extension fail.
        /// </summary>
        public bool IsScreenSaverValid(string path)
        {
            var ext = Path.GetExtension(path);
            if (!string.Equals(ext, ".bmp", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            return true;
        }

        private bool IsScreenSaverValidEx(FileInfo infor, Bitmap bitmap)
        {
            if (infor == null || bitmap == null)
            {
                return false;
            }
            if (!infor.Exists)
            {
                return false;
            }
            if (bitmap.Height <= 0 || bitmap.Width <= 0)
            {
                return false;
            }
            // Both sides must be 1 to 128 pixels; 128 x 128 passes and 64 x 129 fails.
            if (bitmap.Height > 128 ||
                bitmap.Width > 128)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// An unknown screen number returns false without asking. Otherwise a Yes/No warning names
        /// the screen, and any answer other than No counts as confirmation.
        /// </summary>
        private bool AcceptedDeleteScreen(int deleteScreenNum)
        {
            var svcPVcScreenManager = PVcPackage.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
            if (svcPVcScreenManager == null)
            {
                return false;
            }

            int screenId;
            string screenNo;
            var ret = svcPVcScreenManager.GetScreenByNumber(deleteScreenNum, out screenId, out screenNo);
            if (ret == false)
            {
                return ret;
            }
            var prompt = string.Format(PVcPrjOrgPkgStrRes.GeneralDelete, screenNo);
            var caption = SystemInfo.CurrentApplicationName;
            var result = MessageBox.Show(prompt, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            var userConfirm = result != DialogResult.No;
            return userConfirm;
         
        }
    }
}
