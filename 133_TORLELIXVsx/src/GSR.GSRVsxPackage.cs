using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.Authoring;
using Microsoft.Win32;
using ZalveLia.Acf.Core.Authoring;
using TORLELIX.DeviceMetaData;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.View;
using TORLELIX.Communication;
using TORLELIX.ServicesProvider;
using TORLELIX.Logger;
using System.IO;
using System.Reflection;
using TORLELIX.ErrorTaskService;
using TORLELIX.BuildTask;
using TORLELIX.ModelInterface.Reporting;
using TORLELIX.Utility;
using log4net.Config;
using log4net;
using TORLELIX.SLE.Interfaces;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ModuleExtensionFramework;
using SELDALOR.CatalogService;
using TORLELIX.Vsx.Nodes;
using TORLELIX.Vsx.Globalization;
using EnvDTE;
using TORLELIX.SLE.DataManager;
using SELDALOR.ControlFlash;
using System.Windows.Threading;
using System.Text;
using TORLELIX.ContextHelper;
using System.Windows;
using System.Windows.Forms;
using TORLELIX.Vsx;
using System.Windows.Interop;
using System.Drawing;

namespace TORLELIX.Vsx
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF) to do it:
    /// it derives from the Package class that provides the implementation of the IVsPackage
    /// interface and uses the registration attributes defined in the framework to register itself and its
    /// components with the shell. These attributes tell the pkgdef creation utility what data to put into
    /// .pkgdef file.
    /// </summary>
    /// <remarks>
    /// To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VisualStudio.VsPackage" ...&gt; in .vsixmanifest file.
    /// </remarks>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistrationAttribute("#110", "#112", "1.0", IconResourceID = 400)]
    //provide this attribute so that menus can be loaded from the .CTMENU resource 
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [Guid("8b5134e3-9e15-4733-b0b6-344c751d2c65")]
    [ProvideEditorExtension(typeof(EditorFactory), ".gsrx", 32,
        ProjectGuid = "{A2FE74E1-B743-11d0-AE1A-00A0C90FFFC3}",
        TemplateDir = "..\\..\\Templates",
        NameResourceID = 106)]
    [ProvideEditorLogicalView(typeof(EditorFactory), VSConstants.LOGVIEWID.Designer_string)]
    [ProvideAutoLoad(Microsoft.VisualStudio.Shell.Interop.UIContextGuids80.NoSolution)]
    [AcfTreeNodeType(typeof(GSRNodeType), AcfCamProjectType = typeof(GSRLibrary))]
    [AcfTreeNodeType(typeof(GSRProjectNodeType), AcfCamProjectType = typeof(GSRLibrary))]
    [ProvideService(typeof(GSRDocumentManager))]
    [AcfDocumentManager(typeof(GSRDocumentManager), Int32.MaxValue)]
    [ProvideToolWindow(typeof(GSRComponentWindow), MultiInstances = true, Style = VsDockStyle.MDI, Transient = true)]
    [ProvideToolWindow(typeof(GSRDiagnoticWindow), MultiInstances = false, Style = VsDockStyle.MDI, Transient = true)]
    [CcwCatalogService(typeof(GSRCatalogService), (ushort)300)]
    [ProvideToolboxItems(1, true)]
    public sealed class GSRVsxPackage : Package, IVsShellPropertyEvents, IVsSolutionEvents
    {
        private IDeviceDataManager deviceDataMgr_;
        private IDeviceProfileManager deviceProfileMgr_;
        private const string GSRLogPath = "__GSRLogPath__";
        /// <summary>
        /// This runs in the static initializer, before InitializeLogger configures log4net, so the
        /// logger is created ahead of the configuration being loaded.
        /// </summary>
        private static GSRLogger logger_ = GSRLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        // hold the current GSR projects with safety model
        private ISLEDataManager safetyLogicEditorDataMgr_;
        // handle build task
        private IBuildTaskManager buildTaskManager_;
        // error task provider
        private IErrorTaskService errorTaskService_;
        // module extension manager
        private IModuleExtensionManager moduleExtensionManager_;
        // Device View Manager
        private IDeviceViewManager deviceViewManager_;
        private DeviceContextMenu contextMenu_;
        private uint shellCookie;
        private IAcfProject gsrProjectHanding_;
        private EditorFactory editorFactory;
        private ServiceContainer services;
        // VSToolbox Help keyword
        private const string VSToolboxHelpKeyword = "VSHelpKeyword";


        #region Package Mothod
        private static GSRVsxPackage thisPackage;
        internal static GSRVsxPackage GSRPackage
        {
            get { return thisPackage; }
        }

        /// <summary>
        /// The manager is created on first access and kept for the package lifetime. The other lazy
        /// properties below follow the same rule.
        /// </summary>
        private IDeviceDataManager DeviceDataMgr
        {
            get
            {
                if (this.deviceDataMgr_ == null)
                {
                    this.deviceDataMgr_ = new TORLELIX.DeviceDataManager.GSRDeviceDataManager();
                }
                return this.deviceDataMgr_;
            }
        }

        public IDeviceProfileManager DeviceProfileMgr
        {
            get
            {
                if (this.deviceProfileMgr_ == null)
                {
                    this.deviceProfileMgr_ = new TORLELIX.DeviceMetaData.GSRDeviceProfileManager();
                }
                return this.deviceProfileMgr_;
            }
        }

        private IOnlineSessionManager OnlineSessionMgr
        {
            get
            {
                // This is looked up on every access and not cached. It returns null if nothing was
                // registered for the type.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IOnlineSessionManager)) as IOnlineSessionManager;
            }
        }

        private ISLEDataManager SLEDataMgr
        {
            get
            {
                if (this.safetyLogicEditorDataMgr_ == null)
                {
                    this.safetyLogicEditorDataMgr_ = GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager;
                }
                return this.safetyLogicEditorDataMgr_;
            }
        }

        private IBuildTaskManager BuildTaskManager
        {
            get
            {
                if (this.buildTaskManager_ == null)
                {
                    this.buildTaskManager_ = new GSRBuildTaskManager();
                }
                return this.buildTaskManager_;
            }
        }

        private IErrorTaskService ErrorTaskService
        {
            get
            {
                if (this.errorTaskService_ == null)
                {
                    this.errorTaskService_ = new BelmemexErrorTaskService();
                }
                return this.errorTaskService_;
            }
        }

        private IModuleExtensionManager ModuleExtensionManager
        {
            get
            {
                if (this.moduleExtensionManager_ == null)
                {
                    this.moduleExtensionManager_ = new ModuleExtensionManager();
                }
                return this.moduleExtensionManager_;
            }
        }

        private IDeviceViewManager DeviceViewManager
        {
            get
            {
                if (this.deviceViewManager_ == null)
                {
                    this.deviceViewManager_ = new TORLELIX.DeviceDetailsView.DeviceViewManager();
                    
                }
                return this.deviceViewManager_;
            }
        }
        private DeviceContextMenu ContextMenu
        {
            get
            {
                if (this.contextMenu_ == null)
                {
                    this.contextMenu_ = new DeviceContextMenu();
                }
                return this.contextMenu_;
            }
        }

        private IAcfSolution Solution
        {
            get
            {
                // This is looked up again on every access, so it can be null before the solution
                // service exists.
                return GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;
            }
        }

        #endregion
        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require
        /// any Visual Studio service because at this point the package object is created but
        /// not sited yet inside Visual Studio environment. The place to do all the other
        /// initialization is the Initialize method.
        /// </summary>
        public GSRVsxPackage()
        {
            // The static instance is set before InitializeOnce, so anything reached during service
            // registration can already use GSRPackage.
            thisPackage = this;
            InitializeOnce();
            this.ToolboxUpgraded += new EventHandler(GSRVsxPackage_RefreshToolbox);
            logger_.InfoFormat("Entering constructor for: {0}", this.ToString());
        }

        public int OnShellPropertyChange(int propid, object var)
        {
            // This runs once the shell leaves the zombie state, which is when VSSPROPID_Zombie
            // becomes false. The firmware update service is fetched only at that point.
            if (propid == (int)__VSSPROPID.VSSPROPID_Zombie)
            {
                if (!(bool)var)
                {
                    IVsShell shellService = GetService(typeof(SVsShell)) as IVsShell;

                    if (null != shellService)
                    {
                        // The advise is removed at once, so this block runs only one time per
                        // package.
                        ErrorHandler.ThrowOnFailure(shellService.UnadviseShellPropertyChanges(this.shellCookie));
                    }
                    IFirmwareUpdateService firmwareService = GetGlobalService(typeof(SELDALOR.ControlFlash.SFirmwareUpdateService)) as IFirmwareUpdateService;
                    if (firmwareService == null)
                    {
                        logger_.ErrorFormat("Fail to Get Firmware Service");
                    }

                    // The service is registered even when the lookup failed. In that case the
                    // entry is null and only an error is logged.
                    GsrServicesProvider.Instance.AddServiceProvider(typeof(IFirmwareUpdateService), firmwareService);
                    this.shellCookie = 0;
                }
            }
            return VSConstants.S_OK;
        }

        void GSRVsxPackage_RefreshToolbox(object sender, EventArgs e)
        {
            // Both lists are cleared so the next refresh treats every revision and tab as new and
            // rebuilds the toolbox from scratch.
            toolboxRevs_.Clear();
            tabNames_.Clear();
            RefreshToolbox();
        }
        private List<DeviceRevision> toolboxRevs_ = new List<DeviceRevision>();
        private List<string> tabNames_ = new List<string>();
        private void RefreshToolbox()
        {
            // Without active device metadata there is no catalog id or firmware revision to key
            // the toolbox on, so nothing is added.
            if (DeviceDataMgr.ActiveDeviceMetaData == null)
            {
                return;
            }
            string catId = DeviceDataMgr.ActiveDeviceMetaData.CatalogId;
            MajorMinorRevision fwRev = DeviceDataMgr.ActiveDeviceMetaData.GsrFWRevision;
            DeviceRevision curDeviceRev = new DeviceRevision() { CatalogID = catId, FirmwareRev = fwRev };

            // The toolbox is filled only once per catalog id and firmware revision pair. Opening
            // another project for the same pair adds nothing until ToolboxUpgraded clears this
            // list. A new pair, such as one produced by an upgrade, adds its items again.
            if (toolboxRevs_.Contains(curDeviceRev))
            {
                return;
            }
            toolboxRevs_.Add(curDeviceRev);

            IList<ISafetyGroup> safetyGroup = SLEDataMgr.GetSafetyFunctionGroups(fwRev);
            // ToWin32 gives a COLORREF in 0x00BBGGRR order. Fuchsia (255, 0, 255) becomes
            // 0x00FF00FF, and the toolbox treats that colour as transparent in every item bitmap.
            uint colormask = (uint)System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Fuchsia);
            IVsToolbox isvstb = (IVsToolbox)GetService(typeof(SVsToolbox));
            IVsToolbox3 toolbox3 = (IVsToolbox3)isvstb;

            // Groups are visited from last to first, while categories inside each group are
            // visited in their own order. Changing either order changes the order in which tabs
            // are added.
            for (int i = safetyGroup.Count - 1; i >= 0; i--)
            {
                ISafetyGroup group = safetyGroup[i];
                // safety group only has safety category as children
                for (int j = 0; j <= group.Categories.Count - 1; j++)
                {
                    ISafetyCategory category = group.Categories[j];
                    if (category.ShowInToolbox)
                    {
                        // if anyone rename toolbox will it affect here!!
                        if (!tabNames_.Contains(category.DisplayedName))
                        {
                            isvstb.RemoveTab(category.DisplayedName);
                            tabNames_.Add(category.DisplayedName);
                        }

                        foreach (IFunctionBlock item in category.Children)
                        {
                            if (item.ShowInToolbox)
                            {
                                OleDataObject o = new OleDataObject();
                                o.SetData(typeof(ToolboxItemData), new ToolboxItemData(catId, fwRev, item));
                                SetFunctionBlockHelpKeyword(o, item);

                                Microsoft.VisualStudio.Shell.Interop.TBXITEMINFO[] I = new Microsoft.VisualStudio.Shell.Interop.TBXITEMINFO[1];

                                I[0].bstrText = item.DisplayedName;
                                // A null thumbnail gives a zero bitmap handle, and the item is
                                // added as text only.
                                if (item.ThumbnailsIcon == null)
                                {
                                    I[0].hBmp = IntPtr.Zero;
                                }
                                else
                                {
                                    // assume icons use Fuchsia as back color
                                    I[0].hBmp = System.Windows.Forms.ControlPaint.CreateHBitmap16Bit(item.ThumbnailsIcon, Color.Fuchsia);
                                }
                                I[0].clrTransparent = colormask;

                                // A failing AddItem throws, which stops the refresh part way. The
                                // revision is already recorded in toolboxRevs_, so a later call
                                // for the same pair does not retry.
                                ErrorHandler.ThrowOnFailure(isvstb.AddItem(o, I, category.DisplayedName));
                            }
                        }
                        // The tab ID is set to the displayed name, so the tab is found by that
                        // name later, for example by RemoveTab on the next refresh.
                        toolbox3.SetIDOfTab(category.DisplayedName, category.DisplayedName);
                    }
                }
            }
        }

        private void SetFunctionBlockHelpKeyword(OleDataObject toolboxObj, IFunctionBlock functionBlock)
        {
            // A NUL character is appended before encoding, so the toolbox reads a terminated
            // UTF-16 string. Each character takes two bytes: an F1String of "abc" becomes 4
            // characters, which is 8 bytes in the stream.
            string helpKeyWord = functionBlock.F1String + char.MinValue;

            byte[] stringBytesASCII = System.Text.Encoding.Unicode.GetBytes(helpKeyWord);
            MemoryStream memoryStreamHelpKeyword = new MemoryStream(stringBytesASCII.Length);
            memoryStreamHelpKeyword.Write(stringBytesASCII, 0, stringBytesASCII.Length);
            toolboxObj.SetData(VSToolboxHelpKeyword, memoryStreamHelpKeyword);
        }

        private void CloseToolWindow(Guid guid)
        {
            IVsWindowFrame frame = ShellUtils.GetToolWindow(guid, false);
            if (frame == null)
            {
                return;
            }
            // The same close flag is used here and for the logic editor window.
            ErrorHandler.ThrowOnFailure(frame.CloseFrame(65792u));
        }

        private void CloseLogicEditorWindow()
        {

            // The logic editor document is identified by the full path of the persist file in the
            // project directory.
            string logicEditorKey = Path.Combine(DeviceDataMgr.GSRProjectDirectory, GeneralRes.ProjectPersistFileName);
            IVsWindowFrame logicEditorWindowFrame = null;
            ShellUtils.IsLogicEditorWindowOpend(logicEditorKey, out logicEditorWindowFrame);
            if (logicEditorWindowFrame != null)
            {
                ErrorHandler.ThrowOnFailure(logicEditorWindowFrame.CloseFrame(65792u));
            }
        }

        /// <summary>
        /// Register all services an manager need ot be loaded first time package get in
        /// </summary>
        private void InitializeOnce()
        {
            // The logger is configured first, so messages from the service registrations below can
            // be written.
            InitializeLogger();
            // Make sure controls are created under correct language
            System.Threading.Thread.CurrentThread.CurrentUICulture =
                         ThreadCultureUtil.CurrentThreadCulture.GetCurrentUICultureInfo();

            // These registrations run in the constructor, before the package is sited. They must
            // not need Visual Studio services. The lazy properties ensure the registered instances
            // are the same objects this package uses.
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IDeviceProfileManager), DeviceProfileMgr);
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IDeviceDataManager), DeviceDataMgr);
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IOnlineSessionManager), new OnlineSessionManager());
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IModuleExtensionManager), ModuleExtensionManager);
            // The registered SLE data manager is a new object. SLEDataMgr later reads it back from
            // the provider rather than creating its own.
            GsrServicesProvider.Instance.AddServiceProvider(typeof(ISLEDataManager), new SLEDataManager());
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IBuildTaskManager), this.BuildTaskManager);
            // This captures the dispatcher of the thread that constructs the package.
            GsrServicesProvider.Instance.AddServiceProvider(typeof(Dispatcher), Dispatcher.CurrentDispatcher);
            GsrServicesProvider.Instance.AddServiceProvider(typeof(GSRContextHelper), new GSRContextHelper());
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IDeviceViewManager), this.DeviceViewManager);
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IReportingManager), new Reporting.ReportingManager());
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IErrorTaskService), this.ErrorTaskService);
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IGsrFlashableDevice), new FlashablePanel());

        }
        /// <summary>
        /// Initialize logger all components 
        /// </summary>
        static void InitializeLogger()
        {
            {
                const string logConfig = @"Fenlevio\CCW\TORLELIX.Logging.Config.xml";
                const string logFile = @"Fenlevio\CCW\Log\TORLELIX.Logging.log";

                // The global property doubles as a flag that stops log4net being configured twice.
                // It is set to the log file path before Configure runs, so the configuration file
                // can refer to it.
                object objPath = GlobalContext.Properties[GSRLogPath];
                if (objPath == null)
                {
                    //Log path  
                    string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), logFile);
                    GlobalContext.Properties[GSRLogPath] = path;
                    //Config path    
                    string CCWPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), logConfig);
                    FileInfo configFile = new FileInfo(CCWPath);
                    XmlConfigurator.Configure(configFile);
                    logger_.DebugFormat("Configured log4net");
                }
            }
        }

        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            logger_.InfoFormat("Entering Initialize() of: {0}", this.ToString());
            base.Initialize();
            RegisterServices();
            RegisterStyles();
            // Hook up our Editor Factory which deals with multiple open project docs
            editorFactory = new EditorFactory();
            this.RegisterEditorFactory(editorFactory);

            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (null != mcs)
            {
                CommandID buildSafetyCmdID = new CommandID(GuidList.GuidGSRVsxCmdSet, (int)PkgCmdIDList.CommandBuild);
                OleMenuCommand buildSafetyCmd = new OleMenuCommand(BuildProjectInvoke, buildSafetyCmdID);
                buildSafetyCmd.BeforeQueryStatus += MenuItemOnlineStatusQuery;
                mcs.AddCommand(buildSafetyCmd);

                CommandID id = new CommandID(GuidList.GuidGSRVsxCmdSet, (int)PkgCmdIDList.CommandUpgrade);
                OleMenuCommand upgradeCmd = new OleMenuCommand(UpgradeCmdInvoke, id);
                upgradeCmd.BeforeQueryStatus += MenuItemOnlineStatusQuery;
                mcs.AddCommand(upgradeCmd);

                // The device context menu upgrade runs the same handler as the main upgrade
                // command, but with its own visibility query.
                CommandID deviceUpgradeID = new CommandID(GuidList.guidRelayDeviceMenuCmdSet, (int)PkgCmdIDList.CmdidUpgrade); //Line In
                OleMenuCommand deviceUpgradeMenuCmd = new OleMenuCommand(UpgradeCmdInvoke, deviceUpgradeID);
                deviceUpgradeMenuCmd.BeforeQueryStatus += DeviceContext_UpgradeMenuQuery;

                // The context menu is set up only when the menu command service exists.
                ContextMenu.InitDeviceMenu(mcs, deviceUpgradeMenuCmd);
            }

            IVsShell shellService = GetService(typeof(SVsShell)) as IVsShell;
            if (null != shellService)
            {
                // The cookie is stored so OnShellPropertyChange can unadvise once the shell is
                // ready.
                ErrorHandler.ThrowOnFailure(shellService.AdviseShellPropertyChanges((IVsShellPropertyEvents)this, out this.shellCookie));
            }

            if (Solution != null)
            {
                // The project handlers are attached only if the solution service is available
                // during Initialize.
                Solution.Projects.CollectionChanged += HandleProjectCollectionChanged;
            }
            AdviseListenVsSolutionEvents();
        }

        private void HandleProjectCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only the first GSR project in the changed items is handled. Any further GSR projects
            // in the same change are ignored.
            IAcfProject theGsrProject = null;
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    {
                        theGsrProject = FirstGSRProjectOrNull(e.NewItems);
                        if (theGsrProject != null)
                        {
                            // The handled project is remembered, so SaveProject and the upgrade
                            // command act on the most recently added or removed GSR project.
                            gsrProjectHanding_ = theGsrProject;
                            // FirstGSRProjectOrNull accepts only projects whose CamProject is
                            // exactly GSRLibrary, so this cast succeeds.
                            GSRLibrary lib = theGsrProject.CamProject as GSRLibrary;
                            FileInfo fileInfo = new System.IO.FileInfo(lib.Moniker);
                            string catalogid;
                            ushort major;
                            ushort minor;
                            // The catalog id and revision are used only when a new device
                            // configuration has to be created.
                            GsrServicesProvider.Instance.GetCatalogIdAndRevision(out catalogid, out major, out minor);

                            string configPath = Path.Combine(fileInfo.DirectoryName, GeneralRes.ProjectPersistFileName);
                            FileInfo fileInfo1 = new System.IO.FileInfo(configPath);

                            // There are three outcomes. With no persist file, a device is created
                            // and written, and it is marked dirty so it will be saved. With an
                            // existing, compatible file, it is read and every dirty flag is
                            // cleared. With an incompatible file, nothing is read or created.
                            if (!fileInfo1.Exists)
                            {
                                DeviceDataMgr.CreateDevice(catalogid, major, minor, configPath);
                                DeviceDataMgr.Write();

                                // The dirty flag is set after Write, so the new configuration
                                // still counts as unsaved.
                                DeviceDataMgr.ActiveDeviceConfiguration.IsWorkingConfigDirty = true;

                                if (SLEDataMgr.ActiveModel != null)
                                {
                                    SLEDataMgr.ActiveModel.IsSLEDirty = true;
                                }
                            }
                            else if (DeviceDataMgr.CheckSWCompatibility(null))
                            {
                                DeviceDataMgr.Read();
                                //Initial working configuration IsDirty state
                                DeviceDataMgr.ActiveDeviceConfiguration.IsWorkingConfigDirty = false;

                                if (SLEDataMgr.ActiveModel != null)
                                {
                                    SLEDataMgr.ActiveModel.IsSLEDirty = false;
                                }
                                //Initial GsrProjectNode IsDirty state
                                lib.IsDirty = false;
                            }

                            // Handlers are added on each Add and removed on each Remove. The two
                            // must stay paired, or the handlers run once for each time they were
                            // attached.
                            DeviceDataMgr.DeviceDeleted += ClearErrorList;
                            //call back for build task
                            if (lib != null)
                            {
                                BuildTaskManager.PreBuildEvent += SaveProject;
                            }
                            // The toolbox reflects the device metadata that was just created or
                            // read. The return skips the break below.
                            RefreshToolbox();
                            return;
                        }
                        break;
                    }
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    {
                        theGsrProject = FirstGSRProjectOrNull(e.OldItems);
                        if (theGsrProject != null)
                        {
                            gsrProjectHanding_ = theGsrProject;
                            // The save handler is detached first, so no pre-build save runs
                            // against a project that is being torn down.
                            BuildTaskManager.PreBuildEvent -= SaveProject;
                            //Close GSR Safety Module/Diagnosis
                            CloseToolWindow(Utility.Guids.GSRConfiglWindowGUID);
                            CloseToolWindow(Utility.Guids.GSRDiagnosticWindowGUID);
                            CloseLogicEditorWindow();
                            // The online session is cleaned up before the device data, which it
                            // refers to.
                            OnlineSessionMgr.CleanUp();
                            DeviceDataMgr.CleanUp();
                            DeviceDataMgr.DeviceDeleted -= ClearErrorList;
                            SLEDataMgr.CleanUp();
                        }
                        break;
                    }
            }
        }

        private void SaveProject(object sender, EventArgs e)
        {
            if (gsrProjectHanding_ != null)
            {
                (gsrProjectHanding_.CamProject as GSRLibrary).SavePorject();
            }
        }

        private void ClearErrorList(object sender, EventArgs e)
        {
            if (this.ErrorTaskService != null)
            {
                this.ErrorTaskService.ClearErrors(false);
            }
        }

        private IAcfProject FirstGSRProjectOrNull(IList newItems)
        {
            if ((newItems != null))
            {
                var query =
                    from p in newItems.Cast<object>()
                    let gsrProject = p as IAcfProject
                    where gsrProject != null && gsrProject.CamProject?.GetType() == typeof(GSRLibrary)
                    select gsrProject;

                return query.FirstOrDefault<IAcfProject>();
            }
            // Null input yields null, and so does a list with no GSR project.
            return null;
        }

        #region MenuQuery
        private void BuildProjectInvoke(object sender, EventArgs e)
        {
            IBuildTaskManager buildTaskManager = GsrServicesProvider.Instance.GetServiceProvider(typeof(IBuildTaskManager)) as IBuildTaskManager;
            buildTaskManager.BuildExecute(false);
        }
        private void UpgradeCmdInvoke(object sender, EventArgs e)
        {
            // When the upgrade is not allowed, nothing is saved or closed.
            bool canupgrade = DeviceDataMgr.CanDoUpgrade(true);
            if (!canupgrade)
            {
                return;
            }
            // The current state is saved, and the editors are closed, before the upgrade replaces
            // the device configuration and model.
            SaveProject(this, EventArgs.Empty);
            CloseToolWindow(Utility.Guids.GSRConfiglWindowGUID);
            CloseLogicEditorWindow();
            bool success = DeviceDataMgr.UpgradeToLatest();
            if (success)
            {
                GSRLibrary lib = gsrProjectHanding_.CamProject as GSRLibrary;
                // After an upgrade the active configuration and model are new objects, so the
                // project node is rebound to them before the second save.
                lib.GsrNode.DeviceConfig = DeviceDataMgr.ActiveDeviceConfiguration;
                lib.GsrNode.SLEModel = SLEDataMgr.ActiveModel;
                SaveProject(this, EventArgs.Empty);
                // The upgrade changes the firmware revision. The refresh therefore sees a new pair
                // and adds that revision's function blocks.
                RefreshToolbox();
            }
        }
        private void MenuItemOnlineStatusQuery(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = sender as OleMenuCommand;
            if (menuCommand == null)
                return;

            // Build and upgrade are disabled while an online session is connected. Otherwise they
            // are enabled only when the software is compatible.
            if (DeviceDataMgr.ActiveDeviceConfiguration != null
                && DeviceDataMgr.ActiveDeviceConfiguration.OnlineSession != null
                && DeviceDataMgr.ActiveDeviceConfiguration.OnlineSession.IsConnected)
            {
                menuCommand.Enabled = false;
            }
            else
            {
                menuCommand.Enabled = DeviceDataMgr.CheckSWCompatibility(null);
            }
        }
        private void DeviceContext_UpgradeMenuQuery(object sender, EventArgs e)
        {
            OleMenuCommand menuCmd = sender as OleMenuCommand;
            if (menuCmd != null)
            {
                //not in GSR context, hide the menu
                if (!ShellUtils.IsGSRContext())
                {
                    menuCmd.Visible = false;
                    menuCmd.Enabled = DeviceDataMgr.CheckSWCompatibility(null);
                    return;
                }
            }
            // Inside the GSR context, or when the sender is not an OleMenuCommand, the shared
            // online and compatibility rule applies.
            MenuItemOnlineStatusQuery(sender, e);
        }


        #endregion


        #region Register
        /// <summary>
        /// Register GSR Services which is need by gsr
        /// </summary>
        private void RegisterServices()
        {
            services = new ServiceContainer(this);
            // Passing true promotes the document manager so it is offered beyond this container.
            services.AddService(typeof(GSRDocumentManager), new GSRDocumentManager(services), true);
        }

        /// <summary>
        /// Register all styles
        /// </summary>
        private void RegisterStyles()
        {
            var styleMgr = GetService(typeof(IAcfStyleManager)) as IAcfStyleManager;

            if (styleMgr != null)
            {
                styleMgr.RegisterStyle(GuidList.GuidNormalStyle, string.Empty, "GSRNormalNodeStyleName", TORLELIX.Vsx.Resources.GSR830);
                styleMgr.RegisterStyle(GuidList.GuidSwUnCompatibleStyle, string.Empty, "GSRinCompatibleNodeStyleName", TORLELIX.Vsx.Resources.UnCompatibleGsr830);
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up services when package close
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Core Disposal
                DisposeServices();
                if (editorFactory != null)
                {
                    editorFactory.Dispose();
                    editorFactory = null;
                }
            }
            // Services are nulled only after base disposal has run.
            base.Dispose(disposing);
            services = null;
        }

        private void DisposeServices()
        {
            if (services != null)
            {
                services.Dispose();
            }
        }
        #endregion

        private void CreateGlobalErrorListProvider()
        {
            // A provider is created only when none is registered globally, so an existing one is
            // reused.
            if (GetGlobalService(typeof(ErrorListProvider)) == null)
            {
                var elp = new ErrorListProvider(ServiceProvider.GlobalProvider);
                elp.ProviderGuid = new System.Guid("DAE88426-62DE-4032-8C31-024D9227CEDA");
                elp.ProviderName = "ErrorListCommonProvider";
                ((IServiceContainer)this).AddService(typeof(ErrorListProvider), elp, true);
            }
        }
        #endregion

        #region Solution and project event
        private string SolutionFullName { get; set; }

        private void AdviseListenVsSolutionEvents()
        {
            var solution = GetService(typeof(SVsSolution)) as IVsSolution;
            if (solution != null)
            {
                uint m_solutionCookie;
                // The cookie is kept only in a local variable, so these events are never
                // unadvised.
                solution.AdviseSolutionEvents(this, out m_solutionCookie);
            }
        }

        //
        // Summary:
        //     Called when a solution is closed.
        //
        // Parameters:
        //   pUnkReserved:
        //     Reserved for future use.
        //
        // Returns:
        //     Always return S_OK.
        public int OnAfterCloseSolution(object pUnkReserved)
        {
            // Remove Deny Delete Network Folder access
            if (!string.IsNullOrWhiteSpace(SolutionFullName))
            {
                string directroy = Path.GetDirectoryName(SolutionFullName);
                if (PermissionUtil.IsPathOnNetwork(directroy))
                {
                    PermissionUtil.RemoveDenyPermission(directroy);
                }
            }
            // The name is cleared so a later close without a matching before-close event does not
            // act on an old path.
            SolutionFullName = string.Empty;
            return VSConstants.S_OK;
        }
        //
        // Summary:
        //     Called right before a solution is closed.
        //
        // Parameters:
        //   pUnkReserved:
        //     Reserved for future use.
        //
        // Returns:
        //     Always return S_OK.
        public int OnBeforeCloseSolution(object pUnkReserved)
        {
            if (Solution != null)
            {
                // The full name is stored for OnAfterCloseSolution. When the solution service is
                // missing, the previous value stays.
                this.SolutionFullName = Solution.FullName;
            }
            return VSConstants.S_OK;
        }
        //
        // Summary:
        //     Called after a project is loaded, that is, after its file(s) has/have been opened.
        //
        // Parameters:
        //   pStubHierarchy:
        //     IVsHierarchy interface of the stub hierarchy.
        //
        //   pRealHierarchy:
        //     IVsHierarchy interface of the real hierarchy.
        //
        // Returns:
        //     Always return S_OK.
        public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
        {
            return VSConstants.S_OK;
        }
        //
        // Summary:
        //     Called after a project is opened.
        //
        // Parameters:
        //   pHierarchy:
        //     The project just opened.This is the same as the parameter pRealHierarchy;.
        //
        //   fAdded:
        //     true if the project was just added to the solution or false if it was opened from
        //     an existing solution.
        //
        // Returns:
        //     Always S_OK.
        public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            return VSConstants.S_OK;
        }
        //
        // Summary:
        //     Called after a solution is opened. This allows other packages and solution-relevant
        //     services to respond to solution opening events.
        //
        // Parameters:
        //   pUnkReserved:
        //     Reserved for future use.
        //
        //   fNewSolution:
        //     If true, the currently open solution is being closed and a new solution being
        //     opened. If false, a new solution is created, and the solution directory persists
        //     when another solution is opened.
        //
        // Returns:
        //     This method always returns S_OK.
        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            return VSConstants.S_OK;
        }
        //
        // Summary:
        //     Called before a project is closed.
        //
        // Parameters:
        //   pHierarchy:
        //     The project being closed. This is the same as the parameter pRealHierarchy;.
        //
        //   fRemoved:
        //     true if the project is being removed from a solution or false if the isolated project
        //     is being closed.
        //
        // Returns:
        //     Always return S_OK.
        public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
        {
            return VSConstants.S_OK;
        }
        //
        // Summary:
        //     Provides a means early on to ward off an unload of a project after a build starts
        //     and there are project configuration changes.
        //
        // Parameters:
        //   pRealHierarchy:
        //     The hierarchy of the project file which will be unloaded.
        //
        //   pStubHierarchy:
        //     Reserved for future use.
        //
        // Returns:
        //     Returns VSConstants.S_OK if successful; otherwise, returns VSConstants.E_FAIL.
        public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
        {
            return VSConstants.S_OK;
        }
        //
        // Summary:
        //     Called to query as to whether a project may be unloaded.
        //
        // Parameters:
        //   pHierarchy:
        //     The interface for the project which is to be unloaded.
        //
        //   fRemoving:
        //     Flag determining if the project is being removed in addition to unloaded.
        //
        //   pfCancel:
        //     Flag determining if the action should be cancelled.
        //
        // Returns:
        //     Returns VSConstants.S_OK if successful; otherwise, returns VSConstants.E_FAIL.
        public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }
        //
        // Summary:
        //     Called when a solution is closed.
        //
        // Parameters:
        //   pUnkReserved:
        //     Reserved for future use.
        //
        //   pfCancel:
        //     true if the currently open solution should not be closed. false if the solution
        //     is to be closed.
        //
        // Returns:
        //     Returns VSConstants.S_OK if successful; otherwise, returns VSConstants.E_FAIL.
        public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }
        //
        // Summary:
        //     Called to query as to whether a project may be unloaded.
        //
        // Parameters:
        //   pRealHierarchy:
        //     The hierarchy of the project file which is to be unloaded.
        //
        //   pfCancel:
        //     Flag determining whether the unload action be should cancelled.
        //
        // Returns:
        //     Returns VSConstants.S_OK if successful; otherwise, returns VSConstants.E_FAIL.
        public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }
        #endregion
    }
}
