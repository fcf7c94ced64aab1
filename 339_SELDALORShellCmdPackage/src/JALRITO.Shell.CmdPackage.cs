/*
 * Acts as the IDE package for a project workbench. On load it registers the File, toolbar, tool,
 * help, web-link and archive commands with the menu command service and listens for
 * shell-property, solution and solution-load events. Once the shell leaves its zombie state it
 * takes the DTE, hooks the Exit, settings import/export, project Save As and build-done events,
 * and builds a feature matrix that is opened or restricted as projects open and close. The open
 * and close callbacks share fields for whether the solution is new, whether it was saved, and its
 * directory and full name, so the MRU list and any never-saved folder are handled after close. A
 * priority command target answers parameter-list queries so that File Open and two device commands
 * can take an argument.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using SELDALOR.ActivationPkg;
using SELDALOR.Logger;
using SELDALOR.ShellInterop;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.ShellUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using EnvDTE;
using EnvDTE80;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;

namespace SELDALOR.Shell.CmdPackage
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
    /// register itself and its components with the shell. These attributes tell the pkgdef creation
    /// utility what data to put into .pkgdef file.
    /// </para>
    /// <para>
    /// To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VisualStudio.VsPackage" ...&gt; in .vsixmanifest file.
    /// </para>
    /// </remarks>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("VSPackage.ctmenu", 2)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    [Guid("86626be4-666a-4d75-9aef-ca04d82b3c61")]
    [ProvideOptionPage(typeof(SELDALOR.ShellInterop.CCWPreferencesDialog), "CCWApp", "CCWPreferences", 1000, 1001, true)]
    [ProvideProfile(typeof(SELDALOR.ShellInterop.CCWPreferencesDialog), "CCWApp", "CCWPreferences", 1000, 1001, true)]
    public sealed partial class CCW_Shell_CmdPackagePackage : Package,
        IVsShellPropertyEvents,
        IVsSolutionEvents,
        IVsSolutionLoadEvents,
        IDisposable
    {
        /// <summary>
        /// Created in the constructor. It carries open-solution errors to the Error List when a
        /// command ran from the command line, is cleared in OnBeforeOpenSolution before each open,
        /// and is disposed in Dispose(bool).
        /// </summary>
        private readonly Microsoft.VisualStudio.Shell.ErrorListProvider errorListProvider;
        private const string CCWTitleText = "Connected Components Workbench";
        private const string DESIGN_MODE = "Design";
        /// <summary>
        /// Both sample paths are joined to the common documents folder by string concatenation, not
        /// Path.Combine. Path.Combine treats a second argument that starts with a backslash as
        /// rooted and would drop the documents folder.
        /// </summary>
        private const string SampleProjectDefaultPath = @"\CCW\Samples\Fenlevio Automation\Sample Projects";
        private const string SampleodeDefaultPath = @"\CCW\Samples";
        //To avoid constant GUID dependency in this code with upgrade to VS2012 command ids is used explicitly with VS2010 GUIDS
        private const int CmdIdProjectSaveAs = 0x502d;
        /// <summary>
        /// Together with CmdIdProjectSaveAs, names the command whose AfterExecute event
        /// OnShellPropertyChange subscribes to, so the title bar is refreshed after Save As.
        /// </summary>
        private const string GuidZalveLiaVsxCmdSetString = "{B5E53A6B-E2A6-421B-B1A3-42ECB6CFE4D8}";

        /// <summary>
        /// Command group and id raised through DTE.Commands.Raise after File New, only when the
        /// dialog reports that a solution was created and the add-device option was checked.
        /// </summary>
        private const string AddDeviceCommandGuid = "{75772bb2-c0ab-4663-9d9c-c4c668788d47}";
        private const int AddDeviceCommandId = 0x104;

        /// <summary>
        /// Appended to the common program files folder to give the default release-notes folder
        /// when the registry value is absent.
        /// </summary>
        public const string HelpDirectory = @"\Fenlevio\Help";
        /// <summary>
        /// Name of the folder next to the solution file that OnSolutionPropertyChanged copies to
        /// the new location when the solution moves.
        /// </summary>
        public const string RevisionFolder = "Revisions";
        /// <summary>
        /// Cookie from AdviseShellPropertyChanges in Initialize. OnShellPropertyChange uses it to
        /// unadvise after the first end of the zombie state, then sets it to 0.
        /// </summary>
        private uint shellCookie;

        /// <summary>
        /// Captured by the field initializer on the thread that constructs the package.
        /// CloseSolutionAsync posts its close work to this context, so the work runs later on that
        /// thread and not inside the current callback.
        /// </summary>
        private System.Threading.SynchronizationContext uiContext = SynchronizationContext.Current;

        private delegate bool SolutionFolderRenamer(DirectoryInfo di, string newPath);

        //CCW Given URLs for reported menu item
        private enum WebBrowserMode { Internal, External }
        /// <summary>
        /// Addresses opened in the external browser by OnWebLinkClicked, one per Online Resources
        /// and Help &amp; Support command.
        /// </summary>
        private const string sUrlAcceleratorToolkits = "http://www.vendor.example/go/lit/ccws";
        private const string sUrlSampleCode = "http://www.vendor.example/go/scmicro800/";
        private const string sUrlKnowledgebase = "https://support.vendor.example/";
        private const string sUrlUserForum = "http://forums.vendor.example/hives/3234c16dea/summary";
        private const string sUrlDownloadCenter = "http://www.vendor.example/support/downloads.page?";

        /// <summary>
        /// Addresses for the Submit A Question commands; OnWebLinkClicked chooses one by command id
        /// inside the SubmitQuestion command set.
        /// </summary>
        private const string sUrlQuestionOnCCW = "https://support.vendor.example/app/ask?p=1761";
        private const string sUrlQuestionOnM800 = "https://support.vendor.example/app/ask?p=50,1449,1761";
        private const string sUrlQuestionOnPVC = "https://support.vendor.example/app/ask?p=27,623";
        private const string sUrlQuestionOnLowDrives = "https://support.vendor.example/app/ask?p=1437,127";
        private const string sUrlQuestionOnMedDrives = "https://support.vendor.example/app/ask?p=1437,256";

        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require
        /// any Visual Studio service because at this point the package object is created but
        /// not sited yet inside Visual Studio environment. The place to do all the other
        /// initialization is the Initialize method.
        /// </summary>
        ZalveLia.Acf.Core.Authoring.IAcfSolution m_Solution;
        /// <summary>
        /// One static logger shared by all instances, named after the declaring type found through
        /// reflection.
        /// </summary>
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Receives the cookie from AdviseSolutionEvents in Initialize.
        /// </summary>
        private uint m_uSolutionEventCookie;
        /// <summary>
        /// Stays null until the shell leaves its zombie state. Until then the query handlers treat
        /// the null as "no solution open" and disable Save and Close.
        /// </summary>
        private DTE m_ApplicationObject;
        /// <summary>
        /// The DTE CommandEvents objects are kept in fields because automation event sources stop
        /// raising events once they are garbage collected. A local variable would let the Exit,
        /// settings and Save As handlers go silent.
        /// </summary>
        private CommandEvents m_cmdEvents;
        private CommandEvents m_importExportSettingEvents;
        private CommandEvents _saveProjectAsEvent;
        /// <summary>
        /// Held in a field for the same reason as the command events. A non-null value also marks
        /// that OnBuildDone is already subscribed.
        /// </summary>
        private BuildEvents m_buildEvents;
        private const int FRAME_DOCKTYPE_MDI = 2;
        /// <summary>
        /// Set from fNewSolution in OnAfterOpenSolution and cleared in OnAfterCloseSolution.
        /// Together with m_bWasSolutionSaved it decides whether a closed solution goes to the MRU
        /// list or has its folder deleted.
        /// </summary>
        private bool m_bIsNewSolution;
        /// <summary>
        /// Copied from DTE Solution.Saved in OnBeforeCloseSolution, before the solution is gone,
        /// for use in OnAfterCloseSolution.
        /// </summary>
        private bool m_bWasSolutionSaved;
        /// <summary>
        /// Gates the recursive folder delete and the MRU removal for a new, unsaved solution.
        /// OnBeforeCloseProject clears it when any project's document is not dirty.
        /// </summary>
        private bool m_deleteSolution;
        /// <summary>
        /// Filled in OnBeforeCloseSolution, only for a new, unsaved solution, with the directory
        /// that OnAfterCloseSolution may delete.
        /// </summary>
        private string m_solutionDirectory;
        /// <summary>
        /// Path of the open solution. It is set on open, after Save As (Location change) and on
        /// Save, and cleared after close. OnBuildDone and the close handlers use it for MRU
        /// updates.
        /// </summary>
        private string m_solutionFullName;
        /// <summary>
        /// Created by InitializeFeatureMatrix once the DTE exists. Both update methods do nothing
        /// while it is null.
        /// </summary>
        private FeatureMatrix m_localFeatureMatrix;

        /// <summary>
        /// Native calls used by RunModuleProfileTool to bring an already running tool window to the
        /// front instead of starting a second copy.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Looks up the tool window by its GUID on each read, with no caching, and returns null
        /// before the DTE is available.
        /// </summary>
        private EnvDTE.Window ProjectOrganizerWindow
        {
            get
            {
                return m_ApplicationObject != null ? m_ApplicationObject.Windows.Item("{e8c766a4-a108-45ba-9eef-d893af7d438f}") : null;
            }
        }

        /// <summary>
        /// Runs before the package is sited, so it only stores a delegate and sets field defaults.
        /// The lambda captures this, so GetDialogPage is called only when the delegate is invoked
        /// later, after the package has services.
        /// </summary>
        public CCW_Shell_CmdPackagePackage()
        {
            // Set ccw preferences dialog getter delegate
            SELDALOR.ShellInterop.CCWPreferencesDialogUtility.GetPreferencesDialog = () =>
            {
                return (CCWPreferencesDialog)GetDialogPage(typeof(CCWPreferencesDialog));
            };

            m_bIsNewSolution = false;
            m_bWasSolutionSaved = false;
            m_solutionDirectory = string.Empty;
            m_solutionFullName = string.Empty;
            m_deleteSolution = false;
            // Passes the package as the service provider the Error List provider uses to reach the
            // task list.
            errorListProvider = new ErrorListProvider(this);
        }

        /////////////////////////////////////////////////////////////////////////////
        // Overriden Package Implementation
        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            // Must run first so that GetService below can reach the shell's services.
            base.Initialize();

            // Add our command handlers for menu (commands must exist in the .vsct file)
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            // If the menu command service is missing, no commands are added, but the shell and
            // solution event hooks below are still set up.
            if (null != mcs)
            {
                // Create the command for the File New menu item.
                CommandID menuCommandID = new CommandID(GuidList.guidCCW_Shell_FileMenuCmdSet, (int)PkgCmdIDList.cmdidFileNew);
                // Each command follows the same pattern: a CommandID from a command set GUID and
                // id, a handler, and for OleMenuCommand an optional BeforeQueryStatus that sets
                // Enabled or Visible each time the shell asks for status.
                OleMenuCommand commandService = new OleMenuCommand(new EventHandler(FileNewCallback), menuCommandID);
                // File New and File Open share QueryFileNewOpen, so the menu items and their
                // toolbar buttons are enabled and disabled together.
                commandService.BeforeQueryStatus += QueryFileNewOpen;
                mcs.AddCommand(commandService);

                // Add Open Menu
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_FileMenuCmdSet, (int)PkgCmdIDList.cmdidFileOpen);
                commandService = new OleMenuCommand(new EventHandler(FileOpenCallback), menuCommandID);
                commandService.BeforeQueryStatus += QueryFileNewOpen;
                mcs.AddCommand(commandService);

                // Add Close Menu
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_FileMenuCmdSet, (int)PkgCmdIDList.cmdidFileClose);
                commandService = new OleMenuCommand(new EventHandler(FileCloseCallback), menuCommandID);
                commandService.BeforeQueryStatus += QueryFileClose;
                mcs.AddCommand(commandService);

                // Add Save Menu
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_FileSaveCmdSet, (int)PkgCmdIDList.cmdidFileSave);
                commandService = new OleMenuCommand(new EventHandler(FileSaveCallback), menuCommandID);
                // Save uses QuerySaveButtonStatus for both the menu item and the toolbar button
                // below.
                commandService.BeforeQueryStatus += QuerySaveButtonStatus;
                mcs.AddCommand(commandService);

                //Add File New button 
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_StandardToolbarCmdSet, (int)PkgCmdIDList.cmdidFileNewToolbarButton);
                // The toolbar button reuses FileNewCallback, so clicking the button and choosing
                // the menu item behave the same.
                commandService = new OleMenuCommand(new EventHandler(FileNewCallback), menuCommandID);
                commandService.BeforeQueryStatus += QueryFileNewOpen;
                mcs.AddCommand(commandService);

                // Add File Open toolbar button
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_StandardToolbarCmdSet, (int)PkgCmdIDList.cmdidFileOpenToolbarButton);
                commandService = new OleMenuCommand(new EventHandler(FileOpenCallback), menuCommandID);
                commandService.BeforeQueryStatus += QueryFileNewOpen;
                mcs.AddCommand(commandService);

                // Add File Save toolbar button
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_StandardToolbarCmdSet, (int)PkgCmdIDList.cmdidFileSaveToolbarButton);
                commandService = new OleMenuCommand(new EventHandler(FileSaveCallback), menuCommandID);
                commandService.BeforeQueryStatus += QuerySaveButtonStatus;
                mcs.AddCommand(commandService);

                // Device Network Commissioning. 
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_DeviceNetNodeCommissioningCmdSet, (int)PkgCmdIDList.cmdidRunNodeComm);
                // No BeforeQueryStatus is attached to the tool-launcher commands, so their state
                // is not changed at run time by this package.
                commandService = new OleMenuCommand(new EventHandler(this.RunNodeCommProcess), menuCommandID);
                mcs.AddCommand(commandService);

                // Add Device Module Profiler Tool Menu
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_ModuleProfileToolCmdSet, (int)PkgCmdIDList.cmdidRunModuleProfileTool);
                commandService = new OleMenuCommand(new EventHandler(this.RunModuleProfileTool), menuCommandID);
                mcs.AddCommand(commandService);

                // Drive SD card utility. 
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_SdCardUtilityCmdSet, (int)PkgCmdIDList.cmdidDriveSdCardBrowser);
                commandService = new OleMenuCommand(new EventHandler(this.RunSdCardUtilityProcess), menuCommandID);
                mcs.AddCommand(commandService);

                // Help Menu Release Notes
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_ReleaseNotesCmdSet, (int)PkgCmdIDList.cmdidHelpMenuReleaseNotes);
                // A plain MenuCommand has no BeforeQueryStatus event. The web-link commands that
                // follow use it the same way and rely on OnWebLinkClicked to tell them apart by
                // GUID and id.
                MenuCommand relnotCommandService = new MenuCommand(new EventHandler(ReleaseNotesCallback), menuCommandID);
                mcs.AddCommand(relnotCommandService);

                // Accelerator Toolkit and sample code online resources
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_ToolkitSampleCmdSet, (int)PkgCmdIDList.cmdidOnlineResourcesMenuAcceleratorToolkits);
                // All web-link commands route to OnWebLinkClicked, which maps the command set GUID
                // and id to an address.
                relnotCommandService = new MenuCommand(new EventHandler(this.OnWebLinkClicked), menuCommandID);
                mcs.AddCommand(relnotCommandService);
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_SampleCodeCMDSet, (int)PkgCmdIDList.cmdOnlineResourcesSampleCode);
                relnotCommandService = new MenuCommand(new EventHandler(this.OnWebLinkClicked), menuCommandID);
                mcs.AddCommand(relnotCommandService);

                //Sample code projects
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_SampleCodeCMDSet, (int)PkgCmdIDList.cmdLocalSampleProjFolder);
                // Opens the local samples folder; there is no status handler, unlike the
                // sample-projects command below.
                commandService = new OleMenuCommand(new EventHandler(this.SampleCodeLocalFolderCallback), menuCommandID);
                mcs.AddCommand(commandService);

                // Help && Support
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_HelpSupportCmdSet, (int)PkgCmdIDList.cmdKnowledgeBase);
                relnotCommandService = new MenuCommand(new EventHandler(this.OnWebLinkClicked), menuCommandID);
                mcs.AddCommand(relnotCommandService);

                menuCommandID = new CommandID(GuidList.guidCCW_Shell_HelpSupportCmdSet, (int)PkgCmdIDList.cmdUserForum);
                relnotCommandService = new MenuCommand(new EventHandler(this.OnWebLinkClicked), menuCommandID);
                mcs.AddCommand(relnotCommandService);

                menuCommandID = new CommandID(GuidList.guidCCW_Shell_HelpSupportCmdSet, (int)PkgCmdIDList.cmdSoftwareDownloadCenter);
                relnotCommandService = new MenuCommand(new EventHandler(this.OnWebLinkClicked), menuCommandID);
                mcs.AddCommand(relnotCommandService);

                menuCommandID = new CommandID(GuidList.guidCCW_Shell_SubmitQuestionCmdSet, (int)PkgCmdIDList.cmdSubmitCCW);
                relnotCommandService = new MenuCommand(new EventHandler(this.OnWebLinkClicked), menuCommandID);
                mcs.AddCommand(relnotCommandService);

                menuCommandID = new CommandID(GuidList.guidCCW_Shell_SubmitQuestionCmdSet, (int)PkgCmdIDList.cmdSubmitM800);
                relnotCommandService = new MenuCommand(new EventHandler(this.OnWebLinkClicked), menuCommandID);
                mcs.AddCommand(relnotCommandService);

                menuCommandID = new CommandID(GuidList.guidCCW_Shell_SubmitQuestionCmdSet, (int)PkgCmdIDList.cmdSubmitPVC);
                relnotCommandService = new MenuCommand(new EventHandler(this.OnWebLinkClicked), menuCommandID);
                mcs.AddCommand(relnotCommandService);

                menuCommandID = new CommandID(GuidList.guidCCW_Shell_SubmitQuestionCmdSet, (int)PkgCmdIDList.cmdSubmitLowDrives);
                relnotCommandService = new MenuCommand(new EventHandler(this.OnWebLinkClicked), menuCommandID);
                mcs.AddCommand(relnotCommandService);

                menuCommandID = new CommandID(GuidList.guidCCW_Shell_SubmitQuestionCmdSet, (int)PkgCmdIDList.cmdSubmitMedDrives);
                relnotCommandService = new MenuCommand(new EventHandler(this.OnWebLinkClicked), menuCommandID);
                mcs.AddCommand(relnotCommandService);

                //Add Recent projects command
                menuCommandID = new CommandID(GuidList.guidCCW_Shell_FileRecentProjectsCmdSet, (int)PkgCmdIDList.cmdindSampleProjects);
                // Opens the sample projects folder in a file dialog. It is disabled during build,
                // debug and download by QuerySampleProjectOpen.
                commandService = new OleMenuCommand(new EventHandler(this.SampleProjectOpenCallback), menuCommandID);
                commandService.BeforeQueryStatus += QuerySampleProjectOpen;
                mcs.AddCommand(commandService);

                // Visible only in the developer edition and enabled only with at least one
                // project, per ArchiveProjectMenuQuery.
                menuCommandID = new CommandID(GuidList.GuidProjectVersionControlCmdSet, (int)PkgCmdIDList.ArchiveManager);
                commandService = new OleMenuCommand(new EventHandler(this.ArchiveManagerMenuInvoke), menuCommandID);
                commandService.BeforeQueryStatus += this.ArchiveProjectMenuQuery;
                mcs.AddCommand(commandService);

                menuCommandID = new CommandID(GuidList.GuidImportExportCmdSet, (int)PkgCmdIDList.cmdExportCcwProject);
                commandService = new OleMenuCommand(new EventHandler(this.ExportProjectrMenuInvoke), menuCommandID);
                commandService.BeforeQueryStatus += this.ExportProjectMenuQuery;
                mcs.AddCommand(commandService);

                // Import, unlike export, needs no open project; see ImportProjectMenuQuery.
                menuCommandID = new CommandID(GuidList.GuidImportExportCmdSet, (int)PkgCmdIDList.importCcwProject);
                commandService = new OleMenuCommand(new EventHandler(this.ImportProjectMenuInvoke), menuCommandID);
                commandService.BeforeQueryStatus += this.ImportProjectMenuQuery;
                mcs.AddCommand(commandService);

                // Lets the MRU helper add its own recent-projects commands to the same service.
                MRUItemsUtil.InitMRUMenu(mcs);
            }

            // Add an event handler to know when shell properties are changing.
            IVsShell shell = GetService(typeof(SVsShell)) as IVsShell;

            // Registers for shell property changes so that OnShellPropertyChange learns when the
            // zombie state ends and the DTE can be taken.
            if (shell != null)
                ErrorHandler.ThrowOnFailure(shell.AdviseShellPropertyChanges(this, out shellCookie));

            // The DTE and its event objects are filled in only by OnShellPropertyChange, so they
            // start out null here.
            m_ApplicationObject = null;
            m_cmdEvents = null;
            m_importExportSettingEvents = null;
            _saveProjectAsEvent = null;

            //register CCWpriority command target
            RegisterPriorityCommandTarget();

            //add interest in solution events
            IVsSolution solService = Package.GetGlobalService(typeof(IVsSolution)) as IVsSolution;
            // Registers the package as a solution event sink. IVsSolutionLoadEvents handlers such
            // as OnBeforeOpenSolution are also delivered through this registration.
            solService.AdviseSolutionEvents(this, out m_uSolutionEventCookie);
        }

        /// <summary>
        /// Adds the solution to the MRU list after a build or rebuild.
        /// </summary>
        private void OnBuildDone(vsBuildScope scope, vsBuildAction action)
        {
            // The full name is empty between a close and the next open, so no MRU entry is added
            // then.
            if (!string.IsNullOrEmpty(m_solutionFullName))
            {
                // Only Build and Rebuild All count; clean and deploy actions do not touch the MRU
                // list.
                if (action == vsBuildAction.vsBuildActionBuild
                || action == vsBuildAction.vsBuildActionRebuildAll)
                {
                    MRUItemsUtil.AddToMRUList(m_solutionFullName);
                }
            }
        }
 
        /// <summary>
        /// This function makes sure that the Save button in the toobar is disabled
        /// while no solution is open or test logic is running.
        /// </summary>
        private void QuerySaveButtonStatus(object sender, EventArgs e)
        {
            // Starts enabled, then disables when there is no DTE or no open solution. With a
            // solution open, the test-logic service decides; if that service is absent, the button
            // stays enabled.
            var menuCommand = sender as OleMenuCommand;
            menuCommand.Enabled = true;
            if (m_ApplicationObject == null)
            {
                menuCommand.Enabled = false;
            }
            else if (!m_ApplicationObject.Solution.IsOpen)
            {
                menuCommand.Enabled = false;
            }
            else
            {
                IRmdStatusQuerierService rmdStatusQuerierService = GetGlobalService(typeof(IRmdStatusQuerierService)) as IRmdStatusQuerierService;
                if (rmdStatusQuerierService != null)
                {
                    menuCommand.Enabled = !rmdStatusQuerierService.IsInTestLogic();
                }
            }
        }

        /// <summary>
        /// Shared by the File New and File Open menu items and toolbar buttons, and disabled while
        /// a build, debug session or download is in progress.
        /// </summary>
        private void QueryFileNewOpen(object sender, EventArgs e)
        {
            var menuCommand = sender as OleMenuCommand;
            if (menuCommand != null)
                menuCommand.Enabled = !SolutionItemsUtil.IsBuildingContext() &&
                                      !SolutionItemsUtil.IsDebugging() &&
                                      !SolutionItemsUtil.IsDownloading();
        }

        /// <summary>
        /// Needs an open solution. Unlike New and Open, debugging does not disable Close; only
        /// build and download do.
        /// </summary>
        private void QueryFileClose(object sender, EventArgs e)
        {
            var menuCommand = sender as OleMenuCommand;
            if (menuCommand != null)
            {
                if (m_ApplicationObject == null || !m_ApplicationObject.Solution.IsOpen)
                {
                    menuCommand.Enabled = false;
                    return;
                }

                menuCommand.Enabled = !SolutionItemsUtil.IsBuildingContext() &&
                                      !SolutionItemsUtil.IsDownloading();
            }
        }

        /// <summary>
        /// Same rule as File New and File Open: disabled while building, debugging or downloading.
        /// </summary>
        private void QuerySampleProjectOpen(object sender, EventArgs e)
        {
            var menuCommand = sender as OleMenuCommand;
            if (menuCommand == null)
                return;
            menuCommand.Enabled = !SolutionItemsUtil.IsBuildingContext() &&
                                  !SolutionItemsUtil.IsDebugging() &&
                                  !SolutionItemsUtil.IsDownloading();
        }

        /// <summary>
        /// this function to show the selected page in CCW Toolkit & S/W Sample Code
        /// under the same "Online Resource" menu.
        /// </summary>
        private void OnWebLinkClicked(object sender, EventArgs e)
        {
            // Stays empty when no GUID/id pair matches, and ShowWebPage then does nothing.
            string localCCWPageName = "";
            MenuCommand menuItem = sender as MenuCommand;
            if (menuItem == null)
                return;

            //Accelerator Toolkit
            if (menuItem.CommandID.Guid == GuidList.guidCCW_Shell_ToolkitSampleCmdSet)
            {
                if (menuItem.CommandID.ID == (int)PkgCmdIDList.cmdidOnlineResourcesMenuAcceleratorToolkits)
                    localCCWPageName = sUrlAcceleratorToolkits;
            }
            //Software sample
            if (menuItem.CommandID.Guid == GuidList.guidCCW_Shell_SampleCodeCMDSet)
            {
                if (menuItem.CommandID.ID == (int)PkgCmdIDList.cmdOnlineResourcesSampleCode)
                    localCCWPageName = sUrlSampleCode;
            }
            //======== Help & Support =============
            if (menuItem.CommandID.Guid == GuidList.guidCCW_Shell_HelpSupportCmdSet)
            {
                switch (menuItem.CommandID.ID)
                {
                    case (int)PkgCmdIDList.cmdKnowledgeBase:
                        localCCWPageName = sUrlKnowledgebase;
                        break;
                    case (int)PkgCmdIDList.cmdUserForum:
                        localCCWPageName = sUrlUserForum;
                        break;
                    case (int)PkgCmdIDList.cmdSoftwareDownloadCenter:
                        localCCWPageName = sUrlDownloadCenter;
                        break;
                }
            }
            //======= Submit A Question ============
            if (menuItem.CommandID.Guid == GuidList.guidCCW_Shell_SubmitQuestionCmdSet)
            {
                switch (menuItem.CommandID.ID)
                {
                    case (int)PkgCmdIDList.cmdSubmitCCW:
                        localCCWPageName = sUrlQuestionOnCCW;
                        break;
                    case (int)PkgCmdIDList.cmdSubmitM800:
                        localCCWPageName = sUrlQuestionOnM800;
                        break;
                    case (int)PkgCmdIDList.cmdSubmitPVC:
                        localCCWPageName = sUrlQuestionOnPVC;
                        break;
                    case (int)PkgCmdIDList.cmdSubmitLowDrives:
                        localCCWPageName = sUrlQuestionOnLowDrives;
                        break;
                    case (int)PkgCmdIDList.cmdSubmitMedDrives:
                        localCCWPageName = sUrlQuestionOnMedDrives;
                        break;
                }
            }

            // Web links always open in the external browser and never in the internal frame.
            ShowWebPage(localCCWPageName, WebBrowserMode.External);
        }

        /// <summary>
        /// Does nothing for an empty or malformed address. Internal mode opens an IDE browser
        /// frame; External mode hands the address to the operating system shell.
        /// </summary>
        private void ShowWebPage(string url, WebBrowserMode mode)
        {
            if (!string.IsNullOrEmpty(url))
            {
                // RelativeOrAbsolute also accepts the file URI that ReleaseNotesCallback builds,
                // as well as http and https addresses.
                if (Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute))
                {
                    if (mode == WebBrowserMode.Internal)
                    {
                        try
                        {
                            IVsWebBrowsingService webBrowsingService = GetService(typeof(SVsWebBrowsingService)) as IVsWebBrowsingService;

                            Guid ClsidWebBrowsingService = Guid.Empty;
                            // ForceNew opens a separate browser frame each time. WebURLOnly
                            // limits it to web addresses.
                            const UInt32 createFlags = (UInt32)(__VSWBNAVIGATEFLAGS.VSNWB_ForceNew |
                                                                __VSWBNAVIGATEFLAGS.VSNWB_WebURLOnly);
                            IVsWindowFrame ppFrame;
                            IVsWebBrowser ppWebBrowser;
                            ErrorHandler.ThrowOnFailure
                            (
                                webBrowsingService.CreateWebBrowser
                                (
                                    createFlags,
                                    ref ClsidWebBrowsingService,
                                    "",
                                    url,
                                    null,
                                    out ppWebBrowser,
                                    out ppFrame
                                )
                            );
                            // Docked as an MDI child and maximized before Show, so the page opens
                            // as a document that fills the document area.
                            ppFrame.SetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, VSFRAMEMODE.VSFM_MdiChild);
                            ppFrame.SetProperty((int)__VSFPROPID.VSFPROPID_WindowState, VSWINDOWSTATE.VSWS_Maximized);
                            ErrorHandler.ThrowOnFailure(ppFrame.Show());
                        }
                        catch (Exception ex)
                        {
                            // Logs the failure, then rethrows so the command handler's caller sees
                            // the exception.
                            logger_.ErrorFormat("ShowWebPage exception occurs: ", ex);
                            throw;
                        }
                    }
                    else
                    {
                        try
                        {
                            // Relies on shell execute, which Process.Start uses by default here,
                            // to open the address with its associated program.
                            System.Diagnostics.Process.Start(url);
                        }
                        catch (System.ComponentModel.Win32Exception ex)
                        {
                            // Codes 2 and 5 (marked as file not found and access denied) only
                            // produce a warning box. Any other Win32 error is logged and rethrown.
                            if (ex.NativeErrorCode == 2) //file not found.
                            {
                                System.Windows.Forms.MessageBox.Show(ex.Message+" "+url+".", CCWTitleText,
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Warning);
                            }
                            else if (ex.NativeErrorCode == 5) //access denied.
                            {
                                System.Windows.Forms.MessageBox.Show(String.Format(Core.Globalization.ShellRes.CmdPackageNoPermissionReadFileMessage, ex.Message , url), CCWTitleText,
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Warning);
                            }
                            else
                            {
                                logger_.ErrorFormat("ShowWebPage Win32 exception occurs:", ex);
                                throw;
                            }
                        }
                        catch (Exception ex)
                        {
                            logger_.ErrorFormat("ShowWebPage exception occurs: ", ex);
                            throw;
                        }
                    }
                }
            }
        }

        private void ReleaseNotesCallback(object sender, EventArgs e)
        {
            //default if key is not present.
            object pathObject = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + HelpDirectory;

            RegistryKey regKey = null;
            string subKey = @"SOFTWARE\Fenlevio Automation\Common\Help";
            // OpenSubKey returns null when the key does not exist, so the default path is kept.
            // The using block closes the key afterwards.
            using (regKey = Registry.LocalMachine.OpenSubKey(subKey, false))
            {
                if (regKey != null)
                {
                    // The second argument is returned when the value name is missing, so the
                    // fallback path survives a key with no value.
                    pathObject = regKey.GetValue("CCWINSTALLDIR", pathObject);
                }
            }

            // The registry returns an object, so it is converted to text before the file name is
            // combined with it.
            string path = pathObject.ToString();

            if (!string.IsNullOrEmpty(path))
            {
                // The two-letter language code of the UI culture is upper-cased; en-US gives "EN".
                path = System.IO.Path.Combine(path, "CC-RN001_-" + System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper() + "-P.pdf");
                ShowWebPage(new Uri(path).AbsoluteUri, WebBrowserMode.External);
            }
        }
        

        /// <summary>
        /// Cancel the exit if the user cancels closing the solution and log error message.
        /// </summary>
        private void CaptureExitEvents_BeforeExecute(string guid, int id, object customIn, object customOut, ref bool cancelDefault)
        {
            // Another handler has already cancelled the exit, so nothing more is needed.
            if (cancelDefault)
            {
                return;
            }
            //If solution is open then attempt to close it.
            if (SolutionItemsUtil.IsSolutionOpen())
            {
                //CloseSolutionPromptSaveIfDirty returns HRESULT and it is asynchronous in 
                //nature so it may fail to close the solution. We can't add code to wait till 
                //command is executed because it is an UI thread. If the user aborts the
                //close then we cancel the default Close operation.
                int hr = SolutionItemsUtil.CloseSolutionPromptSaveIfDirty();
                // E_ABORT means the user cancelled the save prompt. Setting cancelDefault stops
                // the IDE from exiting.
                if (hr == VSConstants.E_ABORT)
                {
                    cancelDefault = true;
                }
                else if (hr != VSConstants.S_OK)
                {
                    // Any other failure is reported, but cancelDefault stays false, so the exit
                    // goes ahead.
                    logger_.ErrorFormat("Not able to close solution, VSConstants value :{0}", hr.ToString());
                    System.Windows.Forms.MessageBox.Show(Core.Globalization.ShellRes.CmdPackageFailedToCloseProjectMessage, CCWTitleText,
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            else
            {
                //when no solution is loaded then bring up PO window to center.
                ActivatePOWindow();
            }
        }


        /// <summary>
        /// Caption Import and Export Settings event to refresh the button icons
        /// since Icon skin is based on profile.
        /// </summary>
        private void CaptureImportandExportSettingsEvents_AfterExecute(string guid, int id, object customIn, object customOut)
        {
            // Runs after the import/export settings command has finished, so the icons are redrawn
            // for the newly applied profile.
            IRmdStatusQuerierService rmdStatusQuerierService = GetGlobalService(typeof(IRmdStatusQuerierService)) as IRmdStatusQuerierService;
            if (rmdStatusQuerierService != null)
            {
                rmdStatusQuerierService.RefreshButtonIcons();
            }
        }
        private void SaveProjectAsEvent_AfterExecute(string guid, int id, object customIn, object customOut)
        {
            // After Save As the solution name may differ, so the title bar text is rebuilt.
            TorvaZa.ConnectedComponentsWorkbench.ShellUtilities.ShellUtilities.UpdateTitlebarText();
        }
        /// <summary>
        /// This function is the callback used to execute a command when the a menu item is clicked.
        /// See the Initialize method to see how the menu item is associated to this function using
        /// the OleMenuCommandService service and the MenuCommand class.
        /// </summary>
        private void FileNewCallback(object sender, EventArgs e)
        {
            // Shows the create-project dialog modally. Only when it returns true, reports a
            // created solution and has add-device checked is the add-device command raised. Any
            // exception is logged and not rethrown.
            try
            {
                var viewModel = new SELDALOR.Shell.CmdPackage.NewProject.ViewModel.CreateProjectViewModel();
                var viewWindow =
                    new SELDALOR.Shell.CmdPackage.NewProject.View.CreateProjectWindow(viewModel);


                var interopHelper = new WindowInteropHelper(viewWindow);
                // Makes the IDE main window the owner, so the modal dialog stays above the IDE.
                interopHelper.Owner = MainWindowWrapper.GetMainWindow().Handle;
                // A null result counts the same as cancel, because the check needs HasValue and
                // true.
                bool? result = viewWindow.ShowModal();
                if (result.HasValue && result.Value &&
                    viewModel.IsSolutionCreated &&
                    viewModel.IsAddDeviceChecked)
                {
                    var dte = (DTE)GetGlobalService(typeof(DTE));
                    if (dte == null)
                        return;

                    // Commands.Raise takes its in and out arguments by reference, so empty locals
                    // are passed.
                    object customIn = null;
                    object customOut = null; 
                    dte.Commands.Raise(AddDeviceCommandGuid, AddDeviceCommandId, ref customIn, ref customOut);
                }
            }
            catch (Exception ex)
            {
                logger_.ErrorFormat("CCW.Shell.CmdPackage.FileNewCallback: Unexpected Exception", ex);
            }
        }

        private void SampleCodeLocalFolderCallback(object sender, EventArgs e)
        {
            // Opens the common documents samples folder through the shell, with no existence
            // check, unlike SampleProjectOpenCallback.
            System.Diagnostics.Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + SampleodeDefaultPath);
        }

        private void SampleProjectOpenCallback(object sender, EventArgs e)
        {
            string sampleProjectPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + SampleProjectDefaultPath;
            // A missing folder produces a warning and stops before any file dialog appears.
            if (!Directory.Exists(sampleProjectPath))
            {
                CCWMessageBox.Show(Core.Globalization.ShellRes.CmdPackageSampleProjectNotFoundMessage, CCWTitleText,
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            OpenSpecificProject(sampleProjectPath);
        }

        /// <summary>
        /// Procedure that implements the File Open standard dialog.  Used by the menu and toolbar context.
        /// </summary>
        private void OpenSpecificProject(string solutionPath)
        {
            // Shows a .ccwsln file dialog starting in the given folder. On OK it closes the
            // current solution, opens the chosen file and adds it to the MRU list; open failures
            // and exceptions are shown to the user.
            if (string.IsNullOrWhiteSpace(solutionPath))
            {
                return;
            }

            // ShowDialog the file dialog as expected, but with default directory and file type changed.
            var dialog = new System.Windows.Forms.OpenFileDialog
            {
                InitialDirectory = solutionPath,
                Filter = string.Format(Core.Globalization.ShellRes.CmdPackageFileOpenandSaveFilterCaption, "CCW", "(*.ccwsln)|*.ccwsln"),
                FilterIndex = 1
            };

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    string SolutionToOpen = dialog.FileName;

                    IVsSolution solution = GetService(typeof(SVsSolution)) as IVsSolution;
                    // A false return means the user aborted the save prompt, so the current
                    // solution stays open and the chosen file is not opened.
                    if (!CloseSolutionIfOpen())
                    {
                        return;
                    }
                    // Only S_OK counts as success; any other HRESULT produces the open-error
                    // message and no MRU entry.
                    if (solution.OpenSolutionFile(0, SolutionToOpen) != VSConstants.S_OK)
                    {
                        System.Windows.Forms.MessageBox.Show(Core.Globalization.ShellRes.CmdPackageFileOpenErrorMessage, CCWTitleText,
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
                        MRUItemsUtil.AddToMRUList(SolutionToOpen);
                    }
                }
                catch (Exception ex)
                {
                    logger_.ErrorFormat("File open Call back failure", ex);
                    System.Windows.Forms.MessageBox.Show(Core.Globalization.ShellRes.CmdPackageFileOpenandSaveErrorMessage + " " + ex.Message, CCWTitleText,
                                            System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Opens a solution by path without a dialog, for command-line use. Failures are only
        /// logged, with no message boxes, and the MRU list is updated on success.
        /// </summary>
        private void OpenProject(string solutionFilename)
        {
            if (string.IsNullOrWhiteSpace(solutionFilename))
            {
                return;
            }

            try
            {
                string solutionToOpen = solutionFilename;
                IVsSolution solution = GetService(typeof(SVsSolution)) as IVsSolution;
                // Closing happens before the null check on the service, so the current solution
                // may be closed even if the open cannot proceed.
                if (!CloseSolutionIfOpen())
                {
                    return;
                }
                if (solution != null)
                {
                    if (solution.OpenSolutionFile(0, solutionToOpen) != VSConstants.S_OK)
                    {
                        logger_.Error(Core.Globalization.ShellRes.CmdPackageFileOpenErrorMessage);
                    }
                    else
                    {
                        MRUItemsUtil.AddToMRUList(solutionToOpen);
                    }
                }
            }
            catch (Exception ex)
            {
                logger_.ErrorFormat("File open Call back failure", ex);
            }
        }

        /// <summary>
        /// This function is the callback used to execute a command when the a menu item is clicked.
        /// See the Initialize method to see how the menu item is associated to this function using
        /// the OleMenuCommandService service and the MenuCommand class.
        /// </summary>
        private void FileOpenCallback(object sender, EventArgs e)
        {
            // An argument arrives in InValue when File Open is run with a parameter. The priority
            // command target's parameter-list answer is what makes the shell accept one.
            OleMenuCmdEventArgs eventArgs = e as OleMenuCmdEventArgs;
            string arg = (eventArgs != null && eventArgs.InValue != null) ? eventArgs.InValue.ToString() : null;

            if (string.IsNullOrWhiteSpace(arg))
            {
                // Set before opening because OnAfterOpenSolution fires during the open and reads
                // this flag to choose between message boxes and the Error List.
                DteCommandLineFlags.IsCommandExecutedFromCommandLine = false;
                OpenSpecificProject(AppRegUtils.DefaultOpenFolder);
            }
            else
            {
                DteCommandLineFlags.IsCommandExecutedFromCommandLine = true;
                OpenProject(arg);
            }
        }
        
        private void FileCloseCallback(object sender, EventArgs e)
        {
            // The result is ignored; an aborted close simply leaves the solution open.
            CloseSolutionIfOpen();
        }
       /// <summary>
        /// this function is the callback used to execute a command when the a menu item is clicked.
        /// See the Initialize method to see how the menu item is associated to this function using
        /// the OleMenuCommandService service and the MenuCommand class.
        /// </summary>
        private void FileSaveCallback(object sender, EventArgs e)
        {
            // Solution here is the DTE solution object; the line below reads the package's own
            // Solution property.
            if (m_ApplicationObject.Solution == null)
                return;

            // The name comes from the authoring solution service, is recorded in the MRU list and
            // is then used as the save target.
            m_solutionFullName = Solution.FullName as string;
            MRUItemsUtil.AddToMRUList(m_solutionFullName);

            bool solutionOpen = m_ApplicationObject.Solution.IsOpen;
            bool solutionDirty = SolutionItemsUtil.CheckForDirty();

            // Returns only when the solution is both closed and clean; an open solution is always
            // saved.
            if (!solutionOpen && !solutionDirty)
                return;
            
            SolutionItemsUtil.SaveToPath(m_solutionFullName); 
        }
        /// <summary>
        /// Close the Solution. Since this is an async 
        /// function now capture its return value and log error.
        /// </summary>
        /// 
        /// <returns>
        /// </returns>

        private bool CloseSolutionIfOpen()
        {
            // Returns false only when the user aborts the save prompt. Returns true when nothing
            // was open, when the close succeeded, and when it failed after showing an error.
            // Unexpected exceptions are logged and rethrown.
            try
            {
                 if (SolutionItemsUtil.IsSolutionOpen())
                  {
                      // The path is read before closing so it is still at hand for the MRU update
                      // afterwards.
                      string couldCloseLastFile = Solution.FullName;
                      int result = SolutionItemsUtil.CloseSolutionPromptSaveIfDirty();
                      if (result == VSConstants.S_OK)
                      {
                          // Only a solution that exists on disk is added, so a new solution that
                          // was discarded without saving stays out of the MRU list.
                          if (new FileInfo(couldCloseLastFile).Exists)
                          {
                              MRUItemsUtil.AddToMRUList(couldCloseLastFile);
                          }
                      }
                      else if (result == VSConstants.E_ABORT)
                      {
                          return false;
                      }
                      else 
                      {
                          logger_.ErrorFormat("Not able to close solution, VSConstants value :{0}", result.ToString());
                          System.Windows.Forms.MessageBox.Show(Core.Globalization.ShellRes.CmdPackageFailedToCloseProjectMessage, CCWTitleText,
                                              System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Error);
                      }
                  }
            }
            catch (Exception ex)
            {
                logger_.ErrorFormat("CCW.Shell.CmdPackage.CloseSolutionIfOpen: Unexpected Exception", ex);
                throw;
            }
            return true;
        }

        #region Imprt Export Projects
        /// <summary>
        /// This function shows the Archive Manager window
        /// </summary>
        private void ArchiveManagerMenuInvoke(object sender, EventArgs e)
        {
            // Shows the archive manager window; its visibility and enabled state come from
            // ArchiveProjectMenuQuery.
            SELDALOR.Shell.CmdPackage.ArchiveManager.View.ArchiveManagerCreator.ShowArchiveManagerWindow();
        }

        /// <summary>
        /// This Function is used to perform tasks before Archive Manager Menu is displayed
        /// </summary>
        private void ArchiveProjectMenuQuery(object sender, EventArgs e)
        {
            // Visible only for a developer edition install. Enabled only with at least one project
            // and no build, debug or download in progress.
            var menuCommand = sender as OleMenuCommand;
            if (menuCommand == null)
                return;
            menuCommand.Visible = SELDALOR.ActivationPkg.FeatureMatrix.IsDeveloperEditionInstall;
            menuCommand.Enabled = SolutionItemsUtil.GetProjectCount() >= 1 &&
                                  !SolutionItemsUtil.IsBuildingContext() &&
                                  !SolutionItemsUtil.IsDebugging() &&
                                  !SolutionItemsUtil.IsDownloading();
        }
        /// <summary>
        /// This function calls the Export Logic of Archive Manager
        /// </summary>
        private void ExportProjectrMenuInvoke(object sender, EventArgs e)
        {
            SELDALOR.Shell.CmdPackage.ArchiveManager.View.ArchiveManagerCreator.ExecuteExportOperation();
        }

        /// <summary>
        /// This Function is used to perform tasks before Project Export Menu is displayed
        /// </summary>
        private void ExportProjectMenuQuery(object sender, EventArgs e)
        {
            // Always visible. It needs at least one project and no build, debug or download, the
            // same enabled rule as the archive manager.
            var menuCommand = sender as OleMenuCommand;
            if (menuCommand == null)
                return;

            menuCommand.Visible = true;
            menuCommand.Enabled = SolutionItemsUtil.GetProjectCount() >= 1 &&
                                  !SolutionItemsUtil.IsBuildingContext() &&
                                  !SolutionItemsUtil.IsDebugging() &&
                                  !SolutionItemsUtil.IsDownloading();
        }

        /// <summary>
        /// This function calls the Import Logic of Archive Manager
        /// </summary>
        private void ImportProjectMenuInvoke(object sender, EventArgs e)
        {
            SELDALOR.Shell.CmdPackage.ArchiveManager.View.ArchiveManagerCreator.ExecuteImportOperation();
        }

        /// <summary>
        /// This Function is used to perform tasks before Project Import Menu is displayed
        /// </summary>
        private void ImportProjectMenuQuery(object sender, EventArgs e)
        {
            // Import can create a project from nothing, so it needs no project count, only the
            // absence of build, debug and download.
            var menuCommand = sender as OleMenuCommand;
            if (menuCommand == null)
                return;
            menuCommand.Visible = true;
            menuCommand.Enabled =
                                  !SolutionItemsUtil.IsBuildingContext() &&
                                  !SolutionItemsUtil.IsDebugging() &&
                                  !SolutionItemsUtil.IsDownloading();
        }
        #endregion
        #endregion

        #region IVsSolutionEvents Implementation
        /// <summary>
        /// Acts on the state captured in OnBeforeCloseSolution. A new solution that was saved goes
        /// to the MRU list. A new unsaved one has its folder deleted and its MRU entry removed when
        /// m_deleteSolution is set. The state is then reset and the UI and access are restored.
        /// </summary>
        public int OnAfterCloseSolution(object pUnkReserved)
        {
            // if the solution was opened due to File>New operation
            // then the user must have chosen not to save without ever
            // saving it so it needs to be deleted thus cleaning up the 
            // solution directory and the MRU list
            if (m_bIsNewSolution)
            {
                if (m_bWasSolutionSaved)
                {
                    if (!string.IsNullOrEmpty(m_solutionFullName))
                    {
                        MRUItemsUtil.AddToMRUList(m_solutionFullName);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(m_solutionDirectory) &&
                        m_deleteSolution)
                    {
                        DirectoryInfo di = new DirectoryInfo(m_solutionDirectory);
                        if (di.Exists)
                        {
                            try
                            {
                                // Deletes recursively. A failure is logged and rethrown to the
                                // shell, and in that case the state reset below does not run.
                                di.Delete(true);
                            }
                            catch (Exception ex)
                            {
                                logger_.ErrorFormat("CCW.Shell.CmdPackage.OnAfterCloseSolution: Exception while deleting solution files", ex);
                                throw;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(m_solutionFullName) && m_deleteSolution)
                    {
                        MRUItemsUtil.RemoveFromMruList(m_solutionFullName);
                    }
                }
            }

            // Clears the per-solution state so the next open starts fresh; m_deleteSolution is set
            // elsewhere.
            m_bIsNewSolution = false;
            m_bWasSolutionSaved = false;
            m_solutionDirectory = string.Empty;
            m_solutionFullName = string.Empty;

            ActivatePOWindow();
            // Restricts the feature matrix again now that no project is loaded.
            InitFeatureMatrixAccessState();
            TorvaZa.ConnectedComponentsWorkbench.ShellUtilities.ShellUtilities.UpdateTitlebarText();
            // Ends the access taken by Permission.RequestSlnAccess in OnBeforeOpenSolution or
            // after a Location change.
            Permission.ReleaseSlnAccess();
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Loading a project may add or remove a debuggable project, so the feature matrix access
        /// is recomputed.
        /// </summary>
        public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
        {
            UpdateFeatureMatrixAccessState();
            return VSConstants.S_OK;
        }

        public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            UpdateFeatureMatrixAccessState();
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Records whether the solution is new and its path, hooks Location changes and build
        /// completion, and refreshes the feature matrix, title and Project Organizer. It then
        /// checks access and unsupported devices, reporting through a message box or the Error List
        /// depending on whether File Open ran from the command line.
        /// </summary>
        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            // A non-zero fNewSolution marks a solution created by File New, which may be deleted
            // after close if it was never saved.
            m_bIsNewSolution = (fNewSolution == 0 ? false : true);
            m_solutionFullName = Solution.FullName as string;
            SubscribeSolutionPropertyChanged();
            SubscribeOnBuildDoneEvent();
            UpdateFeatureMatrixAccessState();
            TorvaZa.ConnectedComponentsWorkbench.ShellUtilities.ShellUtilities.UpdateTitlebarText();

            ActivatePOWindow();

            // HaveSlnAccess reflects the request made in OnBeforeOpenSolution for this file.
            if (!Permission.HaveSlnAccess)
            {
                string errMessage = string.Format(Core.Globalization.ShellRes.CmdPackageOpenSolutionErrorMessage, m_solutionFullName);

                if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
                {
                    System.Windows.Forms.MessageBox.Show(errMessage, CCWTitleText,
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    ErrorListWindowUtility.AddError(errorListProvider, TaskErrorCategory.Error, TaskCategory.All, errMessage);
                }

                // The close is posted rather than run here, so it happens after this notification
                // returns. The unsupported-device check below still runs for this solution.
                CloseSolutionAsync();
            }

            // Returns an empty string when every device is supported; otherwise the text is
            // inserted into the warning.
            string error = SolutionItemsUtil.CheckForUnsupportedDevices();
            if(!string.IsNullOrEmpty(error))
            {
                string warningMessage = string.Format(Core.Globalization.ShellRes.UnsupportedDeviceWarningMessage, error);

                if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
                {
                    CCWMessageBox.ShowWarning(warningMessage, Core.Globalization.ShellRes.ConnectedComponentsCaption);
                }
                else
                {
                    ErrorListWindowUtility.AddError(errorListProvider, TaskErrorCategory.Error, TaskCategory.All, warningMessage);
                }
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Walks every project. A project whose document is not dirty clears m_deleteSolution. If
        /// the project being closed is the matched CAM type, the feature matrix is restricted
        /// again.
        /// </summary>
        public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
        {
            if (Solution != null)
            {
                foreach (var project in Solution.Projects)
                {
                    // Identifies the CAM type by comparing its full type name as a string. A null
                    // CamProject yields null and so compares false.
                    bool isMicroCam = (project.CamProject?.GetType().ToString() == "SELDALOR.Micro800CamLibrary.Micro800CamLibrary");

                    // If there is no unsaved data
                    if (!project.CamProject.Document.IsDirty)
                    {
                        m_deleteSolution = false;
                    }

                    // Only a project of that type whose hierarchy Utility.CompareIVsHierarchyNodes
                    // matches against the one being closed resets access.
                    if (isMicroCam &&
                        Utility.CompareIVsHierarchyNodes(pHierarchy, project.Hierarchy as IVsHierarchy))
                    {
                        InitFeatureMatrixAccessState();
                    }
                }
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Runs while the solution still exists. It saves the Saved flag, unhooks Location changes
        /// and, for a new unsaved solution, records its directory so that OnAfterCloseSolution can
        /// delete it.
        /// </summary>
        public int OnBeforeCloseSolution(object pUnkReserved)
        {
            m_bWasSolutionSaved = m_ApplicationObject.Solution.Saved;

            UnsubscribeSolutionPropertyChanged();

            IVsSolution solutionService = Package.GetGlobalService(typeof(IVsSolution)) as IVsSolution;
            if (m_bIsNewSolution && !m_bWasSolutionSaved)
            {
                object pvar;
                // The property comes back as an object; as string leaves null if it is not a
                // string.
                solutionService.GetProperty((int)__VSPROPID.VSPROPID_SolutionDirectory, out pvar);
                m_solutionDirectory = pvar as string;
            }

            return VSConstants.S_OK;
        }


        /// <summary>
        /// The remaining IVsSolutionEvents handlers only return S_OK. The query handlers leave
        /// pfCancel untouched, so this package never vetoes a close or unload.
        /// </summary>
        public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Hooked in OnAfterOpenSolution and unhooked in OnBeforeCloseSolution, so a handler is
        /// attached only while a solution is open.
        /// </summary>
        private void SubscribeSolutionPropertyChanged()
        {
            Solution.PropertyChanged += new PropertyChangedEventHandler(OnSolutionPropertyChanged);
        }

        private void UnsubscribeSolutionPropertyChanged()
        {
            // Removal works with a new delegate instance because delegates compare equal by target
            // and method.
            Solution.PropertyChanged -= new PropertyChangedEventHandler(OnSolutionPropertyChanged);
        }

        /// <summary>
        /// A Location change means the solution file has moved. At this point m_solutionFullName
        /// still holds the old path while Solution.FullName holds the new one. Example: moving from
        /// C:\A\P.ccwsln to C:\B\P.ccwsln copies C:\A\Revisions to C:\B\Revisions. Then the name,
        /// access and MRU entry follow the new path.
        /// </summary>
        private void OnSolutionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Location")
            {
                try
                {
                    string directoryPath = Path.GetDirectoryName(m_solutionFullName);
                    // GetDirectoryName returns null or empty for a root or a bare file name, and
                    // there is no source folder to copy then.
                    if (directoryPath != null && !string.Empty.Equals(directoryPath))
                    {
                        string sourceDirectory = Path.Combine(directoryPath, RevisionFolder);
                        if (Directory.Exists(sourceDirectory))
                        {
                            TorvaZa.ConnectedComponentsWorkbench.Utilities.IO.DirectoryCopy(sourceDirectory, Path.Combine(Path.GetDirectoryName(Solution.FullName), RevisionFolder), true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A copy failure is only logged, so the name, access and MRU updates below
                    // still happen.
                    logger_.Error(ex.Message);
                }

                m_solutionFullName = Solution.FullName as string;
                Permission.RequestSlnAccess(m_solutionFullName);
                MRUItemsUtil.AddToMRUList(m_solutionFullName);
            }
        }

        /// <summary>
        /// True as soon as any project's CAM object has the matched full type name; false with no
        /// solution service or no such project.
        /// </summary>
        private bool CheckForDebuggableProject()
        {
            if (Solution == null)
                return false;

            foreach (var project in Solution.Projects)
            {
                if (project.CamProject?.GetType().ToString() == "SELDALOR.Micro800CamLibrary.Micro800CamLibrary")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fetched lazily from the global service and cached once non-null. A missing service
        /// returns null and is asked for again on the next read.
        /// </summary>
        private ZalveLia.Acf.Core.Authoring.IAcfSolution Solution
        {
            get
            {
                if (m_Solution == null)
                {
                    var solut = Package.GetGlobalService(typeof(ZalveLia.Acf.Core.Authoring.IAcfSolution));
                    m_Solution = (solut as ZalveLia.Acf.Core.Authoring.IAcfSolution);
                }

                return m_Solution;
            }
        }
        #endregion IVsSolutionEvents Implementation

        private void InitializeFeatureMatrix()
        {
            m_localFeatureMatrix = new FeatureMatrix();
            // Called once the DTE is available; the DTE object is cast to DTE2 for the matrix's
            // Init.
            m_localFeatureMatrix.Init((DTE2)m_ApplicationObject);

            // Initially, the solution explorer menu and main menu item will be grayed out
            m_localFeatureMatrix.DisableAccessForStandard();

            UpdateFeatureMatrixAccessState();
        }
        /// <summary>
        /// Does nothing before the matrix exists. Otherwise it removes all constraints when a
        /// debuggable project is loaded and disables access when none is.
        /// </summary>
        private void UpdateFeatureMatrixAccessState()
        {
            if (m_localFeatureMatrix == null)
                return;

            if (CheckForDebuggableProject())
            {
                m_localFeatureMatrix.RemoveAccessConstraints();
            }
            else
            {
                m_localFeatureMatrix.DisableAccess();
            }
        }

        /// <summary>
        /// Resets the matrix to disabled after a close, with no project scan.
        /// </summary>
        private void InitFeatureMatrixAccessState()
        {
            if (m_localFeatureMatrix != null)
            {
                m_localFeatureMatrix.DisableAccess();
            }
        }
        /// <summary>
        /// Brings the Project Organizer tool window forward. The property is read twice, which
        /// means two window lookups.
        /// </summary>
        private void ActivatePOWindow()
        {
            if (ProjectOrganizerWindow != null)
            {
                ProjectOrganizerWindow.Activate();
            }
        }

        #region IVsShellPropertyEvents Implementation
        /// <summary>
        /// Once the shell leaves its zombie state the DTE is taken, the exit, import/export
        /// settings and project Save As commands are hooked and the feature matrix is set up.
        /// </summary>
        public int OnShellPropertyChange(int propid, object var)
        {
            // Acts only when the zombie property turns false, meaning the shell is fully started.
            // The cast to bool runs only when propid matches. Unadvising makes this setup a
            // one-time step.
            if (propid == (int)__VSSPROPID.VSSPROPID_Zombie && !(bool)var)
            {
                IVsShell shell = GetService(typeof(SVsShell)) as IVsShell;
                if (shell != null)
                    ErrorHandler.ThrowOnFailure(shell.UnadviseShellPropertyChanges(shellCookie));
                shellCookie = 0;

                m_ApplicationObject = GetService(typeof(DTE)) as DTE;
                if (m_ApplicationObject != null)
                {
                    // "B" formats the GUID with braces, the string form get_CommandEvents expects;
                    // this event source covers only the Exit command of the standard command set.
                    string std97 = typeof(VSConstants.VSStd97CmdID).GUID.ToString("B");
                    m_cmdEvents = m_ApplicationObject.Events.get_CommandEvents(std97, (int)VSConstants.VSStd97CmdID.Exit);
                    m_cmdEvents.BeforeExecute += CaptureExitEvents_BeforeExecute;
                    // Watches the settings import/export command so that icons can be refreshed
                    // after a profile change.
                    m_importExportSettingEvents = m_ApplicationObject.Events.get_CommandEvents(typeof(VSConstants.VSStd2KCmdID).GUID.ToString("B"), (int)VSConstants.VSStd2KCmdID.ManageUserSettings);
                    m_importExportSettingEvents.AfterExecute += CaptureImportandExportSettingsEvents_AfterExecute;
                    _saveProjectAsEvent = m_ApplicationObject.Events.get_CommandEvents(GuidZalveLiaVsxCmdSetString, CmdIdProjectSaveAs);
                    _saveProjectAsEvent.AfterExecute += SaveProjectAsEvent_AfterExecute;
                    // The feature matrix needs the DTE, so it is built only here, after the DTE
                    // was obtained.
                    InitializeFeatureMatrix();
                }
            }
            return VSConstants.S_OK;
        }

        private void SubscribeOnBuildDoneEvent()
        {
            // Needs the DTE. Once m_buildEvents is set, later solution opens add no second
            // OnBuildDone handler.
            if (m_ApplicationObject == null || m_buildEvents != null)
                return;
            m_buildEvents = m_ApplicationObject.Events.BuildEvents;
            m_buildEvents.OnBuildDone += OnBuildDone;
        }

        /// <summary>
        /// Registered with priority, so it sees commands before normal routing. It supplies the
        /// menu text for BuildSel and answers parameter-list queries for File Open and the
        /// find-port and online-connect commands. Everything else returns NOTSUPPORTED and
        /// continues down the usual route.
        /// </summary>
        private class PriorityCommandTarget : IOleCommandTarget
        {
            public int QueryStatus(ref System.Guid guidGroup, uint nCmdId, OLECMD[] oleCmd, IntPtr oleText)
            {
                int hr = Microsoft.VisualStudio.VSConstants.S_OK;

                // hr starts each pass as NOTSUPPORTED and the loop stops once hr is negative. In
                // practice only the first entry is checked, and the result is S_OK only when that
                // entry is BuildSel asking for its name.
                for (uint i = 0; (i < oleCmd.Length) && (hr >= 0); i++)
                {
                    hr = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
                    if (guidGroup == typeof(Microsoft.VisualStudio.VSConstants.VSStd97CmdID).GUID)
                    {
                        if ((oleCmd[i].cmdID == (uint)Microsoft.VisualStudio.VSConstants.VSStd97CmdID.BuildSel) &&
                            (System.IntPtr.Zero != oleText))
                        {
                            // Copies the native text header to read the caller's buffer size
                            // (cwBuf) and the kind of text requested (cmdtextf).
                            OLECMDTEXT oleCmdText = (OLECMDTEXT)Marshal.PtrToStructure(oleText, typeof(OLECMDTEXT));
                            if (oleCmdText.cmdtextf == (uint)OLECMDTEXTF.OLECMDTEXTF_NAME)
                            {
                                // Write the name of the command to the caller's buffer.
                                // Unicode characters are used.
                                char[] menuItemName = SELDALOR.Core.Globalization.ShellRes.CmdPackageMenuItemTextBuild.ToCharArray();
                                // Field offsets within the native struct are used to write
                                // straight into the caller's memory; the managed copy above is
                                // only for reading.
                                IntPtr pText = Marshal.OffsetOf(typeof(OLECMDTEXT), "rgwz");
                                IntPtr pActual = Marshal.OffsetOf(typeof(OLECMDTEXT), "cwActual");
                                // One slot is kept for the terminator. Example: with cwBuf 6 and a
                                // 14-character name, 5 characters are copied, a null goes at index
                                // 5, and cwActual becomes 6.
                                int copyCharCount = Math.Min(((int)oleCmdText.cwBuf - 1), menuItemName.Length);
                                Marshal.Copy(menuItemName, 0, (IntPtr)((long)oleText + (long)pText), copyCharCount);
                                // UTF-16 characters take 2 bytes each, so the terminator sits at
                                // copyCharCount * 2 bytes past the start of the text.
                                Marshal.WriteInt16((IntPtr)((long)oleText + (long)pText + copyCharCount * 2), (Int16)0);
                                Marshal.WriteInt32((IntPtr)((long)oleText + (long)pActual), copyCharCount + 1);
                                hr = Microsoft.VisualStudio.VSConstants.S_OK;
                            }
                        }
                    }
                }

                return hr;
            }

            public int Exec(ref System.Guid guidGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
            {
                // File Open and the two device commands are the only ones given parameter-list
                // handling. Any other command gets NOTSUPPORTED so the normal handler runs.
                if ((guidGroup == GuidList.guidCCW_Shell_FileMenuCmdSet) && (nCmdID == (uint)PkgCmdIDList.cmdidFileOpen))
                {
                    return HandleParameterizedCommand(pvaIn, ref pvaOut, nCmdexecopt);
                }
                else if (guidGroup == GuidList.GuidControllerDeviceMenuCmdSet && (nCmdID == (uint)PkgCmdIDList.findPort || nCmdID == (uint)PkgCmdIDList.onlineConnect))
                {
                    return HandleParameterizedCommand(pvaIn, ref pvaOut, nCmdexecopt);
                }
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            }

            /// <summary>
            /// On a parameter-list query it writes an empty string VARIANT to pvaOut, so the shell
            /// lets the command take a free-form argument. It always returns NOTSUPPORTED, so the
            /// real execution still reaches the command's registered handler, such as
            /// FileOpenCallback.
            /// </summary>
            private int HandleParameterizedCommand(IntPtr pvaIn, ref IntPtr pvaOut, uint nCmdexecopt)
            {
                if (IsQueryParameterList(pvaIn, pvaOut, nCmdexecopt))
                {
                    Marshal.GetNativeVariantForObject(String.Empty, pvaOut);
                }

                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            }

            /// <summary>
            /// Example: for 0x12345678, HiWord gives 0x1234 and LoWord gives 0x5678.
            /// </summary>
            private static UInt32 HiWord(UInt32 val)
            {
                return ((val >> 16) & 0xFFFF);
            }

            private static UInt32 LoWord(UInt32 val)
            {
                return (val & 0xFFFF);
            }

            /// <summary>
            /// True only with no input, an output slot, SHOWHELP in the low word and the
            /// query-parameter-list flag in the high word; together these mark the shell's query
            /// for the command's parameters.
            /// </summary>
            public static bool IsQueryParameterList(IntPtr pvaIn, IntPtr pvaOut, uint nCmdexecopt)
            {
                if (((IntPtr.Zero == pvaIn) && (IntPtr.Zero != pvaOut)) &&
                    ((LoWord(nCmdexecopt) == (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDEXECOPT.OLECMDEXECOPT_SHOWHELP) &&
                     (HiWord(nCmdexecopt) == (uint)Microsoft.VisualStudio.Shell.VsMenus.VSCmdOptQueryParameterList)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        private void RegisterPriorityCommandTarget()
        {
            IVsRegisterPriorityCommandTarget priorityCommandTargetRegistrar = GetService(typeof(IVsRegisterPriorityCommandTarget)) as IVsRegisterPriorityCommandTarget;
            if (priorityCommandTargetRegistrar != null)
            {
                uint cookie;
                PriorityCommandTarget ptr = new PriorityCommandTarget();
                // The cookie stays local, and the target object is held by the shell's
                // registration.
                priorityCommandTargetRegistrar.RegisterPriorityCommandTarget(0, ptr, out cookie);
            }
        }

        #endregion  IVsShellPropertyEvents Implementation
        #region IVsSolutionLoadEvents Implementation

        /// <summary>
        /// The load-event handlers except OnBeforeOpenSolution only return S_OK.
        /// </summary>
        public int OnAfterBackgroundSolutionLoadComplete()
        {
            return VSConstants.S_OK;
        }

        public int OnAfterLoadProjectBatch(bool fIsBackgroundIdleBatch)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeBackgroundSolutionLoadBegins()
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeLoadProjectBatch(bool fIsBackgroundIdleBatch)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeOpenSolution(string pszSolutionFilename)
        {
            // Removes Error List entries from the previous open before a new solution starts
            // loading.
            ErrorListWindowUtility.ClearError(errorListProvider);
            // Access is requested before the solution loads. OnAfterOpenSolution reads the result
            // through HaveSlnAccess and OnAfterCloseSolution releases it.
            Permission.RequestSlnAccess(pszSolutionFilename);
            return VSConstants.S_OK;
        }

        public int OnQueryBackgroundLoadProjectBatch(out bool pfShouldDelayLoadToNextIdle)
        {
            // False lets every project batch load at once, with no delay to idle time.
            pfShouldDelayLoadToNextIdle = false;
            return VSConstants.S_OK;
        }

        #endregion IVsSolutionLoadEvents Implementation

        /// <summary>
        /// Posts the close to the captured UI context so it runs after the current solution event
        /// returns. It makes sure the solution is fully loaded before closing it.
        /// </summary>
        private void CloseSolutionAsync()
        {
            uiContext.Post(x =>
            {
                IVsSolution so = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
                if (so != null)
                {
                    (so as IVsSolution4).EnsureSolutionIsLoaded(0);
                    so.CloseSolutionElement(30u, null, 0);
                }
            }, null);
        }


        /// <summary>
        /// This function is the callback used to execute a command when the a menu item is clicked.
        /// See the Initialize method to see how the menu item is associated to this function using
        /// the OleMenuCommandService service and the MenuCommand class.
        /// </summary>
        private void RunNodeCommProcess(object sender, EventArgs arg)
        {
            // Resolves the tool relative to the folder of the running IDE executable. A launch
            // failure is logged only, without telling the user.
            string path = Path.Combine(Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName), "PackagesToLoad\\CCWNodeComm.exe");
            
            try
            {
                System.Diagnostics.Process.Start(path);
            }
            catch (Exception e)
            {
                logger_.Error(string.Format("Failed to start CCWNodeComm.exe,path:{0},error:{1}",path,e));
            }
        }

        /// <summary>
        /// This function is the callback used to execute a command when the a menu item is clicked.
        /// See the Initialize method to see how the menu item is associated to this function using
        /// the OleMenuCommandService service and the MenuCommand class.
        /// </summary>
        private void RunModuleProfileTool(object sender, EventArgs arg)
        {
            // Keeps a single instance by process name. If one is running, its main window is
            // restored and brought forward; otherwise the executable is started from the folder
            // next to the IDE.
            string path = Path.Combine(Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName), "ModuleProfileTool\\ModuleProfileTool.exe");

            try
            {
                System.Diagnostics.Process[] pro = System.Diagnostics.Process.GetProcessesByName("ModuleProfileTool");
                if (pro.Length > 0)
                {
                    // Only the first process found is brought forward; others with the same name
                    // are left alone.
                    ShowWindow(pro[0].MainWindowHandle, 9);
                    SetForegroundWindow(pro[0].MainWindowHandle); 
                }
                else
                    System.Diagnostics.Process.Start(path);
            }
            catch (Exception e)
            {
                logger_.Error(string.Format("Failed to start ModuleProfileTool.exe,path:{0},error:{1}",path,e));
            }
        }
        private void RunSdCardUtilityProcess(object sender, EventArgs arg)
        {
            // Starts the utility from the folder next to the IDE executable. Any launch failure is
            // logged only.
            string path = Path.Combine(Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName), "SDCardUtility\\SDCardUtility.exe");
            ProcessStartInfo info = new ProcessStartInfo(path);
            info.WindowStyle = ProcessWindowStyle.Normal;
            // Passes the IDE's UI culture; with en-US the argument is "/Culture:en-US".
            info.Arguments = "/Culture:" + System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            // With shell execute off, the executable file is started directly.
            info.UseShellExecute = false;
            try
            {
                System.Diagnostics.Process.Start(info);
            }
            catch (Exception e)
            {
                logger_.Error(string.Format("Failed to start SDCardUtility.exe,path:{0},error:{1}", path, e));
            }
        }

        #region Cleanup

        /// <summary>
        /// Runs the shared Dispose(bool) path with disposing true, then skips finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The error list provider is released only on an explicit dispose, and the base package
        /// cleanup always runs after it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                errorListProvider.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion
    }
}
