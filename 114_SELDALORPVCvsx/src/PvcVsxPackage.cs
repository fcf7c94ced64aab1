/*
 * Loads a shell package that connects PVc projects in the Acf solution tree with the project
 * organizer service found through SPVcPrjOrgService. The constructor subscribes to the organizer's
 * events. Initialize then adds the import menu command, listens to tree selection, and registers
 * the document manager, the navigation handler, the node styles and a solution listener. Organizer
 * events are written back into the tree by walking from the project named "PVc Project" down to
 * its PvcScreensNode or PvcNode and updating those nodes. Tag assignment and tag import work the
 * other way: they read controller variables through the Micro800 resource and pass tag text and
 * PVc data type strings to the organizer service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.Authoring;
using System.Linq;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.VsxBase.Hierarchy;

using SELDALOR.CatalogService;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcPrjOrgPackage.Interfaces.Events;

using ZalveLia.Acf.VsxBase.Utility;
using SELDALOR.NavigationService;
using SELDALOR.PVC.Globalization;
using Resources = SELDALOR.PVC.Globalization.ShellAndIFRes;
using System.Windows.Threading;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.PVC.vsx.Nodes;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.Workbench.Aam.Dictionary;
using WbDictionary=ZalveLia.Workbench.Aam.Dictionary;
using ZalveLia.ObviFen.Control;

namespace SELDALOR.PVC.vsx
{
    /// <summary>
    /// The shell loads the package automatically when the UI context with this GUID becomes active,
    /// so the constructor's event subscriptions are in place before any PVc command is used. Each
    /// AcfTreeNodeType attribute binds one node type to the PvcLibrary project type, and the
    /// document manager is registered with int.MaxValue as its priority value.
    /// </summary>
    [ProvideAutoLoad("ADFC4E64-0397-11D1-9F4E-00A0C911004F")]
    [Guid("13739A08-C840-4870-9012-8EE697C5F0E3")]
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("VSPackage.ctmenu", 2)]
    [ProvideToolWindow(typeof(PanelViewComponentWindow), Style = VsDockStyle.MDI, Transient = true, MultiInstances = true)]
    [AcfTreeNodeTypeAttribute(typeof(PvcProjectNodeType), AcfCamProjectType = typeof(PvcLibrary))]
    [AcfTreeNodeTypeAttribute(typeof(PvcNodeType), AcfCamProjectType = typeof(PvcLibrary))]
    [AcfTreeNodeTypeAttribute(typeof(PvcTagNodeType), AcfCamProjectType = typeof(PvcLibrary))]
    [AcfTreeNodeTypeAttribute(typeof(PvcRecipeNodeType), AcfCamProjectType = typeof(PvcLibrary))]
    [AcfTreeNodeTypeAttribute(typeof(PvcScreensNodeType), AcfCamProjectType = typeof(PvcLibrary))]
    [AcfTreeNodeTypeAttribute(typeof(PvcScreenNodeType), AcfCamProjectType = typeof(PvcLibrary))]
    [AcfTreeNodeType(typeof(PvcAlarmNodeType), AcfCamProjectType = typeof(PvcLibrary))]
    [ProvideService(typeof(PvcDocumentManager))]
    [AcfDocumentManager(typeof(PvcDocumentManager), int.MaxValue)]
    [CcwCatalogService(typeof(PvcCatalogService), 200)]
    public sealed class PvcVsxPackage : Package
    {
        /// <summary>
        /// Holds the most recently constructed package instance. It is set in the constructor and
        /// read through PvcPackage, so it stays null until the shell creates the package.
        /// </summary>
        private static  PvcVsxPackage m_ThisPackage;

        /// <summary>
        /// Kept in a field so that Dispose can remove the same SelectionChanged handler that
        /// Initialize added.
        /// </summary>
        private IAcfTreeNodeService _acfTreeNodeService;

        /// <summary>
        /// Runs before Initialize. Anything that needs the package's own services therefore waits
        /// until Initialize, and only global services are used here.
        /// </summary>
        public PvcVsxPackage()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", ToString()));

            m_ThisPackage = this;

            // The static global lookup is used because the package has not yet been sited, so its
            // instance GetService cannot resolve services at this point.
            IPVcPrjOrgService workBenchPlugIn = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            // If the organizer service is absent, no organizer event is wired, and none of the
            // On... organizer handlers below will ever run for this package.
            if (workBenchPlugIn != null)
            {
                //Establish Shell Environment to this Service Provider
                workBenchPlugIn.SetPVcShellEnvironment(PVcShellEnvironment.PVcinCCW);

                // Add listeners for certain events.
                EventHandler<PVcTagEventArgs> tagAssignmentHandler = OnPvcTagAssignment;
                // Each handler is stored in a delegate variable whose generic argument matches the
                // event args type that the organizer raises for the paired event type below.
                EventHandler<EventArgs> importTagsHandler = OnImportTags;
                EventHandler<PVcScreenEventArgs> screenNameChangedHandler = OnPvcScreenNameChanged;
                EventHandler<PVcScreenEventArgs> screenNumberChangedHandler = OnPvcScreenNumberChanged;
                EventHandler<EventArgs> appValidityChangedHandler = OnPvcAppValidityChanged;
                EventHandler<PVcScreenEventArgs> screenDeletedHandler = OnPvcScreenDeletedChanged;
                EventHandler<EventArgs> appDirtyHandler = OnPvcApplicationDirtyChanged;
                EventHandler<EventArgs> appSaveHandler = OnPvcApplicationSaved;
                EventHandler<WorkflowEventArgs> appUploadedHandler = OnPvcApplicationUploaded;
                EventHandler<PVcChangeCatalogEventArgs> appCatalogChangedHandler = OnPvcChangeCatalogChanged;

                // Every event type is paired with exactly one handler. A handler whose argument
                // type does not match what the organizer raises for that type would fail at
                // invocation, not here.
                workBenchPlugIn.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcTagAddressDoubleClicked, tagAssignmentHandler);
                workBenchPlugIn.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcScreenNameChanged, screenNameChangedHandler);
                workBenchPlugIn.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcScreenNumberChanged, screenNumberChangedHandler);
                workBenchPlugIn.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcValidityChanged, appValidityChangedHandler);
                workBenchPlugIn.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcScreenDeleted, screenDeletedHandler);
                workBenchPlugIn.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationDirty, appDirtyHandler);
                workBenchPlugIn.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationSaved, appSaveHandler);
                workBenchPlugIn.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationUploaded, appUploadedHandler);
                workBenchPlugIn.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcChangeCatalog, appCatalogChangedHandler);
                workBenchPlugIn.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcImportTags, importTagsHandler);
            }
        }

        /// <summary>
        /// Retrieves PVC package used for external class to hook into handler events
        /// </summary>
        internal static PvcVsxPackage PvcPackage
        {
            // Returns null if no package has been constructed yet. With several constructions, it
            // returns the last one.
            get { return m_ThisPackage; }
        }

        /// <summary>
        /// iInstantiate document manager objects.
        /// </summary>
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", ToString()));
            // The base call must come first, because it makes the instance GetService calls below
            // resolve through the package's site.
            base.Initialize();

                // The import command is only added when the shell offers an OleMenuCommandService.
                // Otherwise the menu item has no handler in this package.
                OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
                if (mcs != null)
            {
                // ImportApplicationCommand
                CommandID importapplicationCommandId = new CommandID(VSCT.GuidCCWShellFileImportExportCmdSet, (int)VSCT.CMD_ImportApplicationCommand);
                // Binds the command ID from the VSCT command set to OnImportPvcApplication, which
                // runs when the user picks the menu item.
                OleMenuCommand importCommand = new OleMenuCommand(OnImportPvcApplication, importapplicationCommandId);
                // BeforeQueryStatus runs each time the shell asks for the item's state, which lets
                // visibility and enabled state follow the current solution and debug mode.
                importCommand.BeforeQueryStatus += OnImportPvcApplicationQueryStatus;
                mcs.AddCommand(importCommand);
            }

            // Selection changes in the Acf tree drive SetPVcContext on the organizer service (see
            // acfTreeNodeService_SelectionChanged).
            _acfTreeNodeService = GetGlobalService(typeof(IAcfTreeNodeService)) as IAcfTreeNodeService;
            if (_acfTreeNodeService != null)
            {
                _acfTreeNodeService.SelectionChanged += acfTreeNodeService_SelectionChanged;
            }
            // The document manager, navigation handler, node styles and solution listener are set
            // up only after base initialization and command registration.
            RegisterServices();
            RegisterNavigationHandlers();
            InitializeStyles();
            InitializeSolutionListener();
        }
        /// <summary>
        /// Before the shell closes, every open PvcLibrary is flagged so that it cleans its
        /// temporary application directory. With no projects at all, the organizer service is asked
        /// to clean its own temp directory instead.
        /// </summary>
        protected override int QueryClose(out bool canClose)
        {
            IList<IAcfProject> projects = (GetGlobalService(typeof(IAcfSolution)) as IAcfSolution).Projects;
            foreach (IAcfProject acfProject in projects)
            {
                // The runtime type name is compared in upper case against a fixed string, so only
                // an object whose exact type is SELDALOR.PVC.vsx.PvcLibrary matches, not a
                // subclass. A project without a CamProject yields null and is skipped.
                if (acfProject.CamProject?.GetType().ToString().ToUpperInvariant() == "SELDALOR.PVC.VSX.PVCLIBRARY")
                {
                    (acfProject.CamProject as PvcLibrary).CleanPvcTempAppDirectory = true;
                }
            }
            // The temp cleanup here only happens when the solution has zero projects. When
            // PvcLibrary projects exist, cleanup is left to them through the flag set above.
            if (projects.Count == 0)
            {
                IPVcPrjOrgService workBenchPlugIn = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                if (workBenchPlugIn != null)
                {
                    workBenchPlugIn.CleanupApplicationTempDirectory();
                }
            }
            // This method never vetoes closing itself. The decision and return code come from the
            // base implementation.
            return base.QueryClose(out canClose);
        }

        /// <summary>
        /// Registers one style per tree node kind with the Acf style manager, keyed by a VSCT GUID.
        /// Node types refer to these GUIDs to pick their name and image.
        /// </summary>
        private void InitializeStyles()
        {
            IAcfStyleManager styleManager = GetService(typeof(IAcfStyleManager)) as IAcfStyleManager;

            // The project style takes a bitmap converted from the package icon resource. The other
            // node images are registered as bitmaps straight from the resources.
            styleManager.RegisterStyle(VSCT.GuidPvcProjectStyle, "PanelView Project", string.Empty, SELDALOR.PVC.Globalization.ShellAndIFRes.Package.ToBitmap());
            styleManager.RegisterStyle(VSCT.GuidPvcNode, "PanelViewComponentNode", string.Empty, SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemImage);
            styleManager.RegisterStyle(VSCT.GuidPvcNode_T6, "PanelViewComponentNode_T6", string.Empty, SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemT6);
            styleManager.RegisterStyle(VSCT.GuidPvcNode_T4T, "PanelViewComponentNode_T4T", string.Empty, SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemT4T);
            styleManager.RegisterStyle(VSCT.GuidPvcNode_T3M, "PanelViewComponentNode_T3M", string.Empty, SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemT3M);
            styleManager.RegisterStyle(VSCT.GuidPvcNode_K3M, "PanelViewComponentNode_K3M", string.Empty, SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemK3M);
            styleManager.RegisterStyle(VSCT.GuidPvcNode_K2M, "PanelViewComponentNode_K2M", string.Empty, SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemK2M);
            styleManager.RegisterStyle(VSCT.GuidPvcNode_F2M, "PanelViewComponentNode_F2M", string.Empty, SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemF2M);
            styleManager.RegisterStyle(VSCT.GuidPvcRNode_T10T, "PanelViewRefreshNode_T10T", string.Empty, SELDALOR.PVC.Globalization.ShellAndIFRes.PVCRTreeItemT10T);
            styleManager.RegisterStyle(VSCT.GuidPvcRNode_T7T, "PanelViewRefreshNode_T7T", string.Empty, SELDALOR.PVC.Globalization.ShellAndIFRes.PVCRTreeItemT7T);
            styleManager.RegisterStyle(VSCT.GuidPvcRNode_T4T, "PanelViewRefreshNode_T4T", string.Empty, SELDALOR.PVC.Globalization.ShellAndIFRes.PVCRTreeItemT4T);
            styleManager.RegisterStyle(VSCT.GuidPvcStartupScreenNode, "PanelViewComponentStartupScreenNode", string.Empty, SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemStartupScreenImage);

            // Tag, recipe, screens, screen and alarm images have magenta backgrounds. Each is made
            // transparent on magenta before registration, so those pixels show the tree's
            // background instead.
            Bitmap pvcTreeItemImage = SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemTagImage;
            pvcTreeItemImage.MakeTransparent(Color.Magenta);
            styleManager.RegisterStyle(VSCT.GuidPvcTagNode, "PanelViewComponentTagNode", string.Empty, pvcTreeItemImage);

            Bitmap pvcRecipeNodeItemImage = SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemRecipeImage;
            pvcRecipeNodeItemImage.MakeTransparent(Color.Magenta);
            styleManager.RegisterStyle(VSCT.GuidPvcRecipeNode, "PanelViewComponentRecipeNode", string.Empty, pvcRecipeNodeItemImage);

            Bitmap pvcScreensNodeItemImage = SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemScreensImage;
            pvcScreensNodeItemImage.MakeTransparent(Color.Magenta);
            styleManager.RegisterStyle(VSCT.GuidPvcScreensNode, "PanelViewComponentScreensNode", string.Empty, pvcScreensNodeItemImage);

            Bitmap pvcScreenNodeItemImage = SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemScreenImage;
            pvcScreenNodeItemImage.MakeTransparent(Color.Magenta);
            styleManager.RegisterStyle(VSCT.GuidPvcScreenNode, "PanelViewComponentScreenNode", string.Empty, pvcScreenNodeItemImage);

            Bitmap pvcAlarmNodeItemImage = SELDALOR.PVC.Globalization.ShellAndIFRes.PVCTreeItemAlarmImage;
            pvcAlarmNodeItemImage.MakeTransparent(Color.Magenta);
            styleManager.RegisterStyle(VSCT.GuidPvcAlarmNode, "PanelViewComponentAlarmNode", string.Empty, pvcAlarmNodeItemImage);
           
        }

        /// <summary>
        /// Child service container owned by the package. It holds the document manager and is
        /// disposed in Dispose.
        /// </summary>
        private ServiceContainer m_services;
        private void RegisterServices()
        {
            // The container is parented to the package. AddService with promote set to true also
            // adds the PvcDocumentManager to the package's own container, matching the
            // ProvideService attribute, and the manager receives this container as its provider.
            m_services = new ServiceContainer(this);

            // Register our document manager here.
            m_services.AddService(typeof(PvcDocumentManager), new PvcDocumentManager(m_services), true);
        }

        /// <summary>
        /// Register Navigation Service handlers for navigation to properties etc., 
        /// when right-clicking on a Tag or a Cross-reference.
        /// </summary>
        private void RegisterNavigationHandlers()
        {
            // The handler is only registered when the navigation service exists. Without it,
            // right-click navigation from tags or cross-references does not reach PVc.
            INavigationService navService = GetGlobalService(typeof(SNavigationService)) as INavigationService;
            if (navService != null)
            {
                navService.RegisterNavigationHandler(new PvcNavigationHandler());
            }
        }

        /// <summary>
        /// Dispose of services and associates.
        /// </summary>
        /// <param name="disposing">indicates of we're allowed to handle fields that contain Disposable.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup happens only when disposing is true: services are disposed and the
            // tree selection handler is detached so the tree node service no longer calls into
            // this package.
            if (disposing)
            {
                DisposeServices();

                if (_acfTreeNodeService != null)
                {
                    _acfTreeNodeService.SelectionChanged -= acfTreeNodeService_SelectionChanged;
                }
              
            }
            base.Dispose(disposing);

            // Cleared after base disposal, whatever the value of disposing, so a second Dispose
            // call finds null and DisposeServices returns at once.
            m_services = null;
        }

        /// <summary>
        /// Disposing the ServiceContainer also disposes any IDisposable service it holds, which
        /// here is the document manager if it implements IDisposable.
        /// </summary>
        private void DisposeServices()
        {
            if (m_services == null)
            {
                return;
            }

            m_services.Dispose();
        }

        /// <summary>
        /// Static, so callers can ask without a package instance. It returns false when the catalog
        /// service is not available, otherwise whether the GraphicTerminal product is reported
        /// installed.
        /// </summary>
        public static bool IsPVcInstalled
        {
            get
            {
                ICatalogService catalogService = GetGlobalService(typeof(SCatalogService)) as ICatalogService;
                return catalogService != null ? catalogService.IsProductInstalled(CCWProductEnum.GraphicTerminal) : false;
            }
        }

        /// <summary>
        /// This is a handler that will be called when an assignment of a PVc Tag property will enable the Tag to be set.
        /// </summary>
        /// <param name="sender">the assigning process</param>
        /// <param name="args">Tag info: Id, Name and Data type</param>
        private void OnPvcTagAssignment(object sender, PVcTagEventArgs args)
        {
            //Define key
            string temp = string.Empty;
            //Define data type
            string datatypestring = string.Empty;
            //if data type is supported by pvc
            bool isSupported = false;
            //if variable is a system variable
            bool isSystemVariables = false;

            //Get the Resource
            IAcfResource micro800resrouce = null;
            // Any exception while getting the resource is swallowed, leaving the resource null.
            // The handler then shows the "controller not selected" message and assigns nothing.
            try
            {
                micro800resrouce = Micro800Utility.GetMicro800Resource();
            }
            catch
            {
                // Catch the empty exception. This could happen if there's no McroCAM Project

            }
            // The steps below only produce a tag when the resource exists, is not MICRO810, the
            // user picks a variable, its type is supported, it is not a system variable, it lives
            // in a symbolic document and it has an address.
            if (micro800resrouce != null)
            {
                // Check if the Resource is not Supported
                if (micro800resrouce.Name != null && IsMicro800(micro800resrouce.Name))
                {
                    // MICRO810 resources are refused before the selection dialog opens. The
                    // resource name is shown in square brackets inside the localized message.
                    VSMessageBox.Show(string.Format(Resources.PvcControllerNotSupportedMessage, "[" + micro800resrouce.Name.ToString() + "]"));
                    return;
                }

                // Opens the workbench variable selector for this resource with all grid types
                // visible. A result that is not an IAcfVariableAccess becomes null.
                IAcfVariableAccess var = ((IWbVariableSelectorManager)GetService(typeof(IWbVariableSelectorManager)))
                        .ShowSelectionDialog(micro800resrouce, null, false, WbDictionary.WbVisibleGridType.All) as IAcfVariableAccess;

                // A null result means the dialog was cancelled or returned something unusable, and
                // the handler ends without a message.
                if (var == null)
                    return;
                if (var.Variable != null)
                {
                    string qualifiednameString = var.Variable.FullName;
                    // This overload shows a "data type not supported" message itself when the type
                    // is outside the PVc whitelist, so the caller does not show another.
                    isSupported = IsVariableDataTypeSupportedinPvc(var);

                    // A system variable produces a message here but is not returned from. It keeps
                    // isSupported as computed, and the final check on isSystemVariables prevents
                    // the tag from being set.
                    if (IsSystemVariable(var.Variable.Kind))
                    {
                        isSystemVariables = true;
                         VSMessageBox.Show(Resources.PvcSystemVariablesNotSupportedMessage);
                    }
                    // A non-zero statement count means the selection is an expression over a
                    // variable, such as a member or element access, rather than a plain variable.
                    // Such selections are checked against the address of the root variable.
                    if (((System.Collections.Generic.ICollection<ZalveLia.Acf.Control.Imperative.IAcfExpression>)((IAcfExpressionCollectionProvider)var).Statements).Count != 0)
                    {
                        if (isSupported && (!isSystemVariables))
                        {
                            if (var.Variable.Document is ZalveLia.Acf.IAcfSymbolicElement)
                            {
                                // The address check uses the outermost IIsa5Variable, because a
                                // member of a structure has no address of its own. For example,
                                // selecting a member of a struct variable checks the struct
                                // variable's UserAddress.
                                ZalveLia.ObviFen.Control.IIsa5Variable  rootVariable = GetRootIIsa5Variable(var.Variable as IIsa5Variable);
                                // Only an empty, non-null UserAddress on the root stops the
                                // assignment here. Any other value continues to set the tag text
                                // and type.
                                if (rootVariable.UserAddress != null && rootVariable.UserAddress == string.Empty)  
                                {
                                    VSMessageBox.Show(Resources.PvcNoAccessVariableMessage);
                                    return;
                                }
                                else
                                {
                                    if (var.Variable.Parent is ZalveLia.Acf.IAcfSymbolicElement && var != null)
                                    {
                                        // The tag text is the selection's ToString form, which
                                        // includes any member or element path. The PVc type comes
                                        // from the expression's own data type.
                                        temp = var.ToString();
                                        datatypestring = GetPvcDataType(var);
                                    }
                                }
                            }
                            else
                            {
                                // Variables whose document is not symbolic are treated as
                                // local-scope selections, and isSupported is cleared so that no
                                // tag is written at the end.
                                isSupported = false;
                                VSMessageBox.Show(Resources.TempPvcLocalScopeVarSelectionMessage); // localized
                            }

                        }
                    }
                    else
                    {
                        // For a plain variable the address check is on the variable itself, and it
                        // rejects both a null and an empty UserAddress. A non-IIsa5Variable skips
                        // the check.
                        if (isSupported && (!isSystemVariables))
                        {
                            if (var.Variable.Document is ZalveLia.Acf.IAcfSymbolicElement)
                            {
                                ZalveLia.ObviFen.Control.IIsa5Variable currentVariable = var.Variable as IIsa5Variable;
                                if (currentVariable != null)
                                {
                                    if (currentVariable.UserAddress == null || currentVariable.UserAddress.ToString() == string.Empty)
                                    {
                                        VSMessageBox.Show(Resources.PvcNoAccessVariableMessage);
                                        return;
                                    }
                                }

                            temp = var.ToString();
                            datatypestring = GetPvcDataType(var);
                            }

                            else
                            {
                                isSupported = false;
                                VSMessageBox.Show(Resources.TempPvcLocalScopeVarSelectionMessage); // localized
                            }

                            datatypestring = GetPvcDataType(var);
                        }
                    }
                }
                else
                {
                    // Reached when the selection has no underlying Variable. The message is shown
                    // with an empty type placeholder.
                    VSMessageBox.Show(string.Format(Resources.PvcDataTypeNotSupportedMessage, string.Empty));
                    return;
                }
            }
            else
            {
                // After this message the method does not return. It still looks up the organizer
                // service, but isSupported is false, so nothing is set.
                VSMessageBox.Show(Resources.PvcControllerNotSelectedMessage); // localized
            }

            IPVcPrjOrgService workBenchPlugIn = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            if (workBenchPlugIn == null)
            {
                return;
            }

            // Both flags must hold. args.Id identifies the tag property that raised the event, and
            // temp and datatypestring carry the selection text and the PVc type name.
            if ((isSupported == true) && (isSystemVariables == false))
            {
                // Assign Tag Name.
                workBenchPlugIn.SetTagValue(args.Id, datatypestring, temp);
            }

        }


        /// <summary>
        /// Whitelist of the standard types a PVc tag can hold. Real, String, Boolean, Time, Date,
        /// DT, SInt, Int, Dint, USInt, UInt and UDInt return true. Every other value, including
        /// AnyDefinedType used for structures and arrays, returns false.
        /// </summary>
        private bool IsVariableDataTypeSupportedinPvc(AcfStandardDataType acfDataType)
        {
            bool result = false;
            switch (acfDataType)
            {
                // Atomic Type
                case AcfStandardDataType.Real:
                case AcfStandardDataType.String:
                // Binary  Types
                case AcfStandardDataType.Boolean:
                // Date-Time Types
                case AcfStandardDataType.Time:
                case AcfStandardDataType.Date:
                case AcfStandardDataType.DT:
                // Numeric Types
                case AcfStandardDataType.SInt:
                case AcfStandardDataType.Int:
                case AcfStandardDataType.Dint:
                // Unsigned Numeric Types
                case AcfStandardDataType.USInt:
                case AcfStandardDataType.UInt:
                case AcfStandardDataType.UDInt:
                    {
                        result = true;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Check if the device is a Micro810 controller
        /// </summary>
        /// <param name="name">The name of the device</param>
        /// <returns>whether the device is a Micro810 controller or not</returns>
        private bool IsMicro800(string name)
        {
            // Matches only the exact name MICRO810, ignoring case. A null name would throw, which
            // is why the callers test for null first.
            return name.Equals("MICRO810", StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Check if a Solidstate/Micro800 System Variable
        /// </summary>
        /// <param name="afcVariableKind">The Solidstate/Micro800 variable</param>
        /// <returns>whether the Solidstate/Micro800 variabl is a System Variable or not</returns>
        private bool IsSystemVariable (ZalveLia.Acf.Control.AcfVariableKind afcVariableKind)
        {
            // A variable counts as a system variable when its kind's enum name is VARGLOBAL,
            // ignoring case. These are left out of tag import and refused in tag assignment.
            return afcVariableKind.ToString().Equals("VARGLOBAL", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Transform the Workbench's Variables to PVc Tags.
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns>PVc DataType</returns>
        public static string Transform2PvcDataType(string dataType)
        {
            // Maps a workbench type name, in any case, to the PVc type label. For example "dint"
            // becomes "DINT" and returns "32 bit integer". dataType must not be null.
            switch(dataType.ToUpper())
            {
                case "INT":
                    return "16 bit integer";
                case "DINT":
                    return "32 bit integer"; 
                case "REAL":
                    return "Real"; 
                case "STRING":
                    return "String";
                case "BOOL":
                    return "Boolean";
                case "SINT":
                        return "8 bit integer";
                case "USINT":
                        return "Unsigned 8 bit integer";
                case "UINT":
                        return "Unsigned 16 bit integer";
                case "UDINT":
                case "TIME":
                case "DATE":
                case "DATETIME":
                    // UDINT, TIME, DATE and DATETIME share one label, so the three time types are
                    // handed to PVc as unsigned 32-bit integers.
                    return "Unsigned 32 bit integer";
                default:
                    // Any name not listed, for example a structure type name, falls back to "16
                    // bit integer" rather than failing.
                    return "16 bit integer";                  
            }
        }

        /// <summary>
        /// Recursively converts the fields of a structured type into Variable entries. A supported
        /// field becomes a leaf. An unsupported field becomes a parent whose children come from its
        /// own fields, and it is kept only if it has at least one child. A null provider yields an
        /// empty list.
        /// </summary>
        private ICollection<Variable> GetGlobalSubVariables(IAcfFieldCollectionProvider fieldProvider)
        {
            ICollection<Variable> Variables = new List<Variable>();

            if (fieldProvider== null)
            {
                return Variables;
            }
            foreach (IAcfField field in fieldProvider.Fields)
            {

                Variable variable = new Variable()
                {
                    Address = field.Name,
                    DataType = ((IAcfNamedPart)field.DataType).Name,
                    Comment = field.Comment,
                    Access = GetAccess(field.DataType.AccessRights),
                    IsEnable = true
                };

                // Example: fields A:INT, B:a struct with C:REAL, and D:a struct with no supported
                // fields give [A, B[C]]. D is dropped because its recursion returns nothing.
                if (!IsVariableDataTypeSupportedinPvc(field.DataType.StandardDataType))
                {
                    // For user-defined types the type label is replaced, so arrays read like
                    // "INT[10]" (see GetDataType) instead of the declared type name.
                    if (field.DataType.StandardDataType == AcfStandardDataType.AnyDefinedType)
                    {
                        variable.DataType = GetDataType(field.DataType);

                    }

                    // A field type that is not a field collection provider gives null here. The
                    // recursion then returns an empty list and the field is dropped.
                    IAcfFieldCollectionProvider Provider = field.DataType as IAcfFieldCollectionProvider;

                    ICollection<Variable> subVariables = GetGlobalSubVariables(Provider);

                    if (subVariables.Count > 0)
                    {
                        variable.IsEnable = true;
                        variable.AddRange(subVariables);
                        Variables.Add(variable);
                    }
                }
                else
                {
                    Variables.Add(variable);
                }
            }

            return Variables;         
        }
        /// <summary>
        /// Return Global Variables.
        /// </summary>
        /// <returns>A collection of PVc Tags</returns>
        private ICollection<Variable> GetGlobalVariables()
        {
            // Collects the controller's global variables as PVc tag entries. The list is empty
            // when there is no resource, when the resource is MICRO810, or when reading the
            // variables fails.
            ICollection<Variable> variables = new List<Variable>();
            IEnumerable<IAcfVariable> acfVariables = null;
            try
            {
                // Get the resource
                IAcfResource resource = Micro800Utility.GetMicro800Resource();
                //Check if Micro800 is the right Resource
                if (resource.Name != null && IsMicro800(resource.Name))
                {
                    // MICRO810 yields an empty list, which OnImportTags reports with the same
                    // message as having no controller.
                    return variables;
                }
                acfVariables = VariableUtility.GetGlobalVariables(resource);
            }
            catch
            {
                // Catch the empty exception. This could happen if there's no McroCAM Project

            }

            // Null after a swallowed exception. A resource with a null Name passes the MICRO810
            // test and still reaches VariableUtility.
            if (acfVariables == null)
            {
                return variables;
            }

            foreach (IAcfVariable iAcfVariables in acfVariables)
            {
                Isa5VariableProxy element = iAcfVariables as Isa5VariableProxy;

                // Only Isa5VariableProxy items are considered. Other variable kinds and system
                // variables are skipped.
                if (element != null && !IsSystemVariable(element.Kind))
                {
                    if (IsVariableDataTypeSupportedinPvc(element.DataType.StandardDataType))
                    {
                        // A supported top-level variable is imported only if it has a user
                        // address. Structured variables below are kept based on their fields
                        // alone, with no address check.
                        if (!string.IsNullOrEmpty(element.UserAddress))
                        {
                            Variable variable = new Variable()
                            {
                                Address = element.Name,
                                DataType = ((IAcfNamedPart)element.DataType).Name,
                                Access = GetAccess(element.AccessRights),
                                Comment = element.Comment,
                                IsEnable = true
                            };
                            variables.Add(variable);
                        }
                    }
                    else
                    {

                        Variable variable = new Variable()
                        {
                            Address = element.Name,
                            DataType = ((IAcfNamedPart)element.DataType).Name,
                            Comment = element.Comment,
                            Access = GetAccess(element.AccessRights),
                            IsEnable = true
                        };

                        // Structured or array variables become parent entries. The same field
                        // recursion as GetGlobalSubVariables fills their children, and they are
                        // dropped when no supported field is found.
                        if (element.DataType.StandardDataType == AcfStandardDataType.AnyDefinedType)
                        {
                            variable.DataType = GetDataType(element.DataType);
                        }

                        IAcfFieldCollectionProvider Provider = element.DataType as IAcfFieldCollectionProvider;

                        ICollection<Variable> subVariables = GetGlobalSubVariables(Provider);

                        if (subVariables != null && subVariables.Count > 0)
                        {
                            variable.AddRange(subVariables);
                            variables.Add(variable);
                        }
                    }
                }
            }
            return variables;
        }

        /// <summary>
        /// Handles the organizer's import-tags request by collecting global variables and passing
        /// them to ImportTags. It does nothing when the organizer service is absent.
        /// </summary>
        private void OnImportTags(object sender, EventArgs args)
        {
            IPVcPrjOrgService workbenchPlugIn = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            if (workbenchPlugIn == null)
            {
                return;
            }

            ICollection<Variable> variables = GetGlobalVariables();

            // An empty list is reported as "controller not selected", whether it came from a
            // missing resource, a MICRO810 resource or a controller with no importable variables.
            if (variables == null || variables.Count == 0)
            {
                VSMessageBox.Show(SELDALOR.PVC.Globalization.ShellAndIFRes.PvcControllerNotSelectedMessage);
                return;
            }

            workbenchPlugIn.ImportTags(variables);
        }

        /// <summary>
        /// ReadWrite becomes the label "Read/Write". Any other access value is returned as its enum
        /// member name.
        /// </summary>
        private string GetAccess(AcfReadWriteAccess acfAccess)
        {
            if (acfAccess==AcfReadWriteAccess.ReadWrite)
            {
                return "Read/Write";
            }
            else
            {
                return acfAccess.ToString();
            }
        }
        /// <summary>
        /// Builds a display type for user-defined types. An anonymous array type that also exposes
        /// fields returns "ElementName[count]". For example, an element type INT with 10 fields
        /// gives "INT[10]". Anything else returns the standard data type's enum name.
        /// </summary>
        private string GetDataType(IAcfDataType iacfDataType)
        {
        
            IAcfFieldCollectionProvider iAcfField= iacfDataType as IAcfFieldCollectionProvider;
            Isa5AnonymousSymbolArrayType Isa5AnonymousArrayType = iacfDataType as Isa5AnonymousSymbolArrayType;
            if(iAcfField!=null && Isa5AnonymousArrayType != null)
                return String.Format("{0}[{1}]",((IAcfNamedPart)Isa5AnonymousArrayType.ElementDataType).Name,iAcfField.Fields.Count);
            return iacfDataType.StandardDataType.ToString();
        }
        
        /// <summary>
        /// find this struct's parent struct
        /// </summary>
        /// <param name="variable">current working struct</param>
        /// <returns>its parent struct</returns>
        public static IIsa5Variable GetRootIIsa5Variable(IIsa5Variable variable)
        {
            // Climbs Parent links while the parent is still an IIsa5Variable and returns the
            // outermost one. A variable with no such parent is returned unchanged, and a null
            // argument would throw.
            while (variable.Parent is IIsa5Variable)
            {
                variable = variable.Parent as IIsa5Variable;
            }
            return variable;
        }

        private string RetrieveLocalScopeVariable(IAcfVariableAccess iVariable)
        {
            string localScopedVariable = string.Empty;
            
            string qualifiednameString = iVariable.Variable.FullName;
            if (iVariable.Variable.FullName.Length == 0)
            {
                return localScopedVariable;
            }

            int startIndex = 0;
            int iFound = 0;

            // for all three levels
            for (int i = 0; i < 3; i++)
            {
                if (startIndex >= qualifiednameString.Length)
                    break;

                iFound = startIndex + 1;
                startIndex = qualifiednameString.IndexOf(".", iFound);
            }

            if(startIndex < qualifiednameString.Length)
            {
                localScopedVariable = "program:" + qualifiednameString.Substring(startIndex + 1);  
            }

            return localScopedVariable;
        }
        
        /// <summary>
        /// Wraps the enum overload and adds the user message with the rejected type name in
        /// brackets. Callers rely on the message being shown here.
        /// </summary>
        private bool IsVariableDataTypeSupportedinPvc(IAcfVariableAccess iVariable)
        {
            bool result = false;
            if (IsVariableDataTypeSupportedinPvc(iVariable.Variable.DataType.StandardDataType))
            {
                result = true;
            }
            else
            {
                VSMessageBox.Show(string.Format(Resources.PvcDataTypeNotSupportedMessage, "[" + iVariable.Variable.DataType.StandardDataType + "]"));
            }
            return result;
        }

        /// <summary>
        /// Returns an empty string for a part that is not an IAcfExpression. Otherwise it converts
        /// the expression's named data type through Transform2PvcDataType, so unknown names end as
        /// "16 bit integer".
        /// </summary>
        private static string GetPvcDataType(IAcfPart iVariable)
        {
            IAcfExpression Var = iVariable as IAcfExpression;

            string pvcDataType = string.Empty;

            if (Var == null)
            {
                return pvcDataType;
            }

                pvcDataType = Transform2PvcDataType(((IAcfNamedPart)Var.DataType).Name);

            return pvcDataType;
        }
        /// <summary>
        /// Screen Name has changed in Project Organizer. We now need to update the PVC Screens Node.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnPvcScreenNameChanged(object sender, PVcScreenEventArgs args)
        {
            // Renames the screen node whose properties carry args.Id to "Number - Name". For
            // example, number 3 and name Main give "3 - Main".
            IAcfSolution solution = GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;

            if (solution == null)
            {
                return;
            }
            IAcfCollection<IAcfProject> projects = solution.Projects;
            IAcfTreeNode screensNode = null;
            foreach (IAcfProject project in projects)
            {
                // Get the reference to the node.
                if (project.Name == "PVc Project")
                {
                    // Assumes the project node has at least one child. The PvcScreensNode is
                    // looked for among the children of that first child.
                    IAcfTreeNode projectNode = project.FindTreeNode(project.CamProject);
                    if (projectNode.Nodes[0].Nodes != null && projectNode.Nodes[0].Nodes.Count > 0)
                    {
                        foreach (IAcfTreeNode node in projectNode.Nodes[0].Nodes)
                        {
                            // Nodes are matched by exact runtime type name, so a subclass of
                            // PvcScreensNode would not be found.
                            if (node.GetType().ToString() == "SELDALOR.PVC.vsx.Nodes.PvcScreensNode")
                            {
                                screensNode = node;
                                break;
                            }
                        }
                    }
                }
                if (screensNode != null)
                {
                    foreach (IAcfTreeNode screenNode in screensNode.Nodes)
                    {
                        var screenProp = screenNode.Selection.Tag as PvcScreenNodeProperties;
                        if (screenProp != null)
                        {
                            // The screen is identified by the Id stored in its node properties,
                            // not by its current name, so it can be renamed repeatedly.
                            if (screenProp.Id == args.Id)
                            {
                                PvcScreenNode screen = screenNode as PvcScreenNode;
                                if (screen != null)
                                {
                                    screen.Name = args.Number + " - " + args.Name;
                                    return;
                                }
                            }
                        }
                    }
                    // Once a screens node is found, the handler returns whether or not a screen
                    // matched, so later projects are not searched.
                    return;
                }
            }
        }

        /// <summary>
        /// Screen Number has changed in Project Organizer. We now need to update the PVC Screens Node.
        /// </summary>
        /// <param name="sender">the assigning process</param>
        /// <param name="args">Screen info: Id, Name and Screennumber</param>
        private void OnPvcScreenNumberChanged(object sender, PVcScreenEventArgs args)
        {
            // Like the name handler, this renames the matching screen and also stores the new
            // number in its properties. It then recomputes the startup screen and copies the
            // organizer's startup number onto the application node.
            IAcfSolution solution = GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;

            if (solution == null)
            {
                return;
            }
            IAcfCollection<IAcfProject> projects = solution.Projects;
            IAcfTreeNode screensNode = null;
            foreach (IAcfProject project in projects)
            {
                // Get the reference to the node.
                if (project.Name == "PVc Project")
                {
                    IAcfTreeNode projectNode = project.FindTreeNode(project.CamProject);
                    if (projectNode.Nodes[0].Nodes != null && projectNode.Nodes[0].Nodes.Count > 0)
                    {
                        foreach (IAcfTreeNode node in projectNode.Nodes[0].Nodes)
                        {
                            if (node.GetType().ToString() == "SELDALOR.PVC.vsx.Nodes.PvcScreensNode")
                            {
                                screensNode = node;
                                break;
                            }
                        }
                    }
                }
                if (screensNode != null)
                {
                    foreach (IAcfTreeNode screenNode in screensNode.Nodes)
                    {
                        var screenProp = screenNode.Selection.Tag as PvcScreenNodeProperties;
                        if (screenProp != null)
                        {
                            if (screenProp.Id == args.Id)
                            {
                                PvcScreenNode screen = screenNode as PvcScreenNode;
                                if (screen != null)
                                {
                                    screen.Name = args.Number + " - " + args.Name;
                                    var screenProperties = screen.Selection.Tag as PvcScreenNodeProperties;
                                    if (screenProperties != null)
                                    {
                                        // ScreenNum must change together with the displayed name,
                                        // because UpdateStartupScreenNumber below reads the
                                        // screens node after this update.
                                        screenProperties.ScreenNum = args.Number;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Stops after the first project that holds a screens node. The code after the
                    // loop needs that node.
                    break;

                }
            }

            if (screensNode != null)
            {
            IPVcPrjOrgService workBenchPlugIn = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            if (workBenchPlugIn == null)
            {
                return;
            }
            
            // Update the Startup Screen Number in the Screens Node, if valid.
            PvcScreensNodeType screensNodeType = screensNode.NodeType as PvcScreensNodeType;
                if (screensNodeType != null)
                {
                    // Recomputed whenever a number changes, because the startup screen is
                    // referenced by number.
                    screensNodeType.UpdateStartupScreenNumber(screensNode);

                    // Get the Startup Screen Number
                    int startupScreenNumber = 0;
                    // The application node's StartupScreen is updated only when the organizer
                    // reports a startup number. Otherwise the old value stays.
                    if(workBenchPlugIn.GetStartupScreenNumber(out startupScreenNumber))
                    {
                        // Set the startup screen property value for the application.
                        IAcfTreeNode appNode = GetPvcAppTreeNode();
                        if (appNode != null)
                        {
                            // The property browser refresh afterwards makes the new StartupScreen
                            // value visible without reselecting the node.
                            PvcNodeProperties pvcNodeProps = appNode.Selection.Tag as PvcNodeProperties;
                            if (pvcNodeProps != null)
                            {
                                pvcNodeProps.StartupScreen = startupScreenNumber;
                            }

                            // Refresh Property Browser..
                            IVsUIShell service = GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
                             if (workBenchPlugIn != null)
                             {
                                 service.RefreshPropertyBrowser(0);
                             }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Application validity has changed in Project Organizer. We now need to update the PVC Application Node.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnPvcAppValidityChanged(object sender, EventArgs args)
        {
            // Copies the organizer's current validity flag onto the application node's properties
            // and refreshes the property browser. Nothing changes when no application node is
            // found.
            IPVcPrjOrgService workBenchPlugIn = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            if (workBenchPlugIn == null)
            {
                return;
            }
            // Get the PVc Application TreeNode
            IAcfTreeNode appNode = GetPvcAppTreeNode();
            if (appNode != null)
            {
                // Validity is read from the organizer at event time rather than passed in the
                // event args, which carry no data here.
                bool validity = workBenchPlugIn.IsApplicationValid();
                PvcNodeProperties pvcNodeProps = appNode.Selection.Tag as PvcNodeProperties;
                if (pvcNodeProps != null)
                {
                    pvcNodeProps.Validity = validity;
                }
                // Refresh Property Browser..
                IVsUIShell service = GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
                if (workBenchPlugIn != null)
                {
                    service.RefreshPropertyBrowser(0);
                }
            }
        }

        /// <summary>
        /// Screen is deleted in Project Organizer. We now need to update the PVC Screens Node.
        /// </summary>
        /// <param name="sender">the assigning process</param>
        /// <param name="args">Screen Deleted event args</param>
        private void OnPvcScreenDeletedChanged(object sender, EventArgs args)
        {
            // After a deletion only the startup screen is recomputed. The deleted screen's node
            // itself is not removed by this handler.
            IAcfSolution solution = GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;

            if (solution == null)
            {
                return;
            }
            IAcfCollection<IAcfProject> projects = solution.Projects;
            IAcfTreeNode screensNode = null;
            foreach (IAcfProject project in projects)
            {
                // Get the reference to the node.
                if (project.Name == "PVc Project")
                {
                    IAcfTreeNode projectNode = project.FindTreeNode(project.CamProject);
                    if (projectNode.Nodes[0].Nodes != null && projectNode.Nodes[0].Nodes.Count > 0)
                    {
                        foreach (IAcfTreeNode node in projectNode.Nodes[0].Nodes)
                        {
                            if (node.GetType().ToString() == "SELDALOR.PVC.vsx.Nodes.PvcScreensNode")
                            {
                                screensNode = node;
                                break;
                            }
                        }
                    }
                }
                if (screensNode != null)
                {
                    IPVcPrjOrgService workBenchPlugIn = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                    if (workBenchPlugIn == null)
                    {
                        return;
                    }
                    // Update the Startup Screen Number in the Screens Node, if valid.
                    PvcScreensNodeType screensNodeType = screensNode.NodeType as PvcScreensNodeType;
                    if (screensNodeType != null)
                    {
                        // This runs for each PVc project that holds a screens node, because the
                        // loop has no break or return after it.
                        screensNodeType.UpdateStartupScreenNumber(screensNode);
                    }
                }
            }
        }

        /// <summary>
        /// Application is dirty.  Enable File - Save option.
        /// </summary>
        /// <param name="sender">the assigning process</param>
        /// <param name="args"></param>
        private void OnPvcApplicationDirtyChanged(object sender, EventArgs args)
        {
            // Marks the PvcLibrary behind the application node as dirty so the shell enables
            // saving. It does nothing when no such node or library exists.
            IAcfSolution solution = GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;

            if (solution == null)
            {
                return;
            }

            PvcNode ccwPvcNode = GetPvcAppTreeNode() as PvcNode;

            // Check if this is the Plugin (PVc) Application.
            if (ccwPvcNode == null || ccwPvcNode.Selection == null)
            {
                return;
            }

            PvcLibrary pvc = ccwPvcNode.Selection.CamProject as PvcLibrary;

            if (pvc == null)
            {
                return;
            }

            // Only sets the flag to true. Clearing it is left to the library, for example through
            // AfterSave.
            pvc.IsDirty = true;
        }

        /// <summary>
        /// After the organizer saves, the library's AfterSave is called so its own state follows
        /// the saved application.
        /// </summary>
        private void OnPvcApplicationSaved(object sender, EventArgs e)
        {
            PvcNode ccwPvcNode = GetPvcAppTreeNode() as PvcNode;

            // Check if this is the Plugin (PVc) Application.
            if (ccwPvcNode == null || ccwPvcNode.Selection == null)
            {
                return;
            }

            PvcLibrary pvc = ccwPvcNode.Selection.CamProject as PvcLibrary;

            if (pvc == null)
            {
                return;
            }

            pvc.AfterSave();
        }

        /// <summary>
        /// Application is Uploaded from device.  
        /// Rename the application.
        /// And generate tags.
        /// </summary>
        /// <param name="sender">the assigning process</param>
        /// <param name="args"></param>
        private void OnPvcApplicationUploaded(object sender, WorkflowEventArgs args)
        {
            // Need to show the output window on successful upload    
            OutputWindowUtility.BringUpOutputWindow();

            // The output window is shown before this check, so it appears for every upload event,
            // including failed ones or ones with null args.
            if (args == null || args.Status != WorkflowStatus.Succeeded)
            {
                return;
            }

            // Dispatcher.Invoke runs the catalog work synchronously on the WPF application's UI
            // thread, and the raising thread waits until it finishes.
            System.Windows.Application.Current.Dispatcher.Invoke(
            DispatcherPriority.Normal, new Action(
            delegate()
            {
                // Right now only the response of getModuleDetails will have the SampleCHA argument.
                // Create tags and procedure links here.
                if (args != null && args.Status == WorkflowStatus.Succeeded && (!string.IsNullOrEmpty(args.ResultValue as string)))
                {
                    // Get the CCW Tag Browser service
                    IPVcPrjOrgService workbenchPlugIn = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                    // The upload response string and device path are turned into a project through
                    // a new catalog service instance. A null or empty ResultValue skips this.
                    PvcCatalogService pvcPushCatalogService = new PvcCatalogService();
                    pvcPushCatalogService.DoCreateFromCommResponse(workbenchPlugIn, args.ResultValue as string, args.DevicePath);
                }
            }));
        }

        /// <summary>
        /// Application catalog naem has changed.
        /// We now need to update the PVC App Node.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnPvcChangeCatalogChanged(object sender, PVcChangeCatalogEventArgs args)
        {
            // Copies the new application and catalog names from the event onto the application
            // node, then saves the PvcLibrary.
            if (GetGlobalService(typeof(IAcfSolution)) as IAcfSolution == null)
            {
                return;
            }
            // Get the PVc Application TreeNode
            IAcfTreeNode appNode = GetPvcAppTreeNode();
            // Only a PvcNode can take the names. Any other node kind, or no node, ends the
            // handler.
            PvcNode PVcNode = appNode as PvcNode;

            // Check if this is the PVC App Name Change.
            if (PVcNode == null || appNode == null)
            {
                return;
            }

            // Set the app name in the solution explorer
            PVcNode.Name = args.ApplicationName;

            // Set the catalog name in the solution explorer
            PVcNode.CatalogName = args.CatalogName;

            PvcLibrary pvc = PVcNode.Selection.CamProject as PvcLibrary;
            {
                pvc.Save();
            }
        }

        /// <summary>
        /// Get the PVc Application Tree Node
        /// </summary>
        /// <returns>PVc Application Node</returns>
        private IAcfTreeNode GetPvcAppTreeNode()
        {
            // Looks for the application node among the direct children of each "PVc Project"
            // project node. If several projects match, the last one found wins.
            IAcfTreeNode appNode = null;

            IAcfSolution solution = GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;

            if (solution == null)
            {
                return null;
            }
            IAcfCollection<IAcfProject> projects = solution.Projects;
            foreach (IAcfProject project in projects)
            {
                // Get the reference to the node.
                if (project.Name == "PVc Project")
                {
                    IAcfTreeNode projectNode = project.FindTreeNode(project.CamProject);
                    // Guard: the project node's first child must itself have children before the
                    // direct children are searched for the PvcNode.
                    if (projectNode.Nodes[0].Nodes != null && projectNode.Nodes[0].Nodes.Count > 0)
                    {
                        foreach (IAcfTreeNode node in projectNode.Nodes)
                        {
                            // Exact runtime type name match, so only PvcNode itself is returned,
                            // never a subclass.
                            if (node.GetType().ToString() == "SELDALOR.PVC.vsx.Nodes.PvcNode")
                            {
                                appNode = node;
                                break;
                            }
                        }
                    }
                }
            }
            return appNode;
        }

        /// <summary>
        /// Enable or disable the "Import PVc Application" menu item
        /// Also hide and disable the menu in Micro800 debug mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnImportPvcApplicationQueryStatus(object sender, EventArgs e)
        {
            // The item is visible and enabled by default. It is hidden and disabled only while
            // debugging in a solution that contains a Micro800 CAM library project.
            OleMenuCommand menuCommand = sender as OleMenuCommand;
            if (menuCommand != null)
            {
                // Show and enable the menu first.
                menuCommand.Visible = true;
                menuCommand.Enabled = true;

                IAcfSolution solution = GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;
                bool isSoftmotionProjectFound = false;
                // Every project is checked. Whether one or several match, the single flag only
                // records that at least one exists.
                foreach (IAcfProject acfProject in (solution as IAcfProjectCollectionProvider).Projects)
                {
                    // Check if first found Micro800 Project
                    if (acfProject.CamProject?.GetType().ToString().ToUpperInvariant() == "SELDALOR.MICRO800CAMLIBRARY.MICRO800CAMLIBRARY")
                    {
                        isSoftmotionProjectFound = true;
                    }
                }
                if (!isSoftmotionProjectFound)
                {
                    return;
                }
                // Hide and disable the menu in Micro800 debug mode
                if (SolutionItemsUtil.IsDebugging())
                {
                    menuCommand.Visible = false;
                    menuCommand.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Imports a .cha application file: it refuses when a PVc project already exists, asks for
        /// the file, creates a PVc project from the catalog, copies the file into the project
        /// folder and opens the project.
        /// </summary>
        private void OnImportPvcApplication(object sender, EventArgs e)
        {
            // File has to be a .cha file
            // initialize default values
            string appName = string.Empty;
            string sourceAppDir = string.Empty;
            string chaPath = string.Empty;

            // Only one PVc project is supported in the solution.
            System.Collections.Generic.IList<IAcfProject> projects = (GetGlobalService(typeof(IAcfSolution)) as IAcfSolution).Projects;
            // Only one PVc project is allowed per solution, detected by the exact PvcLibrary type
            // name.
            foreach (IAcfProject acfProject in projects)
            {
                // Check if we found a PVc Project
                if (acfProject.CamProject?.GetType().ToString().ToUpperInvariant() == "SELDALOR.PVC.VSX.PVCLIBRARY")
                {
                    VSMessageBox.Show(SELDALOR.PVC.Globalization.ShellAndIFRes.PvcOnlyOneProjectSupportedMessage);
                    return;
                }
            }

            // Open a dialog box  to select the file
            OpenFileDialog ofd = new OpenFileDialog();

            // The dialog filter comes from resources. The extension is still checked below,
            // because the user can type any file name.
            ofd.Filter = Resources.PvcAppFilesDialog;

            DialogResult result = ofd.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The extension must equal ".cha" exactly, including case.
                chaPath = ofd.FileName;
                
                // Check the file extension
                if (Path.GetExtension(chaPath) != ".cha")
                {
                    VSMessageBox.Show(SELDALOR.PVC.Globalization.ShellAndIFRes.PvcImportPvcAppNotSuccessful);
                    return;
                }

                // The application name is the file name without extension. For example,
                // C:\apps\Line1.cha gives appName Line1 and sourceAppDir C:\apps.
                appName = Path.GetFileNameWithoutExtension(chaPath); //get appname
                sourceAppDir = Path.GetDirectoryName(chaPath); // get the source path

                // The name is checked with the same rule PvcNode uses, so an imported project
                // never gets a name the node would refuse.
                if (!PvcNode.IsValidAppName(appName))
                {
                    VSMessageBox.Show(SELDALOR.PVC.Globalization.ShellAndIFRes.PvcInvalidAppNameMessage);
                    return;
                }
            }
            else
            {
                return;
            }

            // Defaults used when no catalog match exists: device type "HMI", the file's app name,
            // no image, and status "Import", which marks the creation as an import.
            string deviceType = "HMI", name = appName, folderPath = string.Empty;
            Image image = null;
            object status = "Import";
            System.Type type = null;

            var m_pvcPushCatalogService = new PvcCatalogService();

            if (m_pvcPushCatalogService != null)
            {
                // When the catalog is empty, the item is created with the defaults and a null CAM
                // type.
                List<IDeviceCatalogItem> deviceCatItems = m_pvcPushCatalogService.GetCatalogItems();

                if (deviceCatItems.Count > 0)
                {
                    // Get the details of the upload device according to the upload details.
                    IPVcPrjOrgService plugIn = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                    if (plugIn != null)
                    {
                        ApplicationInfo appInfo;
                        // Reads the platform from the .cha file so that the catalog entry with the
                        // same display name can be chosen.
                        plugIn.GetCHAFileProperties(appName, sourceAppDir, out appInfo);

                        // Example: if the file's PlatformDisplayName matches an entry name, that
                        // entry's image and CAM type are used. Otherwise device type stays "HMI"
                        // and the first catalog entry supplies the image and type.
                        IDeviceCatalogItem foundCatItem = deviceCatItems.FirstOrDefault(x => x.Name == appInfo.PlatformDisplayName);
                        deviceType = foundCatItem != null ? appInfo.PlatformDisplayName : "HMI";
                        image = foundCatItem != null ? foundCatItem.Image : deviceCatItems[0].Image;
                        type = (foundCatItem != null ? foundCatItem.CamType : deviceCatItems[0].CamType);
                    }
                }
                // The catalog service creates the PVc project from this item. The project folder
                // is looked up afterwards.
                IDeviceCatalogItem deviceCatItem = new DeviceCatalogItem(deviceType, name, image, status, type);
                m_pvcPushCatalogService.CreateFromCatalogItem(deviceCatItem);
            }

            // Get the node where the app has to be copied
            string destPath = string.Empty;
            // Find the folder of the PVc project.
            foreach (IAcfProject acfProject in projects)
            {
                // Check if we found a PVc Project
                if (acfProject.CamProject?.GetType().ToString().ToUpperInvariant() == "SELDALOR.PVC.VSX.PVCLIBRARY")
                {
                    // The folder of the last PvcLibrary project in the list is the copy target. If
                    // none is found, destPath stays empty and no copy happens.
                    destPath = acfProject.ProjectFolder;
                }
            }

            // copy the file
            if (Directory.Exists(sourceAppDir) && Directory.Exists(destPath))
            {
                // Both the source directory and the project folder must exist. The file keeps its
                // application name with a .cha extension.
                destPath = destPath + "\\" + appName + ".cha";

                try
                {
                    // Overwrites an existing file of the same name. Any copy error only shows the
                    // "import not successful" message.
                    File.Copy(chaPath, destPath, true);
                }
                catch (Exception)
                {
                    VSMessageBox.Show(SELDALOR.PVC.Globalization.ShellAndIFRes.PvcImportPvcAppNotSuccessful);
                }
            }

            // The project is opened even when the copy was skipped or failed.
            OpenPVcProject();
        }

        private IAcfSolution GetAcfSolution()
        {
            return GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;
        }

        /// <summary>
        /// Returns the first project whose CAM project type name equals the PvcLibrary type name,
        /// ignoring case, or null when there is no solution or no match.
        /// </summary>
        private PvcLibrary GetPVcLibrary()
        {
            IAcfSolution solution = GetAcfSolution();
            if (solution == null)
            {
                return null;
            }

            foreach (IAcfProject project in solution.Projects)
            {
                if (string.Compare(project.CamProject?.GetType().ToString(), "SELDALOR.PVC.VSX.PVCLIBRARY", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    PvcLibrary pvcLib = project.CamProject as PvcLibrary;
                    if (pvcLib != null)
                    {
                        return pvcLib;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the application through the library's PvcNode and then refreshes cross-references,
        /// so data from the newly opened application appears.
        /// </summary>
        private void OpenPVcProject()
        {
            PvcLibrary thisProject = GetPVcLibrary();
            if (thisProject == null)
            {
                return;
            }

            PvcNode curNode = thisProject.PvcNode;
            if (curNode == null)
            {
                return;
            }

                // OpenProject runs before the refresh, so the cross-reference data is rebuilt from
                // the opened project.
                curNode.OpenProject();
                RefreshCrossReferenceWindow();
        }

        /// <summary>
        /// Asks the cross-reference data service to reload. It does nothing when that service is
        /// not loaded.
        /// </summary>
        public void RefreshCrossReferenceWindow()
        {
            SELDALOR.CrossReferenceBrowserPackage.ICrossReferenceDataService refDataService_ =
                GetGlobalService(typeof(SELDALOR.CrossReferenceBrowserPackage.SCrossReferenceDataService))
                as SELDALOR.CrossReferenceBrowserPackage.ICrossReferenceDataService;

            if (refDataService_ == null)
            {
                return;
            }

            refDataService_.RefreshData();
        }

        /// <summary>
        /// Created in InitializeSolutionListener and kept in this field so the advised listener
        /// stays referenced by the package.
        /// </summary>
        private SolutionListener solutionListener_;

        /// <summary>
        /// The selected nodes passed in are not used. The current CAM project is taken from
        /// SelectionNodeListener through GetSelectedCamProject.
        /// </summary>
        private void acfTreeNodeService_SelectionChanged(IAcfTreeNode[] obj)
        {
            var camProj = GetSelectedCamProject();
            
            if (camProj != null)
            {
                string camProjType = camProj.GetType().ToString();

                IPVcPrjOrgService workBenchPlugIn = GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

                if (workBenchPlugIn != null)
                {
                    // The PVc context is on when the CAM project's type name contains
                    // "SELDALOR.PVC.vsx" (case-sensitive) and off otherwise. With no selected CAM
                    // project, the context is left as it was.
                    if (camProjType.Contains("SELDALOR.PVC.vsx"))
                    {
                        workBenchPlugIn.SetPVcContext(true);
                        return;
                    }
                    else
                    {
                        workBenchPlugIn.SetPVcContext(false);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the project of the first selected node from which a project can be reached by
        /// walking up through parent nodes, or null.
        /// </summary>
        public static IAcfProject GetCurrentSelectedProject()
        {
            foreach (IAcfSelection selection in SelectionNodeListener.CurrentSelection.NewHierarchy)
            {
                if (selection.Node != null)
                {
                    // The generic walk returns the Project of the first selection on the path to
                    // the root whose Project is an IAcfProject.
                    IAcfProject project = (IAcfProject)GetAcfElementFromHierarchy<IAcfProject>(selection.Node.Selection);
                    if (project != null)
                    {
                        return project;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the CAM project of the current selection. It returns null when there is no DTE,
        /// no named solution, no projects or no selection.
        /// </summary>
        public static IAcfCamProject GetSelectedCamProject()
        {
            var dte = GetGlobalService(typeof(EnvDTE.DTE)) as EnvDTE80.DTE2;
            if (dte == null)
            {
                return null;
            }

            // The DTE is wrapped as an OLE service provider so that the solution can be queried
            // through the DTE rather than through this package.
            var serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)dte);
            var workspace = (IAcfSolution)serviceProvider.GetService(typeof(IAcfSolution));

            // A solution without a FullName is treated as having no selection.
            if (workspace == null || string.IsNullOrEmpty(workspace.FullName))
            {
                return null;
            }

            if (workspace.Projects == null || workspace.Projects.Count == 0)
            {
                return null;
            }
            var currentSelection = SelectionNodeListener.CurrentSelection;
            if (currentSelection == null)
            {
                return null;
            }

            // The first item of the new hierarchy selection wins. If that is empty, the first
            // project key of the per-project selection is used.
            if (currentSelection.NewHierarchy != null && currentSelection.NewHierarchy.Count > 0)
            {
                return currentSelection.NewHierarchy.First().CamProject;
            }
            else if (currentSelection.SelectionByProject != null && currentSelection.SelectionByProject.Count > 0)
            {
                return currentSelection.SelectionByProject.First().Key;
            }
            return null;
        }
         
        /// <summary>
        /// Recursively moves to the parent node's selection until it finds a selection whose
        /// Project is of type T. It returns null when it reaches a node with no parent, or when the
        /// selection is null.
        /// </summary>
        private static object GetAcfElementFromHierarchy<T>(IAcfSelection acfSelection)
           {
            if (acfSelection != null)
            {
                if (acfSelection.Project is T)
                {
                    return acfSelection.Project;
                }
                 if (acfSelection.Node != null && acfSelection.Node.Parent != null)
                {
                    return GetAcfElementFromHierarchy<T>(acfSelection.Node.Parent.Selection);
}
}
            return null;
        }
        /// <summary>
        /// The listener is only created when the application object is available. Advise starts its
        /// solution notifications.
        /// </summary>
        private void InitializeSolutionListener()
        {
            EnvDTE80.DTE2 dte = Utility.GetApplicationObject();
            if (dte != null)
            {
                solutionListener_ = new SolutionListener(this, dte);
                solutionListener_.Advise();
            }
        }
    }
}
