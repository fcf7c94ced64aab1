/*
 * Hosts the ACF project system inside Visual Studio: the constructor sets up logging, and
 * Initialize registers the project factory, publishes the ACF services, builds tree node types,
 * loads feature permissions and detaches one handler from another package. PostZombieInitialize
 * then hooks selection and the debugger listener, and registers the command handlers. Standard
 * build, simulation and debug commands are disabled in their status and invoke handlers, then
 * re-broadcast as public Query/Invoke events for other components to act on. DTE before-execute
 * gates cancel some of those commands unless the static GlobalFeatureMatrix, filled by
 * RegisterFeatures, allows them. A priority command target hides and absorbs a fixed set of
 * commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;

using EnvDTE;

using EnvDTE80;

using log4net;

using ZalveLia.DotNet.Util;
using ZalveLia.Setup;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VSHelp;
using IOleCommandTarget = Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget;

using ZalveLia.Acf.Fieldbus.Monitor;using ZalveLia.Acf.Core.Authoring;using ZalveLia.Acf.Core.Authoring.Vsc;using ZalveLia.Acf.Core.Rights;using ZalveLia.Acf.Core.DistributedComponents;using ZalveLia.Acf.Control;using ZalveLia.Acf.Control.Iec61131;using ZalveLia.Acf.Core.Shell;using ZalveLia.Acf.Options;using System.Xml.Linq;using ZalveLia.Acf.ProjectType;using ZalveLia.Acf.ProjectType.Nodes;using ZalveLia.Acf.ProjectType.TreeNodes;
using ZalveLia.Acf.VsxBase;using ZalveLia.Acf.VsxBase.Project;using ZalveLia.Acf.VsxBase.Utility;using ZalveLia.Acf.VsxBase.Hierarchy;using ZalveLia.Acf.DataImport;using ZalveLia.Acf.DebugEngine;using ZalveLia.Acf.DeviceManagement;using MessageBox = System.Windows.Forms.MessageBox;using Thread = System.Threading.Thread;using ZalveLia.Acf.Aam;using System.Windows;using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.Acf.Globalization;
using OleMenuCommand = Microsoft.VisualStudio.Shell.OleMenuCommand;
namespace ZalveLia.Acf
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    ///
    /// In order for our package to be loaded as soon as a project is loaded, we have to indicate
    /// this fact by applying '[ProvideAutoLoad("{f1536ef8-92ec-443c-9ed7-fdadf150da82}")]', see
    /// below.
    /// </summary>
    // This attribute tells the registration utility (regpkg.exe) that this class needs
    // to be registered as VsPackage.
    [PackageRegistration(UseManagedResourcesOnly = true)]
    // A Visual Studio component can be registered under different regitry roots; for instance
    // when you debug your VsPackage you use an experimental hive.
    [DefaultRegistryRoot(@"Software\ZalveLia\Acp\1.2")]
    // In order to be able to open project with our command, we have to expose a project factory
    // for our project type.
    // This attribute registers the project factory in the registry.
    [ProvideProjectFactory(
        typeof(AcfProjectFactory),
        null,
        "ACF Files (*.acfproj);*.acfproj",
        "acfproj",
        "acfproj",
        ".\\NullPath",
        LanguageVsTemplate = "ACF",
        DisplayProjectTypeVsTemplate = "CAM Projects")]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideLoadKey("Standard", "1.0", "ZalveLia.Acf.AcfVsxPackage", "ZalveLia", 1)]
    [ProvideOptionPage(typeof(DeviceManagementOption), "Projects", "Device Management", 113, 114, true, NoShowAllView = true)]
    [ProvideOptionPage(typeof(BuildOptionPage), "Projects", "Build", 113, 115, true)]
    [ProvideProfile(typeof(BuildOptionPage), "Projects", "Build", 113, 115, true)]
    [ProvideAutoLoad("{f1536ef8-92ec-443c-9ed7-fdadf150da82}")]
    [ProvideAutoLoad("{adfc4e66-0397-11d1-9f4e-00a0c911004f}")]
    [ProvideAutoLoad("{93694fa0-0397-11d1-9f4e-00a0c911004f}")]
    [ProvideAutoLoad("{adfc4e64-0397-11d1-9f4e-00a0c911004f}")]
    [ProvideAutoLoad("{adfc4e65-0397-11d1-9f4e-00a0c911004f}")]
    [ProvideToolboxItems(1, true)]
    [ProvideMenuResource("VSPackage.ctmenu", 7)]
    [ProvideService(typeof(IAcfStencilManager))]
    [ProvideService(typeof(SAcfPortControllerService))]
    [ProvideService(typeof(IAcfFactory<object, IAcfDataType, IAcfValue>))]
    [ProvideService(typeof(IAcfMainOnlineSessionManager))]
    [ProvideService(typeof(SAcfUIShell))]
    [ProvideService(typeof(IAcfQueryEdit))]
    [ProvideService(typeof(IAcfMainQueryVscInfoProviders))]
    [ProvideService(typeof(IAcfOutput))]
    [ProvideService(typeof(IAcfDebuggerListener))]
    [ProvideService(typeof(SAcfFeatureMatrix))]
    [ProvideService(typeof(IAcfShell))]
    [ProvideService(typeof(IAcfMainDocumentManager))]
    [ProvideService(typeof(IAcfMainPort))]
    [ProvideService(typeof(IAcfTreeNodeService))]
    [ProvideService(typeof(IAcfSolution2))]
    [ProvideService(typeof(IAcfSolution))]
    [ProvideService(typeof(IAcfStyleManager))]
    [ProvideService(typeof(ZalveLia.Acf.ComponentModel.Composition.Hosting.IAcfComponentModel))]
    [ProvideService(typeof(ZalveLia.Acf.Internal.Core.Shell.SAcfMessageBox))]
    [ProvideService(typeof(SAcfFileWatcher))]

    [AcfTreeNodeType(typeof(NodeTypeConfig))]
    [AcfTreeNodeType(typeof(NodeTypeResource))]
    [AcfTreeNodeType(typeof(NodeTypePrograms))]
    [AcfTreeNodeType(typeof(NodeTypeProgram))]
    [AcfTreeNodeType(typeof(NodeTypeFunctions))]
    [AcfTreeNodeType(typeof(NodeTypeFunction))]
    [AcfTreeNodeType(typeof(NodeTypeFunctionBlocks))]
    [AcfTreeNodeType(typeof(NodeTypeFunctionBlock))]
    [AcfTreeNodeType(typeof(NodeTypeFolder))]
    [AcfTreeNodeType(typeof(NodeTypeFile))]
    [AcfTreeNodeType(typeof(NodeTypeAcfProjectViews))]
    [AcfTreeNodeType(typeof(NodeTypeDataTypes))]
    [AcfTreeNodeType(typeof(NodeTypeLibrary))]
    [ProvideObject(typeof(MDBPropertyPage))]
    [ProvideObject(typeof(LibPropertyPage))]
  [System.Runtime.InteropServices.Guid("76ee56b9-6bf4-4fe9-b51c-56542fe1d0ee")]
    public sealed partial class AcfVsxPackage : ProjectPackage
    {
        // Static, so every instance and any type in the assembly logs under the package type's
        // name; usable from the constructor onwards, once logging has been configured.
        internal static readonly ILog logger = LogManager.GetLogger(typeof(AcfVsxPackage));

        private bool _disposed;

        // Assigned in PostZombieInitialize from the registered IAcfDebuggerListener service; until
        // then it is null, which SaveCopyAs_Query treats as "not debugging".
        private IAcfDebuggerListener _debuggerListener;

        // Runs before Initialize, so logging is configured before any other package code logs.
        public AcfVsxPackage()
        {
            // The file names come from the executing assembly's file name without extension; for
            // an assembly "Pkg.dll" this gives "Pkg.log" and "PkgLogConfig.xml", which go to
            // Log.ConfigureXmlLogger along with a resource string.
            string currentPath = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);
            string logfilename = currentPath + ".log";
            string logConfig = currentPath + "LogConfig.xml";
            Log.ConfigureXmlLogger(logConfig, logfilename, Resources.AcfVsxPackageLogConfig);
            logger.Info("Logging Initialized here" + Environment.NewLine);
        }

        /// <summary>
        /// Registers the services provided by this package.
        /// </summary>
        private void RegisterServices()
        {
            // The package is its own service container; the final true on each AddService promotes
            // the service to the shell's global service provider, so other packages and components
            // can obtain it as well.
            IServiceContainer container = this;

            // register custom shell implementation for ACF
            container.AddService(typeof(IAcfShell), new Acf.Core.Shell.AcfVsxShell(this), true);

            // main document manager
            container.AddService(typeof(IAcfMainDocumentManager), new AcfMainDocumentManager(this), true);

            // AcfMainPort gets the package so it can fetch other services through it.
            container.AddService(typeof(IAcfMainPort), new AcfMainPort(this), true);

            //service to get selected nodes
            container.AddService(typeof(IAcfTreeNodeService), TreeSingleton.Instance.Service, true);

            // The tree node service, style service and solution all come from the shared
            // TreeSingleton, so whatever obtains them through these services sees the same objects
            // as code that uses the singleton directly.
            container.AddService(typeof(IAcfStyleManager), TreeSingleton.Instance.StyleService, true);

            // One solution object is registered under both IAcfSolution2 and IAcfSolution, so both
            // lookups return the same instance.
            container.AddService(typeof(IAcfSolution2), TreeSingleton.Instance.Solution, true);

            // TreeSingleton.Instance.Solution is read at registration time; whatever it holds now
            // is the object served under both interfaces.
            container.AddService(typeof(IAcfSolution), TreeSingleton.Instance.Solution, true);

            // Add our own MainOnlineSessionManager to your container.
            container.AddService(typeof(IAcfMainOnlineSessionManager), new AcfMainOnlineSessionManager(), true);
            // Add our own AcfStencilManager to your container.
            container.AddService(typeof(IAcfStencilManager), new AcfStencilManager(this), true);

            // Add our own AcfPortControllerService to your container.
            container.AddService(typeof(SAcfPortControllerService), new AcfPortControllerService(this), true);

            // Add our own DebuggerListener to your container.
            container.AddService(typeof(IAcfDebuggerListener), DebuggerListener.Instance, true);

            // register service to return instance of FeatureMatrix
            container.AddService(typeof(SAcfFeatureMatrix), CreateService, true);

            // register UIShell
            container.AddService(typeof(SAcfUIShell), CreateService, true);

            //Register services for value factory
            container.AddService(typeof(IAcfFactory<object, IAcfDataType, IAcfValue>), new AcfValueFactory(this), true);

            // register main query interface
            AcfMainQueryVscInfoProviders mainQueryVsc =
                new AcfMainQueryVscInfoProviders(this);
            // The same mainQueryVsc instance backs IAcfMainQueryVscInfoProviders, the
            // IAcfQueryVscInfoProviders proxy and the IAcfQueryEdit service, so all three work
            // against one provider list.
            container.AddService(typeof(IAcfMainQueryVscInfoProviders), mainQueryVsc, true);

            // register query interface
            container.AddService(typeof(IAcfQueryVscInfoProviders),
                new AcfQueryVscInfoProvidersProxy(this, mainQueryVsc), true);

            // register query edit interface
            container.AddService(typeof(IAcfQueryEdit), new AcfQueryEditVsc(this, mainQueryVsc), true);

            // register output window
            container.AddService(typeof(IAcfOutput), VsOutput.Instance, true);

            // the component model: the exported parts of the assemblies beside this package
            container.AddService(typeof(ZalveLia.Acf.ComponentModel.Composition.Hosting.IAcfComponentModel),
                new ZalveLia.Acf.ComponentModel.Composition.Hosting.AcfComponentModel(Path.GetDirectoryName(typeof(AcfVsxPackage).Assembly.Location)), true);

            // register message box
            container.AddService(typeof(ZalveLia.Acf.Internal.Core.Shell.SAcfMessageBox), new ZalveLia.Acf.Internal.Core.Shell.AcfMessageBox(), true);

            // files written outside the IDE
            container.AddService(typeof(SAcfFileWatcher), new AcfFileWatcher(), true);
        }

        // Service creator callback for the two services registered with CreateService; the
        // container calls it when the service is first requested instead of at registration, so
        // AcfFeatureMatrix and AcfUIShell are not built until something asks for them.
        private object CreateService(IServiceContainer container, Type servicetype)
        {
            // Stays null for any other service type, so a request for an unexpected type yields no
            // service.
            object result = null;

            // Types are compared by identity, so only the exact SAcfFeatureMatrix or SAcfUIShell
            // type selects a branch.
            if (typeof(SAcfFeatureMatrix) == servicetype)
            {
                result = new AcfFeatureMatrix(this);
            }
            else if (typeof(SAcfUIShell) == servicetype)
            {
                result = new AcfUIShell(this);
            }

            return result;
        }

        /// <summary>
        /// In this function we registers all the CommandID handlers as type (not instance)
        /// We do it in a central place so that it is possible to fetch informations about
        /// all the handled commands.
        /// </summary>
        /// <remarks>
        /// Registration of an unsupported item will have the effect of telling the shell that the package implements
        /// a particular command which it does not.
        /// </remarks>
        private void RegisterCommandHandlers()
        {
            // retrieve the Menu Command service
            IMenuCommandService menuCommandService = GetService(typeof(IMenuCommandService)) as IMenuCommandService;
            // Without the menu command service none of the toolbar or Save Copy As commands are
            // added, but the before-execute gates and the priority command target below are still
            // set up.
            if (menuCommandService != null)
            {
                //Used to do Build the context
                this.AddToolbarCommandEventHandlers(menuCommandService, new OleMenuCommand(this.BuildCtx_Invoke, new CommandID(typeof(VSConstants.VSStd97CmdID).GUID, (int)VSConstants.VSStd97CmdID.BuildCtx)), this.BuildCtx_Query);
                //Used to do Build the Solution
                this.AddToolbarCommandEventHandlers(menuCommandService, new OleMenuCommand(this.BuildSln_Invoke, new CommandID(typeof(VSConstants.VSStd97CmdID).GUID, (int)VSConstants.VSStd97CmdID.BuildSln)), this.BuildSln_Query);
                //Used when Start a simulation
                this.AddToolbarCommandEventHandlers(menuCommandService, new OleMenuCommand(this.Start_Invoke, new CommandID(typeof(VSConstants.VSStd97CmdID).GUID, (int)VSConstants.VSStd97CmdID.Start)), this.Start_Query);
                //Used when Stop a simulation
                this.AddToolbarCommandEventHandlers(menuCommandService, new OleMenuCommand(this.Stop_Invoke, new CommandID(typeof(VSConstants.VSStd97CmdID).GUID, 179)), this.Stop_Query);
                //Used to show the next debug instruction
                this.AddToolbarCommandEventHandlers(menuCommandService, new OleMenuCommand(this.ShowNextStatement_Invoke, new CommandID(typeof(VSConstants.VSStd97CmdID).GUID, (int)VSConstants.VSStd97CmdID.ShowNextStatement)), this.ShowNextStatement_Query);
                //Used to start the Step Into engine
                this.AddToolbarCommandEventHandlers(menuCommandService, new OleMenuCommand(this.StepInto_Invoke, new CommandID(typeof(VSConstants.VSStd97CmdID).GUID, (int)VSConstants.VSStd97CmdID.StepInto)), this.StepInto_Query);
                //Used to start the Step Over engine
                this.AddToolbarCommandEventHandlers(menuCommandService, new OleMenuCommand(this.StepOver_Invoke, new CommandID(typeof(VSConstants.VSStd97CmdID).GUID, (int)VSConstants.VSStd97CmdID.StepOver)), this.StepOver_Query);
                //Used to show the list of breakpoint
                this.AddToolbarCommandEventHandlers(menuCommandService, new OleMenuCommand(this.ShowBreakpoints_Invoke, new CommandID(typeof(VSConstants.VSStd97CmdID).GUID, (int)VSConstants.VSStd97CmdID.ShowBreakpoints)), this.ShowBreakpoints_Query);

                //Other commands with no State management.
                menuCommandService.AddCommand(new OleMenuCommand(SaveCopyAs_Invoke, null, SaveCopyAs_Query, new CommandID(Vsx.guidVsxCmdSet, 20485)));
            }

            // Hooks the DTE before-execute gates for the solution configuration list and the three
            // debug stepping commands; it does nothing when DTE is not available.
            SetupCommandBeforeExecuteEventHandler();

            //http://msdn.microsoft.com/en-us/magazine/cc163334.aspx
            IVsRegisterPriorityCommandTarget priorityCommandTargetService = this.GetService(typeof(IVsRegisterPriorityCommandTarget)) as IVsRegisterPriorityCommandTarget;
            // The priority target is asked about commands ahead of other command targets, which
            // lets it hide and absorb the commands listed in PriorityCommandTarget.MenuIds.
            if (priorityCommandTargetService != null)
            {
                uint cookie;
                // The first argument is the reserved parameter of RegisterPriorityCommandTarget
                // and is passed as 0; the returned cookie is not kept.
                priorityCommandTargetService.RegisterPriorityCommandTarget(0, new PriorityCommandTarget(), out cookie);
            }
        }

        /// <summary>
        /// Callback to setup the context to call Save Copy As.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveCopyAs_Query(object sender, EventArgs e)
        {
            // The hard cast throws if the sender is not an OleMenuCommand; the checks below run in
            // order (debugging, building, downloading, selection) and the first one that applies
            // decides the state.
            OleMenuCommand cmd = ((OleMenuCommand)sender);
            // DEBUGGING !!!!
            if ((null != this._debuggerListener) && (AcfDBGMODE.None != this._debuggerListener.DebugMode))
            {
                cmd.Enabled = false;
                return;
            }
            // While a build is running, Save Copy As is disabled regardless of what is selected.
            DTE2 _dte2 = (DTE2)this.GetService(typeof(DTE));
            if (_dte2.Solution.SolutionBuild.BuildState == vsBuildState.vsBuildStateInProgress)
            {
                cmd.Enabled = false;
                return;
            }

            // DOWNLOADING !!!!
            IAcfCamProject camProject;
            AcfOnlineSessionManager sm;
            // Each project's online session manager is checked; if any single project is still
            // downloading, the command is disabled for the whole solution.
            foreach (IAcfProject project in TreeSingleton.Instance.Solution.Projects)
            {
                camProject = project.CamProject;
                sm = camProject.OnlineSessionManager as AcfOnlineSessionManager;
                if (null != sm && sm.IsDownloading)
                {
                    cmd.Enabled = false;
                    return;
                }
            }

            // The selection is resolved the same way SaveCopyAs_Invoke resolves it, so the state
            // shown here matches what invoking the command would do; the two must be kept in step.
            object[] selectedNodes = GetSelection();
            object selectedObject = selectedNodes.FirstOrDefault(
                o => (o is ISpecifyPropertyPages) || (o is ProjectPropertyObject) ||
                     (o is IAcfElement));

            // With nothing usable selected but at least one project loaded, the solution itself
            // stands in as the target; with no projects, selectedObject stays null and falls
            // through to the disabled case.
            if ((null == selectedObject) &&
                TreeSingleton.Instance.Solution.Projects.Any())
            {
                selectedObject = TreeSingleton.Instance.Solution;
            }

            // A selected variable is replaced by its Root, so the command is judged by the element
            // that owns the variable.
            if (selectedObject is IAcfVariable)
            {
                selectedObject = ((IAcfVariable)selectedObject).Root;
            }

            // ProjectPropertyObject => ConfigurationNodeProperties, ResourceNodeProperties, PouNodeProperties, CamProjectProperties
            // IAcfSolution => Can't be ProjectPropertyObject in the hiearchy => SaveCopyAsProject command works for all object from configuration to camProject
            // IAcfProject => Can't be ProjectPropertyObject in the hiearchy => SaveCopyAsProject command works for all object from configuration to camProject
            if (selectedObject is ProjectPropertyObject ||
                ((Settings.SaveAsProjectOnDevice && (selectedObject is IAcfConfiguration)) ||
                (Settings.SaveAsProjectOnResource && (selectedObject is IAcfResource)) ||
                (Settings.SaveAsProjectOnPou && (selectedObject is IAcfPou)) ||
                (Settings.SaveAsProjectOnPou && (selectedObject is IAcfCamProject))))
            {
                // Property objects always qualify; configurations, resources, POUs and CAM
                // projects qualify only when their matching Settings flag is on, and CAM projects
                // use the POU flag.
                cmd.Visible = true;
                cmd.Enabled = true;
                cmd.Text = Authoring.SaveProjectAs;
                return;
            }
            // Reached when the project-level rules did not match; the command stays enabled and
            // only its caption changes with SaveAsHideSolution.
            if ((selectedObject is ISpecifyPropertyPages || selectedObject is IAcfSolution))
            {
                cmd.Visible = true;
                cmd.Enabled = true;
                if (Settings.SaveAsHideSolution)
                {
                    cmd.Text = Authoring.SaveProjectAs;
                }
                else
                {
                    cmd.Text = Authoring.SaveSolutionAs;
                }
                return;
            }
            // Fallback for any other selection: the command is shown but greyed, with the same
            // caption choice as above.
            cmd.Visible = true;
            cmd.Enabled = false;
            if (Settings.SaveAsHideSolution)
            {
                cmd.Text = Authoring.SaveProjectAs;
            }
            else
            {
                cmd.Text = Authoring.SaveSolutionAs;
            }
        }

        /// <summary>
        /// Callback to handle Save Copy As.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveCopyAs_Invoke(object sender, EventArgs e)
        {
            // The selection is resolved exactly as in SaveCopyAs_Query; if the query enabled the
            // command, one of the branches below opens the dialog.
            object[] selectedNodes = GetSelection();
            // This help keyword and the help service, which may be null, are handed to the dialog
            // together.
            string helpKeyword = "vs.saveas";
            Microsoft.VisualStudio.VSHelp.Help helpService = GetService(typeof(Microsoft.VisualStudio.VSHelp.Help)) as Microsoft.VisualStudio.VSHelp.Help;
            object selectedObject = selectedNodes.FirstOrDefault(
                o => (o is ISpecifyPropertyPages) || (o is ProjectPropertyObject) ||
                     (o is IAcfElement));

            if (null == selectedObject && TreeSingleton.Instance.Solution.Projects.Any())
            {
                selectedObject = TreeSingleton.Instance.Solution;
            }

            if (selectedObject is IAcfVariable)
            {
                selectedObject = ((IAcfVariable)selectedObject).Root;
            }

            // ProjectPropertyObject => ConfigurationNodeProperties, ResourceNodeProperties, PouNodeProperties, CamProjectProperties
            // IAcfSolution => Can't be ProjectPropertyObject in the hiearchy => SaveCopyAsProject command works for all object from configuration to camProject
            // IAcfProject => Can't be ProjectPropertyObject in the hiearchy => SaveCopyAsProject command works for all object from configuration to camProject
            if (selectedObject is ProjectPropertyObject)
            {
                // Project manager of the selected property object; the cast throws if ProjectMgr
                // is not an AcfProjectManager.
                ProjectPropertyObject propertyObject = (ProjectPropertyObject)selectedObject;
                AcfProjectManager camProject = (AcfProjectManager)propertyObject.ProjectMgr;
                SaveCopyAsDialog win = new SaveCopyAsDialog();
                // With SaveAsHideSolution set, InitSolution is called even for a project-level
                // selection; otherwise the dialog is initialised for this one project.
                if (Settings.SaveAsHideSolution)
                {
                    win.InitSolution(TreeSingleton.Instance.Solution, helpService, helpKeyword);
                }
                else
                {
                    win.InitProject(TreeSingleton.Instance.Solution, camProject, helpService, helpKeyword);
                }
                // Shown modally; the handler returns only after the dialog closes.
                win.ShowDialog();
            }
            else if (selectedObject is IAcfElement)
            {
                SaveCopyAsDialog win;
                // The solution is itself an IAcfElement, so it is singled out first and always
                // gets the solution form of the dialog.
                if (selectedObject is IAcfSolution)
                {
                    win = new SaveCopyAsDialog();
                    win.InitSolution(TreeSingleton.Instance.Solution, helpService, helpKeyword);
                    win.ShowDialog();
                }
                else
                {
                    // Any other element is mapped to its tree node to reach the owning project;
                    // when no node is found, nothing is shown.
                    IAcfTreeNode treeNode = TreeSingleton.Instance.Solution.FindTreeNode((IAcfElement)selectedObject);
                    if (null != treeNode)
                    {
                        win = new SaveCopyAsDialog();
                        // The owning project comes from the node's hierarchy; the cast throws if
                        // that hierarchy is not an AcfProjectManager.
                        AcfProjectManager camProject = (AcfProjectManager)treeNode.Hierarchy;
                        // To save a copy as the all solution if:
                        // -> Setting.SaveAsHideSolution is true
                        // to save a copy as the project if:
                        // -> The selected object is the project itself
                        // -> The selected object do not belong to a project => better exceptio
                        // -> SaveCopyAsProjectOnXxx is false
                        if (Settings.SaveAsHideSolution)
                        {
                            win.InitSolution(TreeSingleton.Instance.Solution, helpService, helpKeyword);
                        }
                        else
                        {
                            win.InitProject(TreeSingleton.Instance.Solution, camProject, helpService, helpKeyword);
                        }
                        win.ShowDialog();
                    }
                }
            }
            else if (selectedObject is ISpecifyPropertyPages)
            {
                // Other property-page objects always get the solution form of the dialog.
                SaveCopyAsDialog win = new SaveCopyAsDialog();
                win.InitSolution(TreeSingleton.Instance.Solution, helpService, helpKeyword);
                win.ShowDialog();
            }
        }

        /// <summary>
        /// Helper method for getting selected objects
        /// </summary>
        /// <returns></returns>
        public object[] GetSelection()
        {
            // Asks the shell for the current selection and prefers the objects in the selection
            // container; only when those are empty does it fall back to the selected hierarchy
            // item, walking up the ACF tree if needed.
            IVsMonitorSelection monitorSelection = (IVsMonitorSelection)this.GetService(typeof(IVsMonitorSelection));
            IntPtr ppHier;
            IntPtr ppSC;
            uint id;
            IVsMultiItemSelect multiItemSelect;
            // GetCurrentSelection hands back COM pointers that the caller owns; the finally block
            // releases them.
            monitorSelection.GetCurrentSelection(out ppHier, out id, out multiItemSelect, out ppSC);
            try
            {
                // Empty by default, so a caller always gets an array and never null.
                object[] selection = new object[] { };
                if (ppSC.ToInt32() != 0)
                {
                    ISelectionContainer selectionContainer = Marshal.GetTypedObjectForIUnknown(
                        ppSC, typeof(ISelectionContainer)) as ISelectionContainer;
                    selection = GetObjects(selectionContainer);
                }
                // Fallback only when the container produced nothing, an item id is set, and a
                // hierarchy pointer was returned.
                if (selection.Length == 0 && id != 0 && ppHier != IntPtr.Zero)
                {
                    // Only hierarchies implementing IHierarchyManager are handled; any other
                    // hierarchy leaves the result empty.
                    IHierarchyManager manager = Marshal.GetObjectForIUnknown(ppHier) as IHierarchyManager;

                    if (manager != null)
                    {
                        // The item id indexes the manager; an item that is not a
                        // HierarchyNodeWrapper, or whose wrapper has no AcfNode, yields the empty
                        // selection.
                        HierarchyNodeWrapper hierarchy = manager[id] as HierarchyNodeWrapper;
                        if (hierarchy != null)
                        {
                            if (hierarchy.AcfNode != null)
                            {
                                if ((hierarchy.AcfNode.Selection != null) && (hierarchy.AcfNode.Selection.Element != null))
                                {
                                    // The node's own element wins; this returns a one-element
                                    // array.
                                    return new[] { hierarchy.AcfNode.Selection.Element };
                                }
                                else
                                {
                                    // The node has no element of its own, so the nearest ancestor
                                    // that has one is used instead.
                                    return GetSelectionFromParent(hierarchy.AcfNode.Parent);
                                }
                            }
                        }
                    }
                }

                return selection;
            }
            finally
            {
                // Runs on every exit, including the early returns above, so each pointer from
                // GetCurrentSelection is released exactly once.
                if (ppHier != IntPtr.Zero)
                {
                    Marshal.Release(ppHier);
                }
                if (ppSC != IntPtr.Zero)
                {
                    Marshal.Release(ppSC);
                }
            }
        }

        // Walks up the tree and returns the element of the first ancestor whose Selection and
        // Selection.Element are both set. Example: parent with Selection null, grandparent with
        // element E gives [E]; reaching past the root gives an empty array.
        private object[] GetSelectionFromParent(IAcfTreeNode parent)
        {
            if (null != parent)
            {
                if (null != parent.Selection)
                {
                    if (null == parent.Selection.Element)
                    {
                        return GetSelectionFromParent(parent.Parent);
                    }
                    else
                    {
                        return new[] { parent.Selection.Element };
                    }
                }
                else
                {
                    return GetSelectionFromParent(parent.Parent);
                }
            }
            return new object[] { };
        }

        /// <summary>
        /// Helper method for getting selected objects
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public object[] GetObjects(
            ISelectionContainer container)
        {
            // 2 is GETOBJS_SELECTED, so only selected objects are counted and fetched, not every
            // object in the container.
            UInt32 itemsSelected = 2;
            // for single mode expect to see just one obj even if
            // multiple objects selected.
            UInt32 ppcActual;
            // First asks how many selected objects there are, then sizes the array to that count
            // and fills it; zero selected gives an empty array.
            container.CountObjects(itemsSelected, out ppcActual);
            object[] objthings = new object[ppcActual];
            container.GetObjects(itemsSelected, ppcActual, objthings);

            return objthings;
        }

        /// <summary>
        /// Register of the main frame window
        /// </summary>
        private static void RegisterMainFrameWindow()
        {
            // this initializes the main window
            System.Windows.Forms.IWin32Window _mainFrameWindow = AcfShell.Shell.MainFrameWindow;
        }

        #region BUILD_CTX

        // Query
        private event EventHandler buildCtxQuery;

        // Public add/remove wrapper over the private field; subscribers get the OleMenuCommand as
        // sender after BuildCtx_Query has already disabled it, so a subscriber enables the command
        // by setting Enabled on that sender.
        public event EventHandler BuildCtxQuery
        {
            add { buildCtxQuery += value; }
            remove { buildCtxQuery -= value; }
        }

        // The null check avoids raising with no subscribers; each raise passes a new EventArgs and
        // the original sender through unchanged.
        public void NotifyBuildCtxQuery(object sender)
        {
            if (null != this.buildCtxQuery)
            {
                buildCtxQuery(sender, new EventArgs());
            }
        }

        // Invoke
        private event EventHandler buildCtxInvoke;

        // Raised from BuildCtx_Invoke when the context build command runs; the package does
        // nothing else for the command, so the build itself comes from the subscribers.
        public event EventHandler BuildCtxInvoke
        {
            add { buildCtxInvoke += value; }
            remove { buildCtxInvoke -= value; }
        }

        // Raising this with no subscribers leaves the command a no-op apart from disabling it.
        public void NotifyBuildCtxInvoke(object sender)
        {
            if (null != this.buildCtxInvoke)
            {
                buildCtxInvoke(sender, new EventArgs());
            }
        }
        #endregion

        #region BUILD_SLN

        // Query
        private event EventHandler buildSlnQuery;

        // Same Query/Invoke pair pattern as the context build region, for the solution build
        // command.
        public event EventHandler BuildSlnQuery
        {
            add { buildSlnQuery += value; }
            remove { buildSlnQuery -= value; }
        }

        public void NotifyBuildSlnQuery(object sender)
        {
            if (null != this.buildSlnQuery)
            {
                buildSlnQuery(sender, new EventArgs());
            }
        }

        // Invoke
        private event EventHandler buildSlnInvoke;

        // Invoke counterpart for the solution build command, raised from BuildSln_Invoke.
        public event EventHandler BuildSlnInvoke
        {
            add { buildSlnInvoke += value; }
            remove { buildSlnInvoke -= value; }
        }

        public void NotifyBuildSlnInvoke(object sender)
        {
            if (null != this.buildSlnInvoke)
            {
                buildSlnInvoke(sender, new EventArgs());
            }
        }
        #endregion

        #region START

        // Query
        private event EventHandler startQuery;

        // Status event for the Start command, which starts a simulation; it stays disabled unless
        // a subscriber enables it.
        public event EventHandler StartQuery
        {
            add { startQuery += value; }
            remove { startQuery -= value; }
        }

        public void NotifyStartQuery(object sender)
        {
            if (null != this.startQuery)
            {
                startQuery(sender, new EventArgs());
            }
        }

        // Invoke
        private event EventHandler startInvoke;

        // Invoke counterpart for Start, raised from Start_Invoke.
        public event EventHandler StartInvoke
        {
            add { startInvoke += value; }
            remove { startInvoke -= value; }
        }

        public void NotifyStartInvoke(object sender)
        {
            if (null != this.startInvoke)
            {
                startInvoke(sender, new EventArgs());
            }
        }
        #endregion

        #region STOP

        // Query
        private event EventHandler stopQuery;

        // Status event for the stop command, registered with a raw command id rather than a named
        // VSStd97CmdID member.
        public event EventHandler StopQuery
        {
            add { stopQuery += value; }
            remove { stopQuery -= value; }
        }

        public void NotifyStopQuery(object sender)
        {
            if (null != this.stopQuery)
            {
                stopQuery(sender, new EventArgs());
            }
        }

        // Invoke
        private event EventHandler stopInvoke;

        // Invoke counterpart for the stop command, raised from Stop_Invoke.
        public event EventHandler StopInvoke
        {
            add { stopInvoke += value; }
            remove { stopInvoke -= value; }
        }

        public void NotifyStopInvoke(object sender)
        {
            if (null != this.stopInvoke)
            {
                stopInvoke(sender, new EventArgs());
            }
        }
        #endregion

        #region SHOW_NEXT_STATEMENT

        // Query
        private event EventHandler showNextStatementQuery;

        // Status event for Show Next Statement; the shell's own before-execute gate for this
        // command still applies separately.
        public event EventHandler ShowNextStatementQuery
        {
            add { showNextStatementQuery += value; }
            remove { showNextStatementQuery -= value; }
        }

        public void NotifyShowNextStatementQuery(object sender)
        {
            if (null != this.showNextStatementQuery)
            {
                showNextStatementQuery(sender, new EventArgs());
            }
        }

        // Invoke
        private event EventHandler showNextStatementInvoke;

        // Invoke counterpart for Show Next Statement, raised from ShowNextStatement_Invoke.
        public event EventHandler ShowNextStatementInvoke
        {
            add { showNextStatementInvoke += value; }
            remove { showNextStatementInvoke -= value; }
        }

        public void NotifyShowNextStatementInvoke(object sender)
        {
            if (null != this.showNextStatementInvoke)
            {
                showNextStatementInvoke(sender, new EventArgs());
            }
        }
        #endregion

        #region STEP_INTO

        // Query
        private event EventHandler stepIntoQuery;

        // Status event for Step Into, also gated by BeforeStepInto.
        public event EventHandler StepIntoQuery
        {
            add { stepIntoQuery += value; }
            remove { stepIntoQuery -= value; }
        }

        public void NotifyStepIntoQuery(object sender)
        {
            if (null != this.stepIntoQuery)
            {
                stepIntoQuery(sender, new EventArgs());
            }
        }

        // Invoke
        private event EventHandler stepIntoInvoke;

        // Invoke counterpart for Step Into, raised from StepInto_Invoke.
        public event EventHandler StepIntoInvoke
        {
            add { stepIntoInvoke += value; }
            remove { stepIntoInvoke -= value; }
        }

        public void NotifyStepIntoInvoke(object sender)
        {
            if (null != this.stepIntoInvoke)
            {
                stepIntoInvoke(sender, new EventArgs());
            }
        }
        #endregion

        #region STEP_OVER

        // Query
        private event EventHandler stepOverQuery;

        // Status event for Step Over, also gated by BeforeStepOver.
        public event EventHandler StepOverQuery
        {
            add { stepOverQuery += value; }
            remove { stepOverQuery -= value; }
        }

        public void NotifyStepOverQuery(object sender)
        {
            if (null != this.stepOverQuery)
            {
                stepOverQuery(sender, new EventArgs());
            }
        }

        // Invoke
        private event EventHandler stepOverInvoke;

        // Invoke counterpart for Step Over, raised from StepOver_Invoke.
        public event EventHandler StepOverInvoke
        {
            add { stepOverInvoke += value; }
            remove { stepOverInvoke -= value; }
        }

        public void NotifyStepOverInvoke(object sender)
        {
            if (null != this.stepOverInvoke)
            {
                stepOverInvoke(sender, new EventArgs());
            }
        }
        #endregion

        #region SHOW_BREAKPOINTS

        // Query
        private event EventHandler showBreakpointsQuery;

        // Status event for the breakpoint list command.
        public event EventHandler ShowBreakpointsQuery
        {
            add { showBreakpointsQuery += value; }
            remove { showBreakpointsQuery -= value; }
        }

        public void NotifyShowBreakpointsQuery(object sender)
        {
            if (null != this.showBreakpointsQuery)
            {
                showBreakpointsQuery(sender, new EventArgs());
            }
        }

        // Invoke
        private event EventHandler showBreakpointsInvoke;

        // Invoke counterpart for the breakpoint list command, raised from ShowBreakpoints_Invoke.
        public event EventHandler ShowBreakpointsInvoke
        {
            add { showBreakpointsInvoke += value; }
            remove { showBreakpointsInvoke -= value; }
        }

        public void NotifyShowBreakpointsInvoke(object sender)
        {
            if (null != this.showBreakpointsInvoke)
            {
                showBreakpointsInvoke(sender, new EventArgs());
            }
        }
        #endregion

        // Utility
        private void AddToolbarCommandEventHandlers(IMenuCommandService mcs, OleMenuCommand oleMenuCommand, EventHandler eventHandler)
        {
            // The status handler is attached to the given command object even when a command with
            // the same id is already registered.
            if (null != eventHandler)
            {
                oleMenuCommand.BeforeQueryStatus += eventHandler;
            }
            // The command is added only when the service holds no command with this CommandID, so
            // a second registration for the same id does not add a duplicate.
            if (null == mcs.FindCommand(oleMenuCommand.CommandID))
            {
                mcs.AddCommand(oleMenuCommand);
            }
        }

        // Each status handler starts from disabled and then raises its Query event, so a command
        // is enabled only while some subscriber turns it back on; with no subscribers it stays
        // greyed.
        public void BuildCtx_Query(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyBuildCtxQuery(sender);
        }

        // Same disable-then-notify rule for the solution build command.
        public void BuildSln_Query(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyBuildSlnQuery(sender);
        }

        // Same disable-then-notify rule for Start.
        public void Start_Query(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyStartQuery(sender);
        }

        // Same disable-then-notify rule for the stop command.
        public void Stop_Query(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyStopQuery(sender);
        }

        // Same disable-then-notify rule for Show Next Statement.
        public void ShowNextStatement_Query(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyShowNextStatementQuery(sender);
        }

        // Same disable-then-notify rule for Step Into.
        public void StepInto_Query(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyStepIntoQuery(sender);
        }

        // Same disable-then-notify rule for Step Over.
        public void StepOver_Query(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyStepOverQuery(sender);
        }

        // Same disable-then-notify rule for the breakpoint list.
        public void ShowBreakpoints_Query(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyShowBreakpointsQuery(sender);
        }

        // Each invoke handler disables the command before raising its Invoke event, so it stays
        // greyed until the next status query runs the Query handlers again.
        public void BuildCtx_Invoke(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyBuildCtxInvoke(sender);
        }

        // Same disable-then-notify rule on invoke, for the solution build.
        public void BuildSln_Invoke(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyBuildSlnInvoke(sender);
        }

        // Same disable-then-notify rule on invoke, for Start.
        public void Start_Invoke(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyStartInvoke(sender);
        }

        // Same disable-then-notify rule on invoke, for the stop command.
        public void Stop_Invoke(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyStopInvoke(sender);
        }

        // Same disable-then-notify rule on invoke, for Show Next Statement.
        public void ShowNextStatement_Invoke(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyShowNextStatementInvoke(sender);
        }

        // Same disable-then-notify rule on invoke, for Step Into.
        public void StepInto_Invoke(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyStepIntoInvoke(sender);
        }

        // Same disable-then-notify rule on invoke, for Step Over.
        public void StepOver_Invoke(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyStepOverInvoke(sender);
        }

        // Same disable-then-notify rule on invoke, for the breakpoint list.
        public void ShowBreakpoints_Invoke(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (sender as OleMenuCommand);
            if (null != menuCommand)
            {
                menuCommand.Enabled = false;
            }

            this.NotifyShowBreakpointsInvoke(sender);
        }

        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        protected override void Initialize()
        {
            // Any exception from the steps below is shown in a message box and logged as fatal,
            // and every step after the failing one is skipped; the package stays loaded with
            // partial setup.
            logger.Debug("Initialize");

            try
            {
                // Base initialisation has to come first, since the steps below depend on the
                // package being set up by it.
                base.Initialize();

                // ProjectLog is logged only when it is non-null.
                if (ProjectLog != null)
                {
                    logger.Info(ProjectLog);
                }

                // override current culture of DOTNET with current culture of Visual Studio.
                AcfCultureInfo.OverrideCurrentCulture();

                logger.Debug("Register Toolbox Event in Visual Studio.");
                // The same handler serves both the first toolbox initialisation and a toolbox
                // upgrade, so the stencils are filled in either case.
                this.ToolboxInitialized += Package_ToolboxInitialized;
                this.ToolboxUpgraded += Package_ToolboxInitialized;

                // Load a project... getting to its factory...
                this.RegisterProjectFactory(new AcfProjectFactory(this));

                // Must be init before xml deserialization
                TreeSingleton.Instance.ServiceProvider = this;

                logger.Debug("Init the solution listener");
                // The solution listener is started before the services are registered.
                TreeSingleton.Instance.InitSolutionListener();

                logger.Debug("register the services");
                // Services must be registered before RegisterFeatures, which fetches the feature
                // matrix service and throws if it is missing.
                this.RegisterServices();

                // Node types are built and then initialised, in that order, through the tree node
                // service just published.
                TreeSingleton.Instance.Service.BuildNodeType();
                TreeSingleton.Instance.Service.InitNodeType();

                // Fills the static GlobalFeatureMatrix that the before-execute gates later read.
                this.RegisterFeatures();

                // Uses the override below, which only advises for shell property changes if
                // reading the zombie property succeeds.
                this.StartVsShellPropertyChangesMonitoring();

                //Registering of these commands has been moved to postZombieInitialize()
                //to make sure that shell is in zombie state.
                RemoveNoSourceToolWindow();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "AcfVsxPackage - Initialize");
                logger.Fatal("Package Initialize", ex);
            }
            logger.Debug("Initialize END");
        }

        // IgnoreCase lets the backing-field lookup match the event name regardless of case; the
        // other flags cover public and non-public, instance and static members.
        private static BindingFlags AllBindings
        {
            get { return BindingFlags.Public | BindingFlags.NonPublic |
                                 BindingFlags.Instance | BindingFlags.Static |
                                 BindingFlags.IgnoreCase; }
        }

        // Finds the package with this GUID, loading it if it is not loaded yet, then uses
        // reflection on its SolutionOpened event to remove every handler whose target type is
        // named NoSourceToolWindowAdapter.
        private void RemoveNoSourceToolWindow()
        {
            // https://connect.microsoft.com/VisualStudio/feedback/details/536629/visual-studio-2010-locks-solution
            var noSourceToolWindowGuid = new System.Guid("BEB01DDF-9D2B-435B-A9E7-76557E2B6B52");
            try
            {
                IVsPackage pkg = null;
                IVsShell shell = TreeSingleton.Instance.ServiceProvider.GetService(typeof(IVsShell)) as IVsShell;
                if (shell != null)
                {
                    // IsPackageLoaded leaves pkg null when the package is not loaded, which
                    // triggers the LoadPackage attempt below.
                    shell.IsPackageLoaded(ref noSourceToolWindowGuid, out pkg);
                }
                if (pkg == null)
                {
                    logger.DebugFormat("LoadPackage [{0}]", noSourceToolWindowGuid.ToString());
                    if (shell != null)
                    {
                        shell.LoadPackage(ref noSourceToolWindowGuid, out pkg);
                    }
                    if (pkg != null)
                    {
                        logger.DebugFormat("Package loaded [{0}]", pkg.ToString());
                    }
                }

                // If the package could not be found or loaded, nothing is removed and no error is
                // raised.
                if (pkg != null)
                {
                    Type ptype = pkg.GetType();
                    // GetEvent returns null when the type has no such event; the dereference on
                    // the next line then throws, which lands in the general catch below and is
                    // rethrown.
                    EventInfo evnt = ptype.GetEvent("SolutionOpened");
                    // Relies on the event having a backing field with the event's own name; if no
                    // such field exists, nothing is removed.
                    FieldInfo fieldEvnt = ptype.GetField(evnt.Name, AllBindings);
                    if (fieldEvnt != null)
                    {
                        Delegate evntMulticast = fieldEvnt.GetValue(pkg) as Delegate;
                        if (evntMulticast != null)
                        {
                            // GetInvocationList returns a copy, so removing handlers inside the
                            // loop does not disturb the iteration.
                            Delegate[] dels = evntMulticast.GetInvocationList();
                            Type dtype;
                            foreach (Delegate del in dels)
                            {
                                if (del.Target != null)
                                {
                                    dtype = del.Target.GetType();
                                    // Matched by simple type name only, so any handler class with
                                    // this name, in any namespace, is removed.
                                    if (dtype.Name == "NoSourceToolWindowAdapter")
                                    {
                                        // Removes that one delegate from the other package's
                                        // event.
                                        evnt.RemoveEventHandler(pkg, del);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (COMException ex)
            {
                // COM failures are shown and traced but swallowed, so Initialize carries on with
                // its next step.
                MessageBox.Show(ex.ToString(), "LoadPackage - COMException");
                Trace.TraceError("Package did not load {0} : {1}", noSourceToolWindowGuid, ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "LoadPackage - Exception");
                Trace.TraceError("Package did not load {0} : {1}", noSourceToolWindowGuid, ex.Message);
                // Any other exception is rethrown to Initialize, whose catch reports it and skips
                // the rest of its steps.
                throw;
            }
        }

        // Runs base.PostZombieInitialize first; a failure in any step below is shown and logged,
        // and the later steps are skipped.
        [SuppressMessage("Microsoft.Design", "CA1031")]
        protected override void PostZombieInitialize()
        {
            base.PostZombieInitialize();
            logger.Debug("PostZombieInitialize");

            try
            {
                logger.Debug("Register Selection Listener");
                // SelectionListener is handed to the tree node service registered during
                // Initialize.
                TreeSingleton.Instance.Service.RegisterSelectionListener(SelectionListener);

                logger.Debug("Init the Debugger Listener");
                // Set before RegisterCommandHandlers, so SaveCopyAs_Query can read the debug mode
                // once the command exists; the listener is initialised with the package.
                this._debuggerListener = GetService(typeof(IAcfDebuggerListener)) as IAcfDebuggerListener;
                if (null != this._debuggerListener)
                {
                    this._debuggerListener.Init(this);
                }

                logger.Debug("Register Command Handlers");
                this.RegisterCommandHandlers();

                // Reads MainFrameWindow only for the effect of that getter; the value itself is
                // discarded.
                RegisterMainFrameWindow();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "AcfVsxPackage - postZombieInitialize");
                logger.Fatal("Package postZombieInitialize", ex);
            }
            logger.Debug("PostZombieInitialize END");
        }

        // Reads the zombie property only to check that the shell answers, then subscribes this
        // package to shell property changes; the returned value in comp is ignored.
        protected override void StartVsShellPropertyChangesMonitoring()
        {
            IVsShell vsShell = this.getVsShell();
            if (vsShell != null)
            {
                object comp;

                int hr = vsShell.GetProperty((int)__VSSPROPID.VSSPROPID_Zombie, out comp);

                // Advising is attempted only if the property read succeeded; hr then holds the
                // result of whichever call ran last.
                if (Microsoft.VisualStudio.ErrorHandler.Succeeded(hr))
                {
                    hr = vsShell.AdviseShellPropertyChanges(this, out shellPropertiesChangeEventsCookie);
                }

                // On failure of either call the cookie is reset to 0, which records that no
                // subscription is held.
                if (Microsoft.VisualStudio.ErrorHandler.Failed(hr))
                {
                    Trace.TraceError("IVsShell.GetProperty or .AdviseShellPropertyChanges failed: " + hr);
                    shellPropertiesChangeEventsCookie = 0;
                }
            }
        }
        #endregion

        #region Callbacks

        // Fills the toolbox from the stencil manager registered in RegisterServices; if that
        // service cannot be found, the toolbox is left as it is.
        private void Package_ToolboxInitialized(object sender, EventArgs e)
        {
            var stencilService = GetService(typeof(IAcfStencilManager)) as IAcfStencilManager;

            if (null != stencilService)
            {
                VsToolbox.FillToolbox(
                    this,
                    stencilService);
            }
        }
        #endregion

        #region Startup

        // Loads the feature definitions from XML into a local feature matrix for this package and
        // stores the global matrix in the static field. It then subscribes to permission changes
        // for Debug and Build, blocks source control when it is unsupported or unavailable, and
        // opens up function block instance creation.
        private void RegisterFeatures()
        {
            // Parse XML Settings
            SecurityElement rootElement =
                SecurityElement.FromString(Resources.FeatureDefinitions);

            // The SAcfFeatureMatrix service is created on demand by CreateService; it is requested
            // here under that type and must implement IAcfFeatureMatrix.
            IAcfFeatureMatrix matrix =
                GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
            if (null == matrix)
            {
                // Without the matrix the package cannot gate commands, so this throws into
                // Initialize's catch.
                throw new InvalidOperationException("Can't obtain FeatureMatrixService");
            }

            // Stored in a static field so the static before-execute gates can reach it; it stays
            // null if this method fails before this line.
            GlobalFeatureMatrix = matrix.GetGlobalFeatureMatrix();

            // The local matrix is keyed by the package GUID taken from SetupInfo.
            IAcfLocalFeatureMatrix featureMatrix =
                GlobalFeatureMatrix.GetLocalFeatureMatrix(GlobalFeatureMatrix.New(SetupInfo.guidAcfVsxPkg));

            // set permission of all children
            featureMatrix.New(rootElement);

            // Grants both read-only and read-write access to the whole local matrix.
            featureMatrix.FeaturePermissionAccess = AcfFeaturePermissionAccess.ReadOnly | AcfFeaturePermissionAccess.ReadWrite;

            // register event
            IAcfFeaturePermission debugeFeaturePermission = GlobalFeatureMatrix.New(
                GlobalFeatureMatrix.New(
                    FeatureDefinitionAcfVsx.guidAcfVsxPkg,
                    "Debug"));

            // Debug and Build permission changes both call the same handler, which refreshes
            // command state so the Query handlers re-run.
            debugeFeaturePermission.FeaturePermissionAccessChanged +=
                OnFeaturePermissionAccessChanged;

            IAcfFeaturePermission buildFeaturePermission = GlobalFeatureMatrix.New(
                GlobalFeatureMatrix.New(
                    FeatureDefinitionAcfVsx.guidAcfVsxPkg,
                    "Build"));

            buildFeaturePermission.FeaturePermissionAccessChanged +=
                OnFeaturePermissionAccessChanged;

            // Source control is blocked when either the setting is off or no provider is
            // installed; only when both hold is it left alone.
            if (!Settings.SupportSourceControl || !SourceControlOptions.IsSourceControlProviderInstalled)
            {
                IAcfId guidSourceControlElement = featureMatrix.New(
                    FeatureDefinitionAcfVsx.guidAcfVsxPkg,
                    "SourceControl");
                IAcfFeaturePermission sourceControlElement = null;
                // An existing entry is downgraded to NoAccess in place; otherwise a new NoAccess
                // entry is created and added, so either way the entry exists afterwards.
                if (featureMatrix.TryGetValue(guidSourceControlElement, out sourceControlElement))
                {
                    sourceControlElement.FeaturePermissionAccess = AcfFeaturePermissionAccess.NoAccess;
                }
                else
                {
                    sourceControlElement = featureMatrix.New(
                        guidSourceControlElement,
                        AcfFeaturePermissionAccess.NoAccess);

                    featureMatrix.Add(guidSourceControlElement, sourceControlElement);
                }
            }

            // Creates the function block instance permission and sets it to read-only and
            // read-write access.
            IAcfId guidCreateFunctionBlockInstance = featureMatrix.New(
                FeatureDefinitionAcfVsx.guidAcfVsxPkg,
                "Create function block instance");
            IAcfFeaturePermission createFunctionBlockInstanceElement =
                featureMatrix.New(guidCreateFunctionBlockInstance);
            createFunctionBlockInstanceElement.FeaturePermissionAccess = AcfFeaturePermissionAccess.ReadOnly |
                                                                         AcfFeaturePermissionAccess.ReadWrite;
        }

        // Asks the shell to refresh command UI, which makes it query command status again so the
        // new permission shows; nothing is done if IVsUIShell is not available.
        private void OnFeaturePermissionAccessChanged(
            object sender,
            FeaturePermissionAccessEventArgs e)
        {
            IVsUIShell uiShell = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IVsUIShell)) as IVsUIShell;
            if (uiShell != null)
            {
                // 0 requests the refresh without forcing it to happen immediately.
                uiShell.UpdateCommandUI(0);
            }
        }
        #endregion

        #region Commands

        // Shared by RegisterFeatures, which sets it, and the static before-execute gates, which
        // read it without a null check.
        internal static IAcfGlobalFeatureMatrix GlobalFeatureMatrix;

        // The CommandEvents objects are kept in fields so they stay referenced; DTE event objects
        // that are garbage collected stop delivering their events.
        private static CommandEvents cmdEvents_BeforeSolutionCfgGetList;

        // Hooks the four before-execute gates below on the shell's standard commands.
        private void SetupCommandBeforeExecuteEventHandler()
        {
            // Without DTE none of the four gates is hooked and those commands run without a
            // permission check.
            DTE dte = GetService(typeof(DTE)) as DTE;
            if (dte == null)
            {
                return;
            }
            // The "B" format gives the braced GUID string that get_CommandEvents expects for the
            // command group.
            string std97 = typeof(VSConstants.VSStd97CmdID).GUID.ToString("B");
            cmdEvents_BeforeSolutionCfgGetList = dte.Events.get_CommandEvents(std97, (int)VSConstants.VSStd97CmdID.SolutionCfgGetList);
            cmdEvents_BeforeSolutionCfgGetList.BeforeExecute += BeforeSolutionCfgGetList;
            cmdEvents_BeforeShowNextStatement = dte.Events.get_CommandEvents(std97, (int)VSConstants.VSStd97CmdID.ShowNextStatement);
            cmdEvents_BeforeShowNextStatement.BeforeExecute += BeforeShowNextStatement;
            cmdEvents_BeforeStepInto = dte.Events.get_CommandEvents(std97, (int)VSConstants.VSStd97CmdID.StepInto);
            cmdEvents_BeforeStepInto.BeforeExecute += BeforeStepInto;
            cmdEvents_BeforeStepOver = dte.Events.get_CommandEvents(std97, (int)VSConstants.VSStd97CmdID.StepOver);
            cmdEvents_BeforeStepOver.BeforeExecute += BeforeStepOver;
        }

        // Gate for the solution configuration list, checked against the "Simulation" permission at
        // read-write access. If it is allowed the default runs; otherwise the command is cancelled
        // and the no-permission text goes to the output window.
        private static void BeforeSolutionCfgGetList(string Guid, int ID, Object CustomIn, Object CustomOut, ref bool CancelDefault)
        {
            IAcfFeaturePermission featurePermStart =
                            GlobalFeatureMatrix.New(
                                GlobalFeatureMatrix.New(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Simulation"),
                                AcfFeaturePermissionAccess.ReadWrite);

            // A null permission object is treated like a denied one.
            if (null != featurePermStart && featurePermStart.IsAllowed())
            {
                CancelDefault = false;
                return;
            }

            CancelDefault = true;
            AcfOutputUtility.OutputService.PrintToOutputWindow(Globalization.Vsx.NoPermission, true);
        }

        private static CommandEvents cmdEvents_BeforeShowNextStatement;

        // Same gate pattern for Show Next Statement, checked against the "Show Next Statement"
        // permission.
        private static void BeforeShowNextStatement(string Guid, int ID, Object CustomIn, Object CustomOut, ref bool CancelDefault)
        {
            IAcfFeaturePermission featurePermStart =
                            GlobalFeatureMatrix.New(
                                GlobalFeatureMatrix.New(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Show Next Statement"),
                                AcfFeaturePermissionAccess.ReadWrite);

            if (null != featurePermStart && featurePermStart.IsAllowed())
            {
                CancelDefault = false;
                return;
            }

            CancelDefault = true;
            AcfOutputUtility.OutputService.PrintToOutputWindow(Globalization.Vsx.NoPermission, true);
        }

        private static CommandEvents cmdEvents_BeforeStepInto;

        // Same gate pattern for Step Into, checked against the "Step Into" permission.
        private static void BeforeStepInto(string Guid, int ID, Object CustomIn, Object CustomOut, ref bool CancelDefault)
        {
            IAcfFeaturePermission featurePermStart =
                            GlobalFeatureMatrix.New(
                                GlobalFeatureMatrix.New(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Step Into"),
                                AcfFeaturePermissionAccess.ReadWrite);

            if (null != featurePermStart && featurePermStart.IsAllowed())
            {
                CancelDefault = false;
                return;
            }

            CancelDefault = true;
            AcfOutputUtility.OutputService.PrintToOutputWindow(Globalization.Vsx.NoPermission, true);
        }

        private static CommandEvents cmdEvents_BeforeStepOver;

        // Same gate pattern for Step Over, checked against the "Step Over" permission.
        private static void BeforeStepOver(string Guid, int ID, Object CustomIn, Object CustomOut, ref bool CancelDefault)
        {
            IAcfFeaturePermission featurePermStart =
                            GlobalFeatureMatrix.New(
                                GlobalFeatureMatrix.New(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Step Over"),
                                AcfFeaturePermissionAccess.ReadWrite);

            if (null != featurePermStart && featurePermStart.IsAllowed())
            {
                CancelDefault = false;
                return;
            }

            CancelDefault = true;
            AcfOutputUtility.OutputService.PrintToOutputWindow(Globalization.Vsx.NoPermission, true);
        }
        #endregion

        #region Priority Command Target

        // Priority command target: every command found in MenuIds is reported as supported but
        // invisible, and executing it does nothing and returns S_OK. Any other command is reported
        // as not supported, so the shell passes it on to the next target.
        private class PriorityCommandTarget : IOleCommandTarget
        {
            /// <summary>
            /// The OLECMDERR_E_NOTSUPPORTED HRESULT, returned for commands this target does not
            /// handle.
            /// </summary>
            private const int OleCmdErrNotSupported = unchecked((int)0x80040100);

            /// <summary>
            /// Registered in MenuIds with int.MinValue, so every command id in this group matches.
            /// </summary>
            private static readonly Guid RazorGuid = new Guid(0x5289d302, 0x2432, 0x4761, 0x8c, 0x45, 0x05, 0x1c, 0x64, 0xbd, 0x00, 0xc4);

            private static readonly Guid DebugGuid = new Guid(0xcd203eb7, 0x5920, 0x47f9, 0x89, 0x27, 0x18, 0x04, 0xe7, 0x49, 0x84, 0x64);

            private static readonly Guid DebugGuid2 = new Guid(0xc9dd4a59, 0x47fb, 0x11d2, 0x83, 0xe7, 0x00, 0xc0, 0x4f, 0x99, 0x02, 0xc1);

            private HashSet<CommandID> _menuIds;

            /// <summary>
            /// Built lazily on first access; CommandID compares its GUID and id by value, so
            /// Contains matches freshly built CommandID objects.
            /// </summary>
            public HashSet<CommandID> MenuIds
            {
                get
                {
                    if (this._menuIds == null)
                    {
                        this._menuIds = new HashSet<CommandID>();
                        // int.MinValue serves as the wildcard id for a whole group; QueryStatus
                        // and Exec retry with it after an exact miss.
                        this._menuIds.Add(new CommandID(RazorGuid, int.MinValue));
                        this._menuIds.Add(new CommandID(typeof(VSConstants.VSStd97CmdID).GUID, 214));
                        this._menuIds.Add(new CommandID(DebugGuid, 256));
                        this._menuIds.Add(new CommandID(DebugGuid, 258));
                    }

                    return this._menuIds;
                }
            }

            /// <summary>
            /// The loop stops at the first command this target does not handle, so later entries
            /// are left untouched and that failure is returned. Example: for [listed, unlisted] the
            /// first is marked and the call returns not supported; an empty array returns 0, which
            /// is S_OK.
            /// </summary>
            public int QueryStatus(ref Guid guidGroup, uint nCmdId, OLECMD[] oleCmd, IntPtr oleText)
            {
                int result = 0;
                for (uint i = 0; i < oleCmd.Length && result >= 0; i++)
                {
                    // Each entry starts as unsupported and is set to S_OK only if it matches
                    // exactly or through the group wildcard.
                    result = OleCmdErrNotSupported;
                    CommandID cmd = new CommandID(guidGroup, (int)oleCmd[i].cmdID);
                    if (this.MenuIds.Contains(cmd))
                    {
                        // Supported plus invisible hides the command in menus and toolbars while
                        // telling the shell that it is handled here.
                        oleCmd[i].cmdf = (uint)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_INVISIBLE);
                        result = VSConstants.S_OK;
                    }
                    else
                    {
                        // Second try with the wildcard id, so a group registered with int.MinValue
                        // matches every one of its commands.
                        cmd = new CommandID(guidGroup, int.MinValue);
                        if (this.MenuIds.Contains(cmd))
                        {
                            oleCmd[i].cmdf = (uint)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_INVISIBLE);
                            result = VSConstants.S_OK;
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// An exact match or a group wildcard returns S_OK without doing anything, which
            /// absorbs the command; anything else returns not supported so other targets can handle
            /// it.
            /// </summary>
            public int Exec(ref Guid guidGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
            {
                CommandID cmd = new CommandID(guidGroup, (int)nCmdID);
                if (this.MenuIds.Contains(cmd))
                {
                    return VSConstants.S_OK;
                }

                cmd = new CommandID(guidGroup, int.MinValue);
                if (this.MenuIds.Contains(cmd))
                {
                    return VSConstants.S_OK;
                }

                return OleCmdErrNotSupported;
            }
        }
        #endregion
    }
}
