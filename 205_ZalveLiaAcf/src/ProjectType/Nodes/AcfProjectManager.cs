/*
 * Hosts a project whose real content is a CAM project file, named by an MSBuild property and
 * stored relative to the project folder. Loading runs in a fixed order: the MSBuild file is read,
 * the CAM file is bound through the document manager (or first created from a template and
 * imported), it is wrapped in an AcfProject, node types are registered, and the root node and then
 * the folder and file items are built. Saving, dirty checks, debugging and the cut, copy, paste
 * and delete commands all go through the _acfProject field, which stays null when the CAM project
 * could not be loaded. Menu commands go first to the node's type and then to the node itself. Cut
 * and paste share the clipboard and the solution's list of cut nodes.
 */
#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Build.BuildEngine;
using Utilities = ZalveLia.Acf.VsxBase.Utility.Utilities;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.VsxBase.Extensions;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.ProjectType.TreeNodes;
using ZalveLia.Acf.VsxBase.Project;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.ProjectType.Concrete;
using Microsoft.VisualStudio;
using ZalveLia.Acf.VsxBase;
using System.ComponentModel.Design;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Vsc;
using ZalveLia.Statistics.Util;
namespace ZalveLia.Acf.ProjectType.Nodes 
{
    public class AcfProjectManager : ProjectContainerManager, IVsFilterAddProjectItemDlg
    {
        #region Fields

        /// <summary>
        /// Label passed to the TimeTracker that times each call to the protected Load overload.
        /// </summary>
        private const string TimeTrackerContextPrefix = "Project manager";
        /// <summary>
        /// Appended to the CAM file's folder to name the backup copy taken during Save As. For
        /// example, C:\P\Data is copied to C:\P\Data_Original.
        /// </summary>
        private const string TempCopyFolderSuffix = "_Original";

        /// <summary>
        /// Set by BuildProjectNode only after a CAM project was loaded, and set back to null in
        /// CloseInternal. Save, CloseInternal, OnDebugLauch and CanHaveNestedProject test it for
        /// null before use.
        /// </summary>
        private AcfProject _acfProject;
        /// <summary>
        /// Document returned by the document manager's Bind in LoadCamProject. CloseInternal closes
        /// it when the project closes.
        /// </summary>
        private IAcfDocument _camDocument;
        /// <summary>
        /// Dirty state last seen by IsDirty, so the reason is logged only when the state flips
        /// rather than on every poll.
        /// </summary>
        private bool _dirtyFlag;
        /// <summary>
        /// Position in the solution's project list of the next project to try in OnDebugLauch. -1
        /// means the next launch starts from this project's own index.
        /// </summary>
        private int _startupProjectIndex = -1;
        /// <summary>
        /// Number of projects that have thrown NotImplementedException during the current debug
        /// launch cycle. It is reset to 0 when a launch succeeds or when every project has been
        /// tried.
        /// </summary>
        private int _retryCounter;
        /// <summary>
        /// Becomes true only when BuildTree or LoadFromRepository has built the whole tree.
        /// IsInitialized reports this value.
        /// </summary>
        private bool _initDone = false;
        /// <summary>
        /// Guard against re-entry: while a Save call is running, a nested Save returns 0 at once
        /// and does nothing.
        /// </summary>
        private bool _saving;

        #endregion
        #region Accessors

        internal AcfProject AcfProject { get { return _acfProject; } }
        /// <summary>
        /// Stays false while the CAM project is missing or failed to load, because both paths that
        /// set _initDone return before that point on failure.
        /// </summary>
        public override bool IsInitialized()
        {
            return _initDone;
        }

        /// <summary>
        /// Accepts every modification, whatever the node, paste or add flag.
        /// </summary>
        public bool IsParentModificationsAllowed(IAcfTreeNode node, bool isPasted, bool isAddingNode)
        {
            return true;
        }


        /// <summary>
        /// Copies the style service's 16x16 images into the hierarchy image list in the same order.
        /// It then subscribes so that styles registered later are appended as well.
        /// </summary>
        protected override void InitImages(ImageList list)
        {
            foreach (System.Drawing.Image img in TreeSingleton.Instance.StyleService.GetImageList16x16().Images)
            {
                list.Images.Add(img);
            }
            TreeSingleton.Instance.StyleService.OnStyleRegistered += new EventHandler(StyleService_OnStyleRegistered);
               
        }
        /// <summary>
        /// Appends the new style's 16x16 image to the image list, then raises VSHPROPID_IconImgList
        /// on the root so the hierarchy reads the icons again. The sender must be an IAcfStyle, or
        /// the cast throws.
        /// </summary>
        void StyleService_OnStyleRegistered(object sender, EventArgs e)
        {
            IAcfStyle style = (IAcfStyle)sender;
            ImageList.Images.Add(style.GetImage(new System.Drawing.Size(16,16)));
            RaiseHierarchyEvent(sink => sink.OnPropertyChanged((uint)HierarchyId.Root, (int)__VSHPROPID.VSHPROPID_IconImgList, 0));
        }
        #endregion

        #region Methods

        public override System.Guid ProjectGuid
        {
            get { return GuidList.guidProjectTypeProjectFactory; }
        }

        /// <summary>
        /// Path of the CAM file relative to ProjectFolder, stored as an MSBuild property. A missing
        /// property reads as an empty string, and setting null stores an empty string.
        /// </summary>
        public string CamProjectFile
        {
            get { return BuildProject.GetEvaluatedProperty(Const.CAM_PROJECT_FILE) ?? string.Empty; }
            set { BuildProject.SetProperty(Const.CAM_PROJECT_FILE, value ?? string.Empty); }
        }

        /// <summary>
        /// Looks for an object that can serve the requested type among the project's parts. It
        /// checks, in order, the AcfProject itself, its Hierarchy, its CamProject and its
        /// ProjectNode, and the first one assignable to serviceType wins. For example, a request
        /// for IAcfCamProject returns CamProject unless the AcfProject or the hierarchy already
        /// implements that interface. It returns null before the project is loaded.
        /// </summary>
        protected object GetServiceFromAcfProject(Type serviceType)
        {
            var project = AcfProject;
            if (project == null)
            {
                return null;
            }
            if (serviceType.IsAssignableFrom(project.GetType()))
            {
                return project;
            }
            if (project.Hierarchy != null && serviceType.IsAssignableFrom(project.Hierarchy.GetType()))
            {
                return project.Hierarchy;
            }
            if (project.CamProject != null && serviceType.IsAssignableFrom(project.CamProject.GetType()))
            {
                return project.CamProject;
            }
            if (project.ProjectNode != null && serviceType.IsAssignableFrom(project.ProjectNode.GetType()))
            {
                return project.ProjectNode;
            }
            return null;
        }

        protected override object GetServiceCore(Type serviceType)
        {
            // The base provider is asked first. The project's parts are asked only when the base
            // returns null.
            return base.GetServiceCore(serviceType) ?? GetServiceFromAcfProject(serviceType);
        }

        public Guid UniqueProjectID
        {
            // Returns the stored GUID when the property matches Const.RegGuid. Otherwise it makes
            // a new GUID and writes it back, so later reads return that same value.
            get
            {
                string value = BuildProject.GetEvaluatedProperty(Const.UNIQUE_PROJECT_ID);
                Guid id;
                if (value != null && Const.RegGuid.IsMatch(value))
                {
                    id = new Guid(value);
                }
                else
                {
                    id = Guid.NewGuid();
                    value = id.ToString();
                    BuildProject.SetProperty(Const.UNIQUE_PROJECT_ID, value);
                }
                return id;
            }
        }

