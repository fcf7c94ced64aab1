/*
 * Adapts an ACF tree node to the Visual Studio project hierarchy: each HierarchyNodeWrapper
 * forwards caption, icon, context menu, sort order, labels and help keyword to its AcfTreeNode,
 * and exposes that node through a custom property id and as the OA object. Opening uses the editor
 * with the smallest priority number on the node type, through a VirtualDocumentManager created for
 * each call, and falls back to a double-click handler or the underlying file. Renames flow from
 * SetEditLabel through GetMkDocument, which compares the current moniker with the cached one and,
 * on a change, renames open documents for the node and its wrapper children. Build, Clean and
 * Rebuild handlers gate commands on feature permissions, design debug mode and no running build,
 * and record in ProjectManager.BuildableNode whether one node or the whole solution is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using EnvDTE;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.VsxBase.Project;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.VsxBase.Vsc;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using ZalveLia.Acf.Vsc;
using System.Linq;
using ZalveLia.Acf.Core.Graphical;

namespace ZalveLia.Acf.ProjectType.Nodes
{
    /// <summary>
    /// Wrapper class which holds an instance of a node
    /// </summary>
    /// <!-- Creation Date: 09/20/2006 -->
    public class HierarchyNodeWrapper : ProjectNode
    {
        #region VARIABLES

        /// <summary>
        /// Command group shared by all QueryCommand and InvokeCommand attributes below; each
        /// command ID is routed to a query handler, which sets Enabled, Visible and Text, and to an
        /// invoke handler.
        /// </summary>
        private const string StandardCommandSet97 = "5efc7975-14bc-11cf-9b2b-00aa00573819";
        /// <summary>
        /// Custom property id that GetProperty answers with the wrapped AcfTreeNode; any other id
        /// goes to the base implementation.
        /// </summary>
        private const int AcfNodePropertyId = 0x8001;
        /// <summary>
        /// Close flags given to VirtualDocumentManager.Close when the node is deleted; NavigateTo
        /// uses its own set below.
        /// </summary>
        private const __FRAMECLOSE DeleteCloseFlags = (__FRAMECLOSE)0x10100;
        private const __FRAMECLOSE NavigateCloseFlags = (__FRAMECLOSE)0x10200;

        /// <summary>
        /// Obtained once in the constructor and may be null; while it is null the Build, Clean and
        /// Rebuild query handlers leave their commands disabled.
        /// </summary>
        private IAcfDebuggerListener _debuggerListener;
        private AcfTreeNode _acfNode;
        /// <summary>
        /// Moniker returned by the previous GetMkDocument call; comparing it with the current Uri
        /// is how a rename is detected and passed on to open documents.
        /// </summary>
        private string _lastMkDocument;

        /// <summary>
        /// Browse object cached by GetBrowseObject after the first request.
        /// </summary>
        private object _propertyObject;

        #endregion

        #region CONSTRUCTOR

        internal HierarchyNodeWrapper(AcfTreeNode acfNode)
        {
            // AcfNode is set before the lookup because the debugger listener is requested from the
            // node itself.
            this.AcfNode = acfNode;
            this._debuggerListener = acfNode.GetService(typeof(IAcfDebuggerListener)) as IAcfDebuggerListener;
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Returns the ACF node's current selection, the object whose element, library,
        /// configuration and tag are read throughout this class.
        /// </summary>
        public override ZalveLia.Acf.Core.Authoring.IAcfSelection GetSelectedNode()
        {
            return AcfNode.Selection;
        }

        #endregion

        #region PROPERTIES & EVENTS
        public AcfTreeNode AcfNode { get => _acfNode; internal set => _acfNode = value; }

        #endregion

        #region METHODS

        /// <summary>
        /// Sets FolderInfo from the node's source directory, falling back to the folder of its
        /// document moniker; when neither applies, or the bound path is not a DirectoryInfo,
        /// FolderInfo keeps its earlier value. CreateNewFolder relies on FolderInfo being set.
        /// </summary>
        internal void InitFolderInfo()
        {
            DirectoryInfo folderInfo = null;

            IAcfFileSystemBound fso = AcfNode?.Selection?.Element as IAcfFileSystemBound;
            if (fso != null)
            {
                // First , let's check if the node has path associated with it through IAcfFileSystemBound
                folderInfo = fso.GetFileSystemPath(AcfFileSystemBindingKind.Source) as DirectoryInfo;
            }
            else
            {
                // Else, let's check if node has moniker and grab folder from there
                IAcfDocument acfDocument = AcfNode.Selection.Element as IAcfDocument;
                if (acfDocument != null && !String.IsNullOrEmpty(acfDocument.Moniker))
                {
                    // For a moniker such as C:\Proj\Lib\Main.st this yields the folder
                    // C:\Proj\Lib.
                    FileInfo fileInfo = new FileInfo(acfDocument.Moniker);
                    folderInfo = fileInfo.Directory;
                }
            }

            if (folderInfo != null)
            {
                this.FolderInfo = folderInfo;
            }
        }

        /// <summary>
        /// Get the image index of the notes
        /// </summary>
        public override int ImageIndex
        {
            // Icon, context menu id and menu guid all come from the ACF node and its node type, so
            // the shell shows whatever menu the node type declares.
            get { return AcfNode.ImageIndex; }
        }

        /// <summary>
        /// Gets.Sets the local menu id
        /// </summary>
        public override int MenuCommandId
        {
            get
            {
                return AcfNode.NodeType.ContextMenuId;
            }
        }

        /// <summary>
        /// Gets.Sets the local guid id which defines the menu
        /// </summary>
        public override Guid MenuCommandGuid
        {
            get { return AcfNode.NodeType.ContextMenuGuid; }
        }

        /// <summary>
        /// Perform the default action for a hierarchy node.
        /// By default, this performs the open action with the standard editor.
        /// Overridden to cater for ACF special Forms, and now, for non-opening Forms..
        /// </summary>
        /// <param name="openWith">If true, the node should be opened using OpenWith</param>
        /// <overload>Overloads</overload>
        public override void DoDefaultAction(bool openWith)
        {
            // The Open With path ignores editor priorities and leaves the choice to the document
            // manager.
            if (openWith)
            {
                VirtualDocumentManager documentManager = GetDocumentManager() as VirtualDocumentManager;
                documentManager.OpenWith(WindowFrameShowAction.Show);
                return;
            }

            // Overridden to cater for ACF specials Documents
            if (AcfNode.NodeBaseType.IsDoubleClickEvent)
            {
                // A node type with its own double-click handler takes over completely: no editor
                // is opened, and IsExpandableOnDoubleClick returns false for such nodes.
                this.AcfNode.NodeBaseType.CallDoubleClickEvent(this.AcfNode);
                return;
            }

            // Specific ACF features : Find Default Editor, otherwise, just open it in the editor
            Guid defaultEditorGuid = this.GetDefaultEditorGuid();
            if (defaultEditorGuid != Guid.Empty)
            {
                // Opening in an editor keeps the node from expanding on the same double-click;
                // NavigateTo and OpenEditor set the same two flags.
                base.ExpandByDefault = false;
                base.BlockExpandedAfterOpen = true;

                VirtualDocumentManager documentManager = GetDocumentManager() as VirtualDocumentManager;
                documentManager.Open(defaultEditorGuid, WindowFrameShowAction.Show);
            }
            else
            {
                // We have to open the file manually here
                string fileToOpen = String.Empty;
                // Without a registered editor the path comes from the MSBuild item include
                // relative to the project folder, or else from a FileInfo kept in the selection
                // tag; the document manager is asked to open only when that file exists, so
                // folders and missing files open nothing.
                if (this.AcfNode.BuildItem != null)
                {
                    fileToOpen = Path.Combine(ProjectManager.ProjectFolder, AcfNode.BuildItem.Include);
                }
                else
                {
                    FileSystemData data = this.AcfNode.Selection.Tag as FileSystemData;
                    if (data != null && data.FileSystem is System.IO.FileInfo)
                    {
                        fileToOpen = data.FileSystem.FullName;
                    }
                }

                if (File.Exists(fileToOpen))
                {
                    VirtualDocumentManager documentManager = GetDocumentManager() as VirtualDocumentManager;
                    documentManager.Open(Guid.Empty, WindowFrameShowAction.Show);
                }
            }
        }

        public void Delete()
        {
            // Close the editors before removing all the items
            VirtualDocumentManager documentManager = GetDocumentManager() as VirtualDocumentManager;
            // Open editors are closed first; if the user cancels with E_ABORT the node is left in
            // place and no delete event is raised.
            if (documentManager != null)
            {
                int hr = documentManager.Close(DeleteCloseFlags);
                if (hr == VSConstants.E_ABORT)
                {
                    // Non bloing error 
                    return;
                }
            }

            // Closes any remaining running documents owned by this node or a descendant before the
            // ACF node is removed and the UI is told.
            CloseDocumentWindowRecursive(this);
            this.AcfNode.Delete();
            UINode.RaiseDeleteEvent();
        }

        /// <summary>
        /// Post-order walk: every child's windows are closed before its parent's.
        /// </summary>
        public void CloseDocumentWindowRecursive(HierarchyNode node)
        {
            foreach (HierarchyNode child in node.Children)
            {
                CloseDocumentWindowRecursive(child);
            }

            CloseDocumentWindow(node);
        }

        /// <summary>
        /// Scans the running document table one cookie at a time and closes each document whose
        /// owner is this node's manager hierarchy and whose item id equals the node's hierarchy id;
        /// a missing table throws.
        /// </summary>
        protected void CloseDocumentWindow(HierarchyNode node)
        {
            IEnumRunningDocuments runningDocs;
            IVsRunningDocumentTable runningDocTable = base.ManagerNode.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
            if (runningDocTable == null)
            {
                throw new InvalidOperationException();
            }
            if (ErrorHandler.Succeeded(runningDocTable.GetRunningDocumentsEnum(out runningDocs)))
            {
                uint[] cookies = new uint[1];
                uint fetched;
                // Close options passed unchanged to IVsSolution.CloseSolutionElement.
                uint closeOptions = 30;

                IVsHierarchy thisHierarchy = node.ManagerNode;
                runningDocs.Reset();

                while (runningDocs.Next(1, cookies, out fetched) == VSConstants.S_OK)
                {
                    uint flags, readLocks, editLocks;
                    string name;
                    IntPtr docData;
                    IVsHierarchy ownerHierarcy;
                    uint itemId = uint.MaxValue;
                    ErrorHandler.ThrowOnFailure(
                        runningDocTable.GetDocumentInfo(cookies[0], out flags, out readLocks, out editLocks, out name,
                            out ownerHierarcy, out itemId, out docData));
                    // Hierarchies are compared as COM identities, since two interface pointers to
                    // the same object can differ.
                    if (Utilities.IsSameComObject(thisHierarchy, ownerHierarcy) && itemId == (uint)node.HierarchyId)
                    {
                        IVsSolution solution = base.ManagerNode.GetService(typeof(SVsSolution)) as IVsSolution;
                        ErrorHandler.ThrowOnFailure(solution.CloseSolutionElement(closeOptions, thisHierarchy, cookies[0]));
                    }
                    // GetDocumentInfo returns a counted docData pointer; releasing it on every
                    // pass, matched or not, keeps the loop from leaking references.
                    if (docData != IntPtr.Zero)
                        Marshal.Release(docData);
                }
            }
        }

        /// <summary>
        /// Opens the node's default editor and moves to the location of an error task; a node
        /// without a registered editor does nothing.
        /// </summary>
        protected override void NavigateTo(TaskListItem task)
        {
            Guid defaultEditor = GetDefaultEditorGuid();
            if (defaultEditor == Guid.Empty)
            {
                return;
            }

            // ACF specific features
            base.ExpandByDefault = false;
            base.BlockExpandedAfterOpen = true;

            VirtualDocumentManager vdManager = GetDocumentManager() as VirtualDocumentManager;
            
            Guid logicalViewGuid = VSConstants.LOGVIEWID_TextView;
            
            // Any open view is closed first so the editor is reopened on the text logical view.
            vdManager.Close(NavigateCloseFlags);

            IVsWindowFrame windoFrame;
            vdManager.Open(defaultEditor, logicalViewGuid, out windoFrame, WindowFrameShowAction.Show);

            if (windoFrame != null)
            {
                // The ACF editor interface may sit on the frame itself or on its document data, so
                // both are tried.
                IAcfEditorDocument acfDocument = windoFrame as IAcfEditorDocument;
                if (acfDocument == null)
                {
                    object isEditorDocument;
                    windoFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out isEditorDocument);
                    acfDocument = isEditorDocument as IAcfEditorDocument;
                }

                if (acfDocument != null)
                {
                    LogErrorTask bugTask = task as LogErrorTask;
                    if (bugTask != null)
                    {
                        // Only LogErrorTask items carry the subcategory and range, cast to uint
                        // for Show; other task kinds open the editor without moving the caret.
                        acfDocument.Show(null, bugTask.SubCategory, (uint)bugTask.Line, (uint)bugTask.Column, (uint)bugTask.EndLine, (uint)bugTask.EndColumn, true);
                    }
                }
            }
        }

        public override void OpenEditor(ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame)
        {
            // Stays null when the node type has no editor, so callers get no frame rather than an
            // error.
            ppWindowFrame = null;

            Guid defaultEditor = GetDefaultEditorGuid();
            if (defaultEditor != Guid.Empty)
            {
                //ACF specific
                this.ExpandByDefault = false;
                this.BlockExpandedAfterOpen = true;

                VirtualDocumentManager vdManager = GetDocumentManager() as VirtualDocumentManager;
                vdManager.Open(defaultEditor, rguidLogicalView, out ppWindowFrame, WindowFrameShowAction.Show);
            }
        }

        public bool IsDocumentOpen
        {
            get
            {
                try
                {
                    // Asks the shell whether the node's current moniker is open in any logical
                    // view; any COMException from the query is reported as not open.
                    IVsUIShellOpenDocument uiShellDoc = base.ManagerNode.Site.GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
                    Guid logView = Guid.Empty;
                    IVsUIHierarchy uiHierarchy;
                    uint[] itemid = new uint[1];
                    IVsWindowFrame windowFrame;
                    int isOpen;
                    uiShellDoc.IsDocumentOpen(base.ManagerNode, (uint)this.HierarchyId, this.GetMkDocument(), ref logView, 0, out uiHierarchy, itemid, out windowFrame, out isOpen);

                    return isOpen == 1;
                }
                catch (COMException)
                {
                    return false;
                }
            }
        }

        public override bool IsExpandableOnDoubleClick()
        {
            // Double-click expands the node only when nothing else handles it: neither a node-type
            // double-click event nor a default editor.
            if (AcfNode.NodeBaseType.IsDoubleClickEvent)
            {
                return false;
            }

            Guid defaultEditor = GetDefaultEditorGuid();

            return defaultEditor == Guid.Empty;
        }

        /// <summary>
        /// Picks the editor with the smallest Priority; ties keep the first one met because the
        /// test is strict. For priorities 5, 2, 2 the first editor with 2 wins. With no editors, or
        /// only editors at int.MaxValue, the result is Guid.Empty, which every caller treats as no
        /// editor.
        /// </summary>
        private Guid GetDefaultEditorGuid()
        {
            Guid result = Guid.Empty;

            int minPriority = int.MaxValue;
            foreach (IAcfTreeNodeTypeEditor editor in AcfNode.NodeBaseType.Editors.Values)
            {
                if (editor.Priority < minPriority)
                {
                    result = editor.Guid;
                    minPriority = editor.Priority;
                }
            }

            return result;
        }

        public override DocumentManager GetDocumentManager()
        {
            // A new manager is built on each call, so no state is carried between operations.
            return new VirtualDocumentManager(this);
        }

        public override string GetMkDocument()
        {
            string newMkDocument = this.Uri;

            // The first call only records the moniker, as there is nothing to compare with yet.
            if (_lastMkDocument == null)
            {
                _lastMkDocument = newMkDocument;
            }

            if (newMkDocument != _lastMkDocument)
            {
                // A changed moniker means the node was renamed or moved; documents are renamed
                // before the cache is updated, so the old value can still be passed in.
                OnUpdateParentName(_lastMkDocument, newMkDocument, true);
            }

            _lastMkDocument = newMkDocument;

            return _lastMkDocument;
        }

        protected override string GetEditLabel()
        {
            return AcfNode.GetEditLabel();
        }

        /// <summary>
        /// Order of checks: a missing or closed project returns E_FAIL, while an empty label or one
        /// over 260 characters throws.
        /// </summary>
        public override int SetEditLabel(string label)
        {
            // Already Renamed or invalid name
            if (ProjectManager == null || ProjectManager.IsClosed)
            {
                return VSConstants.E_FAIL;
            }

            if (String.IsNullOrEmpty(label))
            {
                throw new InvalidOperationException("The name should contains something");
            }

            const int arbitraryMaxSize = 260;
            if (label.Length > arbitraryMaxSize)
            {
                throw new InvalidOperationException(String.Format("Should be less than {0} caracters", arbitraryMaxSize));
            }

            AcfNode.SetEditLabel(label);

            // Called only for its side effect: it notices the new moniker and renames open
            // documents of this node and its children.
            GetMkDocument();

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Renames the RDT entry from the old to the new moniker and goes on only if that succeeds.
        /// The node where the rename started updates the window caption; descendants update their
        /// build item against the project folder. Each wrapper child's old moniker is rebuilt by
        /// substituting the parent's old moniker back: renaming \Lib\A to \Lib\B turns a child
        /// \Lib\B\x into old name \Lib\A\x.
        /// </summary>
        private void OnUpdateParentName(string oldMkDocument, string newMkDocument, bool isRoot)
        {
            if (DocumentManager.RenameDocument(this.ManagerNode.Site, oldMkDocument, newMkDocument, (uint)this.HierarchyId))
            {
                IntPtr docData = GetDocData(newMkDocument as string);

                if (isRoot)
                {
                    DocumentManager.UpdateCaption(base.ManagerNode.Site, this.Caption, docData);
                }
                else
                {
                    AcfNode.UpdateBuildItem(ProjectManager.ProjectFolder);
                }

                // Iterates a copy, so the walk covers the children present when the rename began.
                List<HierarchyNode> children = new List<HierarchyNode>(this.Children);
                foreach (HierarchyNode child in children)
                {
                    HierarchyNodeWrapper node = child as HierarchyNodeWrapper;
                    if (node != null)
                    {
                        // The child's GetMkDocument also compares with the child's own cached
                        // moniker and can run its own rename pass before this call.
                        string nodeMkDocument = node.GetMkDocument();
                        string nodeOldMkDocument = nodeMkDocument.Replace(newMkDocument, oldMkDocument);
                        node.OnUpdateParentName(nodeOldMkDocument, nodeMkDocument, false);
                    }
                }
            }
        }

        /// <summary>
        /// Delegates entirely to the ACF node, passing ext and suggestedRoot through.
        /// </summary>
        public override void GenerateUniqueItemName(string ext, string suggestedRoot, out string itemName)
        {
            itemName = _acfNode.GenerateUniqueItemName(ext, suggestedRoot);
        }

        /// <summary>
        /// Finds document data by moniker with RDT_NoLock, so no read or edit lock is added; a
        /// failing HRESULT throws.
        /// </summary>
        private IntPtr GetDocData(string mkDocument)
        {
            IVsRunningDocumentTable runningDocumentTable = base.ManagerNode.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;

            IVsHierarchy ownerHierarchy;
            uint itemId;
            IntPtr docData;
            uint cookie;
            ErrorHandler.ThrowOnFailure(runningDocumentTable.FindAndLockDocument((uint)_VSRDTFLAGS.RDT_NoLock, mkDocument, out ownerHierarchy, out itemId, out docData, out cookie));

            return docData;
        }

        public override string CanonicalName
        {
            get
            {
                // The root is identified by the project file; other nodes by ProjectFolder, a
                // backslash and the node's Url.
                if (this.HierarchyId == HierarchyId.Root)
                {
                    return ProjectManager.FileName;
                }
                return ProjectManager.ProjectFolder + "\\" + AcfNode.Url;
            }
        }

        public override string Uri
        {
            get
            {
                if (this.HierarchyId == HierarchyId.Root)
                {
                    return ProjectManager.FileName;
                }

                // Non-root nodes use an RDT identifier computed from the ACF node; this value
                // drives GetMkDocument and rename detection.
                return ZalveLia.Acf.VsxBase.Utility.Utilities.GetVsRdtIdentifier(this.AcfNode);
            }
        }

        public override string Caption
        {
            get { return (String)AcfNode.Caption.Clone(); }
        }

        public override int SortPriority
        {
            get { return AcfNode.NodeType.SortPriority; }
        }

        public override int Compare(HierarchyNode node)
        {
            // Two wrappers are ordered by their ACF nodes; any other node falls back to the base
            // comparison.
            HierarchyNodeWrapper wrapper = node as HierarchyNodeWrapper;
            if (wrapper != null)
            {
                return AcfNode.Compare(wrapper.AcfNode);
            }
            return base.Compare(node);
        }

        /// <summary>
        /// Implementation of IVsHierarchy interface functions.
        /// This has to be implemented by the class that is managing the nodes we create.
        /// Getting the value of the properties.
        /// </summary>
        public override int GetProperty(PropertyId propId, out object result)
        {
            switch ((int)propId)
            {
                // Lets callers holding only the IVsHierarchy reach the AcfTreeNode through this
                // custom id.
                case AcfNodePropertyId:
                    result = AcfNode;
                    return VSConstants.S_OK;

                default:
                    return base.GetProperty(propId, out result);
            }
        }

        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.Rename)]
        protected virtual void RenameCtxQuery(HierarchyNode node, NodeMenuCommand command)
        {
            if (AcfNode != null)
            {
                // Rename is enabled by the ACF node alone; with no ACF node the command keeps its
                // incoming state.
                command.Enabled = AcfNode.IsCommandEnabled((int)VSConstants.VSStd97CmdID.Rename);
            }
        }

        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.BuildSln)]
        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.BuildSel)]
        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.BuildCtx)]
        protected virtual void BuildCtxQuery(HierarchyNode node, NodeMenuCommand command)
        {
            // Nodes can override the text used for any of these command
            IAcfTreeNode2 acfNode2 = AcfNode as IAcfTreeNode2;
            if (acfNode2 != null)
            {
                // The BuildSel display name is used for all three build commands, so one override
                // renames the solution, selection and context entries alike.
                string text = acfNode2.GetCommandDisplayName((int)VSConstants.VSStd97CmdID.BuildSel);
                if (!String.IsNullOrEmpty(text))
                {
                    command.Text = text;
                }
            }

            bool rightGrant = false;
            if (AcfNode != null)
            {
                // The feature matrix service is required here; without it the query throws rather
                // than hiding the command.
                IAcfFeatureMatrix featureMatrix = AcfNode.GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
                if (featureMatrix == null)
                {
                    throw new InvalidOperationException("Can't obtain FeatureMatrixService");
                }

                IAcfGlobalFeatureMatrix gfm = featureMatrix.GetGlobalFeatureMatrix();
                // Build needs ReadWrite on the "Build" feature; only then does the node's own
                // BuildSel check decide rightGrant.
                IAcfFeaturePermission perm = gfm.New(gfm.New(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Build"), AcfFeaturePermissionAccess.ReadWrite);

                if (perm != null && perm.IsAllowed())
                {
                    rightGrant = AcfNode.IsCommandEnabled((int)VSConstants.VSStd97CmdID.BuildSel);
                }

                // Visibility comes from the node and ignores permissions, so a command can be
                // shown yet disabled.
                command.Visible = AcfNode.IsBuildVisible(command.CommandId.ID);
            }

            // Enabled only in design debug mode while no build runs; with rights granted but the
            // debugger in another mode, Build stays greyed out.
            if (_debuggerListener != null && _debuggerListener.DebugMode == AcfDBGMODE.AcfDBGMODE_Design && !ProjectManager.BuildEngine.IsBuilding)
            {
                command.Enabled = rightGrant;
            }
            else
            {
                command.Enabled = false;
            }
        }

        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.BuildCtx)]
        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.BuildSel)]
        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.BuildSln)]
        protected virtual void BuildCtxInvoke(HierarchyNodeWrapper node, NodeMenuCommand command)
        {
            // A null BuildableNode means the whole solution; it is cleared for BuildSln or when
            // settings force solution builds, otherwise this node is the build target.
            if (command.CommandId.ID == (uint)VSConstants.VSStd97CmdID.BuildSln ||
                Settings.BuildCommandBehavior == BuildBehavior.AlwaysSolutionBuild)
            {
                // Build and Rebuild are always Solution level operations
                ProjectManager.BuildableNode = null;
            }
            else
            {
                ProjectManager.BuildableNode = this;
            }

            // The handler only chooses the target and leaves IsHandle false.
            command.IsHandle = false;
        }

        /// <summary>
        /// Any target other than "Clean" is treated as "Build". The node type fills the options for
        /// this selection, and each global property it adds is set on the build project, replacing
        /// a property of the same name.
        /// </summary>
        protected override void SetMSBuildProperty(string target)
        {
            MSBuildOptions msBuildOptions = new MSBuildOptions();

            if (target == "Clean")
            {
                msBuildOptions.Target = MsBuildTargetEnum.Clean;
            }
            else /* target == "Build" */
            {
                msBuildOptions.Target = MsBuildTargetEnum.Build;
            }

            _acfNode.NodeType.OnMSBuildInvoke(msBuildOptions, _acfNode.Selection);

            foreach (KeyValuePair<String, String> prop in msBuildOptions.GlobalProperties)
            {
                this.ProjectManager.BuildProject.GlobalProperties.SetProperty(prop.Key, prop.Value);
            }
        }

        protected override string GetProjectConfigurationAlternateDisplayName()
        {
            List<string> names = new List<String>();

            // A library lists the distinct device names of all its configurations, giving for
            // example "DevA, DevB"; any other element uses the single device of its configuration.
            // Entries without Info are skipped, and an empty list falls back to the base name.
            if (_acfNode.Selection.Element is IAcfLibrary)
            {
                AcfLibrary library = _acfNode.Selection.Library as AcfLibrary;
                if (library != null)
                {
                    // Gather the name of all current configurations in the case of a library
                    foreach (IAcfConfiguration configuration in library.Configurations)
                    {
                        IAcfDeviceNode deviceNode = configuration as IAcfDeviceNode;
                        if (deviceNode != null && deviceNode.Info != null && !names.Contains(deviceNode.Info.Name))
                        {
                            names.Add(deviceNode.Info.Name);
                        }
                    }
                }
            }
            else
            {
                // Otherwise, it's just a very simple device and we only have one value
                IAcfDeviceNode deviceNode = _acfNode.Selection.Configuration as IAcfDeviceNode;
                if (deviceNode != null && deviceNode.Info != null)
                {
                    names.Add(deviceNode.Info.Name);
                }
            }

            if (names.Count > 0)
            {
                return String.Join(", ", names.ToArray());
            }

            return base.GetProjectConfigurationAlternateDisplayName();
        }

        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.CleanCtx)]
        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.CleanSln)]
        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.CleanSel)]
        protected virtual void CleanCtxQuery(HierarchyNode node, NodeMenuCommand command)
        {
            // Nodes can override the text used for any of these command
            IAcfTreeNode2 acfNode2 = AcfNode as IAcfTreeNode2;
            if (acfNode2 != null)
            {
                // As with build, the CleanSel display name is applied to all three clean commands.
                string text = acfNode2.GetCommandDisplayName((int)VSConstants.VSStd97CmdID.CleanSel);
                if (!String.IsNullOrEmpty(text))
                {
                    command.Text = text;
                }
            }

            // Starts hidden and disabled. Showing needs ReadWrite on "Clean" plus the node's
            // IsCleanVisible; enabling needs only ReadOnly on "Clean", design debug mode and no
            // running build, then the node's CleanSel check. A missing project manager or feature
            // matrix leaves the command hidden.
            command.Visible = false;
            command.Enabled = false;

            if (ProjectManager != null)
            {
                IAcfFeatureMatrix featureMatrix = ProjectManager.GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
                if (featureMatrix != null)
                {
                    IAcfGlobalFeatureMatrix gfm = featureMatrix.GetGlobalFeatureMatrix();
                    IAcfFeaturePermission perm = gfm.New(gfm.New(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Clean"), AcfFeaturePermissionAccess.ReadWrite);
                    if (perm != null)
                    {
                        command.Visible = perm.IsAllowed();
                        if (command.Visible)
                        {
                            command.Visible = AcfNode.IsCleanVisible(command.CommandId.ID);
                        }

                        perm = gfm.New(gfm.New(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Clean"), AcfFeaturePermissionAccess.ReadOnly);
                        if (_debuggerListener != null && _debuggerListener.DebugMode == AcfDBGMODE.AcfDBGMODE_Design && !ProjectManager.BuildEngine.IsBuilding)
                        {
                            command.Enabled = perm.IsAllowed();
                        }
                    }
                }
            }

            if (command.Enabled && AcfNode != null)
            {
                command.Enabled = AcfNode.IsCommandEnabled((int)VSConstants.VSStd97CmdID.CleanSel);
            }
        }

        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.CleanCtx)]
        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.CleanSel)]
        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.CleanSln)]
        protected virtual void CleanCtxInvoke(HierarchyNodeWrapper node, NodeMenuCommand command)
        {
            // Only CleanSln targets the solution; unlike build, settings do not force a
            // solution-level clean.
            if (command.CommandId.ID == (uint)VSConstants.VSStd97CmdID.CleanSln)
            {
                ProjectManager.BuildableNode = null;
            }
            else
            {
                ProjectManager.BuildableNode = this;
            }

            command.IsHandle = false;
        }

        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.RebuildSln)]
        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.RebuildCtx)]
        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.RebuildSel)]
        protected virtual void RebuildCtxQuery(HierarchyNode node, NodeMenuCommand command)
        {
            // Rebuild has no permission check: it is enabled whenever in design mode with no build
            // running, but never shown in the context menu.
            if (_debuggerListener != null && _debuggerListener.DebugMode == AcfDBGMODE.AcfDBGMODE_Design && !ProjectManager.BuildEngine.IsBuilding)
            {
                command.Enabled = true;
            }
            else
            {
                command.Enabled = false;
            }
            // This option is not displayed in the ctx menu
            command.Visible = false;
        }

        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.RebuildSel)]
        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.RebuildCtx)]
        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.RebuildSln)]
        protected virtual void RebuildCtxInvoke(HierarchyNodeWrapper node, NodeMenuCommand command)
        {
            // Same target choice as clean: only RebuildSln clears BuildableNode.
            if (command.CommandId.ID == (uint)VSConstants.VSStd97CmdID.RebuildSln)
            {
                // Build and Rebuild are always Solution level operations
                ProjectManager.BuildableNode = null;
            }
            else
            {
                ProjectManager.BuildableNode = this;
            }
            command.IsHandle = false;
        }

        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.Open)]
        protected virtual void OpenQuery(HierarchyNode node, NodeMenuCommand command)
        {
            // Overridden to cater for ACF special Forms
            Guid defaultEditor = GetDefaultEditorGuid();
            // Open is enabled when an editor is registered, or when there is a file to open: an
            // existing file for the build item, or a FileInfo in the selection tag. A build item
            // whose file is missing keeps Open disabled even if the tag holds a file.
            if (defaultEditor == Guid.Empty)
            {
                command.Enabled = false;

                //No editor registered, but check if underlying file exists to enable in that case
                if (this.AcfNode.BuildItem != null)
                {
                    string fileToOpen = Path.Combine(ProjectManager.ProjectFolder, AcfNode.BuildItem.Include);

                    if (File.Exists(fileToOpen))
                    {
                        command.Enabled = true;
                        return;
                    }

                }
                else
                    if (this.AcfNode.Selection != null)
                    {
                        FileSystemData data = this.AcfNode.Selection.Tag as FileSystemData;
                        if (data != null && data.FileSystem is System.IO.FileInfo)
                        {
                            command.Enabled = true;
                            return;
                        }

                    }
            }
            else
            {
                command.Enabled = true;
            }
        }

        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.Open)]
        protected virtual void OpenInvoke(HierarchyNode node, NodeMenuCommand command)
        {
            // Calls the parameterless base overload, not DoDefaultAction(true).
            base.DoDefaultAction();
        }

        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.OpenWith)]
        protected virtual void OpenWithQuery(HierarchyNode node, NodeMenuCommand command)
        {
            //Overriden to deactivate it
            command.Enabled = false;
            command.Visible = false;
        }

        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.OpenWith)]
        protected virtual void OpenWithInvoke(HierarchyNode node, NodeMenuCommand command)
        {
            DoDefaultAction(true);
        }

        /// <summary>
        /// Tries defaultName1, defaultName2 and so on up to defaultName999 under FolderInfo and
        /// creates the first that does not exist: with Folder1 and Folder2 present, Folder3 is
        /// created. Returns null when all 999 exist.
        /// </summary>
        public DirectoryInfo CreateNewFolder(string defaultName)
        {
            int index = 1;

            while (index < 1000)
            {
                string fullPath = FolderInfo.FullName + @"\" + defaultName + index.ToString();
                // index is raised before the existence check, so the next pass tries the next
                // number.
                index++;

                if (!Directory.Exists(fullPath))
                {
                    Directory.CreateDirectory(fullPath);

                    return new DirectoryInfo(fullPath);
                }
            }

            return null;
        }

        #endregion

        #region HIERARCHY PROPERTIES METHODS

        public override object GetBrowseObject()
        {
            if (_propertyObject == null)
            {
                // Fetched once and reused for the wrapper's lifetime.
                _propertyObject = AcfNode.GetPropertyObject();
            }

            return _propertyObject;
        }

        protected override Guid[] GetConfigurationIndependentPropertyPages()
        {
            // Both page lists are fixed: one configuration-independent page and one
            // configuration-dependent page, whatever the node type.
            return new Guid[] { typeof(MDBPropertyPage).GUID };
        }

        protected override Guid[] GetConfigurationDependentPropertyPages()
        {
            return new Guid[] { typeof(LibPropertyPage).GUID };
        }

        #endregion

        #region OA METHODS

        public override object GetAutomationObject()
        {
            // The root gets a project automation object and every other node a project item; a new
            // object is built on each call.
            if (HierarchyId == HierarchyId.Root)
            {
                return new Automation.Project(ProjectManager);
            }

            // Items have ProjectItem OA
            return new Automation.ProjectItem(this);
        }

        /// <summary>
        /// Returns the ACF node itself, whereas GetAutomationObject returns new wrapper objects.
        /// </summary>
        public override object GetOAObject()
        {
            // Bridge to ACF nodes
            return AcfNode;
        }

        #endregion

        #region F1 HELP METHODS

        protected override string GetF1HelpKeyword()
        {
            // The help keyword comes from the ACF node.
            return _acfNode.GetF1HelpKeyword();
        }

        #endregion

        #region SourceControl Override

        /// <summary>
        /// Get the list of Files and FileFlag to control files when a source control is used
        /// </summary>
        /// <param name="files">List of files</param>
        /// <param name="flags">List de FileFlags</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override void GetSccFiles(List<string> files, List<tagVsSccFilesFlags> flags)
        {
            try
            {
                // Nothing is added unless source control support is switched on.
                if (AcfVscOptions.SupportSourceControl)
                {
                    IAcfVscInfoProvider acfVscInfoProvider = AcfNode.FindVscInfoProvider() as IAcfVscInfoProvider;

                    // A provider that is itself an IAcfVscInfo stands for one file; otherwise its
                    // VscInfo entries are used. Entries without FileInfo are dropped, and an entry
                    // with nested VscInfo is flagged SFF_HasSpecialFiles, which leads the shell to
                    // ask GetSccSpecialFiles for them.
                    var fileList = (acfVscInfoProvider is IAcfVscInfo ? new[] { (IAcfVscInfo)acfVscInfoProvider } : acfVscInfoProvider.VscInfo)
                        .Where(x => x.FileInfo != null)
                        .Select(vscInfo => new
                        {
                            FilePath = vscInfo.FileInfo.FullName,
                            FileFlags = vscInfo.VscInfo.Any() ? tagVsSccFilesFlags.SFF_HasSpecialFiles : tagVsSccFilesFlags.SFF_NoFlags
                        });

                    // files and flags are filled from the same sequence in the same order, so
                    // index i of one matches index i of the other.
                    files.AddRange(fileList.Select(vscInfo => vscInfo.FilePath));
                    flags.AddRange(fileList.Select(vscInfo => vscInfo.FileFlags));
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so a source control failure does not reach the
                // caller.
                AcfVscLogger.Log("HierarchyNodeWrapper, Exception in GetSccFiles: " + ex.Message, AcfVscLogger.LogLevel.LL_ERROR);
            }
        }

        /// <summary>
        /// Get the list of special files for a file
        /// </summary>
        /// <param name="file">File for which get the special Files</param>
        /// <param name="files">List of files</param>
        /// <param name="flags">List de FileFlags</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override void GetSccSpecialFiles(string file, List<string> files, List<tagVsSccFilesFlags> flags)
        {
            try
            {
                // Resolves the info for file: the provider itself if it is an IAcfVscInfo,
                // otherwise the entry found for that file; no entry means nothing is added.
                IAcfVscInfoProvider acfVscInfoProvider = AcfNode.FindVscInfoProvider();

                var fileVscInfo = acfVscInfoProvider is IAcfVscInfo ? (IAcfVscInfo)acfVscInfoProvider : AcfNode.FindVscInfoProvider(file, acfVscInfoProvider);

                if (fileVscInfo == null)
                {
                    return;
                }

                // Each nested entry becomes a special file, flagged SFF_HasSpecialFiles when it
                // has nested entries of its own.
                var vscList = fileVscInfo.VscInfo.Select(specialFileInfo => new
                {
                    FilePath = specialFileInfo.FileInfo.FullName,
                    FileFlags = specialFileInfo.VscInfo.Any() ? tagVsSccFilesFlags.SFF_HasSpecialFiles : tagVsSccFilesFlags.SFF_NoFlags
                });

                files.AddRange(vscList.Select(vscInfo => vscInfo.FilePath));
                flags.AddRange(vscList.Select(vscInfo => vscInfo.FileFlags));
            }
            catch (Exception ex)
            {
                AcfVscLogger.Log("HierarchyNodeWrapper, Exception in GetSccSpecialFiles: " + ex.Message, AcfVscLogger.LogLevel.LL_ERROR);
            }
        }

        #endregion
    }
}
