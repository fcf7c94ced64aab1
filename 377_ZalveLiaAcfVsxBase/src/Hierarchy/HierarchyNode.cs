namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Design;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// A node of a hierarchy shown by the shell (solution explorer style). The
    /// <see cref="HierarchyManager"/> that owns the tree hands each shell query for an item id to
    /// its node: the node answers the hierarchy properties (<see cref="GetProperty"/>) and the
    /// commands that its class declares with QueryCommand / InvokeCommand attributes.
    /// </summary>
    public abstract partial class HierarchyNode : IDisposable
    {
        /// <summary>The group of the standard commands (VSStd97), for the command attributes.</summary>
        public const string StandardCommandSet97 = "5efc7975-14bc-11cf-9b2b-00aa00573819";

        /// <summary>The group of the standard editor commands (VSStd2K), for the command attributes.</summary>
        public const string StandardCommandSet2K = "1496a755-94de-11d0-8c3f-00c04fc2aae2";

        private readonly List<HierarchyNode> _children = new List<HierarchyNode>();
        private HierarchyManager _manager;
        private HierarchyNode _parent;
        private HierarchyId _hierarchyId = HierarchyId.Nil;
        private bool _visible = true;

        protected HierarchyNode()
        {
            ExpandByDefault = false;
        }

        /// <summary>The hierarchy that holds this node; set when the node joins the tree.</summary>
        public HierarchyManager ManagerNode
        {
            get { return _manager; }
        }

        public HierarchyNode ParentNode
        {
            get { return _parent; }
        }

        public HierarchyId HierarchyId
        {
            get { return _hierarchyId; }
        }

        public ReadOnlyCollection<HierarchyNode> Children
        {
            get { return _children.AsReadOnly(); }
        }

        public HierarchyNode FirstChild
        {
            get { return _children.Count > 0 ? _children[0] : null; }
        }

        public HierarchyNode NextSibling
        {
            get
            {
                if (_parent == null)
                {
                    return null;
                }
                int index = _parent._children.IndexOf(this);
                return index + 1 < _parent._children.Count ? _parent._children[index + 1] : null;
            }
        }

        public abstract string Caption { get; }

        /// <summary>The unique name of the node in its hierarchy; by default the document moniker.</summary>
        public virtual string CanonicalName
        {
            get { return GetMkDocument(); }
        }

        public virtual int ImageIndex
        {
            get { return -1; }
        }

        public virtual int SortPriority
        {
            get { return 0; }
        }

        /// <summary>The context menu shown for the node (group and id).</summary>
        public virtual int MenuCommandId
        {
            get { return Microsoft.VisualStudio.Shell.VsMenus.IDM_VS_CTXT_ITEMNODE; }
        }

        public virtual Guid MenuCommandGuid
        {
            get { return Microsoft.VisualStudio.Shell.VsMenus.guidSHLMainMenu; }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnPropertyChanged(PropertyId.IsHiddenItem);
                }
            }
        }

        /// <summary>The project that holds this node, when its hierarchy is a project.</summary>
        public ProjectManager ProjectManager
        {
            get { return _manager as ProjectManager; }
        }

        public ProjectManager ProjectMgr
        {
            get { return ProjectManager; }
        }

        /// <summary>The folder of the node on disk, for folder-like nodes.</summary>
        public System.IO.DirectoryInfo FolderInfo { get; set; }

        /// <summary>The file of the node on disk, for file nodes.</summary>
        public System.IO.FileInfo FileInfo { get; set; }

        /// <summary>The running document table cookie of the node's open document (0: not open).</summary>
        public uint DocCookie { get; set; }

        public bool IsDocumentOpen
        {
            get { return DocCookie != 0; }
        }

        public bool ExpandByDefault { get; set; }

        /// <summary>Null until the node was expanded or collapsed: then ExpandByDefault decides.</summary>
        public bool? IsExpanded { get; set; }

        /// <summary>Keeps the node closed after its document was opened by a double click.</summary>
        public bool BlockExpandedAfterOpen { get; set; }

        public virtual bool IsExpandableOnDoubleClick()
        {
            return _children.Count > 0;
        }

        /// <summary>The document of the node (a path or moniker); none by default.</summary>
        public virtual string GetMkDocument()
        {
            return null;
        }

        protected virtual string GetEditLabel()
        {
            return null;
        }

        public virtual int SetEditLabel(string label)
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>The url of the node: its document, or its caption under its parent's url.</summary>
        public virtual string Uri
        {
            get
            {
                string document = GetMkDocument();
                if (!string.IsNullOrEmpty(document))
                {
                    return document;
                }
                return _parent != null ? _parent.Uri + "\\" + Caption : Caption;
            }
        }

        /// <summary>Opens documents of this node; none by default.</summary>
        public virtual DocumentManager GetDocumentManager()
        {
            return null;
        }

        /// <summary>Opens the node's document in the given logical view.</summary>
        public virtual void OpenEditor(ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame)
        {
            ppWindowFrame = null;
            DocumentManager manager = GetDocumentManager();
            if (manager != null)
            {
                Guid editor = Guid.Empty;
                ErrorHandler.ThrowOnFailure(manager.OpenWithSpecific(0, ref editor, null, ref rguidLogicalView, punkDocDataExisting, out ppWindowFrame, WindowFrameShowAction.Show));
            }
        }

        /// <summary>A name for a new child item: the suggested root and the first free number.</summary>
        public virtual void GenerateUniqueItemName(string ext, string suggestedRoot, out string itemName)
        {
            HashSet<string> taken = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (HierarchyNode child in _children)
            {
                taken.Add(child.Caption);
            }
            int index = 1;
            do
            {
                itemName = suggestedRoot + index + ext;
                index++;
            }
            while (taken.Contains(itemName));
        }

        /// <summary>The help keyword of the node (F1); none by default.</summary>
        protected virtual string GetF1HelpKeyword()
        {
            return null;
        }

        /// <summary>The files of the node under source control.</summary>
        public virtual void GetSccFiles(List<string> files, List<tagVsSccFilesFlags> flags)
        {
            string document = GetMkDocument();
            if (!string.IsNullOrEmpty(document))
            {
                files.Add(document);
                flags.Add(tagVsSccFilesFlags.SFF_NoFlags);
            }
        }

        /// <summary>The extra files under source control that go with one file of the node; none by default.</summary>
        public virtual void GetSccSpecialFiles(string file, List<string> files, List<tagVsSccFilesFlags> flags)
        {
        }

        /// <summary>The automation object of the node (the DTE project item).</summary>
        public virtual object GetOAObject()
        {
            return GetAutomationObject();
        }

        public virtual object GetBrowseObject()
        {
            return null;
        }

        public virtual object GetAutomationObject()
        {
            return null;
        }

        /// <summary>The action of a double click or Enter: nothing unless a node type opens something.</summary>
        public virtual void DoDefaultAction()
        {
        }

        public virtual void DoDefaultAction(bool openWith)
        {
            DoDefaultAction();
        }

        /// <summary>Goes to the place of a task of the error list that belongs to this node: opens its document.</summary>
        protected virtual void NavigateTo(Microsoft.VisualStudio.Shell.TaskListItem task)
        {
            DoDefaultAction();
        }

        /// <summary>Orders siblings: lower sort priority first, then by caption.</summary>
        public virtual int Compare(HierarchyNode node)
        {
            if (node == null)
            {
                return 1;
            }
            int result = SortPriority.CompareTo(node.SortPriority);
            return result != 0 ? result : string.Compare(Caption, node.Caption, StringComparison.CurrentCultureIgnoreCase);
        }

        public void AddChild(HierarchyNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            if (node._parent != null)
            {
                node._parent.RemoveChild(node, false);
            }
            int index = _children.FindIndex(child => node.Compare(child) < 0);
            if (index < 0)
            {
                index = _children.Count;
            }
            _children.Insert(index, node);
            node._parent = this;
            if (_manager != null)
            {
                node.Attach(_manager);
                _manager.OnItemAdded(this, index > 0 ? _children[index - 1] : null, node);
            }
        }

        public void RemoveChild(HierarchyNode node, bool notify)
        {
            if (node == null || !_children.Remove(node))
            {
                return;
            }
            HierarchyManager manager = _manager;
            node._parent = null;
            if (manager != null)
            {
                if (notify)
                {
                    manager.OnItemDeleted(node);
                }
                node.Detach();
            }
        }

        /// <summary>
        /// Answers a hierarchy property of this node. Unknown properties answer
        /// DISP_E_MEMBERNOTFOUND, as the shell expects.
        /// </summary>
        public virtual int GetProperty(PropertyId propId, out object result)
        {
            result = null;
            switch (propId)
            {
                case PropertyId.Parent:
                    result = _parent != null ? (int)(uint)_parent.HierarchyId : unchecked((int)VSConstants.VSITEMID_NIL);
                    break;
                case PropertyId.FirstChild:
                    result = ItemIdOf(FirstVisible(_children, 0));
                    break;
                case PropertyId.NextSibling:
                    result = _parent == null ? ItemIdOf(null) : ItemIdOf(FirstVisible(_parent._children, _parent._children.IndexOf(this) + 1));
                    break;
                case PropertyId.Root:
                    result = unchecked((int)VSConstants.VSITEMID_ROOT);
                    break;
                case PropertyId.Caption:
                case PropertyId.Name:
                case PropertyId.SaveName:
                    result = Caption;
                    break;
                case PropertyId.EditLabel:
                    result = GetEditLabel();
                    if (result == null) return VSConstants.DISP_E_MEMBERNOTFOUND;
                    break;
                case PropertyId.IconIndex:
                    if (ImageIndex < 0) return VSConstants.DISP_E_MEMBERNOTFOUND;
                    result = ImageIndex;
                    break;
                case PropertyId.Expandable:
                    result = FirstVisible(_children, 0) != null;
                    break;
                case PropertyId.ExpandByDefault:
                    result = ExpandByDefault;
                    break;
                case PropertyId.Expanded:
                    result = IsExpanded ?? ExpandByDefault;
                    break;
                case PropertyId.SortPriority:
                    result = SortPriority;
                    break;
                case PropertyId.IsHiddenItem:
                    result = !Visible;
                    break;
                case PropertyId.BrowseObject:
                    result = GetBrowseObject();
                    break;
                case PropertyId.ExtObject:
                    result = GetAutomationObject();
                    break;
                case PropertyId.ParentHierarchy:
                    if (_manager == null || !_hierarchyId.IsRoot) return VSConstants.DISP_E_MEMBERNOTFOUND;
                    result = _manager.ParentHierarchy;
                    break;
                case PropertyId.ParentHierarchyItemid:
                    if (_manager == null || !_hierarchyId.IsRoot) return VSConstants.DISP_E_MEMBERNOTFOUND;
                    result = unchecked((int)_manager.ParentHierarchyItemId);
                    break;
                default:
                    return VSConstants.DISP_E_MEMBERNOTFOUND;
            }
            return result == null ? VSConstants.DISP_E_MEMBERNOTFOUND : VSConstants.S_OK;
        }

        public virtual int SetProperty(PropertyId propId, object value)
        {
            switch (propId)
            {
                case PropertyId.Expanded:
                    IsExpanded = Convert.ToBoolean(value);
                    return VSConstants.S_OK;
                case PropertyId.EditLabel:
                    return SetEditLabel((string)value);
                default:
                    return VSConstants.DISP_E_MEMBERNOTFOUND;
            }
        }

        /// <summary>Tells the shell that a property of this node changed (caption, icon ...).</summary>
        public void OnPropertyChanged(PropertyId propId)
        {
            if (_manager != null)
            {
                _manager.OnPropertyChanged(this, propId);
            }
        }

        /// <summary>Runs the query handler that this node's class declares for the command.</summary>
        public virtual bool QueryCommand(NodeMenuCommand command)
        {
            return CommandMap.For(GetType()).Query(this, this, command);
        }

        /// <summary>Runs the invoke handler that this node's class declares for the command.</summary>
        public virtual bool InvokeCommand(NodeMenuCommand command)
        {
            return CommandMap.For(GetType()).Invoke(this, this, command);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (HierarchyNode child in _children.ToArray())
                {
                    child.Dispose();
                }
            }
        }

        internal void Attach(HierarchyManager manager)
        {
            _manager = manager;
            _hierarchyId = manager.Register(this);
            foreach (HierarchyNode child in _children)
            {
                child.Attach(manager);
            }
        }

        internal void Detach()
        {
            foreach (HierarchyNode child in _children)
            {
                child.Detach();
            }
            if (_manager != null)
            {
                _manager.Unregister(this);
            }
            _manager = null;
            _hierarchyId = HierarchyId.Nil;
        }

        private static HierarchyNode FirstVisible(List<HierarchyNode> nodes, int start)
        {
            for (int i = start; i < nodes.Count; i++)
            {
                if (nodes[i].Visible)
                {
                    return nodes[i];
                }
            }
            return null;
        }

        private static int ItemIdOf(HierarchyNode node)
        {
            return unchecked((int)(node != null ? (uint)node.HierarchyId : VSConstants.VSITEMID_NIL));
        }
    }
}