        /// <summary>
        /// The SuppressMessage attributes on this class only reach metadata because CODE_ANALYSIS
        /// is defined at the top of the file.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override int IsDirty(out int isDirty)
        {
            int res = VSConstants.S_FALSE;
            // Cleared on each call. Only the build project and CAM document checks set a reason,
            // so when dirtiness comes from extensions or RaiseProjectIsDirty the reason stays
            // empty.
            IsDirtyReason = string.Empty;

            try 
            {
                res = base.IsDirty(out isDirty);
                if (isDirty == 1)
                {
                    IsDirtyReason = "BuildProject is dirty.";
                }

                // A dirty CAM document marks the project dirty even when the MSBuild file is
                // clean, and its reason replaces the build project's.
                IAcfDocument doc = _acfProject.CamProject as IAcfDocument;
                if (doc != null && doc.IsDirty)
                {
                    IsDirtyReason = "CAMProject is dirty.";
                    isDirty = 1;
                }
                if (isDirty == 0 && _acfProject.IsExtensionsDirty)
                {
                    isDirty = 1;
                }
                // RaiseProjectIsDirty is only consulted when the three cheaper checks all found
                // nothing. Its listeners then decide the final answer.
                if (isDirty == 0)
                {
                    bool isModified = _acfProject.RaiseProjectIsDirty();
                    isDirty = isModified ? 1 : 0;
                }
            }
            catch (Exception ex)
            {
                // Any failure reports the project as clean. res keeps the base result, or S_FALSE
                // if the base call itself threw.
                isDirty = 0;
                string header = string.Empty;

                var shell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (shell != null)
                {
                    shell.ReportError(header, ex, this.GetType(), string.Empty);
                }
	            else
	            {
	                log4net.LogManager.GetLogger(GetType()).Info(header, ex);
	            }
            }
            
            // Logs only on a transition between clean and dirty, which keeps repeated polling by
            // the shell out of the log.
            if (_dirtyFlag != (isDirty==1))
            {
                _dirtyFlag = (isDirty==1);
                log4net.LogManager.GetLogger(this.GetType()).Info(this.IsDirtyReason);
            }
            
            return res;
        }
        internal string IsDirtyReason { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        public override int Save(string pszFilename, int fRemember, uint nFormatIndex)
        {
            int res = 0;
            try
            {
                if (_saving)
                {
                    return res;
                }
                _saving = true;
                //Réactive la copie de toute l'installation
                bool isFileChanged = !PathExtensions.IsSamePath(pszFilename, FileName);
                // Folder that holds the CAM file. For example, ProjectFolder C:\P with
                // CamProjectFile Data\lib.mdb gives C:\P\Data.
                string folder = Path.GetDirectoryName(Path.Combine(ProjectFolder, CamProjectFile));
                if (isFileChanged)
                {
                    Utilities.RecursivelyCopyDirectory(folder, folder + TempCopyFolderSuffix);
                }
                else
                {
                    //Let each project save itself because it may have number of dependencies;
                    foreach (ProjectDependency dependency in GetProjectDependencies().ToArray())
                    {
                        ProjectManager manage = dependency.Manager;
                        manage.Save(manage.FileName, fRemember, nFormatIndex);
                    }
                }
                // Watching of the target project file is suspended around the base save and
                // resumed near the end of the method.
                var watcher = Package.GetGlobalService(typeof(SAcfFileWatcher)) as IAcfFileWatcher;
                if (watcher != null) 
                { 
                    watcher.SuspendFileToWatch(pszFilename); 
                }
                res = base.Save(pszFilename, fRemember, nFormatIndex);
                if (res == VSConstants.S_OK)
                {
                    //CAM may not be loaded if the VSX project fails loading the content.
                    if (_acfProject != null)
                    {
                        // Extensions are saved before the CAM document, and only after the MSBuild
                        // save succeeded.
                        if (_acfProject.IsExtensionsDirty)
                        {
                            _acfProject.SaveExtensions();
                        }
                        var doc = _acfProject.CamProject as IAcfDocument;
                        if (doc != null && doc.IsDirty)
                        {
                            try
                            {
                                doc.Save();
                            }
                            catch (Exception ex)
                            {
                                string header = string.Format(Globalization.Authoring.UnhandledExceptionWhileSavingFile, pszFilename);
                                var Shell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                                if (Shell != null)
                                {
                                    Shell.ReportError(header, ex, this.GetType(), string.Empty);
                                }
                                else
                                {
                                    log4net.LogManager.GetLogger(this.GetType()).Info(header, ex);
                                }
                            }
                        }
                    }
                    if (isFileChanged)
                    {
                        // After Save As, the root node's label follows the new file name without
                        // its extension. For example, D:\New\Plant.proj gives Plant.
                        var node = ((HierarchyNodeWrapper)HierarchyRoot).AcfNode; 
                        if (node != null) 
                        { 
                            node.SetEditLabel(Path.GetFileNameWithoutExtension(pszFilename)); 
                        }
                        // When the original CAM folder no longer exists after the save, the backup
                        // copy is moved back into its place.
                        if (!Directory.Exists(folder))
                        {
                            Directory.Move(folder + TempCopyFolderSuffix, folder);
                        }
                    }
                    if (_acfProject != null) 
                    { 
                        _acfProject.RaiseProjectSaved(); 
                    }
                }
                else
                {
                    // When the base save failed, the backup taken for Save As is removed.
                    if (isFileChanged)
                    {
                        Directory.Delete(folder + TempCopyFolderSuffix, true); 
                    }
                }

                if (watcher != null) 
                { 
                    watcher.ResumeFileToWatch(pszFilename); 
                }
            }
            finally
            {
                // Cleared in finally so that an exception does not leave every later Save
                // returning early.
                _saving = false;
            }

            return res;
        }

        /// <summary>
        /// A Save As copy gets a fresh UNIQUE_PROJECT_ID, so the copy and the original never report
        /// the same UniqueProjectID.
        /// </summary>
        protected override void SaveMSBuildProjectFileAs(string newFileName)
        {
            BuildProject.SetProperty(Const.UNIQUE_PROJECT_ID, Guid.NewGuid().ToString());
            base.SaveMSBuildProjectFileAs(newFileName);
        }

        /// <summary>
        /// The project is removed from the solution's list before it is disposed, then the root
        /// node is disposed and the CAM document closed. The base close runs last.
        /// </summary>
        public override void CloseInternal()
        {

            if (_acfProject != null)
            {
                TreeSingleton.Instance.Solution.Projects.Remove(_acfProject);
                _acfProject.Dispose();
                _acfProject = null;
            }

            var node = ((HierarchyNodeWrapper)HierarchyRoot).AcfNode;
            node.Dispose();

            if (_camDocument != null)
            {
                _camDocument.Close();
            }     

            base.CloseInternal();	
	    }

        protected override int ShowContextMenu(int menuId, Guid menuGroup, POINTS points)
        {
            return base.ShowContextMenu(menuId, menuGroup, points);
        }

        /// <summary>
        /// Picks the tree node type for the root. With a loaded CAM project, it uses the entry
        /// registered for its concrete type in ProjectNodeType and falls back to the IAcfCamProject
        /// entry. Without one, it uses the IAcfCamProject entry of AcfProjectNodeType. The new node
        /// is initialised with no parent and tagged with its type before its hierarchy node is
        /// returned.
        /// </summary>
        protected override HierarchyNode CreateHierarchyRoot()
        {
            Type camType = typeof(IAcfCamProject);
            AcfTreeNodeType nodeType = null;
            if (AcfProject != null && AcfProject.CamProject != null)
            {
                camType = AcfProject.CamProject.GetType();
                TreeSingleton.Instance.Service.ProjectNodeType.CamNodeTypes.TryGetValue(camType, out nodeType);
                if (nodeType == null)
                {
                    nodeType = TreeSingleton.Instance.Service.ProjectNodeType.CamNodeTypes[typeof(IAcfCamProject)];
                }
            }
            else
            {
                nodeType = TreeSingleton.Instance.Service.AcfProjectNodeType.CamNodeTypes[typeof(IAcfCamProject)];
            }
            AcfTreeNode rootNode = nodeType.CreateAcfTreeNode();
            rootNode.Init(null);
            rootNode.NodeBaseType = nodeType.BaseType;
            rootNode.NodeType = nodeType;
            return rootNode.HierarchyNode;
        }

        /// <summary>
        /// A command handler on the node's type takes precedence over one on the node itself. It
        /// returns true only when one of them handles the command, so other nodes and commands fall
        /// through to the base handling.
        /// </summary>
        protected override bool QueryCommandInternal(HierarchyNode node, IntPtr pCmdText, CommandID commandId, ref NodeMenuCommand menuCommand)
        {
            var vNode = node as HierarchyNodeWrapper;
            if (vNode != null)
            {
                if (vNode.AcfNode.NodeType.IsCommandHandler(commandId))
                {
                    var command = vNode.AcfNode.NodeType.GetCommandHandler(commandId) as AcfTreeNodeCommand;
                    menuCommand = QueryCommadInternal(pCmdText, commandId, menuCommand, vNode, command);
                    return true;
                }
                if (vNode.AcfNode.IsCommandHandler(commandId))
                {
                    var command = vNode.AcfNode.GetCommandHandler(commandId) as AcfTreeNodeCommand;
                    menuCommand = QueryCommadInternal(pCmdText, commandId, menuCommand, vNode, command);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a new NodeMenuCommand for the command id, seeded with the shell's current text
        /// from pCmdText. The tree command may change both status and text through the ref
        /// parameters, and both are copied back.
        /// </summary>
        private static NodeMenuCommand QueryCommadInternal(IntPtr pCmdText, CommandID commandId, NodeMenuCommand menuCommand, HierarchyNodeWrapper vNode, AcfTreeNodeCommand command)
        {
            menuCommand = new NodeMenuCommand(commandId);
            AcfCommandStatus status = (AcfCommandStatus)menuCommand.OleStatus;
            string text = menuCommand.Text = NativeMethods.OLECMDTEXT.GetText(pCmdText);
            command.QueryCommand(vNode.AcfNode, ref status, ref text);
            menuCommand.OleStatus = (int)status;
            menuCommand.Text = text;
            return menuCommand;
        }

        /// <summary>
        /// Runs the command from the node's type first, otherwise the node's own handler. After
        /// either one runs, the solution's cut list is cleared in finally, even when the command
        /// throws.
        /// </summary>
        protected override bool ExecCommandInternal(HierarchyNode node, CommandID commandId, ref NodeMenuCommand menuCommand, IntPtr valueIn, IntPtr valueOut)
        {
            var vNode = node as HierarchyNodeWrapper;
            if (vNode != null)
            {
                if (vNode.AcfNode.NodeType.IsCommandHandler(commandId))
                {
                    try
                    {
                        var command = vNode.AcfNode.NodeType.GetCommandHandler(commandId) as AcfTreeNodeCommand;
                        command.InvokeCommand(vNode.AcfNode);
                        return true;
                    }
                    finally
                    {
                        TreeSingleton.Instance.Solution.ClearCuttedNodes();
                    }
                }
                if (vNode.AcfNode.IsCommandHandler(commandId))
                {
                    try
                    {
                        var command = vNode.AcfNode.GetCommandHandler(commandId) as AcfTreeNodeCommand;
                        command.InvokeCommand(vNode.AcfNode);
                        return true;
                    }
                    finally
                    {
                        TreeSingleton.Instance.Solution.ClearCuttedNodes();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Holds the manager currently running LoadCamProject and is null at all other times, so
        /// code reached during binding can find the manager that is loading.
        /// </summary>
        public static AcfProjectManager CurrentProjectManager
        {
            get; 
            private set;
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        private IAcfCamProject LoadCamProject()
        {
            string camFilePath = Path.Combine(ProjectFolder, CamProjectFile);
            FileInfo fi = new FileInfo(camFilePath);

            IAcfCamProject camProject = null;
            try
            {
                AcfProjectManager.CurrentProjectManager = this;
                IAcfDocumentManager acfDocumentManager = AcfPart.GetServiceFromProvider(Site, typeof(IAcfMainDocumentManager)) as IAcfDocumentManager;
                try
                {
                    // With no document manager service, _camDocument stays null and FindSubpart
                    // receives null.
                    _camDocument = acfDocumentManager == null ? null : acfDocumentManager.Bind(camFilePath);
                    camProject = AcfPart.FindSubpart<IAcfCamProject>(_camDocument);
                }
                catch (AcfInvalidDataException exception)
                {
                    // Recoverable data errors ask to upgrade only when
                    // Settings.PromptToUpdateProject is set, and otherwise upgrade without asking.
                    // After Recover, the document is bound again and cast directly to
                    // IAcfCamProject, not searched with FindSubpart.
                    if (exception.CanRecover)
                    {
                        string message = "The database version {0} is older than expected {1} version. Do you want to update?";
                        message = string.Format(message, exception.CurrentVersion, exception.ExpectedVersion);
                        DialogResult dr = DialogResult.OK;
                        if (Settings.PromptToUpdateProject)
                        {
                            dr = MessageBox.Show(message, "Update", MessageBoxButtons.OKCancel);
                        }
                        if (dr == DialogResult.OK)
                        {
                            exception.Recover(fi);
                            _camDocument = acfDocumentManager.Bind(camFilePath);
                            if (_camDocument != null)
                            {
                                camProject = _camDocument as IAcfCamProject;
                            }
                        }
                        else
                        {
                            // Declining the upgrade rethrows the error. The outer catch blocks
                            // below handle it, so the method still returns null.
                            throw exception;
                        }
                    }
                    else
                    {
                        // A non-recoverable data error shows its message and the inner message.
                        // camProject stays null.
                        string msgTxt = exception.Message;
                        if (exception.InnerException != null)
                        {
                            msgTxt += Environment.NewLine + exception.InnerException.Message;
                        }
                        MessageBox.Show(msgTxt, ProjectName);
                    }
                }
 
            }
            catch (UnauthorizedAccessException ex)
            {
                // Access errors are logged as a warning and shown with the full CAM path.
                string errMsg = string.Format(Globalization.Vsx.WarningUnauthorizedAccessToProject, fi.FullName);
                errMsg += System.Environment.NewLine + ex.Message;

                log4net.LogManager.GetLogger(this.GetType()).Warn(errMsg, ex);

                MessageBox.Show(errMsg, Application.ProductName + " - " + Globalization.Vsx.ErrorMsgBoxTitle);
            }
            catch (AcfOperationCanceledByUserException) 
            { 
            }
            catch (Exception ex)
            {
                // The title falls back to the product name when ProjectName is null.
                string msgTitle = ProjectName ?? Application.ProductName;
                msgTitle = msgTitle + " - " + Globalization.Vsx.ErrorMsgBoxTitle;

                string errMsg = Globalization.Authoring.BindError + System.Environment.NewLine + fi.FullName + System.Environment.NewLine + System.Environment.NewLine + ex.Message;
                Exception ex1 = new Exception(errMsg, ex);
                log4net.LogManager.GetLogger(this.GetType()).Warn(ex1.Message, ex);
                MessageBox.Show(errMsg, msgTitle);
            }
            finally
            {
                // Cleared in finally, so CurrentProjectManager never outlives the bind.
                AcfProjectManager.CurrentProjectManager = null;
            }
            return camProject;
        }

        /// <summary>
        /// Returns false without touching the tree when no CAM file is named or it fails to load.
        /// Reading UniqueProjectID first makes sure the MSBuild file carries an ID. The order
        /// matters: node types are built and the CAM types registered before the root node's
        /// children are built. Then the root gets a selection for the project, BeforeLoadProject is
        /// set to the root, PostInit and folder info run, the children are built, and the folder
        /// and file items come last.
        /// </summary>
        private bool BuildProjectNode()
        {
            Guid projectId = UniqueProjectID;
            
            IAcfCamProject camProject = null;
            if (CamProjectFile != null && CamProjectFile.Trim() != string.Empty)
            {
                camProject = LoadCamProject();
            }

            if (camProject == null)
            {
                return false;
            }

            _acfProject = new AcfProject(this, camProject, TreeSingleton.Instance.Solution);

            TreeSingleton.Instance.Service.BuildNodeType();
            TreeSingleton.Instance.Service.RegisterCamNodeTypes(camProject);

            var node = ((HierarchyNodeWrapper)HierarchyRoot).AcfNode;
            var selection = new AcfSelection();
            selection.Project = _acfProject;
            selection.Element = camProject;
            selection.Node = node;
            node.Selection = selection;

            TreeSingleton.Instance.Solution.BeforeLoadProject = node;
            node.PostInit();
            node.HierarchyNode.InitFolderInfo();
            var baseType = node.NodeBaseType;
            node.CallBuildChild();
            BuildFileAndFolders();
            
            return true;
        }

        /// <summary>
        /// Refreshes the root's UI node and adds the project to the solution's project list. This
        /// is the tail of BuildTree, used by LoadFromRepository.
        /// </summary>
        private void BuildProjectNodeChilds(string newName)
        {
            var node = ((HierarchyNodeWrapper)HierarchyRoot).AcfNode;
            node.HierarchyNode.UINode.Invalidate();
            TreeSingleton.Instance.Solution.Projects.Add(_acfProject);
        }

        /// <summary>
        /// Leaves _initDone false and adds nothing to the solution when BuildProjectNode fails. A
        /// non-null newName becomes the root label, as in the clone path of Load.
        /// </summary>
        private void BuildTree(string newName)
        {
            if (!BuildProjectNode())
            {
                return;
            }

            var node = ((HierarchyNodeWrapper)HierarchyRoot).AcfNode;
            if (newName != null)
            {
                node.SetEditLabel(newName);
            }

            node.HierarchyNode.UINode.Invalidate();

            TreeSingleton.Instance.Solution.Projects.Add(_acfProject);

            _initDone = true;
        }



        /// <summary>
        /// Acts only when the global IAcfMainPort is the DataImport AcfMainPort. It finds the
        /// solution project whose CamProject is the same object as library, asks every file-system
        /// port service to reset that project, and then refreshes the children of the project's
        /// tree node. No matching project means no change.
        /// </summary>
        public static void ReloadExtendedFile(IAcfCamProject library)
        {
            //Import
            IAcfMainPort manager = (IAcfMainPort)Package.GetGlobalService(typeof(IAcfMainPort));
            if (manager is ZalveLia.Acf.DataImport.AcfMainPort)
            {
                IAcfProject projectToReload = null;
                IAcfSolution solution = Package.GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;
                //Tracability: rechercher les fichiers etendu a unimporter dans le contexte d'un nouveau CamProject
                foreach (IAcfProject project in solution.Projects)
                {
                    if (library == project.CamProject)
                    {
                        projectToReload = project;
                        break;
                    }
                }
                if (projectToReload != null)
                {
                    foreach (var service in ((ZalveLia.Acf.DataImport.AcfMainPort)manager).PortServices.Values)
                    {
                        if (service is ZalveLia.Acf.DataImport.AcfFileSystemPort)
                        {
                            ((ZalveLia.Acf.DataImport.AcfFileSystemPort)service).ResetProject(projectToReload);
                        }
                    }
                    var manag = solution.FindTreeNode(projectToReload.CamProject);
                    if (manag != null)
                    {
                        manag.RefreshChildren();
                    }
                }
            }
        }

        /// <summary>
        /// Builds folder and file nodes from the MSBuild Folder and File items. folderList maps
        /// each folder path, relative to the project folder and compared case-insensitively, to its
        /// node. It is seeded with the root and existing items so that existing folders are reused.
        /// For example, the File item Docs\Specs\a.txt finds or creates Docs and then Specs, and
        /// adds a.txt under Specs.
        /// </summary>
        private void BuildFileAndFolders()
        {
            SortedList<string, HierarchyNodeWrapper> folderList = new SortedList<string, HierarchyNodeWrapper>(StringComparer.InvariantCultureIgnoreCase);
            DirectoryInfo pDir = new DirectoryInfo(ProjectFolder);

            if (HierarchyRoot.FolderInfo != null)
            {
                folderList[pDir.MakeRelative(HierarchyRoot.FolderInfo)] = HierarchyRoot as HierarchyNodeWrapper;
            }
            foreach (var n in this.ManagedItems)
            {
                if (n.FolderInfo != null)
                {
                    folderList[pDir.MakeRelative(n.FolderInfo)] = n as HierarchyNodeWrapper;
                }
            }
            var folderAcsType = TreeSingleton.Instance.Service.GetNodeType(NodeTypes.Folder);
            
            foreach (BuildItem item in BuildProject.EvaluatedItems)
            {
                bool isFolder = (item.Name == Const.FOLDER);
                bool isFile = (item.Name == Const.FILE);
                if (isFolder || isFile)
                {
                    // The trailing separator is trimmed so that a folder item such as Docs\Specs\
                    // does not split into a trailing empty segment.
                    string path = item.Include.Format(isFolder).TrimEnd(Path.DirectorySeparatorChar);
                    string[] numbers = path.Split(Path.DirectorySeparatorChar);
                    
                    var folder = new DirectoryInfo(pDir.FullName);
                    
                    var vNode = HierarchyRoot as HierarchyNodeWrapper;
                    for (int i = 0; i < numbers.Length; ++i)
                    {
                        // Folder items treat every segment as a folder, while File items treat all
                        // segments but the last as folders.
                        if (isFolder || i != numbers.Length - 1)
                        {
                            string name = numbers[i];
                            // Empty segments, for example from a doubled separator, are skipped
                            // without moving down a level.
                            if (string.IsNullOrEmpty(name))
                            {
                                continue;
                            }
                            folder = new DirectoryInfo(Path.Combine(folder.FullName, name));
                            string relativePath = pDir.MakeRelative(folder);
                            HierarchyNodeWrapper node = null;
                            folderList.TryGetValue(relativePath, out node);
                            if (node == null)
                            {
                                // Factories are reset before use so the folder factory reflects
                                // the node's current state.
                                vNode.AcfNode.ResetFactories();
                                var factory = vNode.AcfNode.GetFactory(NodeTypes.Folder);
                                // Only the last segment of a Folder item carries the build item.
                                // Intermediate folders created along the way get null, because
                                // they have no item of their own.
                                var fsData = new FileSystemData((i == numbers.Length - 1) ? item : null, folder);
                                var childNode = (factory.AddChildNode(null, fsData) as NodeFolder);
                                vNode = childNode.HierarchyNode;
                                folderList[relativePath] = vNode;
                            }
                            else
                            {
                                vNode = node;
                            }
                        }
                    }
                    // The file node goes under whichever folder node the loop ended on, which is
                    // the root for a file with no folder part.
                    if (!isFolder && item.Name == Const.FILE)
                    {
                        string name = numbers[numbers.Length - 1];
                        var file = new FileInfo(Path.Combine(folder.FullName, name));
                        vNode.AcfNode.ResetFactories();
                        var factory = vNode.AcfNode.GetFactory(NodeTypes.File);
                        var fsData = new FileSystemData(item, file);
                        factory.AddChildNode(null, fsData);
                    }
                }
            }
        }

        /// <summary>
        /// Adds files to the folder given by itemIdLoc. It rejects empty arrays and nodes without a
        /// folder. Only result[0] is ever written, so with several files it holds the outcome of
        /// the last one attempted.
        /// </summary>
        public override int AddItem(uint itemIdLoc, VSADDITEMOPERATION op, string itemName, uint filesToOpen, string[] files,
            IntPtr dlgOwner, VSADDRESULT[] result)
        {
            if (files == null || result == null || files.Length == 0 || result.Length == 0) 
            { 
                return VSConstants.E_INVALIDARG; }
            
            var vNode = this[itemIdLoc] as HierarchyNodeWrapper;
            if (vNode == null || vNode.FolderInfo == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            
            if (op == VSADDITEMOPERATION.VSADDITEMOP_LINKTOFILE)
            {
                throw new NotImplementedException("VSADDITEMOP_LINKTOFILE");
            }
            
            if (op == VSADDITEMOPERATION.VSADDITEMOP_RUNWIZARD)
            {
                // The wizard runs with the first file only.
                result[0] = RunWizard(vNode, itemName, files[0], dlgOwner);
                return VSConstants.S_OK;
            }
            
            DirectoryInfo folder = vNode.FolderInfo;
            var childFactory = vNode.AcfNode.GetFactory(NodeTypes.File);
            
            // Each file is copied into the target folder under its own name, and the loop stops at
            // the first file that cannot be added.
            if (op == VSADDITEMOPERATION.VSADDITEMOP_OPENFILE) //Copy
            {
                for (int i = 0; i < files.Length; ++i)
                {
                    var fInfoItem = new FileInfo(files[i]);
                    var fInfo =  new FileInfo(Path.Combine(folder.FullName, fInfoItem.Name));
                    if (!TryCreateItem(result, childFactory, fInfoItem, fInfo))
                    {
                        break;
                    }
                }
            }
            else if (op == VSADDITEMOPERATION.VSADDITEMOP_CLONEFILE)
            {
                // Clone copies the first file into the folder under itemName instead of the source
                // name.
                var fInfoItem = new FileInfo(files[0]);
                var fInfo = new FileInfo(Path.Combine(folder.FullName, itemName));
                TryCreateItem(result, childFactory, fInfoItem, fInfo);
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Adds fInfo as a File build item with a project-relative path and creates its node. When
        /// fInfo already exists and is the same file as the source (full paths compared
        /// case-insensitively), nothing is copied and the item is only registered. When it exists
        /// but is a different file, the result is Failure and false is returned. Otherwise the
        /// source is copied without overwriting. For example, adding D:\x\a.txt where
        /// C:\P\Docs\a.txt already exists fails.
        /// </summary>
        private bool TryCreateItem(VSADDRESULT[] result, IAcfTreeNodeFactory factory, 
            FileInfo fItemInfo, FileInfo fInfo)
        {
            DirectoryInfo d = new DirectoryInfo(ProjectFolder);
            string strRelativeFileName = d.MakeRelative(fInfo);
            if (fInfo.Exists)
            {
                if (string.Compare(fInfo.FullName, fItemInfo.FullName, true) == 0)
                {
                    var tmpBuildItem = this.BuildProject.AddNewItem(Const.FILE, strRelativeFileName);
                    var fsData = new FileSystemData(tmpBuildItem, fInfo);
                    factory.AddChildNode(null, fsData);
                    result[0] = VSADDRESULT.ADDRESULT_Success;
                }
                else
                {
                    result[0] = VSADDRESULT.ADDRESULT_Failure;
                    return false;
                }
            }
            else
            {
                fItemInfo.CopyTo(fInfo.FullName, false);
                var tmpBuildItem = this.BuildProject.AddNewItem(Const.FILE, strRelativeFileName);
                var fsData = new FileSystemData(tmpBuildItem, fInfo);
                factory.AddChildNode(null, fsData);
                result[0] = VSADDRESULT.ADDRESULT_Success;
            }
            return true;
        }

        /// <summary>
        /// Returns S_OK with no frame when itemid is unknown. The root always opens the project
        /// designer editor, replacing the editor GUID passed in, and returns S_OK whatever the open
        /// does. Other items return the result of their document manager's Open.
        /// </summary>
        public override int ReopenItem(uint itemid, ref Guid rguidEditorType, string pszPhysicalView, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame)
        {
            ppWindowFrame = null;
            HierarchyNode node = this[itemid];
            if(node != null)
            {
                VirtualDocumentManager mgr = node.GetDocumentManager() as VirtualDocumentManager;
                if ((HierarchyId)itemid == HierarchyId.Root)
                {
                    //The special case of opening the typalProject manager. Project cannot open Designer if the junderlying documents failed. 
                    //But for the debugging functionality we must always open the project.
                    rguidEditorType = VSConstants.GUID_ProjectDesignerEditor;
                    mgr.OpenWithSpecificParent(0, ref rguidEditorType, pszPhysicalView, ref rguidLogicalView, punkDocDataExisting, out ppWindowFrame, WindowFrameShowAction.Show);
                    }
                else
                {
                    return mgr.Open(rguidEditorType, rguidLogicalView, out ppWindowFrame, WindowFrameShowAction.Open);
                }
            }
            return VSConstants.S_OK;
        }

		/// <summary>
		/// A clone copies the whole template folder to location, renames the project file, loads
		/// it, gives it a new ProjectGuid in braced form, builds the tree under the chosen name and
		/// saves. A normal open builds the tree, or builds it from the repository template when the
		/// CAM file is missing. canceled is set to 1 whenever no AcfProject was created.
		/// </summary>
		protected override void Load(string fileName, string location, string name, uint flags, ref Guid iidProject, out int canceled)
        {
            var tt = TimeTracker.StartNew(TimeTracker.Level.Normal, TimeTrackerContextPrefix);
            try
            {
                if ((flags & (uint)__VSCREATEPROJFLAGS.CPF_CLONEFILE) == (uint)__VSCREATEPROJFLAGS.CPF_CLONEFILE)
                {
                    FileInfo fileInfo = new FileInfo(fileName);
                    DirectoryInfo directorySource = fileInfo.Directory;
                    DirectoryInfo directoryDest = new DirectoryInfo(location);
                    if (directorySource.Exists)
                    {
                        Utilities.CopyAll(directorySource, directoryDest);
                    }
                    
                    // Target name example with template Tpl.proj: name MyProj (no extension) gives
                    // MyProj.proj. MyProj.proj (same extension) gives MyProj.proj. My.v2 (another
                    // extension) keeps the whole name, giving My.v2.proj.
                    string fileExtensionSource = System.IO.Path.GetExtension(fileName);
                    string filenameWithoutExtensionClone = string.Empty;
                    var fileExtensionTarget = System.IO.Path.GetExtension(name);
                    if (!string.IsNullOrEmpty(fileExtensionTarget))
                    {
                        bool fromGetProjectListToOpen = string.Compare(fileExtensionTarget, fileExtensionSource, StringComparison.OrdinalIgnoreCase) == 0; 
                        if (fromGetProjectListToOpen) 
                        { 
                            filenameWithoutExtensionClone = System.IO.Path.GetFileNameWithoutExtension(name); 
                        }
                        else 
                        { 
                            filenameWithoutExtensionClone = System.IO.Path.GetFileName(name);
                        }
                    }
                    else
                    {
                        filenameWithoutExtensionClone = System.IO.Path.GetFileName(name);
                    }
                    string targetFile = System.IO.Path.Combine(location, filenameWithoutExtensionClone + fileExtensionSource); 
                    // The copied template file is renamed only when the target does not already
                    // exist. If it does, the copy keeps its template name.
                    if (!System.IO.File.Exists(targetFile)) 
                    {
                        string prjFile = System.IO.Path.Combine(location, System.IO.Path.GetFileName(fileName));
                        System.IO.File.Move(prjFile, targetFile);
                    }

                    base.Load(fileName, location, name, flags, ref iidProject, out canceled);
                    // FileName is pointed at the renamed file after the base load, so the Save
                    // below writes to the clone's name.
                    this.FileName = targetFile;
                    var projectGuid = Guid.NewGuid();
                    BuildProject.SetProperty("ProjectGuid", projectGuid.ToString("B"));
                    BuildTree(name);
                    if (this._acfProject != null)
                    {
                        //Sauvegarde aprés avoir renommé le projet
                        ErrorHandler.ThrowOnFailure(this.Save(this.FileName, 1, 0));
                    }
                }
                else
                {
                    base.Load(fileName, location, name, flags, ref iidProject, out canceled);
                    // A missing CAM file is not an error. The project's file name without
                    // extension becomes the name passed to LoadFromRepository.
                    string camFilePath = System.IO.Path.Combine(ProjectFolder, CamProjectFile);
                    if (!System.IO.File.Exists(camFilePath))
                    {
                        string projName = System.IO.Path.GetFileNameWithoutExtension(fileName);
                        LoadFromRepository(projName);
                    }
                    else
                    {
                        BuildTree(null);
                    }
                }

                //In order to initialize the navigator, used by IsExpanded at ProjectDesignerTreeView
                HierarchyRoot.IsExpanded = true;
                if (_acfProject == null)
                {
                    // A null AcfProject means the CAM content never loaded, so the shell is told
                    // the load was cancelled.
                    canceled = 1; //cannot validate the project is loaded
                }
            }
            finally
            {
                // The timing is reported in finally, so failed loads are timed as well.
                tt.Report("Project load", false);
            }
        }
        
        /// <summary>
        /// Builds the tree after every base load, whatever res says.
        /// </summary>
        public override int Load(string pszFilename, uint grfMode, int fReadOnly)
        {
            int res = base.Load(pszFilename, grfMode, fReadOnly);
            BuildTree(null);
            return res;
        }


        /// <summary>
        /// Creates a missing CAM file from a template and fills it by deserialising a port file
        /// next to it. The template is read from a fixed path under the parent of the folder
        /// holding the executing assembly, so a module in C:\A\bin gives C:\A. A missing template
        /// throws ArgumentNullException. When the project node cannot be built, the copied CAM file
        /// is deleted again.
        /// </summary>
        private void LoadFromRepository(string name)
        {
            AcfVscLogger.Log("LoadFromRepository \"" + FileName + "\"", AcfVscLogger.LogLevel.Info);
            ((IServiceProvider)ZalveLia.Acf.Core.Shell.AcfShell.Shell).GetService(typeof(ZalveLia.Acf.Core.Authoring.IAcfSolution));
            string acffolder = Path.GetDirectoryName(Path.GetDirectoryName(
                System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName));

            string pathToCamTemplate = System.IO.Path.Combine(acffolder, @"Templates\ProjectTemplatesCache\ZalveLia 5\Simulator\Simulator.zip\EmptyPrjmonoresource\PrjLibrary.mdb");
            FileInfo fi = new FileInfo(pathToCamTemplate);
            if (!fi.Exists) 
            {
                AcfVscLogger.Log("LoadFromRepository template do not exist:\"" + pathToCamTemplate + "\", project cannot be loaded.", AcfVscLogger.LogLevel.Info);
                throw new ArgumentNullException("Template Missing"); 
            }
            // File.Copy does not overwrite. The caller has already checked that the CAM file does
            // not exist.
            File.Copy(pathToCamTemplate, Path.Combine(ProjectFolder, CamProjectFile));            
            if (this.BuildProjectNode())
            {
                var node =((HierarchyNodeWrapper)HierarchyRoot).AcfNode;
                IAcfPortControllerService postCtrlService = null;

                var library = node.Selection.CamProject as IAcfSuspendableQueryEditPart;
                // When the CAM project does not support suspending query-edit, the method returns
                // with _initDone still false and the project not added to the solution.
                if (library == null)
                {
                    return;
                }
                // Query-edit stays suspended while the label is set and the port file is
                // deserialised, and is restored when the using block ends.
                using (var teo = library.SuspendQueryEdit(true))
                {
                    if (name != null)
                    {
                        node.SetEditLabel(name);
                    }
                
                    postCtrlService = this.GetService(typeof(SAcfPortControllerService)) as IAcfPortControllerService;
                    if (postCtrlService != null)
                    {
                        string projPath = Path.Combine(this.ProjectFolder, this.CamProjectFile);
                        // The port file is expected beside the CAM file and named after the
                        // project plus the port service's default extension. For example, project
                        // Plant with extension .xml gives C:\P\Data\Plant.xml.
                        projPath = Path.Combine(Path.GetDirectoryName(projPath), _acfProject.Name + postCtrlService.GetFileDefaultExtension(node.Selection.CamProject));
                        var arguments = new AcfCorePortArguments() { FilePath = projPath, Recursive = true };
                        postCtrlService.Deserialize(node.Selection.CamProject, arguments);
                        // Saves right after deserialising, then logs each message the port
                        // collected.
                        ErrorHandler.ThrowOnFailure(this.Save(this.FileName, 1, 0));
                        foreach (var messag in arguments.Messages)
                        {
                            AcfVscLogger.Log(messag, AcfVscLogger.LogLevel.Info);
                        }
                    }
                    this.BuildProjectNodeChilds(name);
                    ReloadExtendedFile(node.Selection.CamProject);
                }
                _initDone = true;
            }
            else
            {
                AcfVscLogger.Log("LoadFromRepository BuildProjectNode fails, project cannot be imported.", AcfVscLogger.LogLevel.Info);
                File.Delete(Path.Combine(ProjectFolder, CamProjectFile));
                return;
            }
        }

        /// <summary>
        /// Nested projects are allowed only while no CAM project is loaded.
        /// </summary>
        protected override bool CanHaveNestedProject { get { return _acfProject == null || _acfProject.CamProject == null; } }

        #endregion

        /// <summary>
        /// This filter and the three that follow all set pfFilter to 0, so no template or folder is
        /// hidden from the Add Item dialog.
        /// </summary>
        int IVsFilterAddProjectItemDlg.FilterListItemByLocalizedName(ref Guid rguidProjectItemTemplates, string pszLocalizedName, out int pfFilter)
        {
            pfFilter = 0;
            return VSConstants.S_OK;
        }

        int IVsFilterAddProjectItemDlg.FilterListItemByTemplateFile(ref Guid rguidProjectItemTemplates, string pszTemplateFile, out int pfFilter)
        {
            pfFilter = 0;
            return VSConstants.S_OK;
        }

        int IVsFilterAddProjectItemDlg.FilterTreeItemByLocalizedName(ref Guid rguidProjectItemTemplates, string pszLocalizedName, out int pfFilter)
        {
            pfFilter = 0;
            return VSConstants.S_OK;
        }

        int IVsFilterAddProjectItemDlg.FilterTreeItemByTemplateDir(ref Guid rguidProjectItemTemplates, string pszTemplateDir, out int pfFilter)
        {
            pfFilter = 0;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Enabled only when there is a selection, all selected nodes share one parent, and each
        /// node can be cut, deleted and edited. Visible requires each node to support both delete
        /// and copy. A second parent stops the loop, so later nodes never affect Visible.
        /// </summary>
        [ZalveLia.Acf.VsxBase.Hierarchy.QueryCommandAttribute(VsMenus.guidStandardCommandSet97, VSConstants.VSStd97CmdID.Cut)]
        protected virtual void CutQuery(HierarchyNode node, NodeMenuCommand command)
        {           
            var hierarchyNodes = this.GetSelectedNodes();
            command.Enabled = hierarchyNodes.Count > 0;
            command.Visible = hierarchyNodes.Count > 0;
            IAcfTreeNode parentNode = null;
            foreach (HierarchyNodeWrapper vNode in hierarchyNodes)
            {
                if (parentNode == null)
                {
                    parentNode = vNode.AcfNode.Parent;
                }
                if (parentNode != vNode.AcfNode.Parent)
                {
                    command.Enabled = false;
                    break;
                }
                
                command.Enabled &= (vNode.AcfNode.CutQuery());
                command.Enabled &= (vNode.AcfNode.CanDeleteItem());
                command.Enabled &= (OnlineBehavior.IsElementEditable(vNode.AcfNode));
                //We want the user to be able to cut and delete the _NAM folder. Cut and delete.
                command.Visible &= (vNode.AcfNode.DeleteSupported());
                command.Visible &= (vNode.AcfNode.CopySupported());
                 
            }
        }
         

        /// <summary>
        /// Open documents of selected nodes are saved before the nodes are exported, so the export
        /// reads what was saved.
        /// </summary>
        [ZalveLia.Acf.VsxBase.Hierarchy.InvokeCommandAttribute(VsMenus.guidStandardCommandSet97, VSConstants.VSStd97CmdID.Cut)]
        protected virtual void CutInvoke(HierarchyNode node, NodeMenuCommand command)
        {
            var hierarchyNodes = this.GetSelectedNodes();
            foreach (HierarchyNodeWrapper w in hierarchyNodes)
            {
                if (w.IsDocumentOpen)
                    w.GetDocumentManager().Save(true);
            }

            this.CutSelectedNodes();
        }
        /// <summary>
        /// Clears any earlier cut, exports every selected node into one envelope, puts it on the
        /// clipboard and records the nodes as cut. The nodes stay in the tree until Paste deletes
        /// them.
        /// </summary>
        public void CutSelectedNodes()
        {
            TreeSingleton.Instance.Solution.ClearCuttedNodes();
            IAcfPortFactory factory = (IAcfPortFactory)(AcfProject.CamProject as IServiceProvider).GetService(typeof(IAcfPortFactory));
            IAcfEnvelope envelope = factory.CreateEnvelope();
            using (IAcfExportSession session = factory.CreateExportSession(envelope))
            {
                var hierarchyNodes = this.GetSelectedNodes();
                foreach (HierarchyNodeWrapper vNode in hierarchyNodes)
                {
                    vNode.AcfNode.CopyInvoke(session);
                }
                Clipboard.SetData(DataFormats.Serializable, envelope);
                foreach (HierarchyNodeWrapper vNode in hierarchyNodes)
                {
                    TreeSingleton.Instance.Solution.AddCuttedNode(vNode);
                }
            }
        }
        /// <summary>
        /// Same export as CutSelectedNodes but records nothing as cut, and it leaves any earlier
        /// cut list as it is.
        /// </summary>
        public void CopySelectedNodes()
        {
            IAcfPortFactory factory = (IAcfPortFactory)(AcfProject.CamProject as IServiceProvider).GetService(typeof(IAcfPortFactory));
            IAcfEnvelope envelope = factory.CreateEnvelope();
            using (IAcfExportSession session = factory.CreateExportSession(envelope))
            {
                var hierarchyNodes = this.GetSelectedNodes();
                foreach (HierarchyNodeWrapper vNode in hierarchyNodes)
                {
                    vNode.AcfNode.CopyInvoke(session);
                }
                Clipboard.SetData(DataFormats.Serializable, envelope);
            }
        }
        /// <summary>
        /// Enabled needs a selection in which every node can be copied and edited. Visible needs
        /// every node to support copy.
        /// </summary>
        [ZalveLia.Acf.VsxBase.Hierarchy.QueryCommandAttribute(VsMenus.guidStandardCommandSet97, VSConstants.VSStd97CmdID.Copy)]
        protected virtual void CopyQuery(HierarchyNode node, NodeMenuCommand command)
        {
            var hierarchyNodes = this.GetSelectedNodes();
            command.Enabled = hierarchyNodes.Count > 0;
            command.Visible = hierarchyNodes.Count > 0;
            foreach (HierarchyNodeWrapper vNode in hierarchyNodes)
            {
                command.Enabled &= (vNode.AcfNode.CopyQuery());
                command.Enabled &= (OnlineBehavior.IsElementEditable(vNode.AcfNode));
                command.Visible &= (vNode.AcfNode.CopySupported());
            }
        }

        /// <summary>
        /// Unlike CopySelectedNodes, this clears the cut list afterwards, so a following paste no
        /// longer deletes nodes cut earlier.
        /// </summary>
        [ZalveLia.Acf.VsxBase.Hierarchy.InvokeCommandAttribute(VsMenus.guidStandardCommandSet97, VSConstants.VSStd97CmdID.Copy)]
        protected virtual void CopyInvoke(HierarchyNode node, NodeMenuCommand command)
        {
            var hierarchyNodes = this.GetSelectedNodes();

            IAcfPortFactory factory = (IAcfPortFactory)(AcfProject.CamProject as IServiceProvider).GetService(typeof(IAcfPortFactory));
            IAcfEnvelope envelope = factory.CreateEnvelope();
            using (IAcfExportSession session = factory.CreateExportSession(envelope))
            {
                hierarchyNodes = this.GetSelectedNodes();
                foreach (HierarchyNodeWrapper vNode in hierarchyNodes)
                {
                    vNode.AcfNode.CopyInvoke(session);
                }
                Clipboard.SetData(DataFormats.Serializable, envelope);
            }

            TreeSingleton.Instance.Solution.ClearCuttedNodes();
        }

        /// <summary>
        /// Disabled by default. An ExternalException, which the clipboard throws when it cannot be
        /// opened, disables and hides the command. For a node that is not a wrapper, Visible is
        /// left as it was.
        /// </summary>
        [ZalveLia.Acf.VsxBase.Hierarchy.QueryCommandAttribute(VsMenus.guidStandardCommandSet97, VSConstants.VSStd97CmdID.Paste)]
        protected virtual void PasteQuery(HierarchyNode node, NodeMenuCommand command)
        {
            try
            {
                command.Enabled = false;
                var hierarchyNode = node as HierarchyNodeWrapper;
        
                if (hierarchyNode != null)
                {
                    IAcfPortFactory factory = (IAcfPortFactory)(AcfProject.CamProject as IServiceProvider).GetService(typeof(IAcfPortFactory));
                    IAcfEnvelope envelope = Clipboard.GetData(DataFormats.Serializable) as IAcfEnvelope;
                    command.Enabled = (hierarchyNode.AcfNode.PasteQuery(factory, envelope));
                    command.Enabled &= (OnlineBehavior.IsElementEditable(hierarchyNode.AcfNode));
                    command.Visible = hierarchyNode.AcfNode.PasteSupported();
                }
            }
            catch (ExternalException)
            {
                command.Enabled = false; //Clipboard is not accessible
                command.Visible = false; //Clipboard is not accessible
            }
        }

        [ZalveLia.Acf.VsxBase.Hierarchy.InvokeCommandAttribute(VsMenus.guidStandardCommandSet97, VSConstants.VSStd97CmdID.Paste)]
        protected virtual void PasteInvoke(HierarchyNode node, NodeMenuCommand command)
        {
            // Non-wrapper or non-editable targets are ignored.
            HierarchyNodeWrapper acfNode = node as HierarchyNodeWrapper;
            if (( acfNode == null) || (!OnlineBehavior.IsElementEditable(acfNode.AcfNode)))
            {
                return;
            }
            Paste(acfNode.AcfNode);
        }

        /// <summary>
        /// Pastes the clipboard envelope into acfNode, then deletes any cut nodes. Pasting cut
        /// nodes onto their own former parent (judged by the first cut node) does nothing, and
        /// because the finally block still clears the cut list, that cut is dropped. The target's
        /// factories and those of its direct children are reset before pasting.
        /// </summary>
        public void Paste(AcfTreeNode acfNode)
        {
            try
            {
                if (TreeSingleton.Instance.Solution.CuttedNodes.Count > 0)
                {
                    var oldParentNode = TreeSingleton.Instance.Solution.CuttedNodes[0].AcfNode.Parent;
                    if (acfNode == oldParentNode)
                    {
                        return;
                    }
                }
                IAcfPortFactory factory = (IAcfPortFactory)(AcfProject.CamProject as IServiceProvider).GetService(typeof(IAcfPortFactory));
                IAcfEnvelope envelope = Clipboard.GetData(DataFormats.Serializable) as IAcfEnvelope;
                acfNode.ResetFactories();
                foreach (var child in acfNode.Nodes)
                {
                    child.ResetFactories();
                }
                acfNode.PasteInvoke(factory, envelope);
                foreach (HierarchyNodeWrapper vNode in TreeSingleton.Instance.Solution.CuttedNodes)
                {
                    vNode.Delete();
                }
                TreeSingleton.Instance.Solution.ClearCuttedNodes();
            }
            finally
            {
                TreeSingleton.Instance.Solution.ClearCuttedNodes();
            }
        }
      
        /// <summary>
        /// Enabled needs a selection in which every node can be deleted. Visible needs every node
        /// to support delete.
        /// </summary>
        protected override void QueryDelete(HierarchyNode node, NodeMenuCommand command) 
        {
            var nodes = this.GetSelectedNodes();
            command.Enabled = nodes.Count > 0;
            command.Visible = nodes.Count > 0;
            foreach (HierarchyNodeWrapper vNode in nodes)
            {
                command.Enabled &= (vNode.AcfNode.CanDeleteItem());
                command.Visible &= (vNode.AcfNode.DeleteSupported());
            }
        }
      
        /// <summary>
        /// Deleting from storage is always refused. Removing is allowed only when the node exists,
        /// can be deleted and is editable.
        /// </summary>
        public override int QueryDeleteItem(uint dwDelItemOp, uint itemid, out int pfCanDelete)
        {
            if (dwDelItemOp == (uint)__VSDELETEITEMOPERATION.DELITEMOP_DeleteFromStorage)
            {
                pfCanDelete = 0;
                return VSConstants.S_OK;
            }
            var vNode = this[itemid] as HierarchyNodeWrapper;
            if (vNode != null && vNode.AcfNode.CanDeleteItem() && OnlineBehavior.IsElementEditable(vNode.AcfNode))
            {
                pfCanDelete = 1;
            }
            else
            { 
                pfCanDelete = 0;
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Under source control the node is first made modifiable and then asked in a tracking
        /// batch whether it may be removed. If allowed, the node's files are collected and dropped
        /// from the file watcher, the node is removed, and source control is told about the
        /// removal. E_FAIL is returned only for RemoveNotOK. Exceptions are reported and then
        /// rethrown.
        /// </summary>
        public override int DeleteItem(uint dwDelItemOp, uint itemid) 
        {
            try
            {
                var grantedRemove = VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveOK;
                var vNode = this[itemid] as HierarchyNodeWrapper;
                if (vNode != null)
                {
                    IVsTrackProjectDocuments2 docTrackingSrv = this.GetService(typeof(SVsTrackProjectDocuments)) as IVsTrackProjectDocuments2;
            
                    if (this.IsUnderSourceControl())
                    {
                        //Used when deleting a folder (like Node\_Resources)
                        if (!MakeModifiableUtils.MakeModifiableForDeleting(vNode.AcfNode))
                        {
                            AcfVscLogger.Log("DeleteItem not permitted, can't access in read-write, node: " + vNode.AcfNode.CanonicalName, AcfVscLogger.LogLevel.Info); 
                            grantedRemove = VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveNotOK; 
                        }
                        if ((grantedRemove == VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveOK) && (docTrackingSrv != null))
                        {
                            docTrackingSrv.BeginBatch();
                            grantedRemove = vNode.AcfNode.VscQueryRemove(); 
                            docTrackingSrv.EndBatch();
                        }
                    }
                    if (grantedRemove == VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveOK) //can continue ?
                    {
                        var filesRemovedList = new List<string>();
                        // The list starts with the node's own file, and AddChildForAfterRemove
                        // appends the files of its children. Files stop being watched before
                        // deletion, so the deletion itself is not picked up as a change.
                        if (vNode.AcfNode.GetNodeVscInfo() != null && this.IsUnderSourceControl())
                        {
                            filesRemovedList.Add(vNode.AcfNode.GetNodeVscInfo().FileInfo.FullName);
                            vNode.AcfNode.AddChildForAfterRemove(filesRemovedList);
                            var watcher = (GetService(typeof(SAcfFileWatcher)) as IAcfFileWatcher);
                            if (watcher != null)
                            {
                                foreach (var fileName in filesRemovedList)
                                {
                                    watcher.RemoveFileToWatch(fileName);
                                }
                            }
                        }
                        DeleteItemNode(vNode);
                        if ((docTrackingSrv != null) && this.IsUnderSourceControl())
                        {
                            grantedRemove = CallVscAfterDeleteItem(filesRemovedList, vNode, grantedRemove);
                        }
                    }
                }
                if (grantedRemove == VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveNotOK)
                {
                    return VSConstants.E_FAIL;
                }
            }
            catch (Exception ex)
            {
                var acfUIShell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (acfUIShell != null)
                {
                    acfUIShell.ReportError(ex.Message, ex, this.GetType(), string.Empty);
                }
                else
                {
                    log4net.LogManager.GetLogger(this.GetType()).Info(ex.Message, ex);
                }
                throw;
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Suspends all watching (null path), saves every open item, deletes the collected files
        /// and folders, and reports them as removed with the first file as the lead entry. A failed
        /// after-remove turns the result into RemoveNotOK. Nothing is deleted when the list is
        /// empty.
        /// </summary>
        private VSQUERYREMOVEFILERESULTS CallVscAfterDeleteItem(List<string> filesRemovedList, HierarchyNodeWrapper node, VSQUERYREMOVEFILERESULTS grantedRemove)
        {
            var watcher = (GetService(typeof(SAcfFileWatcher)) as IAcfFileWatcher);
            if (watcher != null)
            {
                watcher.SuspendFileToWatch(null);
            }
            node.AcfNode.SaveAllAcp();
            if (filesRemovedList.Count > 0)
            {
                node.AcfNode.DeleteVscFileAndDirectory(filesRemovedList);
                if (ErrorHandler.Failed(node.AcfNode.VscAfterRemove(filesRemovedList, filesRemovedList[0])))
                {
                    grantedRemove = VSQUERYREMOVEFILERESULTS.VSQUERYREMOVEFILERESULTS_RemoveNotOK;
                }
            }
            if (watcher != null)
            {
                watcher.ResumeFileToWatch(null);
            }
            return grantedRemove;
        }

        /// <summary>
        /// The node is removed from the cut list first, so a later Paste does not try to delete it
        /// again. When the node still has a parent folder node, that folder's build item is ensured
        /// after the child is detached.
        /// </summary>
        public void DeleteItemNode(HierarchyNodeWrapper node)
        {
            if (node == null)
            {
                return;
            }
            TreeSingleton.Instance.Solution.CuttedNodes.Remove(node);
            node.Delete();
            if (node.ParentNode != null)
            {
                node.ParentNode.RemoveChild(node, false);
                if (node.AcfNode != null && node.AcfNode.HierarchyNode != null)
                {
                    var nodeFolder = node.AcfNode.Parent as NodeFolder;
                    if (nodeFolder != null)
                    {
                        nodeFolder.EnsureBuildItem();
                    }
                }
            }
        }
        /// <summary>
        /// Puts the tree nodes behind the dragged hierarchy nodes into the data object as an
        /// IAcfTreeNode array. It returns false when none of them is a wrapper, so no drag data is
        /// offered.
        /// </summary>
        protected override bool GetDropDataObjectInfo(DataObject dataObject, IList<HierarchyNode> nodes)
        {
            List<IAcfTreeNode> nodes1 = new List<IAcfTreeNode>();
            foreach (var n in nodes)
            {
                var vNode = n as HierarchyNodeWrapper;
                if (vNode != null)
                {
                    var acfNode = vNode.AcfNode;
                    nodes1.Add(acfNode);
                }
            }
            if (nodes1.Count > 0)
            {
                dataObject.SetData(typeof(IAcfTreeNode[]), nodes1.ToArray());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Translates the drop check into a WinForms DragEventArgs that allows every effect, with
        /// the shell's current effect as the starting value. The effect the node picks is copied
        /// back to the shell.
        /// </summary>
        protected override void OnDragOver(DataObject dataObject, HierarchyNode node, 
            uint grfKeyState, ref uint pdwEffect)
        {
            HierarchyNodeWrapper vNode = node as HierarchyNodeWrapper;
            if (vNode == null)
            {
                return;
            }
            //System.Windows.DragEventArgs requires a control Source, we won't use it anyway at WPF level
            System.Windows.Forms.DragEventArgs e = new System.Windows.Forms.DragEventArgs(dataObject, 
                (int)grfKeyState, 0, 0, System.Windows.Forms.DragDropEffects.All, 
                (System.Windows.Forms.DragDropEffects)pdwEffect);
            vNode.AcfNode.OnDragOver(e);
            pdwEffect = (uint)e.Effect;
        }

        /// <summary>
        /// Same translation as OnDragOver. The effect is not copied back to pdwEffect after the
        /// drop.
        /// </summary>
        protected override void OnDragDrop(DataObject dataObject, HierarchyNode node, 
            uint grfKeyState, ref uint pdwEffect)
        {
            HierarchyNodeWrapper vNode = node as HierarchyNodeWrapper;
            if (vNode == null)
            {
                return;
            }
            //System.Windows.DragEventArgs requires a control Source, we won't use it anyway at WPF level
            System.Windows.Forms.DragEventArgs e = new System.Windows.Forms.DragEventArgs(dataObject, 
                (int)grfKeyState, 0, 0, System.Windows.Forms.DragDropEffects.All, 
                (System.Windows.Forms.DragDropEffects)pdwEffect);
             vNode.AcfNode.OnDragDrop(e);
        }

        /// <summary>
        /// Launches the debugger for a CAM project, starting from this project. A project that
        /// throws NotImplementedException hands over to the next one in the solution, which also
        /// becomes the startup project, and the call repeats. With three projects and this one at
        /// index 1, the order tried is 1, 2, 0. A third failure shows the warning and resets both
        /// counters.
        /// </summary>
        public override int OnDebugLauch()
        {
            string errors = string.Empty;
            var debugEngineLaunch = Package.GetGlobalService(typeof(SDebugEngineLaunch))
                as IDebugEngineLaunch;
            if (debugEngineLaunch == null || _acfProject == null)
            {
                errors = "AcfProjectManager.OnDebugLaunch(): Null reference found.";
                log4net.LogManager.GetLogger(this.GetType()).Error(errors);
                return VSConstants.E_FAIL;
            }

            var solution = _acfProject.Parent as IAcfSolution;
            if (solution == null)
            {
                errors = "AcfProjectManager.OnDebugLaunch(): Solution is null.";
                log4net.LogManager.GetLogger(this.GetType()).Error(errors);
                return VSConstants.E_FAIL;
            }

            // Only the first call of a cycle starts from this project. Recursive calls keep the
            // index the previous attempt moved to.
            if (_startupProjectIndex < 0)
            {
                _startupProjectIndex = solution.Projects.IndexOf(_acfProject);
            }

            try
            {
                debugEngineLaunch.LaunchDebugEngine(solution.Projects[_startupProjectIndex].CamProject);
                _retryCounter = 0;
                _startupProjectIndex = -1;
            }
            catch (NotImplementedException ex)
            {
                if (++_retryCounter >= solution.Projects.Count)
                {
                    MessageBox.Show(Globalization.Vsx.WarningNoDebuggableProjectFoundMessage,
                                                Globalization.Vsx.WarningNoDebuggableProjectFoundTitle,
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Warning);

                    _retryCounter = 0;
                    _startupProjectIndex = -1;
                    return VSConstants.S_OK;
                }
                else
                {
                    // The index wraps to 0 past the end of the list.
                    if (++_startupProjectIndex >= solution.Projects.Count)
                    {
                        _startupProjectIndex = 0;
                    }

                    IAcfProject project = solution.Projects[_startupProjectIndex];
                    //overwrite the StartupProject option, which does not automatically update.
                    IVsSolutionBuildManager solBuildMgr = Package.GetGlobalService(typeof(SVsSolutionBuildManager)) as IVsSolutionBuildManager;
                    if (solBuildMgr == null)
                    {
                        throw new InvalidOperationException("Can't retrieve IVsSolutionBuildManager service.", ex);
                    }

                    // The startup project is changed only when the hierarchy is an IVsHierarchy.
                    // The retry runs either way.
                    if (project.Hierarchy is IVsHierarchy)
                    {
                        ErrorHandler.ThrowOnFailure(solBuildMgr.set_StartupProject(project.Hierarchy as IVsHierarchy));
                    }

                    return OnDebugLauch();
                }
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Forwards the pre-launch notification to the CAM project.
        /// </summary>
        public override int OnBeforeDebugLaunch()
        {
            _acfProject.CamProject.OnBeforeDebugLaunch();
            return VSConstants.S_OK;
        }

        /// <summary>
        /// A loaded CAM project may only be debugged when it has an online session manager. Without
        /// a CAM project, launch is allowed.
        /// </summary>
        public override bool QueryDebugLaunch()
        {
            //Do not check if the project is in IO modification mode. 
            //The CAM project will validate the settings at run.
            if (_acfProject.CamProject != null)
            {
                IAcfCamProject camProject = _acfProject.CamProject as IAcfCamProject;
                return camProject.OnlineSessionManager != null; 
            }
            return true;   
        }

        /// <summary>
        /// Lazy iterator. For each file-system dependency of the CAM project, it yields one
        /// ProjectDependency for every loaded AcfProject whose CAM document moniker equals the
        /// dependency's source path, compared case-insensitively. Save uses this list to save those
        /// projects first. It yields nothing when the CAM project provides no dependencies.
        /// </summary>
        public override IEnumerable<ProjectDependency> GetProjectDependencies()
        {
            //Since this class is not im the ZalveLia.Acf.VsxBase.Hierarchy namespace,
            //which is this may be use at this lower level,
            //we define the ProjectDependency relation here.
            var camDependencyProvider = AcfProject.CamProject as IAcfDependencyCollectionProvider;
            if (camDependencyProvider != null)
            {
                var fileSystemDependencies = camDependencyProvider.Dependencies.OfType<IAcfFileSystemDependency>().ToArray();

                foreach (var fsDependency in fileSystemDependencies)
                {
                    string fileName = fsDependency.SourceFileSystem.FullName;
                    //GetFileData is returning the time when the file has been opened in the editor
                    //where we need the last modified time on disk
                    foreach (var acfProject in TreeSingleton.Instance.Solution.Projects.OfType<AcfProject>())
                    {
                        var doc = acfProject.CamProject as IAcfDocument;
                        if (doc == null || !doc.Moniker.Equals(fileName, StringComparison.InvariantCultureIgnoreCase))
                            continue;
                        var projMgr = (ProjectManager)acfProject.Hierarchy;

                        //we could compare the last update data with the last modified time, 
                        //but the overhead is not worth.
                        var dependency = new ProjectDependency(projMgr, projMgr.FileName, GuidList.guidProjectTypeProjectFactory);
                        yield return dependency;
                    }
                }
            }
        }

        /// <summary>
        /// Walks upward from the node's parent and returns the first ancestor whose selection has
        /// an element. The node's own element is not checked, and null is returned at the root.
        /// </summary>
        private IAcfElement GetParentElement(IAcfTreeNode node)
        {
            for (var curNode = node; curNode.Parent != null; curNode = curNode.Parent)
            {
                var par = curNode.Parent;
                if (par.Selection.Element != null)
                {
                    return par.Selection.Element;
                }
            }
            return null;
        }
    }
}
