/*
 * Lists the supported GSR devices as catalog items and, when one is chosen, makes sure a Visual
 * Studio solution and a GSR project exist, then adds the device's node to that project. The
 * one-argument CreateFromCatalogItem asks for a firmware revision through SelectRevision and hands
 * the resulting Version to the three-argument overload. That overload checks the item's CamType,
 * gets the ACF solution and stops if a GSR project already holds nodes. It then records the
 * catalog id and revision with GsrServicesProvider, reuses or creates the project, adds the nodes
 * and marks the library dirty. New projects are added through DTE from a template, in solution and
 * project folders given unique numbered names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

using SELDALOR.CatalogService;
using SELDALOR.ControlFlash;
using TORLELIX.CommonDialog;
using TORLELIX.ContextHelper;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.DataManager;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;
using TORLELIX.Vsx.Nodes;
using LORLEVEX.Comm;

using EnvDTE;

using EnvDTE80;

using DataObject = System.Windows.Forms.DataObject;
using MessageBox = System.Windows.Forms.MessageBox;


using GSRBrowserItemDependency = TORLELIX.Communication.BELMEMEXBrowserItemDependency;

namespace TORLELIX.Vsx
{
    /// <summary>
    /// Implementation of the GSR device catalog service.
    /// </summary>
    internal class GSRCatalogService : IDeviceCatalog3
    {
        #region member variables
        /// <summary>
        /// Registry value name that DefaultNewProjectFolder reads under the Visual Studio
        /// user-settings root.
        /// </summary>
        private const string DefaultNewProjectLocation = "DefaultNewProjectLocation";
        /// <summary>
        /// Joined to the Personal folder by string concatenation rather than Path.Combine, which is
        /// why it carries its own leading backslash.
        /// </summary>
        private const string CCWSubFolder = "\\CCW";
        /// <summary>
        /// Prefix for the numbered solution folders made by CreateSolutionDirectory, giving
        /// Project1, Project2 and so on.
        /// </summary>
        private const string DefaultCCWProjectName = "Project";

        /// <summary>
        /// Folder created under the solution directory; CreateProjectFolder appends ".1", ".2" and
        /// so on when the name is already taken.
        /// </summary>
        private const string DefaultGSRProjectFolderName = "Safety Components";
        /// <summary>
        /// Relative path joined to the folder two levels above this assembly's module in
        /// CreateNewProject.
        /// </summary>
        private const string TemplateFilePath = @"Templates\ProjectTemplatesCache\Fenlevio Automation\EmptyGSRProject.zip\Project.vstemplate";
        /// <summary>
        /// Project name passed to AddFromTemplate for every project this class creates.
        /// </summary>
        private const string CamProjectName = "440C_CR30";

        /// <summary>
        /// Filled on first use by the Logger property and shared by all instances.
        /// </summary>
        private static TORLELIX.Logger.GSRLogger logger_ = null;

        /// <summary>
        /// Name and icon of one supported device, built by GetNodeList and turned into a catalog
        /// item by GetCatalogItems.
        /// </summary>
        public struct NodeInfo
        {
            public Bitmap bitmap;
            public string name;
        }
        #endregion

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static TORLELIX.Logger.GSRLogger Logger
        {
            get
            {
                // GetCurrentMethod here is the getter itself, so DeclaringType is
                // GSRCatalogService and the logger is named after this class.
                if (logger_ == null)
                {
                    logger_ = TORLELIX.Logger.GSRLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;

            }
        }
        #region IDeviceCatalog Members
        /// <summary>
        /// Filled by the constructor through SetHelpAboutInfo; each further call to
        /// SetHelpAboutInfo appends another entry.
        /// </summary>
        private List<IHelpAboutInformation> helpAboutInformationList_ = new List<IHelpAboutInformation>();

        /// <summary>
        /// Contructor.
        /// </summary>
        public GSRCatalogService()
        {
            SetHelpAboutInfo();
        }

        /// <summary>
        /// Populate HelpAboutInformation List
        /// </summary>
        public void SetHelpAboutInfo()
        {
            string name = GeneralRes.HelpAboutName;
            string copyright = GeneralRes.HelpAboutCopyright;
            // Takes the version of the executing assembly, that is, the one containing this class.
            Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            HelpAboutInformation helpInfo = new HelpAboutInformation(name, copyright, ver, null);
            helpAboutInformationList_.Add(helpInfo);
        }

        /// <summary>
        /// Get the help about information.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IHelpAboutInformation> GetHelpAboutInformation()
        {
            // Returns the list itself, so callers see any entries added later.
            return helpAboutInformationList_;
        }

        /// <summary>
        /// retrieve the camtype.
        /// </summary>
        public Type CamType { get { return typeof(GSRLibrary); } }

        /// <summary>
        /// Determine whether can create the list from the comm
        /// </summary>
        /// <param name="commResponseData">the comm response object</param>
        /// <returns></returns>
        public bool CanCreateFromCommResponse(CommConnection commResponseData)
        {
            // With this always false, this catalog does not offer to build items from a comm
            // connection.
            return false;
        }

        /// <summary>
        /// DeviceProfileManager
        /// </summary>
        private IDeviceProfileManager DeviceProfileMgr
        {
            get
            {
                // Looked up again on every access; the "as" cast yields null if the provider
                // returns no IDeviceProfileManager.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceProfileManager)) as IDeviceProfileManager;
            }
        }
        
        /// <summary>
        /// create from the catalog item.
        /// </summary>
        /// <param name="catalogItem">the catalog item.</param>
        public void CreateFromCatalogItem(IDeviceCatalogItem catalogItem)
        {
            // Null means the user closed the revision dialog without OK; in that case nothing is
            // created.
            MajorMinorRevision selectedRevision = SelectRevision(catalogItem.Name);
            if (selectedRevision != null)
            {
                // Only major and minor are carried over, and the connection path passed on is
                // null.
                Version ver = new Version(selectedRevision.MajorRev, selectedRevision.MinorRev);
                CreateFromCatalogItem(catalogItem, ver, null);                    
            }
        }

        /// <summary>
        /// Is the gsr project exist
        /// </summary>
        /// <param name="solution">the acf solution </param>
        /// <param name="catalogItem">the catalog item</param>
        /// <returns>is exist or not</returns>
        private bool IsGsrProjectExisting(IAcfSolution solution, IDeviceCatalogItem catalogItem)
        {
            if (solution == null || catalogItem == null)
            {
                return false;
            }

            // Uses the first project in the solution whose CamProject type matches the item's
            // CamType.
            IAcfProject project = GetExistAcfProject(catalogItem, solution);
            if (project != null)
            {
                //Check if Project has nodes other than Options and If so returns true.
                //This condition will be true only for projects created by file create
                IAcfTreeNode programTreeNode = project.FindTreeNode(project.CamProject);
                // Returns true only when the project's tree node has children, so a project whose
                // node has no children yet is treated as absent and can be reused by the caller.
                if (programTreeNode != null && programTreeNode.Nodes.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Let the user to select the firmware revision
        /// </summary>
        /// <param name="catalogItemName">the catalog item name</param>
        /// <returns>the selected revision</returns>
        private MajorMinorRevision SelectRevision(string catalogItemName)
        {
            IDeviceProfile deviceProfile = this.DeviceProfileMgr.GetDeviceProfile(catalogItemName);

            // The profile's supported revisions fill the selection view model.
            List<MajorMinorRevision> supportedFirmwareRevisions = deviceProfile.SupportedFirmwareRevisions;

            //select revision.
            GSRRevisionWindowVM vm = new GSRRevisionWindowVM(catalogItemName, supportedFirmwareRevisions);
            GSRRevisionSelectionWindow rsw = new GSRRevisionSelectionWindow(vm);

            // Auto select latest revision and do not show window if "most recently used revision is "Latest"
            if (vm.IsFirmwareRevisionAlawaysLatest)
            {
                vm.SelectedRevision = vm.LatestRevision;
            }
            else
            {
                rsw.ShowDialog();
                // Any result other than OK clears the "always latest" preference and returns null,
                // which makes CreateFromCatalogItem do nothing.
                if (rsw.Result != SelectionWinDialogResult.OK)
                {
                    //update the MRU
                    vm.IsFirmwareRevisionAlawaysLatest = false;
                    return null;
                }
            }

            // On OK or auto-selection, this is whatever revision the view model now holds.
            return vm.SelectedRevision;           
        }

        /// <summary>
        /// Add the GSR nodes.
        /// </summary>
        /// <param name="projectTreeNode">the ACF Tree node</param>
        /// <param name="catalogItem">the catelog item.</param>
        private void AddGSRNodes(IAcfTreeNode projectTreeNode, IDeviceCatalogItem catalogItem)
        {
            string strError = string.Empty;
            GSRNodeType gsrNodeType = new GSRNodeType();

            // Node creation is delegated to GSRNodeType, keyed by the catalog item's name.
            gsrNodeType.AddGSRViaCatalog(projectTreeNode, catalogItem.Name, out strError);
        }

        private IAcfSolution GetAcfSolution()
        {
            // The ACF solution is obtained as a global Visual Studio service; a null result is
            // logged and returned, and callers stop on it.
            object objSolution = Package.GetGlobalService(typeof(IAcfSolution));
            IAcfSolution solution = objSolution as IAcfSolution;
            if (solution == null)
            {
                Logger.ErrorFormat("GetAcfSolution could not get the IAcfSolution");
            }
            return solution;
        }
        private IAcfProject GetExistAcfProject(IDeviceCatalogItem item, IAcfSolution solution)
        {
            if (item == null || solution == null)
            {
                return null;
            }
            // the camobject within acfproject
            IList<IAcfProject> acfProjects = solution.Projects;
            foreach (IAcfProject project in acfProjects)
            {
                // The null-conditional operator gives a null type for projects with no CamProject,
                // so such projects don't match a set CamType.
                if (project.CamProject?.GetType() == item.CamType)
                {
                    return project;
                }
            }
            return null;
        }
        private IAcfProject CreateCamProject(IDeviceCatalogItem item, IAcfSolution solution)
        {
            if (item == null || solution == null)
            {
                return null;
            }

            DTE dte = null;

            try
            {
                dte = Package.GetGlobalService(typeof(DTE)) as DTE;
                if (dte == null) { return null; }

                // With no Solution object at all, a project is added in a new numbered directory
                // through CreateNewProject(null).
                if (dte.Solution == null)
                {
                    CreateNewProject(null);
                }
                

                // With no open solution, MakeNewSolution creates one in a new numbered folder
                // before the path is read below.
                if (!dte.Solution.IsOpen)
                {
                    MakeNewSolution();
                }
                //Determine the solution path
                string solutionPath = dte.Solution.FullName;
                // FullName is empty for a solution that has not been saved, so the path falls back
                // to the solution's "Path" property.
                if (string.IsNullOrEmpty(solutionPath))
                {
                    solutionPath = dte.Solution.Properties.Item("Path").Value.ToString();
                }
                // CreateNewProject uses only the directory of this path; the file need not exist.
                FileInfo file = new FileInfo(solutionPath);
                
                CreateNewProject(file);
            }
            catch (Exception ex)
            {
                // Any exception from DTE or from project creation is logged, and null is returned
                // without searching the solution.
                Logger.Error(ex);
                return null;
            }

            // After the template has been added, the solution is scanned again by CamType; if no
            // project matches, the error is logged and null returned.
            IList<IAcfProject> acfProjects = solution.Projects;
            foreach (IAcfProject project in acfProjects)
            {
                if (project.CamProject?.GetType() == item.CamType)
                {
                    return project;
                }
            }
            Logger.ErrorFormat("CreateCamProject can not successfully create a project");
            return null;
        }

        #region Create new Project

        /// <summary>
        /// Gets the path to the default new project location.
        /// </summary>
        private static string DefaultNewProjectFolder
        {
            get 
            {
                string defaultNewProjectFolder = String.Empty;

                // The registry key is disposed when the block ends; a missing value reads as null
                // and the Documents fallback is used.
                using (RegistryKey parentKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                {
                    defaultNewProjectFolder = (string)parentKey.GetValue(DefaultNewProjectLocation);

                    if (String.IsNullOrEmpty(defaultNewProjectFolder))
                    {
                        // Falls back to the Personal (Documents) folder plus "\CCW".
                        defaultNewProjectFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        defaultNewProjectFolder += CCWSubFolder;
                    }
                }
                return defaultNewProjectFolder;
            }
        }
        /// <summary>
        /// Create the new solution path base on certain sub path
        /// </summary>
        /// <returns>the solution path</returns>
        private static string CreateSolutionDirectory()
        {
            string defaultNewProjectFolder = DefaultNewProjectFolder;

            // Counting starts at 1, so with Project1 and Project2 already present the loop creates
            // and returns Project3.
            int counter = 1;
            string solutionPath = String.Empty;
            string solutionName = String.Empty;

            while (true)
            {
                solutionPath = string.Empty;
                solutionName = DefaultCCWProjectName + counter.ToString();
                // solutionName is never empty here, so only an empty base folder leads to the
                // error branch.
                if (!string.IsNullOrEmpty(defaultNewProjectFolder) && !string.IsNullOrEmpty(solutionName))
                {
                    solutionPath = Path.Combine(defaultNewProjectFolder, solutionName);
                }
                else
                {
                    Logger.ErrorFormat("CreateNewProject - Error occurred, the solution path is [{0}], the solution name is [{1}]",solutionPath,solutionName);
                }
                // The first folder that does not yet exist is created and ends the loop; existing
                // ones only raise the counter.
                if (!Directory.Exists(solutionPath))
                {
                    Directory.CreateDirectory(solutionPath);
                    break;
                }
                ++counter;
            }
            return solutionPath;
        }
        /// <summary>
        /// Create a new project in the give solution path.
        /// If solutionFileInfo null, then create one
        /// </summary>
        /// <param name="solutionFileInfo">the solution file info, if null, then create a one.</param>
        /// <returns>Successful or not</returns>
        private bool CreateNewProject(FileInfo solutionFileInfo)
        {
            try
            {
                string solutionPath = string.Empty;
                // Null means a fresh numbered directory; otherwise the directory holding the
                // solution file is used.
                if (solutionFileInfo == null)
                {
                    solutionPath = CreateSolutionDirectory();
                }
                else
                {
                    solutionPath = solutionFileInfo.Directory.FullName;
                }

                // The project is placed in its own subfolder, never directly in the solution
                // folder.
                string gsrProjectFolder = CreateProjectFolder(solutionPath);

                DTE dte = Package.GetGlobalService(typeof(DTE)) as DTE;
                // Goes two levels up from the first module's full path; for a module at X\A\B.dll
                // the result is X.
                string TopFolder = Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));

                string Location_VSTemplates = string.Empty;
                string strCamProjectName = string.Empty;

                Location_VSTemplates = Path.Combine(TopFolder, TemplateFilePath);

                strCamProjectName = CamProjectName;

                // Exclusive is false, so the template project is added to the current solution
                // instead of replacing it.
                dte.Solution.AddFromTemplate(Location_VSTemplates, gsrProjectFolder, strCamProjectName, false);
            }
            catch (Exception exception)
            {
                Logger.ErrorFormat("CreateNewProject - Exception during project creation. {0}", exception.ToString());
                // Any failure is logged and reported as false instead of being rethrown.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Create a new solution
        /// Use IVsSolution instead of EnvRuuDte2(based on EnvDTE2) because
        /// EnvDTE2 doesn't have  function like .New/CreateSolution/etc..
        /// </summary>
        private void MakeNewSolution()
        {
            try
            {
                IVsSolution solutionService = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
                string solutionPath = CreateSolutionDirectory();
                // The new folder's name becomes the solution name, for example Project3.
                string solutionName = Path.GetFileName(solutionPath);
                solutionService.CreateSolution(solutionPath, solutionName, 0);
            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed, so CreateCamProject goes on with whatever
                // solution DTE then reports.
                Logger.ErrorFormat("MakeNewSolution - Exception during solution creation. {0}", exception.ToString());
            }
        }

        /// <summary>
        /// Create a new project folder in the given solution path
        /// result folder : $solution path$\safety components(\safety components.N....)
        /// </summary>
        /// <param name="solutionPath"></param>
        /// <returns></returns>
        private string CreateProjectFolder(string solutionPath)
        {
            string baseProjectPath = solutionPath + @"\" + DefaultGSRProjectFolderName;
            string projectPath = baseProjectPath;
            // For example, if "Safety Components" and "Safety Components.1" both exist, the loop
            // settles on "Safety Components.2".
            if (Directory.Exists(baseProjectPath))
            {
                int counter = 1;
                while (true)
                {
                    projectPath = baseProjectPath + "." + counter;
                    if (!Directory.Exists(projectPath))
                    {
                        break;
                    }
                    ++counter;
                }
            }
            // Creates the chosen folder, which did not exist before, and returns its path.
            Directory.CreateDirectory(projectPath);

            return projectPath;
        }
        #endregion

        /// <summary>
        /// Create from the catalog item.
        /// </summary>
        /// <param name="catalogItem">the catalog item.</param>
        /// <param name="selectedVersion">the selected version.</param>
        /// <param name="connectionPath">the connection path</param>
        public void CreateFromCatalogItem(IDeviceCatalogItem catalogItem, Version selectedVersion, string connectionPath)
        {

            // Items whose CamType is not GSRLibrary are logged and ignored.
            if (catalogItem.CamType != typeof(GSRLibrary))
            {
                Logger.ErrorFormat("CreateFromCatalogItem - the passed in Cam type ({0}) is not GSRLibrary", catalogItem.CamType.ToString());
                return;
            }
            IAcfSolution solution = GetAcfSolution();
            if (solution == null)
            {
                return;
            }

            // Only one GSR project with nodes is allowed per solution; the user is told and
            // nothing changes.
            if (IsGsrProjectExisting(solution, catalogItem))
            {
                // Only one Safety project is supported in a CCW/VS solution.
                ZalveLia.Acf.VsxBase.Utility.VSMessageBox.Show(GeneralRes.OneGSRProjectSupportedMessage);
                return;               
            }           

            //Major and minor
            ushort major = (ushort)selectedVersion.Major;
            ushort minor = (ushort)selectedVersion.Minor;
            // The catalog id and revision are recorded before the project is found or created, so
            // they are stored even when the later steps fail.
            GsrServicesProvider.Instance.AddCatalogIdAndRevision(catalogItem.Name, major, minor);
            
            // An existing project with matching CamType is reused, including one that
            // IsGsrProjectExisting found empty; otherwise a new one is created.
            IAcfProject project = GetExistAcfProject(catalogItem, solution) ?? CreateCamProject(catalogItem, solution);
            if (project == null)
            {
                Logger.ErrorFormat("CreateFromCatalogItem - failed to find or create a project");
                return;
            }
            IAcfTreeNode projectTreeNode = project.FindTreeNode(project.CamProject);

            // If the project's tree node cannot be found, no nodes are added and the library is
            // not marked dirty.
            if (projectTreeNode != null)
            {
                // Once the nodes are added, the project's GSRLibrary is flagged dirty.
                AddGSRNodes(projectTreeNode, catalogItem);
                (projectTreeNode.Selection.CamProject as GSRLibrary).IsDirty = true;
            }
            return;
        }

        /// <summary>
        /// Create the from a catalog item.
        /// </summary>
        /// <param name="o">the passed in object.</param>
        /// <param name="type">the parameter</param>
        public void CreateFromObject(object o, Type type)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Create from the comm response.
        /// </summary>
        /// <param name="commResponseData">the comm reponse object.</param>
        public void CreateFromCommResponse(CommConnection commResponseData)
        {

        }

        /// <summary>
        /// Gets the catalog items.
        /// </summary>
        /// <returns>the list of the catalog item.</returns>
        public List<IDeviceCatalogItem> GetCatalogItems()
        {
            // One catalog item per supported device, all under the GSRCatalogName category and
            // this class's CamType.
            List<IDeviceCatalogItem> catalogItemsList = new List<IDeviceCatalogItem>();
            List<NodeInfo> nodes = GetNodeList();

            // A single dependency object is shared by all the items built below.
            GSRBrowserItemDependency gsrBrowserItemDependency = new GSRBrowserItemDependency();

            foreach (NodeInfo node in nodes)
            {
                DeviceCatalogItem gsrDeviceItem =
                    new DeviceCatalogItem(GeneralRes.GSRCatalogName,
                                            node.name,
                                            node.bitmap,
                                            null,
                                            this.CamType,
                                            gsrBrowserItemDependency);
                catalogItemsList.Add(gsrDeviceItem);
            }

            return catalogItemsList;
            
        }

        private List<NodeInfo> GetNodeList()
        {
            List<NodeInfo> results = new List<NodeInfo>();
            // Each supported device key supplies its CatalogID as the name and its Icon as the
            // bitmap.
            List<DeviceUniqueKey> allDevices = DeviceProfileMgr.GetSupportedDevices();
            foreach (DeviceUniqueKey item in allDevices)
            {
                NodeInfo itemInfo = new NodeInfo();
                itemInfo.name = item.CatalogID;
                itemInfo.bitmap = item.Icon;
                results.Add(itemInfo);
            }
            return results;
        }

        public void SetAdditionalParameters(List<System.Collections.Generic.KeyValuePair<object, object>> additionalParams)
        {
            throw new NotImplementedException();
        }

        public bool CanUseClipboardData(IDataObject clipboardData)
        {
            throw new NotImplementedException();
        }

        public event EventHandler<EventArgs> CatalogUpdated;

        public void SetClipboardData(IDataObject clipboardData)
        {
            throw new NotImplementedException();
        }

        public void BeginDragEventRaised(ItemDragEventArgs e)
        {
            throw new NotImplementedException();
        }

        public void EndDragEventRaised(ItemDragEventArgs e)
        {
            throw new NotImplementedException();
        }

        public void ItemAfterSelectEventRaised(TreeViewEventArgs e)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
