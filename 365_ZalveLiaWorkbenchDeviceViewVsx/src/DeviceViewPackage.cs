/*
 * Visual Studio package for the device view: it registers an editor factory that opens device
 * views on tree nodes, a navigation tool window with a menu command to show it, and the data
 * template and navigation services. It also keeps per-project view state as XML in the solution
 * user options under the ProjectXml key. OnLoadOptions parses the stored document and maps each
 * Project element to the open project whose unique id matches its Name. Editors read and add
 * Device elements through ProjectData, and OnSaveOptions writes the current map back.
 * Double-clicking a resource node opens the device view for its configuration and navigates to
 * that resource.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using System.Xml;
using System.Linq;
using System.IO;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.ComponentModel.Design;
using System.Collections.Generic;

using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Workbench.Core.Authoring;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Aam.Deployment;
using ZalveLia.Workbench.DeviceView.Vsx.Core.Authoring;


namespace ZalveLia.Workbench.DeviceView.Vsx
{
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", 
                                  "#112", 
                                  "1.0", 
                                  IconResourceID = 400)]
    [ProvideLoadKey("Standard", "1.0", "DeviceViewPackage", "ZalveLia", 1)]
    [DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\9.0")]
    [Guid(DeviceViewVsx.guidDeviceViewVsxPkgString)]
    [ProvideEditorExtension(typeof(EditorFactory),
                            ".deviceview",
                            50,
                            ProjectGuid = "{A2FE74E1-B743-11d0-AE1A-00A0C90FFFC3}",
                            TemplateDir = @"..\..\Templates",
                            NameResourceID = 105,
                            DefaultName = "DeviceViewPackage")]
    [ProvideEditorLogicalView(typeof(EditorFactory), "{00000000-0000-0000-0000-000000000000}")]

    [ProvideKeyBindingTable(DeviceViewVsx.guidDeviceViewVsxEditorFactoryString ,
                            102)]

    [ProvideAutoLoad("{f1536ef8-92ec-443c-9ed7-fdadf150da82}")]
    [ProvideMenuResource("VSPackage.ctmenu", 1)]
    [ProvideToolWindow(typeof(NavigationToolWindowPane), Style = VsDockStyle.Linked,
                      
                       Orientation = ToolWindowOrientation.Left,
                      
                       MultiInstances = false,
                       Transient = false)]
                       
    [ZalveLia.Acf.ProjectType.AcfTreeNodeEditor(DeviceViewVsx.guidDeviceViewVsxEditorFactoryString, "fc667a2d-db8a-44c2-95ac-6d5cc0972afa", 1)]

    [ProvideService(typeof(IWbNavigationToolWindow))]
    [ProvideService(typeof(DeviceViewDataTemplateManager))]

    [ProvideOptionPage(typeof(ZalveLia.Workbench.DeviceView.Vsx.OptionsPage.DeviceOptionsPage), "DeviceView", "DeviceView", 114, 115, true)]
    [ProvideProfile(typeof(ZalveLia.Workbench.DeviceView.Vsx.OptionsPage.DeviceOptionsPage), "DeviceView", "DeviceView", 114, 115, true, DescriptionResourceID = 116)]
    [WbDataTemplateManager(typeof(DeviceViewDataTemplateManager))]
    
    public sealed class DeviceViewPackage : AcfPackage,
                                            System.IServiceProvider
                                    
    {
        // Holds the data template manager and navigation tool window services; it is created in
        // RegisterServices and disposed with the package.
        private ServiceContainer _services;  
         // The document last loaded from, or built for, the options stream; null means
         // DeviceViewState builds an empty Projects root on its next access.
         private XDocument _deviceViewState;
         // Per-project XML state shared with every EditorView and keyed by project instance, so a
         // stored entry survives a load only when a project with its id is open.
         private readonly Dictionary<IAcfProject, XElement> _projectData = new Dictionary<IAcfProject,XElement>();
       

        // Returns the options page instance the package keeps, so callers read its current
        // settings, such as whether to show the navigation window with a device view.
        public ZalveLia.Workbench.DeviceView.Vsx.OptionsPage.DeviceOptionsPage OptionsPage
        {
            get
            {
                ZalveLia.Workbench.DeviceView.Vsx.OptionsPage.DeviceOptionsPage page = (ZalveLia.Workbench.DeviceView.Vsx.OptionsPage.DeviceOptionsPage)GetDialogPage(typeof(ZalveLia.Workbench.DeviceView.Vsx.OptionsPage.DeviceOptionsPage));
                return page;
            }
        }

        public DeviceViewPackage()
        {
            System.Diagnostics.Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString())); 
        }
    
        // Option key registered in PostZombieInitialize; the shell passes it to OnLoadOptions and
        // OnSaveOptions.
        public const string DEVICE_VIEW_XML = "ProjectXml";

        // The saved XML has the shape Projects > Project, whose Name attribute holds the project's
        // unique id > Device elements written by EditorView.
        public const string PROJECT_ROOT = "Projects";
        public const string PROJECT = "Project";
        public const string PROJECT_NAME = "Name";

        protected override void OnLoadOptions(string key, Stream stream)
        {
            // DTD processing is prohibited and no resolver is set, so a document type declaration
            // makes the load throw and no external resources are fetched.
            using (XmlTextReader reader = new XmlTextReader(stream))
            {
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;
                this._deviceViewState = XDocument.Load(reader);               
            }
            IAcfSolution solution = (IAcfSolution)GetService(typeof(IAcfSolution));
                    // The map is rebuilt from the stored document. Elements whose Name matches no
                    // project in the open solution are dropped, and if two elements share a name
                    // the later one wins.
                    ProjectData.Clear();
                    foreach (XElement p in DeviceViewState.Root.Elements(PROJECT))
                    {
                        string name = p.Attribute(PROJECT_NAME).Value;
                        IAcfProject project = solution.Projects.FirstOrDefault(o => o.UniqueProjectID.ToString() == name);

                        if (project != null)
                        {
                            ProjectData[project] = p;
                        }
                    }
                

        }

        protected override void OnSaveOptions(string key, Stream stream)
        {
            // Clearing the field makes DeviceViewState build a fresh Projects root, so the saved
            // document holds only the current map and not entries that were loaded earlier and
            // later dropped.
            _deviceViewState = null;
                IAcfSolution solution = (IAcfSolution)GetService(typeof(IAcfSolution));
                XElement project = null;
                foreach (IAcfProject p in solution.Projects)
                {                
                    project = null;
                    ProjectData.TryGetValue(p, out project);
                   
                    if (project != null)
                    {
                       // The Name is refreshed from the current id before copying, because
                       // elements created by EditorView carry no Name yet.
                       project.SetAttributeValue(PROJECT_NAME, p.UniqueProjectID.ToString());
                       // A parsed copy is added, so the element held in ProjectData is not
                       // attached to the save document and stays usable by open editors.
                       project = XElement.Parse(project.ToString());
                       DeviceViewState.Root.Add(project);
                    }
                }
           

            using (XmlTextWriter writer = new XmlTextWriter(stream,System.Text.Encoding.UTF8))
            {
                DeviceViewState.Save(writer);            
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]

        protected override void Initialize()
        {
         
            System.Diagnostics.Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));

            // The steps run in order: base setup, editor factory registration, services, then
            // shell property monitoring. Any exception stops the remaining steps; it is reported
            // as fatal when the UI shell service is available and is otherwise swallowed.
            try
            {         
                // Call base class initialize
                base.Initialize();

                // Register the editor factory
                RegisterEditorFactory(new EditorFactory(this));

                // Register other services
                RegisterServices();
                this.StartVsShellPropertyChangesMonitoring();
            }
            catch (Exception ex)
            {
                IAcfUIShell shell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (shell != null)
                {
                    shell.ReportFatalError("DeviceViewPackage", ex, this.GetType(), "");
                }
            }
        }

        private void RegisterServices()
        {
            // The container's parent is the package. The promote flag asks the container to pass
            // each registration on to a parent service container, so both services can be reached
            // through the package.
            this._services = new ServiceContainer(this);
            this._services.AddService(typeof(DeviceViewDataTemplateManager), new DeviceViewDataTemplateManager(),true);    
            this._services.AddService(typeof(IWbNavigationToolWindow), new Navigation.WbNavigationToolWindow(),true);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void PostZombieInitialize()
        {
            try
            {

                base.PostZombieInitialize();

                // Registers the option key so the shell calls OnLoadOptions and OnSaveOptions for
                // the device view state.
                this.AddOptionKey(DEVICE_VIEW_XML);

                // Add the commands for our tool windows.
                IMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as IMenuCommandService;

                // Without a menu command service the command is not added and only a trace error
                // is written; the node handler below is still attached.
                if (null != mcs)
                {
                    // Create the command for the menu item.
                    CommandID menuCommandID;
                    MenuCommand pane;

                    menuCommandID = new CommandID(DeviceViewVsx.guidDeviceViewVsxCmdSet, DeviceViewVsx.CMD_NavigationToolWindow);
                    pane = new MenuCommand(ShowToolWindow, menuCommandID);
                    mcs.AddCommand(pane);

                }
                else
                {
                    System.Diagnostics.Trace.TraceError("Impossible to get an IMenuCommandService");
                }
                // Hooks double-click on resource tree nodes. Any exception in this block is
                // reported as a non-fatal error rather than a fatal one.
                IAcfTreeNodeService treeNodeService = (IAcfTreeNodeService)this.GetService(typeof(IAcfTreeNodeService));
                IAcfTreeNodeType nodeType = treeNodeService.GetNodeType(NodeTypes.Resource);
                nodeType.OnDoubleClick += new TreeNodeCommandInvokeHandler(nodeType_OnDoubleClick);
            }
            catch (Exception ex)
            {
                IAcfUIShell shell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (shell != null)
                {
                    shell.ReportError("Package PostZombieInitialize", ex, null, "");
                }
            }
        }

        // Opens the document named by the configuration's running document table identifier and
        // takes the frame's document view as a device view window. It then navigates to the path
        // Configuration\Resource, so for configuration Cfg1 and resource R2 the target is Cfg1\R2.
        // The node itself is passed as the navigation argument.
        void nodeType_OnDoubleClick(IAcfTreeNode node)
        {      
            string filename = Utilities.GetVsRdtIdentifier(node.Selection.Configuration);         
            IVsWindowFrame frame;
            IVsUIHierarchy hier;
            uint id;
            VsShellUtilities.OpenDocument(AcfShell.Shell, filename, Guid.Empty, out hier, out id, out frame);
            object asDocView;
            frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out asDocView);
            IWbDeviceViewWindow deviceview = (IWbDeviceViewWindow)asDocView;     
            string element = node.Selection.Configuration.Name + "\\" + node.Selection.Resource.Name;
           deviceview.DeviceView.NavigateTo(element, new object[] { node });    
        }

        protected override void Dispose(bool disposing)
        {
            // Services are disposed only on explicit disposal; the reference is dropped in either
            // case.
            if (disposing)
            {
                if (_services != null)
                {
                    _services.Dispose();
                }
            }

            _services = null;
            base.Dispose(disposing);
        }

        private void ShowToolWindow(object sender, EventArgs e)
        {
            // Passing true creates instance 0 when it does not exist yet; if the pane or its frame
            // is still missing, NotSupportedException is thrown.
            ToolWindowPane pane = this.FindToolWindow(typeof(NavigationToolWindowPane), 0, true);
            if ((null == pane) || (null == pane.Frame))
            {
                throw new NotSupportedException();
            }
            IVsWindowFrame windowFrame = (IVsWindowFrame)pane.Frame;
            // A failing Show HRESULT is turned into an exception.
            ErrorHandler.ThrowOnFailure(windowFrame.Show());
        }

        // Lazily creates an empty Projects root, so load, save and later access always get a
        // document with a root.
        private XDocument DeviceViewState
        {
            get
            {
                if (this._deviceViewState == null)
                {                 
                    _deviceViewState = new XDocument(new XElement(PROJECT_ROOT));
                }

                return this._deviceViewState;
            }
        }

        // Returns the live map, not a copy: EditorView adds Project entries to it, and
        // OnSaveOptions writes whatever it holds.
        public Dictionary<IAcfProject, XElement> ProjectData
        {
            get { return this._projectData; }
        }
    }
}
