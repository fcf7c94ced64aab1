/*
 * Wraps one item of a Visual Studio UI hierarchy, identified by the hierarchy and an item id, as a
 * bindable tree node for the device view. Caption, icon, browse object and menu ids are read from
 * the hierarchy each time they are asked for. Expansion and selection state are stored in the
 * shared TreeNodeInfo, and each change raises a property notification. Children are produced
 * lazily through TreeNodeInfo.CreateNodeInfo, so every enumeration builds new NodeInfo objects.
 * Commands reach the selected node: an unselected node forwards Exec and QueryStatus to a selected
 * descendant, and a selected node handles delete and build locally and passes everything else to
 * the hierarchy.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Runtime.InteropServices;
using ZalveLia.Workbench.Wpf.Utility;
using ZalveLia.Workbench.Globalization;
using System.Drawing;
using ZalveLia.Acf.VsxBase.Hierarchy;
using System.Linq;
using System.Windows.Media;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Workbench.DeviceView.Sources
{
    /// <summary>
    /// View model for one hierarchy item; it also acts as the command target for its subtree.
    /// </summary>
    public class NodeInfo : ObservablePart, IOleCommandTarget
    {
        private readonly IVsUIHierarchy _hierarchy;
        private readonly uint _itemId;
        /// <summary>
        /// Shared owner of this tree. It creates child nodes and stores expanded and selected state
        /// across node instances.
        /// </summary>
        private readonly TreeNodeInfo _treeNodeInfo;
        private bool _isExpanded;
        /// <summary>
        /// Starts true, so Caption reads the display caption until a Rename command switches it to
        /// the edit label.
        /// </summary>
        private bool _isReadOnly = true;
        private bool _isSelected;
        /// <summary>
        /// Depth passed in by the creator. InnerNodes compares it with TreeNodeInfo.NbLevel to
        /// decide whether to list children.
        /// </summary>
        private readonly int _level;
        private bool _isSection;
        private int _sectionLevel;

        /// <summary>
        /// The constructor goes through the IsExpanded setter, so a true value is also written back
        /// to TreeNodeInfo. The root (level 0) always opens expanded; deeper nodes restore their
        /// saved state.
        /// </summary>
        public NodeInfo(TreeNodeInfo treeNodeInfo, IVsUIHierarchy hierarchy, uint itemId, int level)
        {
            _treeNodeInfo = treeNodeInfo;
            _level = level;
            _hierarchy = hierarchy;
            _itemId = itemId;

            if (level == 0)
            {
                IsExpanded = true;
            }
            else
            {
                IsExpanded = TreeNodeInfo.GetExpandedState(this);
            }
        }
       
        public TreeNodeInfo TreeNodeInfo
        {
            get { return _treeNodeInfo; }
        }

        /// <summary>
        /// Asks the hierarchy for custom property 32769 on every access and casts the result. A
        /// value that is not an IAcfTreeNode throws InvalidCastException.
        /// </summary>
        public IAcfTreeNode TreeNode
        {
            get
            {
                object node;
                Hierarchy.GetProperty(ItemId, 32769, out node);
                return (IAcfTreeNode) node;
            }
        }

        /// <summary>
        /// Resolved through TreeNode each time, so it costs a fresh hierarchy query.
        /// </summary>
        public ZalveLia.Acf.IAcfElement Element
        {
            get { return TreeNode.Selection.Element; }
        }

        public IVsUIHierarchy Hierarchy
        {
            get { return _hierarchy; }
        }

        public uint ItemId
        {
            get { return _itemId; }
        }

        public int Level
        {
            get { return _level; }
        }

        /// <summary>
        /// Retrieves the nodes that are directly below the node, if any.
        /// </summary>
        public virtual IEnumerable<NodeInfo> Nodes
        {
            get
            {
                // A Resource node lists only its Programs, Functions and FunctionBlocks folders,
                // always in that order. Each is the first match of a depth-first search, so a
                // folder nested deeper still appears, and a missing folder is skipped.
                if (TreeNode.NodeType.Guid == ZalveLia.Acf.ProjectType.NodeTypes.Resource)
                {
                    NodeInfo programsNode = FindTreeNode(InnerNodes, NodeTypes.Programs);
                    NodeInfo functionsNode = FindTreeNode(InnerNodes, NodeTypes.Functions);
                    NodeInfo functionBlocksNode = FindTreeNode(InnerNodes, NodeTypes.FunctionBlocks);
                    if (programsNode != null)
                        yield return programsNode;
                    if (functionsNode != null)
                        yield return functionsNode;
                    if (functionBlocksNode != null)
                        yield return functionBlocksNode;
                    
                }
                else
                {
                    // Any other node type shows its direct hierarchy children unchanged.
                    foreach (NodeInfo node in InnerNodes)
                        yield return node;
                }
            }
        }

        /// <summary>
        /// Depth-first, pre-order search that returns the first node meeting the condition, or
        /// null. Below the given nodes it descends through AllInnerNodes. For example, with nodes
        /// [A, B], where A's child A1 and B both match, it returns A1 because A's whole subtree is
        /// searched before B.
        /// </summary>
        public NodeInfo FindTreeNode(IEnumerable<NodeInfo> nodes, Func<NodeInfo, bool> condition)
        {
            foreach (NodeInfo node in nodes)
            {
                if (condition(node))
                    return node;
                NodeInfo res = FindTreeNode(node.AllInnerNodes, condition);
                if (res != null)
                    return res;
            }
            return null;
        }

        /// <summary>
        /// Same depth-first search as the condition overload, but it matches on the wrapped tree
        /// node's type GUID.
        /// </summary>
        public NodeInfo FindTreeNode(IEnumerable<NodeInfo> nodes, Guid nodeTypeGuid)
        {
            foreach (NodeInfo node in nodes)
            {
                if (node.TreeNode.NodeType.Guid == nodeTypeGuid)
                    return node;
                NodeInfo res = FindTreeNode(node.AllInnerNodes, nodeTypeGuid);
                if (res != null)
                    return res;
            }
            return null;
        }

        /// <summary>
        /// Children come from the IAcfTreeNode model rather than the hierarchy's sibling chain.
        /// Each is wrapped with this node's own Level.
        /// </summary>
        public IEnumerable<NodeInfo> AllInnerNodes
        {
            get
            {
                foreach (IAcfTreeNode item in TreeNode.Nodes)
                {
                    NodeInfo treeViewItem = TreeNodeInfo.CreateNodeInfo(item.ItemId, Level);
                    yield return treeViewItem;
                }
            }
        }

        /// <summary>
        /// Walks the hierarchy's FirstChild/NextSibling chain lazily. It yields nothing when
        /// TreeNodeInfo is null or there is no first child.
        /// </summary>
        public IEnumerable<NodeInfo> InnerNodes
        {
            get
            {
                if (TreeNodeInfo != null)
                {
                    object objFirstChild;
                    Hierarchy.GetProperty(ItemId, (int)__VSHPROPID.VSHPROPID_FirstChild, out objFirstChild);
                    if (objFirstChild != null)
                    {
                        int itemId = (int)objFirstChild;
                        // The level test does not change inside the loop, so a node deeper than
                        // NbLevel lists no children at all. The walk ends when the id read as int
                        // goes negative, as VSITEMID_NIL (0xFFFFFFFF) does.
                        while (itemId >= 0 && Level <= TreeNodeInfo.NbLevel)
                        {
                            NodeInfo treeViewItem = TreeNodeInfo.CreateNodeInfo((uint)itemId, Level);
                            yield return treeViewItem;
                            // Reuses objFirstChild to hold the next sibling's id.
                            Hierarchy.GetProperty((uint)itemId, (int)__VSHPROPID.VSHPROPID_NextSibling, out objFirstChild);
                            itemId = (int)objFirstChild;
                        }
                    }
                }
            }
        }

        public void NotifyNodesChanged()
        {
            // Bound views re-read Nodes after this and receive newly created child instances.
            NotifyPropertyChanged(() => Nodes);
        }

        [SuppressMessage("Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes")]
        public string Caption
        {
            // Reads the edit label while a rename is in progress and the normal caption otherwise.
            get
            {
                object value;
                if (IsReadOnly)
                    Hierarchy.GetProperty(ItemId, (int) __VSHPROPID.VSHPROPID_Caption, out value);
                else
                    Hierarchy.GetProperty(ItemId, (int) __VSHPROPID.VSHPROPID_EditLabel, out value);
                return value as string;
            }
            set
            {
                // A failing HRESULT throws here, before the notification, so a rejected rename
                // leaves the bound caption unchanged.
                int result = Hierarchy.SetProperty(ItemId, (int) __VSHPROPID.VSHPROPID_EditLabel, value);
                Marshal.ThrowExceptionForHR(result);
                NotifyCaptionChanged();
            }
        }

        public void NotifyCaptionChanged()
        {
            NotifyPropertyChanged(() => Caption);
        }

        public virtual ImageSource Image
        {
            get
            {
                object value;
                // The hierarchy supplies an icon index into the style manager's 16x16 image list.
                // GetBitmapSource returns null when the index is past the end of that list.
                Hierarchy.GetProperty(ItemId, (int) __VSHPROPID.VSHPROPID_IconIndex, out value);
                System.Windows.Forms.ImageList imageList = TreeNodeInfo.StyleManager.GetImageList(new System.Drawing.Size(16, 16));
                return GetBitmapSource(imageList, (int)value);
            }
        }

        public ImageSource DictionnaryImage
        {
            get
            {
                // Uses the icon of the first descendant whose type is the variable node GUID, or
                // null when there is none.
                NodeInfo dictItem = FindTreeNode(InnerNodes, TreeNodeInfo.guidVariableNode);
                if (dictItem != null)
                {
                    object value;
                    Hierarchy.GetProperty(dictItem.ItemId, (int) __VSHPROPID.VSHPROPID_IconIndex, out value);
                    System.Windows.Forms.ImageList imageList = TreeNodeInfo.StyleManager.GetImageList(new System.Drawing.Size(16, 16));
                    return GetBitmapSource(imageList, (int) value);
                }
                return null;
            }
        }

        public void NotifyImageChanged()
        {
            NotifyPropertyChanged(() => Image);
        }

        public object PropertyObject
        {
            get
            {
                object browseObject;
                // Returns whatever browse object the hierarchy reports for this item.
                Hierarchy.GetProperty(ItemId, (int) __VSHPROPID.VSHPROPID_BrowseObject, out browseObject);
                return browseObject;
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Only a real change is stored in TreeNodeInfo and announced, which keeps
                // redundant notifications out of the view.
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    if (TreeNodeInfo != null) TreeNodeInfo.SetExpandedState(this, value);
                    NotifyPropertyChanged(() => IsExpanded);
                }
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                // Exec sets this to false on Rename. That also changes which property Caption
                // reads.
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    NotifyPropertyChanged(() => IsReadOnly);
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The new value is stored in TreeNodeInfo before notifying. Exec and QueryStatus
                // use this flag to decide whether to handle a command or forward it.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    if (TreeNodeInfo != null) TreeNodeInfo.SetIsSelectedState(this, value);
                    NotifyPropertyChanged(() => IsSelected);
                }
            }
        }

        public bool IsDictionnary
        {
            // Runs a full depth-first search on every read.
            get { return (FindTreeNode(InnerNodes, TreeNodeInfo.guidVariableNode) != null); }
        }

        public void OpenDictionnary()
        {
            // Opens the first variable node found below this node by sending it the double-click
            // command.
            NodeInfo dictItem = FindTreeNode(InnerNodes, TreeNodeInfo.guidVariableNode);
            if (dictItem != null)
                dictItem.OnDoubleClick();
        }

        public Guid MenuGuid
        {
            get
            {
                // Requires the hierarchy to be an IHierarchyManager; otherwise the cast throws.
                // The menu GUID comes from the entry indexed by this item id.
                var Hier = (IHierarchyManager)Hierarchy;
                var n = Hier[ItemId];
                return n.MenuCommandGuid;
            }
        }

        public int MenuId
        {
            get
            {
                // Same lookup as MenuGuid, but returns the command id of the context menu.
                var Hier = (IHierarchyManager)Hierarchy;
                var n = Hier[ItemId];
                return n.MenuCommandId;
            }
        }

        public bool IsSection
        {
            get { return _isSection; }
            set
            {
                if (_isSection != value)
                {
                    // Plain notifying flag with no other effect inside this class.
                    _isSection = value;
                    NotifyPropertyChanged(() => IsSection);
                }
            }
        }

        public int SectionLevel
        {
            get { return _sectionLevel; }
            set
            {
                if (_sectionLevel != value)
                {
                    // Notifies only when the value actually changes.
                    _sectionLevel = value;
                    NotifyPropertyChanged(() => SectionLevel);
                }
            }
        }

        protected System.Windows.Media.Imaging.BitmapSource GetBitmapSource(System.Windows.Forms.ImageList imageList, int index)
        {
            // Because the Tree used by ACF core TreeView.ImageIndex
            // property is not referenced to the correct ImageList
            if (imageList.Images.Count <= index)
                return null;
            // The cast assumes the image list holds bitmaps.
            var img = (Bitmap)imageList.Images[index];
            var imgSrc = ImageHelper.CreateBitmapSourceFromBitmap(img);
            return imgSrc;
        }

        public bool OnDoubleClick()
        {
            // Sends command 2 of this fixed command group to the hierarchy for this item. It
            // returns whether the resulting HRESULT is nonzero.
            Guid pguidCmdGroup = new Guid("60481700-078B-11D1-AAF8-00A0C9055A90");
            uint nCmdID = 2u;
            int result = Hierarchy.ExecCommand(ItemId, ref pguidCmdGroup, nCmdID, 0u, IntPtr.Zero, IntPtr.Zero);
            return (result != 0);
        }

        /// <summary>
        /// Executes the specified command or displays help for a command.
        /// </summary>
        /// <returns>
        /// If successful, returns <see cref="F:Microsoft.VisualStudio.VSConstants.S_OK"/>. If the command is not supported, returns <see cref="F:(int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED"/>; all other return values indicate failure.
        /// </returns>
        /// <param name="nCmdID">The command to be executed.</param>
        /// <param name="pguidCmdGroup">The GUID of the command group.</param>
        /// <param name="nCmdexecopt">Values describe how the object should execute the command.This parameter can also indicate that the command is being invoked from a customized toolbar button.</param>
        /// <param name="pvaIn">Pointer to a <see cref="T:System.Object"/> that contains any arguments that need to be passed from the command target to the <see cref="T:Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget"/> object. To pass multiple values, pvaIn must point to a <see cref="T:System.Collections.IEnumerable"/>.</param>
        /// <param name="pvaOut">Pointer to a <see cref="T:System.Object"/> that receives any output that the command target generated. To check whether the command target can return an output, call <see cref="M:Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget.QueryStatus(System.Guid@,System.UInt32,Microsoft.VisualStudio.OLE.Interop.OLECMD[],System.IntPtr)"/> and check the OLECMDF_SUPP_GETTEXT flag is set.</param>
        public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            // An unselected node passes the command to the first selected node found depth-first
            // under Nodes. For a Resource node, that means only under its three folders. With no
            // selected node the command is reported as not supported.
            if (!IsSelected)
            {
                NodeInfo node = FindTreeNode(Nodes, n => n.IsSelected);
                if (node != null)
                    return node.Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            }

            if (pguidCmdGroup == VsMenus.guidStandardCommandSet97)
            {
                // Refused here, so this command never reaches the hierarchy from this node.
                if (nCmdID == 229u)
                    return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED; // Remove unwanted menu item

                if (nCmdID == (uint)VSConstants.VSStd97CmdID.Rename)
                {
                    // Switches the caption to edit mode, then falls through, so the hierarchy
                    // still executes Rename.
                    IsReadOnly = false;
                    NotifyCaptionChanged();
                }

                // Delete first tries removing the item from the project without a prompt. If that
                // is not allowed, it tries deleting from storage after an OK/Cancel warning. If
                // neither query allows it, the command falls through to the hierarchy.
                if (nCmdID == (uint)VSConstants.VSStd97CmdID.Delete)
                {
                    int result0;
                    var deleteHandler = (IVsHierarchyDeleteHandler)Hierarchy;

                    int pfDeleteOK;
                    // Only the pfDeleteOK flag decides the path; the query's HRESULT is
                    // overwritten without being checked.
                    result0 = deleteHandler.QueryDeleteItem((uint)__VSDELETEITEMOPERATION.DELITEMOP_RemoveFromProject, ItemId, out pfDeleteOK);
                    if (pfDeleteOK == 1)
                    {
                        result0 = deleteHandler.DeleteItem((uint)__VSDELETEITEMOPERATION.DELITEMOP_RemoveFromProject, ItemId);
                        return result0;
                    }

                    result0 = deleteHandler.QueryDeleteItem((uint)__VSDELETEITEMOPERATION.DELITEMOP_DeleteFromStorage, ItemId, out pfDeleteOK);
                    if (pfDeleteOK == 1)
                    {
                        // By default remove the file from the hierarchy and delete it from
                        // the disk as well
                        string message = string.Format(Common.DeletePermanently, Caption);
                        string title = null;
                        int result = VsShellUtilities.ShowMessageBox((System.IServiceProvider)this.Hierarchy, title, message, OLEMSGICON.OLEMSGICON_WARNING, OLEMSGBUTTON.OLEMSGBUTTON_OKCANCEL, OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST);
                        if (result == (int)VSConstants.MessageBoxResult.IDOK)
                        {
                            result0 = deleteHandler.DeleteItem((uint)__VSDELETEITEMOPERATION.DELITEMOP_DeleteFromStorage, ItemId);
                            return result0;
                        }
                        // On Cancel this returns the message box result code rather than an
                        // HRESULT.
                        return result;
                    }
                    //eIn this case both queries returned Cancle or Yes/No but not found
                }
            }

            // Every command not already returned above ends up here, including Rename, Build and
            // Clean.
            int res = Hierarchy.ExecCommand(ItemId, ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);

            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                // After the hierarchy has handled a build command, this also starts an update of
                // the project with the flag value shown. The build manager's result replaces res.
                if (nCmdID == (uint)VSConstants.VSStd97CmdID.BuildCtx || nCmdID == (uint)VSConstants.VSStd97CmdID.BuildSel)
                {
                    var buildManager = (IVsSolutionBuildManager)((System.IServiceProvider)AcfShell.Shell).GetService(typeof(IVsSolutionBuildManager));
                    res = buildManager.StartSimpleUpdateProjectConfiguration((IVsHierarchy)Hierarchy, null, null, 0x210000u, 0u, 0);
                }
            }

            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                // Clean follows the same path as build, with a different flag value.
                if (nCmdID == (uint)VSConstants.VSStd97CmdID.CleanCtx || nCmdID == (uint)VSConstants.VSStd97CmdID.CleanSel)
                {
                    var buildManager = (IVsSolutionBuildManager)((System.IServiceProvider)AcfShell.Shell).GetService(typeof(IVsSolutionBuildManager));
                    res = buildManager.StartSimpleUpdateProjectConfiguration((IVsHierarchy)Hierarchy, null, null, 0x300000u, 0u, 0);
                }
            }

            return res;
        }

        internal void SelectNode()
        {
            // Restores saved selection recursively through Nodes. For a Resource node, only its
            // three folders and their visible children are visited.
            IsSelected = TreeNodeInfo.GetIsSelectedState(this);
            foreach (NodeInfo node in Nodes)
                node.SelectNode();
        }

        /// <summary>
        /// Queries the status (enabled/disabled, supported, visible/invisible, latched/unlatched) of commands that the object can generate along with optional command text information. Callers use this method to determine which of the several commands a target object supports, and what is their status (for example, whether a command is enabled or disabled), before constructing a user interface.
        /// </summary>
        /// <returns>
        /// If successful, returns <see cref="F:Microsoft.VisualStudio.VSConstants.S_OK"/> indicating that all commands were processed successfully.
        /// </returns>
        /// <param name="prgCmds">An array of <see cref="T:Microsoft.VisualStudio.OLE.Interop.OLECMD"/> structures. Used as both input and as output.</param>
        /// <param name="cCmds">The number of commands in the <paramref name="prgCmds"/> array.</param>
        /// <param name="pCmdText">An <see cref="T:Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT"/> structure in which to return name and/or status information of a single command. Can be null to indicate that the caller does not require this information.</param>
        /// <param name="pguidCmdGroup">The GUID of the group of commands to which the queried commands belong.</param>
        public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            // Uses the same selected-node routing as Exec, so status queries and execution go to
            // the same node.
            if (!IsSelected)
            {
                NodeInfo node = FindTreeNode(Nodes, n => n.IsSelected);
                if (node != null)
                    return node.QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            }

            // Queries on a selected node go to the hierarchy's QueryStatusCommand for this item
            // unchanged.
            if ((cCmds == 1) && (prgCmds[0].cmdID == 20482u))
            {
                int res = Hierarchy.QueryStatusCommand(ItemId, ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
                return res;
            }
            else
            {
                return Hierarchy.QueryStatusCommand(ItemId, ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
            }
        }

        public override string ToString()
        {
            // Shows the edit label while a rename is in progress, because Caption depends on
            // IsReadOnly.
            return Caption;
        }
    }
}
