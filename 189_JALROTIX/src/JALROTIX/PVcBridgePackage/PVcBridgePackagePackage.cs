using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;

using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcBridgePackage
{
    /// <summary>
    /// Manages the PVcBridgeApi as a service.
    /// 
    /// </summary>
    /// <remarks>
    /// This class is a simple wrapper of PVcBridgeApi to provide it as a global service and to extend package functionality to include support for these services.
    /// </remarks>

    #region Package Attributes
    [PackageRegistrationAttribute(UseManagedResourcesOnly = true)]
    [InstalledProductRegistrationAttribute("#110", "#112", "1.0", IconResourceID = 400)]
    [Guid("7a46c0dd-1b99-4da9-ab32-219964dbb73c")]
    [ProvideAutoLoadAttribute(UIContextGuids80.NoSolution)]
    [ProvideService(typeof(SPVcBridgeServices))]
    [ProvideService(typeof(SPVcGlobalDataService))]
    #endregion
    public sealed class PVcBridgePackagePackage : Package, IPVcGlobalDataService, SPVcGlobalDataService, IDisposable
    {

        #region Private members

        /// <summary>
        /// For maintaining the ScreenInfo information.
        /// </summary>
        private class ScreenInfo
        {
            public ScreenInfo(int id, string name, uint number)
            {
                Id = id;
                Name = name;
                Number = number;
            }

            public int Id { set; get; }
            public string Name { set; get; }
            public uint Number { set; get; }

            public string DisplayName
            {
                get { return Number.ToString() + " - " + Name; }
            }
        }
        /// <summary>
        /// For maintaining the TrendInfo information.
        /// </summary>
        public class TrendInfo
        {
            public TrendInfo(uint id, string name, string location)
            {
                Id = id;
                Name = name;
                FileLocation = location;
            }

            public uint Id { set; get; }
            public string Name { set; get; }
            public string FileLocation { set; get; }
        }
        /// <summary>
        /// Bridge provided local services.
        /// </summary>
        private Services.PVcBridgeServicesLocal m_bridgeServicesLocal;

        private IVisualStudioShell m_curVSShellInstance;
        
        // List of screens associated with the current application.
        private List<ScreenInfo> m_ScreenList = null;
        // List of trends associated with the current application.
        private List<TrendInfo> m_TrendList = null;
        private List<JALROTIX.CommonLibrary.Runtime.Device> m_pdList = null;
        // List of screens associated with the current application.
        private List<JALROTIX.CommonLibrary.Runtime.Device> m_devScreenList = null;
        private object m_outvalue = null;        
        private string m_browserName = "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser";
        private string m_trendName = string.Empty; 
        #endregion

        #region Private Constant
        private const string FILE_LOCATION_USB = "LOG_TO_USB";
        private const string FILE_LOCATION_SD = "LOG_TO_SD";
        private const string LOG_TO_USB = "1";
        private const string LOG_TO_SD = "2";
        private const string NO_LOGGING = "0";
        #endregion

        #region Construction
        /// <summary>
        /// Creates the bridge package within the specified outer package.
        /// </summary>
        public PVcBridgePackagePackage()
        {
            // The local services object is created once here and handed out as-is by
            // CreateService, so every caller of SPVcBridgeServicesLocal shares this instance.
            m_bridgeServicesLocal = new JALROTIX.PVcBridgePackage.Services.PVcBridgeServicesLocal(this);
            m_curVSShellInstance = new VisualStudioShellInstance();
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));

            ((IServiceContainer)this).AddService(typeof(SPVcBridgeServices), CreateService, true);
            ((IServiceContainer)this).AddService(typeof(SPVcGlobalDataService), CreateService, true);
            ((IServiceContainer)this).AddService(typeof(SPVcBridgeServicesLocal), CreateService);
        }
        /// <summary>
        /// This constructor sets only the shell instance and registers no services, so only members
        /// that go through m_curVSShellInstance, such as GetTrendInfoList, can work with it.
        /// </summary>
        public PVcBridgePackagePackage(IVisualStudioShell vsShellInstance)
        {
            m_curVSShellInstance = vsShellInstance;
        }
        #endregion
        #region Overrides
        /// <summary>
        /// Called within VS environment when this package is loaded.
        /// </summary>
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            base.Initialize();

            // Cleanup any issues from a previous unexpected exit.
            CleanupZombieObjects();

            // The local bridge service is registered without promotion, so it is resolved from
            // this package only, not from the global service provider.
            IPVcLocalServices localService = GetService(typeof(SPVcBridgeServicesLocal)) as IPVcLocalServices;
            if (localService != null)
            {
                // When the bridge fails to start, no screen or trend events are subscribed, so the
                // cached screen and trend lists are never kept in step with later edits.
                if (!(localService.StartBridge()))
                {
                    MessageBox.Show("PanelView Runtime Engine unable to load successfully.");
                    return;
                }
                // Event subscriptions require the bridge to be running; the publisher is fetched
                // globally after StartBridge succeeds.
                IPVcEventPublisher eventPublisher = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;

                EventHandler<ScreenEventArgs> screenNameChangedEventHandler = new EventHandler<ScreenEventArgs>(OnScreenNameChanged);
                eventPublisher.SubscribePVcScreenManagerEvent(PVcScreenManagerEventType.ScreenNameChanged, screenNameChangedEventHandler);

                EventHandler<ScreenEventArgs> screenNumberChangedEventHandler = new EventHandler<ScreenEventArgs>(OnScreenNumberChanged);
                eventPublisher.SubscribePVcScreenManagerEvent(PVcScreenManagerEventType.ScreenNumberChanged, screenNumberChangedEventHandler);

                EventHandler<ScreenEventArgs> screenAddedEventHandler = new EventHandler<ScreenEventArgs>(OnScreenAdded);
                eventPublisher.SubscribePVcScreenManagerEvent(PVcScreenManagerEventType.ScreenAdded, screenAddedEventHandler);

                EventHandler<ScreenEventArgs> screenDeletedEventHandler = new EventHandler<ScreenEventArgs>(OnScreenDeleted);
                eventPublisher.SubscribePVcScreenManagerEvent(PVcScreenManagerEventType.ScreenDeleted, screenDeletedEventHandler);

                EventHandler<NameEventArgs> trendNameChangedEventHandler = new EventHandler<NameEventArgs>(OnTrendNameChanged);
                eventPublisher.SubscribePVcPanelDevicesEvent(PVcPanelDevicesEventType.PannelDeviceNameChanged, trendNameChangedEventHandler);

                EventHandler<NameEventArgs> trendDeletedEventHandler = new EventHandler<NameEventArgs>(OnTrendDeleted);
                eventPublisher.SubscribePVcPanelDevicesEvent(PVcPanelDevicesEventType.PannelDeviceDeleted, trendDeletedEventHandler);

                EventHandler<NameEventArgs> trendFileLocationChangedEventHandler = new EventHandler<NameEventArgs>(OnTrendFileLocationChanged);
                eventPublisher.SubscribePVcPanelDevicesEvent(PVcPanelDevicesEventType.TrendFileLocationChanged, trendFileLocationChangedEventHandler);
            }
        }
        private void CleanupZombieObjects()
        {
            try
            {
                // Cleanup any issues from a previous unexpected exit.
                Process[] RTEprocesses = Process.GetProcessesByName("MvRTE");
                Process[] DSProcesses = Process.GetProcessesByName("DesignStationShell");
                Process[] CCWPrcoesses = Process.GetProcessesByName("CCW.Shell");

                // The runtime engine processes are killed only when exactly one designer shell of
                // either kind is running, so a second designer instance does not kill the engine
                // used by the first.
                if ((DSProcesses.Length == 1) || (CCWPrcoesses.Length == 1))
                {
                    foreach (Process processToKill in RTEprocesses)
                    {
                        processToKill.Kill();
                        // Waits at most 5 seconds per process; if it has not exited by then the
                        // loop moves on without error.
                        processToKill.WaitForExit(5000);
                    }
                    DirectoryInfo curAppDate = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments));
                    DirectoryInfo[] subDirs = curAppDate.GetDirectories();
                    foreach (var subDir in subDirs)
                    {
                        // Matches folder names made of the prefix CHMI_ followed by 2 to 10 digits
                        // only, for example CHMI_1234; other folders in common documents are left
                        // alone.
                        if (Regex.IsMatch(subDir.Name, @"^(?:CHMI_)(?:\d{2,10})$"))
                        {
                            // Files are deleted one by one before the recursive directory delete;
                            // any failure here ends the whole cleanup through the empty catch
                            // below.
                            subDir.GetFiles().ToList().ForEach(x => x.Delete());
                            subDir.Delete(true);
                        }
                    }

                    // The cache folder is created when absent so the file enumeration below does
                    // not throw; the folder itself is kept, only its files are removed.
                    string cachePath = System.IO.Path.GetTempPath() + "PVcRuntime\\www\\Cache";
                    if (!Directory.Exists(cachePath))
                        Directory.CreateDirectory(cachePath);
                    curAppDate = new DirectoryInfo(cachePath);
                    curAppDate.GetFiles().ToList().ForEach(x => x.Delete());
                }
            }
            catch (Exception)
            { }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Only an explicit dispose releases the bridge and runs the cleanup; the finalizer
                // path does nothing beyond the base call.
                if (disposing == false)
                {
                    return;
                }

                if (m_bridgeServicesLocal == null)
                {
                    return;
                }

                m_bridgeServicesLocal.Dispose();

                // Cleanup runs again after the bridge is disposed so no runtime engine or session
                // folders outlive this designer.
                CleanupZombieObjects();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// This function is the callback used to instantiate the service or services that this package provides.
        /// </summary>
        private object CreateService(IServiceContainer container, Type serviceType)
        {
            // Services are only created for this package's own container; other callers get null.
            if (this != container)
            {
                Trace.WriteLine("ServicesPackage.CreateService called from an unexpected service container.");
                return null;
            }
            if (typeof(SPVcBridgeServices) == serviceType)
            {
                return new JALROTIX.PVcBridgePackage.Services.PVcBridgeServices(this);
            }
            // Only provided to external caller via SPVcBridgeServicesLocal service discovery.
            if (typeof(SPVcBridgeServicesLocal) == serviceType)
            {
                return m_bridgeServicesLocal;
            }
            if (typeof(SPVcGlobalDataService) == serviceType)
            {
                // The package itself implements the global data service, so the same object is
                // returned for every request.
                return this;
            }

            Trace.WriteLine("ServicesPackage.CreateService called for an unknown service type.");
            return null;
        }
        #endregion
        #region IPVcGlobalDataService Members

        /// <summary>
        /// Initializes the global data service service.
        /// </summary>
        public void InitializeGlobalDataService()
        {
            GetScreenInfoList();
            GetTrendInfoList(); //Trend Info List Service Call (New)
        }

        /// <summary>
        /// Gets the list of fonts
        /// </summary>
        /// <param name="fontList"></param>
        public void GetFontList(out List<string> fontList)
        {
            Interfaces.PVcSystemInfo.IPVcSystemInfo sysinfo = (Package.GetGlobalService(typeof(SPVcBridgeServices))
                as JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo.IPVcSystemInfo);
            sysinfo.GetFontList(out fontList);
        }
        /// <summary>
        /// Gets the screen display name from the screen number.
        /// </summary>
        /// <param name="screenNum">The screen number.</param>
        /// <returns>The display name, or an empty string if no screen has that number.</returns>
        public string GetScreenDisplayName(uint screenNum)
        {
            string screenDisplayName = string.Empty;
            UpdateScreenInfoList();
            // Only a screen list that is null or empty triggers a reload; a non-empty list is
            // trusted and kept current by the screen events.
            foreach (ScreenInfo screenInfo in m_ScreenList)
            {
                // Returns the first screen with this number; for number 3 named Main the result is
                // "3 - Main".
                if (screenInfo.Number == (uint)screenNum)
                {
                    screenDisplayName = screenInfo.DisplayName;
                    break;
                }
            }
            return screenDisplayName;
        }
        /// <summary>
        /// Gets the screen number list.
        /// </summary>
        /// <param name="screenNumList">The scren number list.</param>
        public void GetScreenNumberList(out List<uint> screenNumList)
        {
            screenNumList = new List<uint>();
            UpdateScreenInfoList();
            foreach (ScreenInfo screenInfo in m_ScreenList)
            {
                screenNumList.Add(screenInfo.Number);
            }
        }
        /// <summary>
        /// Returns the TagNames
        /// </summary>
        /// <param name="tagList"></param>
        public void GetTagList(out List<string> tagList)
        {
            Interfaces.PVcTagManager.IPVcTagManager tagManager = (Package.GetGlobalService(typeof(SPVcBridgeServices))
              as JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager.IPVcTagManager);

            tagManager.GetAllTagNames(out tagList);
        }
        /// <summary>
        /// The list is created before the call because the security manager fills it by reference.
        /// </summary>
        public void GetAccessRightList(out List<string> rightList)
        {
            Interfaces.PVcSecurityManager.IPVcSecurityManager securityManager = (Package.GetGlobalService(typeof(SPVcBridgeServices))
            as JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager.IPVcSecurityManager);
            rightList = new List<string>();
            securityManager.GetRightList(ref rightList);
        }
        /// <summary>
        /// Gets the list of available system images specified in the specified list.
        /// </summary>
        /// <param name="imageList">List of system image names.</param>
        public void GetSystemImageList(out List<string> imageList)
        {
            Interfaces.PVcSystemInfo.IPVcSystemInfo sysinfo = (Package.GetGlobalService(typeof(SPVcBridgeServices))
                as JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo.IPVcSystemInfo);

            sysinfo.GetSystemImageList(out imageList);
        }

        /// <summary>
        /// Gets the list of available application images specified in the specified list.
        /// </summary>
        /// <param name="imageList">List of application image names.</param>
        public void GetAppImageList(out List<string> imageList)
        {
            Interfaces.PVcSystemInfo.IPVcSystemInfo sysinfo = (Package.GetGlobalService(typeof(SPVcBridgeServices))
                as JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo.IPVcSystemInfo);

            sysinfo.GetAppImageList(out imageList);
        }

        /// <summary>
        /// Default name of Current Application.
        /// </summary>
        /// <param name="applicationName">Current Application Name.</param>
        public void GetApplicationName(out string applicationName)
        {
            Interfaces.PVcApplicationManager.IPVcApplicationManager appManager = (Package.GetGlobalService(typeof(SPVcBridgeServices))
                as JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager.IPVcApplicationManager);

            appManager.GetApplicationName(out applicationName);
        }

        /// <summary>
        /// Gets the thumbnail path of the specified image.
        /// </summary>
        /// <param name="imageName">The image name.</param>
        /// <param name="imagePath">The thumbnail path.</param>
        public bool GetImageThumbnail(string imageName, out string imagePath)
        {
            Interfaces.PVcApplicationManager.IPVcApplicationManager appManager = (Package.GetGlobalService(typeof(SPVcBridgeServices))
                as JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager.IPVcApplicationManager);

            return appManager.GetImageThumbnail(imageName, out imagePath);
        }

        /// <summary>
        /// Returns if the Application is valid or not.
        /// </summary>
        /// <returns></returns>
        public bool IsApplicationValid(out bool isValid)
        {
            bool isSucccess = false;
            isValid = false;

            PVcPrjOrgPackage.Interfaces.IPVcPrjOrgService projManager = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (projManager == null)
                return false;
            bool isApplicationOpen = projManager.IsApplicationOpen();

            // Returns false both when no application is open and when the services are missing;
            // isValid stays false in those cases.
            if (false == isApplicationOpen)
                return false;

            Interfaces.PVcApplicationManager.IPVcApplicationManager appManager = (Package.GetGlobalService(typeof(SPVcBridgeServices))
                as JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager.IPVcApplicationManager);

            if (appManager == null)
                return false;

            isSucccess = appManager.IsApplicationValid(out isValid);

            return isSucccess;
        }
        
        public int GetMvRTEProcessNumber()
        { 
           Interfaces.PVcSystemInfo.IPVcSystemInfo sysinfo = (Package.GetGlobalService(typeof(SPVcBridgeServices))
                as JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo.IPVcSystemInfo);

            return sysinfo.GetMvRTEProcessNumber();
        }

        /// <summary>
        /// Returns the current application series.
        /// </summary>
        /// <param name="CurrentAppSeries">The CurrentAppSeries to be populated and returned.</param>
        /// <returns>Whether retrieving process was successful or not.</returns>
        public bool GetCurrentApplicationSeries(ref int CurrentAppSeries)
        {
            bool result = false;
            try
            {
                IPVcPrjOrgService prjorg = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                ApplicationInfo currentInfo = null;
                // A null service or missing application info throws here and is reported as
                // failure with series 0.
                prjorg.GetCurrentApplicationInfo(out currentInfo);
                CurrentAppSeries = currentInfo.PlatformInfo.Series;
                result = true;
            }
            catch (Exception ex)
            {
                CurrentAppSeries = 0;
                Trace.WriteLine("Exception at GetCurrentApplicationSeries" + ex.Message);
            }
            return result;
        }

        public void SetRSLinxBrowserName(string browserName)
        {
            // Force a reacquisition of comm does on the next attempted connection from PVc Studio.
            if (!m_browserName.Equals(browserName, StringComparison.OrdinalIgnoreCase))
            {
                // YES - These key comms elements are static and shared
                //       across instances so this will force all by name attempt
                //       to requery RSLinx via RSLinx API.
                TELVEVIO.Protocol.CIP.RSLinxTransportDriver.ClearCommBrowser();
                TELVEVIO.Protocol.CIP.RSLinxTransportDriver.ClearCommDriver();
            }

            m_browserName = browserName;
        }

        public string GetRSLinxBrowserName()
        {
            return m_browserName;
        }
        /// <summary>
        /// Gets the Trend File Location by Trend Name.
        /// </summary>
        /// <param name="name">The trend name.</param>
        /// <returns>The file location, or "0" if the trend is not found.</returns>
        public string GetTrendFileLocation(string name)
        {
            // "0" is the no-logging code, so an unknown trend reads as not logged.
            string fileLocation = "0";
            UpdateTrendInfoList();
            foreach (TrendInfo trendInfo in m_TrendList)
            {
                if (trendInfo.Name == name)
                {
                    fileLocation = trendInfo.FileLocation;
                    break;
                }
            }
            return fileLocation;
        }

        public void GetTrendList(out List<string> trendList)
        {
            trendList = new List<string>();
            // Unlike GetTrendFileLocation this always rebuilds the list from the screen manager;
            // each entry is name-location, for example "Trend1-2" for a trend logged to SD.
            GetTrendInfoList();
            foreach (TrendInfo trendInfo in m_TrendList)
            {
                trendList.Add(trendInfo.Name + "-" + trendInfo.FileLocation);
            }
        }


        public object GetPVcBridgeServicesLocal()
        {
            return m_bridgeServicesLocal;
        }

        /// <summary>
        /// Gets list of screens for the current application.
        /// </summary>
        private void GetScreenInfoList()
        {
            // The list is cleared rather than replaced so references held elsewhere see the
            // refreshed contents.
            if (m_ScreenList == null)
                m_ScreenList = new List<ScreenInfo>();
            else
                m_ScreenList.Clear();

            bool bRetVal;
            Interfaces.PVcScreenManager.IPVcScreenManager screenManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as
                PVcBridgePackage.Interfaces.PVcScreenManager.IPVcScreenManager;
            List<JALROTIX.CommonLibrary.Runtime.Device> screenList = null;
            screenManager.GetScreens(out screenList);
            
            foreach (JALROTIX.CommonLibrary.Runtime.Device screen in screenList)
            {
                string name = "";
                int number;
                bRetVal = screenManager.GetScreen(screen.Id, out name, out number);
                // A failed screen lookup stops the scan and leaves the list holding only the
                // screens read so far.
                if (!bRetVal)
                    return;
                // Filter down the list to MvScreen(s)
                if (screen.DeviceType == "IMvScreen")
                    m_ScreenList.Add(new ScreenInfo(screen.Id, name, (uint)number));
            }
        }
        /// <summary>
        /// Ensures the validity of the ScreenList.
        /// </summary>
        private void UpdateScreenInfoList()
        {
            if (m_ScreenList == null)
            {
                GetScreenInfoList();
                return;
            }
            // An empty list is treated as not loaded, so an application with no screens is queried
            // again on every lookup.
            if (m_ScreenList.Count == 0)
                GetScreenInfoList();
        }

        /// <summary>
        /// Event handler for screen number changed event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Event arguments.</param>
        private void OnScreenNumberChanged(object sender, ScreenEventArgs args)
        {
            if (m_ScreenList != null)
            {
                // Updates every cached entry with the Id; if the screen is not cached nothing
                // changes.
                var screens = from screen in m_ScreenList where screen.Id == args.Id select screen;
                foreach (ScreenInfo screenInfo in screens)
                {
                    screenInfo.Number = (uint)args.Number;
                }
            }
        }

        /// <summary>
        /// Event handler for screen name changed event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Event arguments.</param>
        private void OnScreenNameChanged(object sender, ScreenEventArgs args)
        {
            if (m_ScreenList != null)
            {
                var screens = from screen in m_ScreenList where screen.Id == args.Id select screen;
                foreach (ScreenInfo screenInfo in screens)
                {
                    screenInfo.Name = args.Name;
                }
            }
        }

        /// <summary>
        /// Event handler for when a screen has been added.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Event arguments.</param>
        private void OnScreenAdded(object sender, ScreenEventArgs args)
        {
            if (m_ScreenList != null)
            {
                // New screens are added only to an already loaded list; before the first load the
                // next lookup reads them all anyway.
                Interfaces.PVcScreenManager.IPVcScreenManager screenManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as
                    PVcBridgePackage.Interfaces.PVcScreenManager.IPVcScreenManager;
                string screenName;
                int screenNumber;
                screenManager.GetScreen(args.Id, out screenName, out screenNumber);
                m_ScreenList.Add(new ScreenInfo(args.Id, screenName, (uint)screenNumber));
            }
        }

        /// <summary>
        /// Event handler for when a screen has been deleted.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Event arguments.</param>
        private void OnScreenDeleted(object sender, ScreenEventArgs args)
        {
            try
            {
                if (m_ScreenList != null)
                {
                    // Remove all screens matching the deleted screen's Id.
                    m_ScreenList.RemoveAll(Screenitem => Screenitem.Id == args.Id);
                }
            }
            catch (Exception ex)
            {
                //This may be called, if the app is closed.
                Trace.WriteLine("OnScreenDeleted Method: " + ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Ensures the validity of the TrendList.
        /// </summary>
        private void UpdateTrendInfoList()
        {
            if (m_TrendList == null)
            {
                GetTrendInfoList();
                return;
            }
            // As with screens, an empty trend list is reloaded on each lookup, so an application
            // with no logged trends is requeried every time.
            if (m_TrendList.Count == 0)
                GetTrendInfoList();
        }

        /// <summary>
        /// Gets list of Trends for the current application.
        /// </summary>
        public bool GetTrendInfoList()
        {
            bool bRetVal = true;
            if (m_TrendList == null)
                m_TrendList = new List<TrendInfo>();
            else
                m_TrendList.Clear();

            Interfaces.PVcScreenManager.IPVcScreenManager screenManager = m_curVSShellInstance.GetGlobalService(typeof(SPVcBridgeServices)) as PVcBridgePackage.Interfaces.PVcScreenManager.IPVcScreenManager;
            // Returns false with the list already cleared, so callers see an empty trend list on
            // failure.
            if (screenManager == null) return false;

            bRetVal = screenManager.GetScreens(out m_devScreenList);
            if (!bRetVal) return bRetVal;
            foreach (JALROTIX.CommonLibrary.Runtime.Device screen in m_devScreenList)
            { 
                bRetVal = screenManager.GetPanelDevices(screen.Id, out m_pdList);
                // A failed device listing stops scanning further screens; the method then returns
                // false with the trends found so far.
                if (!bRetVal) break;                
                foreach (JALROTIX.CommonLibrary.Runtime.Device device in m_pdList)
                {
                    if (device.DeviceType == "IMvTrends")
                    {
                        Interfaces.PanelDevices.IPVcPanelDevices panelDevices = m_curVSShellInstance.GetGlobalService(typeof(SPVcBridgeServices)) as PVcBridgePackage.Interfaces.PanelDevices.IPVcPanelDevices;
                        if (panelDevices != null)
                        {
                            string fileLocaton = string.Empty;
                            // When the LogConfig read fails the location stays empty and the trend
                            // is not listed.
                            bRetVal = panelDevices.GetPanelDeviceProperty(screen.Id, device.Id, "LogConfig", out m_outvalue);
                            if (bRetVal)
                                fileLocaton = m_outvalue.ToString();

                            bRetVal = panelDevices.GetPanelDeviceName(screen.Id, device.Id, out m_trendName);
                            // This break only leaves the current screen's device loop; the outer
                            // loop continues with the next screen and its result can overwrite
                            // this false.
                            if (!bRetVal) break;
                            // Only trends logging to USB ("1") or SD ("2") are cached; trends with
                            // no logging are left out.
                            if (fileLocaton == LOG_TO_USB || fileLocaton == LOG_TO_SD) 
                                m_TrendList.Add(new TrendInfo((uint)device.Id, m_trendName, fileLocaton));
                        }
                    }

                }

            }
            return bRetVal; 
        }




        /// <summary>
        /// Gets or sets the list of Trend(s) for the current application.
        /// </summary>
        public List<TrendInfo> TrendList
        {
            get { return m_TrendList; }
            set { m_TrendList = value; }
        }

        public List<JALROTIX.CommonLibrary.Runtime.Device> PDList
        {
            get { return m_pdList; }
            set { m_pdList = value; }
        }

        public List<JALROTIX.CommonLibrary.Runtime.Device> DevScreenList
        {
            get { return m_devScreenList; }
            set { m_devScreenList = value; }
        }
        /// <summary>
        /// Reference to the trendName.
        /// </summary>
        public string TrendName
        {
            get { return m_trendName; }
            set { m_trendName = value; }
        }
        /// <summary>
        /// Reference to the outvalue.
        /// </summary>
        public object OutValue
        {
            get { return m_outvalue; }
            set { m_outvalue = value; }
        }

        /// <summary>
        /// Event handler for trend name changed event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Event arguments.</param>
        public void OnTrendNameChanged(object sender, NameEventArgs args)
        {
            UpdateTrendListFromId(args);
        }

        /// <summary>
        /// Event handler for trend file location changed event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Event arguments.</param>
        public void OnTrendFileLocationChanged(object sender, NameEventArgs args)
        {
            // Events arriving before the trend list was loaded are ignored; the later load reads
            // the current locations.
            if (m_TrendList == null)
                return;
            if (m_TrendList.Count == 0)
                return;

            var trends = from trend in m_TrendList where trend.Id == args.Id select trend;
            List<TrendInfo> trendlist = new List<TrendInfo>();
            foreach (TrendInfo trendInfo in trends)
            {
                // Maps the location names from the event to the stored codes: LOG_TO_USB becomes
                // "1", LOG_TO_SD becomes "2", anything else "0".
                if (args.Name == FILE_LOCATION_USB)
                    trendInfo.FileLocation = "1";
                else if (args.Name == FILE_LOCATION_SD)
                    trendInfo.FileLocation = "2";
                else
                    trendInfo.FileLocation = "0";

                // E-mail devices are updated before removal so they still see the trend name
                // together with its new location.
                UpdateEmailInfo(trendInfo);

                // Trends switched to no logging are collected here and removed after the loop,
                // because the query over m_TrendList cannot be modified while it is being
                // enumerated.
                if (trendInfo.FileLocation == "0")
                {
                    trendlist.Add(trendInfo);
                }
            }
            if (trendlist.Count > 0)
            {
                foreach (var match in trendlist)
                {
                    m_TrendList.RemoveAll(item => item.Id == match.Id);
                    if (m_TrendList.Count == 0)
                        return;
                }
            }
        }

        /// <summary>
        /// Event handler for when a trend has been deleted.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Event arguments.</param>
        public void OnTrendDeleted(object sender, NameEventArgs  args)
        {
            UpdateTrendListFromId(args);
        }

        /// <summary>
        /// Resets the file location of the trend with the given Id and removes it from the TrendList.
        /// </summary>
        /// <param name="args">The event arguments holding the trend Id.</param>
        /// <returns>True if Update was Sucessfull otherwise false.</returns>
        public bool UpdateTrendListFromId(NameEventArgs args)
        {
            if (m_TrendList == null)
                return false;
            if (m_TrendList.Count == 0)
                return false;

            var trends = from trend in m_TrendList where trend.Id == args.Id select trend;
            // Location is reset to "0" first so UpdateEmailInfo clears e-mail devices that pointed
            // at this trend.
            foreach (TrendInfo trendInfo in trends)
            {
                trendInfo.FileLocation = "0";
                UpdateEmailInfo(trendInfo);
            }
            // Removal happens after the loop since the query enumerates m_TrendList lazily.
            m_TrendList.RemoveAll(item => item.Id == args.Id);
            return true;

        }

        /// <summary>
        /// Updates the trend setting of the e-mail devices that refer to the given trend.
        /// </summary>
        /// <param name="trendInfo">The trend information.</param>
        /// <returns>True if successfull otherwise false.</returns>
        public bool UpdateEmailInfo(TrendInfo trendInfo)
        {
            bool bRetVal = true;

            Interfaces.PVcScreenManager.IPVcScreenManager screenManager = m_curVSShellInstance.GetGlobalService(typeof(SPVcBridgeServices)) as PVcBridgePackage.Interfaces.PVcScreenManager.IPVcScreenManager;
            if (screenManager == null) return false;

            // This overwrites the screen and device lists shared with GetTrendInfoList and exposed
            // through DevScreenList and PDList.
            bRetVal = screenManager.GetScreens(out m_devScreenList);
            if (!bRetVal) return bRetVal;
            foreach (JALROTIX.CommonLibrary.Runtime.Device screen in m_devScreenList)
            {
                bRetVal = screenManager.GetPanelDevices(screen.Id, out m_pdList);
                if (!bRetVal) break;
                foreach (JALROTIX.CommonLibrary.Runtime.Device device in m_pdList)
                {
                    if (device.DeviceType == "IMvKeyEmail")
                    {
                        Interfaces.PanelDevices.IPVcPanelDevices panelDevices = m_curVSShellInstance.GetGlobalService(typeof(SPVcBridgeServices)) as PVcBridgePackage.Interfaces.PanelDevices.IPVcPanelDevices;
                        if (panelDevices == null)
                            return false;
                        bRetVal = panelDevices.GetPanelDeviceProperty(screen.Id, device.Id, "Trend", out m_outvalue);
                        if (!bRetVal) break;
                        string val = m_outvalue.ToString();
                        // The stored trend value has the form name-location; values without a dash
                        // are not matched. A name containing a dash is compared only up to its
                        // first dash.
                        int index = val.IndexOf("-");
                        if (index != -1)
                        {
                            val = val.Substring(0, index);
                            if (val == trendInfo.Name)
                            {
                                // A trend that no longer logs is unlinked: the e-mail gets
                                // "NONE-0" and falls back to the EVENT type.
                                if (trendInfo.FileLocation == "0")
                                {
                                    // Only the result of the second set call is kept in bRetVal.
                                    bRetVal = panelDevices.SetPanelDeviceProperty(screen.Id, device.Id, typeof(MOEmail), "Trend", "NONE-0");
                                    bRetVal = panelDevices.SetPanelDeviceProperty(screen.Id, device.Id, typeof(MOEmail), "EmailType", MOEmail.EnumEmailType.SendNoAttachment);
                                }
                                else
                                {
                                    // For a logging trend only the Trend value is rewritten, for
                                    // example "Trend1-1" after moving to USB; the e-mail type is
                                    // kept.
                                    object outvalue = trendInfo.Name + "-" + trendInfo.FileLocation;
                                    bRetVal = panelDevices.SetPanelDeviceProperty(screen.Id, device.Id, typeof(MOEmail), "Trend", outvalue);
                                }
                            }
                        }
                    }
                }
            }
            return bRetVal;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion IPVcGlobalDataService Members
        #region Application modified on image count change
        public bool SetAppModifiedWhenImageCountChange()
        {
            Interfaces.PVcApplicationManager.IPVcApplicationManager appManager = m_curVSShellInstance.GetGlobalService(typeof(SPVcBridgeServices)) as PVcBridgePackage.Interfaces.PVcApplicationManager.IPVcApplicationManager;
            if (appManager == null) return false;
            // Marks the application modified so a change in the image count is saved with the
            // project.
            return appManager.SetApplicationModified(true);
        }
        #endregion
    }
}
