using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Threading;
using EnvDTE;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Internal.Control;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.FeatureMatrix;
using SELDALOR.Micro800Feature;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.RA_CCW_RunModeDownload_Vsx;
using IDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;

namespace SELDALOR.RunModeDownload.Vsx
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    /// </para>
    /// <para>
    /// The package is PackageRegistration attribute because all the VSPackages should have this
    /// attribute with at least the minimum installed products on which this package will be installed
    /// This condition is provided by using the InstalledProductRegistration attribute.
    /// (AutoLoadPackages = true) here means this package will be auto Loaded when
    /// the VS first loads.
    /// </para>
    /// </remarks>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [Guid(GuidList.GuidRunModeDownloadVsxPkgString)]
    ////Make sure the ccw package will be auto-loaded when VS first loads. If not, ccw package won't be loaded and ccw commands won't be shown in the VS UI
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    //// Define registry key for command table: this definition is to tell Visual Studio the name of the .ctmenu file
    //// which contains the command definitions. VS will load this information on startup.
    [ProvideMenuResource("Menus.ctmenu", 1)]
    public sealed class RunModeDownloadVsxPackage : Package, INotifyPropertyChanged
    {
        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require
        /// any Visual Studio service because at this point the package object is created but
        /// not sited yet inside Visual Studio environment. The place to do all the other
        /// initialization is the Initialize method.
        /// </summary>
        [SecurityCritical]
        public RunModeDownloadVsxPackage()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this));
        }

        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this));
            base.Initialize();

            // Add Execution Mode and Test Logic menu command to Micro 800 menu
            AddMicro800CommandToCCWMenu();

            // Explicitly load the Microsoft.RockwellAutomation.VisualStudio assembly
            Guid guidCcwPackage = new Guid("0620fc9e-3fd3-45a2-9d47-c1174b0ade2b");
            // The shell returns null before it is sited, so the package load is skipped and
            // Initialize goes on without it.
            var vsShell = GetService(typeof(SVsShell)) as IVsShell;
            if (vsShell != null)
            {
                IVsPackage ccwPackage;
                // LoadPackage makes the other package load now, before the services and events
                // below are looked up; the returned package object is not used.
                vsShell.LoadPackage(ref guidCcwPackage, out ccwPackage); 
            }

            ((IServiceContainer) this).AddService(
                typeof (IRmdStatusQuerierService),
                CreateService,
                true);

            // Fetched before the permission subscription, since GetRmdFeature reads this field; if
            // the service is missing, that call fails with a null reference.
            ccwFeatureMatrixService = GetService(typeof (ICcwFeatureMatrixService)) as ICcwFeatureMatrixService;

            // Throws when DTE cannot be obtained, which aborts the rest of Initialize, so the
            // later subscriptions and the dispatcher are never set.
            SubscribeBuildEvent();

            SubscribeIsOnlineChangedEvent();

            SubscribeRmcModeChangedEvent();

            // Subscribe the event as soon as ccw feature matrix service exists.
            SubscribeFeaturePermissionAccessEvent();

            // Set the first-time value
            IsDeveloperEdition = RmdFacade.IsDeveloperEdition();

            // Must stay on the thread that runs Initialize; CurrentDispatcher binds to the calling
            // thread, and RefreshButtonIcons posts icon work to it.
            SetMainThreadDispatcher();
        }

        private void SubscribeFeaturePermissionAccessEvent()
        {
            var rmdFeature = GetRmdFeature();
            // Removing before adding keeps a single handler if this method runs again; removing a
            // handler that was never added does nothing.
            rmdFeature.GlobalFeatureMatrix.FeaturePermissionAccessChanged -= OnFeaturePermissionAccessChanged;
            rmdFeature.GlobalFeatureMatrix.FeaturePermissionAccessChanged += OnFeaturePermissionAccessChanged;            
        }

        private void SubscribeRmcModeChangedEvent()
        {
            RmdFacade.Subscribe<RmdModeChangedEventArgs>(RmdEventTypes.ModeChanged, OnRmdModeChanged);
        }

        private void SetMainThreadDispatcher()
        {
            uiDispatcher = Dispatcher.CurrentDispatcher; //The first call of this dispatcher must be made from the main thread
        }

        private void AddMicro800CommandToCCWMenu()
        {
            var mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (null != mcs)
            {
                // Create the command for the menu item.
                CommandID menuCommandID = new CommandID(GuidList.GuidRmdCmdSet, 256);
                OleMenuCommand menuItem = new OleMenuCommand(EnterRmdModeCallback, menuCommandID);
                menuItem.BeforeQueryStatus += QueryEnterRmdMode;
                mcs.AddCommand(menuItem);

                CommandID menuTestLogicCommandID = new CommandID(GuidList.GuidRmdCmdSet, 258);
                OleMenuCommand menuTestLogicItem = new OleMenuCommand(EnterTestLogicCallback, menuTestLogicCommandID);
                menuTestLogicItem.BeforeQueryStatus += QueryEnterTestLogic;
                mcs.AddCommand(menuTestLogicItem);

                CommandID menuAcceptCommandID = new CommandID(GuidList.GuidRmdCmdSet, 260);
                OleMenuCommand menuAcceptItem = new OleMenuCommand(EnterAcceptCallback, menuAcceptCommandID);
                menuAcceptItem.BeforeQueryStatus += QueryEnterAccept;
                mcs.AddCommand(menuAcceptItem);

                CommandID menuCancelCommandID = new CommandID(GuidList.GuidRmdCmdSet, 261);
                OleMenuCommand menuCancelItem = new OleMenuCommand(EnterCancelCallback, menuCancelCommandID);
                menuCancelItem.BeforeQueryStatus += QueryEnterCancel;
                mcs.AddCommand(menuCancelItem);

                // Add "EnterRmdMode" command to the device's drop-down menu
                CommandID menuEnterRmdCommandInDeviceMenuID = new CommandID(GuidList.GuidRmdCmdSet, 262);
                OleMenuCommand menuEnterRmdCommandInDeviceMenu = new OleMenuCommand(EnterRmdModeCallback, menuEnterRmdCommandInDeviceMenuID);
                menuEnterRmdCommandInDeviceMenu.BeforeQueryStatus += QueryEnterRmdModeCommandInDeviceMenu;
                mcs.AddCommand(menuEnterRmdCommandInDeviceMenu);

                CommandID menuExitRmdCommandInDeviceMenuID = new CommandID(GuidList.GuidRmdCmdSet, 263);
                // Shares the enter callback with command 262; that callback toggles on the current
                // mode, so one handler serves both the enter and exit entries.
                OleMenuCommand menuExitRmdCommandInDeviceMenu = new OleMenuCommand(EnterRmdModeCallback, menuExitRmdCommandInDeviceMenuID);
                menuExitRmdCommandInDeviceMenu.BeforeQueryStatus += QueryExitRmdModeCommandInDeviceMenu;
                mcs.AddCommand(menuExitRmdCommandInDeviceMenu);

                // Add "EnterTestLogic" command to the device's drop-down menu
                CommandID menuEnterTestLogicCommandInDeviceMenuID = new CommandID(GuidList.GuidRmdCmdSet, 264);
                OleMenuCommand menuEnterTestLogicCommandInDeviceMenu = new OleMenuCommand(EnterTestLogicCallback, menuEnterTestLogicCommandInDeviceMenuID);
                menuEnterTestLogicCommandInDeviceMenu.BeforeQueryStatus += QueryEnterTestLogicCommandInDeviceMenu;
                mcs.AddCommand(menuEnterTestLogicCommandInDeviceMenu);

                CommandID menuExitTestLogicCommandInDeviceMenuID = new CommandID(GuidList.GuidRmdCmdSet, 265);
                // Shares the test logic callback with command 264, which also toggles on the
                // current state.
                OleMenuCommand menuExitTestLogicCommandInDeviceMenu = new OleMenuCommand(EnterTestLogicCallback, menuExitTestLogicCommandInDeviceMenuID);
                menuExitTestLogicCommandInDeviceMenu.BeforeQueryStatus += QueryExitTestLogicCommandInDeviceMenu;
                mcs.AddCommand(menuExitTestLogicCommandInDeviceMenu);
            }
        }

        #endregion

        /// <summary>
        /// The event handler of RMC optional feature's RunMode button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        // To avoid instantiating anything until the user actually clicks the command for entering RMD mode
        private void EnterRmdModeCallback(object sender, EventArgs e)
        {
            // Registers only once; if registration returns false, it is tried again on the next
            // click.
            if (!registeredToEventListener)
            {
                // Register to event listener to listen for PropertyChanged event.
                // We have to do this anywhere because we have not found a better place to do the listening in Vsx project
                registeredToEventListener = CCWShellUtilities.Micro800Utility.RegisterToEventListener(this);
            }

            var rmcStateMgr = new StateMachine.RmcStateMgr();
            // Acts as a toggle: in run-mode download it quits, checking for uncommitted changes
            // (true) and without stopping debugging (false); otherwise it enters.
            if (RmdFacade.GetRmdStatusQuerier().IsInRmd())
                rmcStateMgr.QuitRmc(true, false);
            else
                rmcStateMgr.EnterRmc(true);

            NotifyPropertyChanged("RunModeDownloadVsxPackage.RunModeChange");

            TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputWindowUtility.ActivateGeneralOutputPane();
            TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputWindowUtility.BringUpOutputWindow();
        }

        internal void RefreshButtonIcons()
        {
            // BeginInvoke queues the work and returns at once, so the icons change later on the UI
            // thread, not before this call returns; the dispatcher is only set at the end of
            // Initialize.
            uiDispatcher.BeginInvoke((Action)(() =>
            {
                var inspector = RmdFacade.GetRmdStatusQuerier();

                // Command ID 256 is the main enter run-mode download command, and 258 is the test
                // logic command, as registered in AddMicro800CommandToCCWMenu.
                UpdateIconOfButton(inRmdModePictureDisp, exitRmdModePictureDisp, inspector.IsInRmd(), 256);
                UpdateIconOfButton(inTestLogicPictureDisp, exitTestLogicPictureDisp, inspector.IsInTestLogic(), 258);
            }));
        }

        private bool InRunModeChangeMode
        {
            set
            {
                // Updates the icon only when the value changes, because the status query runs
                // often and each update walks the toolbar controls.
                if (inRunModeChangeMode != value)
                {
                    inRunModeChangeMode = value;
                    UpdateIconOfButton(inRmdModePictureDisp, exitRmdModePictureDisp, value, 256);
                }
            }
        }

        private bool IsDeveloperEdition
        {
            set
            {
                if (isDeveloperEdition != value)
                {
                    isDeveloperEdition = value;

                    // Called only when the edition changes; a null argument is passed through as
                    // it stands.
                    RmdFacade.UpdateRmdModeButtonStatus(null);
                }
            }
        }

        private void QueryEnterRmdMode(object sender, EventArgs e)
        {
            var inspector = RmdFacade.GetRmdStatusQuerier();
            MenuCommand menuCommand = sender as OleMenuCommand;
            if (null == menuCommand)
            {
                // The exception type does not match the case: sender was not null but not an
                // OleMenuCommand.
                throw new ArgumentNullException();
            }
            menuCommand.Checked = inspector.IsInRmd();
            menuCommand.Enabled = inspector.IsRmcUiEnabled();
            menuCommand.Visible = RmdFacade.IsRmdFeatureExistingInDevice(null) && RmdFacade.IsDeveloperEdition();

            // Status queries keep the toolbar icon in step with the controller state when no
            // refresh was posted.
            InRunModeChangeMode = inspector.IsInRmd();
        }

        private bool InTestLogicMode
        {
            get { return inTestLogicMode; }
            set
            {
                if (inTestLogicMode != value)
                {
                    inTestLogicMode = value;

                    UpdateIconOfButton(inTestLogicPictureDisp, exitTestLogicPictureDisp, value, 258);
                }
            }


        }

        private void QueryEnterTestLogic(object sender, EventArgs e)
        {
            var inspector = RmdFacade.GetRmdStatusQuerier();
            var menuCommand = sender as OleMenuCommand;

            // Set before the sender check, so the cached state and icon update even if the sender
            // type is wrong.
            InTestLogicMode = inspector.IsInTestLogic();

            if (null == menuCommand)
            {
                throw new ArgumentNullException();
            }

            menuCommand.Checked = InTestLogicMode;
            // Leaving test logic also needs run-mode download and an enabled UI; entering needs
            // only test logic to be available.
            if (InTestLogicMode)
            {
                menuCommand.Enabled = inspector.IsInRmd() && inspector.IsRmcUiEnabled();
            }
            else
            {
                menuCommand.Enabled = inspector.IsTestLogicAvailable();
            }
        }

        private void EnterTestLogicCallback(object sender, EventArgs e)
        {
            var rmcStateMgr = new StateMachine.RmcStateMgr();

            // Toggle: quits test logic if active, otherwise enters it.
            if (RmdFacade.GetRmdStatusQuerier().IsInTestLogic())
            {
                rmcStateMgr.QuitTestLogic();
                return;
            }

            rmcStateMgr.EnterTestLogic();
        }

        private void QueryEnterAccept(object sender, EventArgs e)
        {
            //Read "Enabled" property of RmdLogiSyncDecisionBoard
            var inspector = RmdFacade.GetRmdStatusQuerier();
            MenuCommand mc = sender as OleMenuCommand;
            if (null == mc)
            {
                throw new ArgumentNullException();
            }
            mc.Enabled = inspector.IsAcceptAvailable();
            mc.Visible = RmdFacade.IsRmdFeatureExistingInDevice(null) && RmdFacade.IsDeveloperEdition();
        }

        private void EnterAcceptCallback(object sender, EventArgs e)
        {
            var rmcStateMgr = new StateMachine.RmcStateMgr();
            rmcStateMgr.AcceptLogic();
        }

        private void QueryEnterCancel(object sender, EventArgs e)
        {
            var inspector = RmdFacade.GetRmdStatusQuerier();
            MenuCommand mc = sender as OleMenuCommand;
            if (null == mc)
            {
                throw new ArgumentNullException();
            }
            mc.Enabled = inspector.IsCancelAvailable();
            mc.Visible = RmdFacade.IsRmdFeatureExistingInDevice(null) && RmdFacade.IsDeveloperEdition();
        }

        private void EnterCancelCallback(object sender, EventArgs e)
        {
            var rmcStateMgr = new StateMachine.RmcStateMgr();
            rmcStateMgr.RevertLogic();
        }

        private void QueryEnterRmdModeCommandInDeviceMenu(object sender, EventArgs e)
        {
            IRmdStatusQuerier rmdStatusQuerier = RmdFacade.GetRmdStatusQuerier();
            MenuCommand menuCommand = sender as OleMenuCommand;
            if (null == menuCommand)
            {
                throw new ArgumentNullException();
            }

            // This device-menu entry is shown only while in run-mode download, so it is always
            // drawn checked; command 263 is its counterpart, shown only outside that mode.
            menuCommand.Checked = true;
            menuCommand.Enabled = rmdStatusQuerier.IsRmcUiEnabled();
            menuCommand.Visible = rmdStatusQuerier.IsInRmd() && RmdFacade.IsRmdFeatureExistingInDevice(null) && RmdFacade.IsDeveloperEdition();
        }

        private void QueryExitRmdModeCommandInDeviceMenu(object sender, EventArgs e)
        {
            IRmdStatusQuerier rmdStatusQuerier = RmdFacade.GetRmdStatusQuerier();
            MenuCommand menuCommand = sender as OleMenuCommand;
            if (null == menuCommand)
            {
                throw new ArgumentNullException();
            }
            menuCommand.Checked = false;
            menuCommand.Enabled = rmdStatusQuerier.IsRmcUiEnabled();
            menuCommand.Visible = !rmdStatusQuerier.IsInRmd() && RmdFacade.IsRmdFeatureExistingInDevice(null) && RmdFacade.IsDeveloperEdition();

        }

        private void QueryEnterTestLogicCommandInDeviceMenu(object sender, EventArgs e)
        {
            IRmdStatusQuerier rmdStatusQuerier = RmdFacade.GetRmdStatusQuerier();
            MenuCommand menuCommand = sender as OleMenuCommand;
            if (null == menuCommand)
            {
                throw new ArgumentNullException();
            }

            menuCommand.Checked = true;
            menuCommand.Enabled = rmdStatusQuerier.IsTestLogicAvailable();
            // Reads the cached field that QueryEnterTestLogic last set, not a fresh query, so this
            // visibility lags until that query has run.
            menuCommand.Visible = (inTestLogicMode) && RmdFacade.IsRmdFeatureExistingInDevice(null) && RmdFacade.IsDeveloperEdition();
        }

        private void QueryExitTestLogicCommandInDeviceMenu(object sender, EventArgs e)
        {
            IRmdStatusQuerier rmdStatusQuerier = RmdFacade.GetRmdStatusQuerier();
            MenuCommand menuCommand = sender as OleMenuCommand;
            if (null == menuCommand)
            {
                throw new ArgumentNullException();
            }

            menuCommand.Checked = false;
            menuCommand.Enabled = rmdStatusQuerier.IsTestLogicAvailable();
            menuCommand.Visible = !inTestLogicMode && RmdFacade.IsRmdFeatureExistingInDevice(null) && RmdFacade.IsDeveloperEdition();
        }

        private object CreateService(IServiceContainer container, Type serviceType)
        {
            // Answers only requests made to this package's own container; any other container gets
            // null.
            if (container != this)
            {
                return null;
            }

            // Registers the Rmd status querier service
            if (typeof(IRmdStatusQuerierService) == serviceType)
            {
                return RmdStatusQuerierService;
            }
            return null;
        }

        // Microsoft.VisualStudio.VirtualTreeGrid.GridEntry instance (in MicroEmbedded project) will search CmdSrv
        // because of its parent, SeldaLor.Micro800.Vsx.InfoModel1, which implements IServiceProvider interface.
        // This test will fail after line "instanceInVsx = GridEntry.GetService(typeof(CmdSrv));" if don't have
        // this property: "public CmdSrv CmdSrv".
        public IRmdStatusQuerierService RmdStatusQuerierService
        {
            get
            {
                lock (syncroObj)
                {
                    // The lock ensures that only one RmdStatusQuerierService is created even when
                    // the getter is called from several threads at once.
                    return rmdStatusQuerierService ?? (rmdStatusQuerierService = new RmdStatusQuerierService(this));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, args);
            }
        }

        private void UpdateIconOfButton(stdole.IPictureDisp inModePic, stdole.IPictureDisp exitModePic, bool inMode, int commandID)
        {
            var button = GetRmdCommandButton(commandID);
            var tempPic = GetPicOfRmdCommandButton(inModePic, exitModePic, inMode);
            // Skips the assignment when the button is missing or already shows the picture,
            // avoiding a toolbar redraw.
            if (null != button && null != tempPic && button.Picture != tempPic)
            {
                // If the picture is not a StdPicture, this cast gives null and the button picture
                // is set to null.
                button.Picture = tempPic as stdole.StdPicture;
            }
        }

        private stdole.IPictureDisp GetPicOfRmdCommandButton(
            stdole.IPictureDisp inModePic, stdole.IPictureDisp exitModePic, bool inMode)
        {
            if (!inMode)
            {
                return exitModePic;
            }
            return inModePic;
        }


        // reference: http://www.codeproject.com/Articles/22539/Using-Visual-Studio-NET-Commands-from-C-Part-I
        private CommandBarButton GetRmdCommandButton(int commandID)
        {
            CommandBar commandBar = GetTargetCommandBar();

            var application2 = (DTE)ZalveLia.VisualStudio.Util.VsServiceUtils.GetGlobalService(typeof(DTE));

            foreach (CommandBarControl control in commandBar.Controls)
            {
                int cmdId;
                string cmdGuid;
                // CommandInfo gives the GUID as a string, so it is parsed for comparison; a
                // control with no valid GUID string makes the Guid constructor throw.
                application2.Commands.CommandInfo(control, out cmdGuid, out cmdId);

                var hierarchyGuid = new Guid(cmdGuid);
                // Match needs both the command set GUID and the numeric ID, since IDs repeat
                // across command sets.
                if (hierarchyGuid == RmdConst.guidRMDCmdSet && cmdId == (int)commandID)
                {
                    return control as CommandBarButton;
                }
            }
            return null;
        }



        // referecen:
        // http://social.msdn.microsoft.com/Forums/vstudio/en-US/740f98c6-9701-4817-9dd2-8702073a2351/vs2010-how-to-add-command-button-to-a-standard-toolbar?forum=vsx
        // http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=94074
        private CommandBar GetTargetCommandBar()
        {
            var menuGroupGuid = GuidList.GuidRmdCmdSet;
            var packageProffer = ZalveLia.VisualStudio.Util.VsServiceUtils.GetGlobalService(typeof(EnvDTE.IVsProfferCommands)) as EnvDTE.IVsProfferCommands;
            if (null == packageProffer)
            {
                throw new ArgumentNullException();
            }
            // 0x1100 is the toolbar ID passed with the command set GUID; a miss or wrong type
            // yields null, and GetRmdCommandButton would then fail on it.
            return packageProffer.FindCommandBar(System.IntPtr.Zero, ref menuGroupGuid, 0x1100) as CommandBar;
        }

        private void SubscribeIsOnlineChangedEvent()
        {
            var controller = SELDALOR.Micro800Controller.ConnectedController.Instance;
            // If no controller exists when Initialize runs, online changes are never watched;
            // nothing subscribes later.
            if (null == controller)
            {
                return;
            }
            controller.IsOnlineChanged -= OnIsOnineChanged;
            controller.IsOnlineChanged += OnIsOnineChanged;
        }

        private void OnIsOnineChanged(object sender, EventArgs e)
        {
            var onlineChangeArgs = e as SELDALOR.Micro800Controller.OnlineChange;
            if (onlineChangeArgs == null)
            {
                return;
            }

            var controller = sender as IMicro800ConnectedController;
            if (controller == null)
            {
                return;
            }

            // Only a connection loss in run-mode download matters; going online and any change
            // outside that mode are ignored.
            if (onlineChangeArgs.IsOnline)
            {
                return;
            }

            if (!RmdFacade.GetRmdStatusQuerier().IsInRmd())
            {
                return;
            }

            // the controller lost connection, notify state machine to enter QuitRmc "allocated" state.
            var stateMgr = new StateMachine.RmcStateMgr();
            // no pending-change check (the controller is gone), and stop debugging the tested logic.
            stateMgr.QuitRmc(detectUncommittedChange: false, stopDebug: true);
        }

        #region The code to refresh untest changes cache.

        /// <summary>
        /// Subscribe build events.
        /// </summary>
        private void SubscribeBuildEvent()
        {
            // A failed service lookup cannot be null after a direct cast, so this only catches a
            // service that is absent.
            var dte = (DTE)GetService(typeof(DTE));
            if (dte == null)
            {
                throw new Exception("Service DTE could not be retrieved");
            }
            // The BuildEvents object is kept in a field so the COM event source stays alive; a
            // local alone could be collected and the handlers would stop firing.
            this.buildEvents = dte.Events.BuildEvents;
            buildEvents.OnBuildBegin += OnBuildBegin;
            buildEvents.OnBuildDone += OnBuildDone;
        }

        /// <summary>
        /// Event handler to deal with building event.
        /// </summary>
        /// <param name="scope">Specifies whether to build a project or solution.</param>
        /// <param name="action">Specifies whether to build, rebuild, or deploy the project or solution.</param>
        private void OnBuildBegin(vsBuildScope scope, vsBuildAction action)
        {
            // Before the build, the variables that run-mode download restricts are marked: those that
            // the controller's configuration objects use, and the global system variables.
            RmdFacade.UpdateVariableRmdRestrictState(m800Cfg: true, cipSymbolic: true);
        }

        /// <summary>
        /// Event handler to deal with building event.
        /// </summary>
        /// <param name="scope">Specifies whether to build a project or solution.</param>
        /// <param name="action">Specifies whether to build, rebuild, or deploy the project or solution.</param>
        private void OnBuildDone(vsBuildScope scope, vsBuildAction action)
        {
            #region  Refresh untest uncommitted changes cache.
            // With no controller object there is no running image to compare, so nothing is done.
            var controller = SELDALOR.Micro800Controller.ConnectedController.Instance;
            if (null == controller)
            {
                return;
            }

            /*
             * Benefit for querying data from plugin at the beginning, not in the function to use them.
             * 1. Use "lock" in ccw plugin to protect these data.
             *    Need rebuild ccw plugin. This blocks rmd's developer's development.
             * 2. Detect whether these data change when building.
             *    If detected these data change. This function is useless.
             *    The below array is used to cache these data, it's an overhead.
             */

            IIsa5ResourceImageInfo prevCompiledImageInfo = CCWShellUtilities.Micro800Utility.GetPreviousCompiledImageInfo();
            IIsa5ResourceImageInfo compiledImageInfo = CCWShellUtilities.Micro800Utility.GetCompiledImageInfo();
            IIsa5ResourceImageInfo onlineImageInfo = controller.RunningImageInfo;


            // The three images are read together at the start, so the cache compares one snapshot
            // of previous, current and running images.
            RmdFacade.RefreshUntestUncommittedChangesCache(controller, prevCompiledImageInfo, compiledImageInfo, onlineImageInfo);
            #endregion
        }

        /// <summary>
        /// Event trigger once RMC mode change.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="args">Event args for rmd mode change.</param>
        /// 
        // we need to refresh rmd uncommit change cache after a user enters into/quits RMC, 
        // since new running image is uploaded from controller.
        private void OnRmdModeChanged(object sender, RmdModeChangedEventArgs args)
        {
            #region  Refresh untest uncommitted changes cache.
            var controller = SELDALOR.Micro800Controller.ConnectedController.Instance;
            // Must come before reading RunningImageInfo, since the mode change uploads a new
            // running image from the controller.
            controller.RefreshControllerImageInfo();  // to refresh RunningImageInfo

            /*
             * Benefit for querying data from plugin at the beginning, not in the function to use them.
             * 1. Use "lock" in ccw plugin to protect these data.
             *    Need rebuild ccw plugin. This blocks rmd's developer's development.
             * 2. Detect whether these data change when building.
             *    If detected these data change. This function is useless.
             *    The below array is used to cache these data, it's an overhead.
             */

            IIsa5ResourceImageInfo prevCompiledImageInfo = CCWShellUtilities.Micro800Utility.GetPreviousCompiledImageInfo();
            IIsa5ResourceImageInfo compiledImageInfo = CCWShellUtilities.Micro800Utility.GetCompiledImageInfo();
            IIsa5ResourceImageInfo onlineImageInfo = controller.RunningImageInfo;

            RmdFacade.RefreshUntestUncommittedChangesCache(controller, prevCompiledImageInfo, compiledImageInfo, onlineImageInfo);
            // Reference counts and local variable marks are reset after the cache refresh, in that
            // order.
            RmdFacade.InitializeVariableReferenceCount();
            RmdFacade.UnmarkLocalVariableInCurrentProject();
            #endregion
        }
        #endregion

        /// <summary>
        /// Get the object that represents RMC feature
        /// </summary>
        /// <returns></returns>
        private RmdFeature GetRmdFeature()
        {
            // Returns null if the feature is missing or of another type;
            // SubscribeFeaturePermissionAccessEvent would then fail on it.
            return ccwFeatureMatrixService.Find("Run_Mode_Download") as RmdFeature;
        }
        /// <summary>
        /// Event trigger once the permission changed.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="args">Event args for rmd mode change.</param>
        private void OnFeaturePermissionAccessChanged(
            object sender, FeaturePermissionAccessEventArgs args)
        {
            // Through the setter, so the button status is refreshed only when the edition actually
            // changes.
            this.IsDeveloperEdition = RmdFacade.IsDeveloperEdition();
        }
        private IRmdStatusQuerierService rmdStatusQuerierService;
        private ICcwFeatureMatrixService ccwFeatureMatrixService;
        private bool registeredToEventListener;

        private Dispatcher uiDispatcher;
        private BuildEvents buildEvents;
        private bool inRunModeChangeMode;
        private bool isDeveloperEdition;
        private bool inTestLogicMode;

        private readonly object syncroObj = new object();

        /// <summary>
        /// These pictures are built once, when the package object is created, and reused for every
        /// icon swap.
        /// </summary>
        private readonly stdole.IPictureDisp inRmdModePictureDisp =
            RmdIconConverter.GetIPictureDispFromImage(Resources.InRmd);
        private readonly stdole.IPictureDisp exitRmdModePictureDisp =
            RmdIconConverter.GetIPictureDispFromImage(Resources.ExitRmd);
        private readonly stdole.IPictureDisp inTestLogicPictureDisp =
            RmdIconConverter.GetIPictureDispFromImage(Resources.EnterTestLogic);
        private readonly stdole.IPictureDisp exitTestLogicPictureDisp =
            RmdIconConverter.GetIPictureDispFromImage(Resources.ExitTestLogic);
    }
    /// <summary>
    /// The class of convering icon image to IPicture interface.
    /// </summary>
    public class RmdIconConverter : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private RmdIconConverter()
            : base(string.Empty)
        {

        }
        /// <summary>
        /// return a picture by getting image.
        /// FxCop ignores this warning because it is marked as SecurityCritical rahter than SecuritySafeCritical
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Marked as SecurityCritical")]
        [System.Security.SecurityCritical]
        public static stdole.IPictureDisp GetIPictureDispFromImage(System.Drawing.Image image)
        {
            // Uses the protected static helper of AxHost, which is why this class derives from it;
            // the private constructor means it is never instantiated.
            stdole.IPictureDisp picture = (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
            return picture;
        }
    }
}
