/*
 * Builds and caches view-model nodes for one hierarchy tree and keeps them in step with hierarchy
 * events. The constructor creates the root node and registers for the hierarchy's events; Dispose
 * unregisters with the returned cookie. The event handlers find already-built nodes by item id and
 * then refresh, expand or select them. Expanded and selected states are saved per node path as
 * TreeNode elements in the composite view's XML view state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Workbench.Aam.Core.Authoring;

namespace ZalveLia.Workbench.DeviceView.Sources
{
    public class TreeNodeInfo : ObservablePart, IDisposable, IVsHierarchyEvents
    {
        /// <summary>
        /// TreeNodeConfigOtherNode compares node types against this identifier to leave variable
        /// nodes out.
        /// </summary>
        public const string guidVariableNodeString = "650A448D-5910-4bd4-B461-7695E0D5EA73";
        public static Guid guidVariableNode = Guid.Parse(guidVariableNodeString);
        private NodeInfo _node;
        protected readonly IAcfTreeNode _treeNode;
        private IAcfStyleManager _styleManager;
        private object _selectedItem;
        /// <summary>
        /// Cookie returned by AdviseHierarchyEvents; Dispose passes it back to unregister.
        /// </summary>
        private readonly uint _cookie;
        /// <summary>
        /// The two-argument constructor sets this to int.MaxValue; it is only stored and exposed
        /// here.
        /// </summary>
        private readonly int _nbLevel;

        public TreeNodeInfo(IAcfTreeNode treeNode, IWbCompositeView compositeView)
            : this(treeNode, int.MaxValue, compositeView)
        {
            _compositeView = compositeView;
        }

        /// <summary>
        /// Every node created through CreateNodeInfo is cached here by hierarchy item id. Handlers
        /// ignore ids that have no cached node.
        /// </summary>
        private readonly Dictionary<uint, NodeInfo> _nodes = new Dictionary<uint, NodeInfo>();
        private readonly IWbCompositeView _compositeView;

        public TreeNodeInfo(IAcfTreeNode treeNode, int nbLevel, IWbCompositeView compositeView)
        {
            _treeNode = treeNode;
            _compositeView = compositeView;
            _nbLevel = nbLevel;
            // With parent level -1, CreateNodeInfoCore gives the root level 0. This virtual call
            // runs before any derived constructor body, so overrides must not rely on derived
            // fields.
            Node = CreateNodeInfo(_treeNode.ItemId, -1);
            // From this point the IVsHierarchyEvents handlers below can be called.
            Node.Hierarchy.AdviseHierarchyEvents(this, out _cookie);
        }

        public IWbCompositeView CompositeView
        {
            get
            {
                return _compositeView;
            }
        }
        public int NbLevel
        {
            get { return _nbLevel; }
        }
        /// <summary>
        /// The event registration is released only when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Node.Hierarchy.UnadviseHierarchyEvents(_cookie);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public NodeInfo Node
        {
            get { return _node; }
            set
            {
                if (!ReferenceEquals(_node, value))
                {
                    _node = value;
                    NotifyPropertyChanged(() => Node);
                }
            }
        }

        public virtual IEnumerable<NodeInfo> Nodes
        {
            get
            {
                yield return Node;
                yield break;
            }
        }


        /// <summary>
        /// Returns the cached node for itemId, or creates and caches one on first request. Each id
        /// therefore maps to one node for this instance's lifetime, and parentLevel matters only on
        /// that first call.
        /// </summary>
        public NodeInfo CreateNodeInfo(uint itemId, int parentLevel)
        {
            NodeInfo n = null;
            _nodes.TryGetValue(itemId, out n);
            if (n == null)
            {
                n = CreateNodeInfoCore(itemId, parentLevel);
                _nodes[itemId] = n;
            }
            return n;
        }

        /// <summary>
        /// The new node's level is parentLevel + 1; for example, -1 gives 0.
        /// </summary>
        protected virtual NodeInfo CreateNodeInfoCore(uint itemId, int parentLevel)
        {
            return new NodeInfo(this, _treeNode.Hierarchy as IVsUIHierarchy, itemId, parentLevel + 1);
        }

        public IAcfStyleManager StyleManager
        {
            get
            {
                // Fetched from the shell service provider and cached; a null result is looked up
                // again on the next read.
                if (_styleManager == null)
                    _styleManager = (IAcfStyleManager)AcfShell.Shell.GetService(typeof(IAcfStyleManager));
                return _styleManager;
            }
        }

        public object SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    NotifyPropertyChanged(() => SelectedItem);
                }
            }
        }

        #region IVsHierarchyEvents Members

        public virtual int OnInvalidateIcon(IntPtr hicon)
        {
            return 0;
        }

        /// <summary>
        /// Only a cached parent is told that its children changed.
        /// </summary>
        public virtual int OnInvalidateItems(uint itemidParent)
        {
            NodeInfo node;
            _nodes.TryGetValue(itemidParent, out node);
            if (node != null)
            {
                node.NotifyNodesChanged();
            }

            return 0;
        }

        /// <summary>
        /// The cached parent is refreshed and expanded. The added item is selected only if a node
        /// for it is already cached.
        /// </summary>
        public virtual int OnItemAdded(uint itemidParent, uint itemidSiblingPrev, uint itemidAdded)
        {
            NodeInfo node;
            _nodes.TryGetValue(itemidParent, out node);
            if (node != null)
            {
                node.NotifyNodesChanged();
                node.IsExpanded = true;
            }

            _nodes.TryGetValue(itemidAdded, out node);
            if (node != null)
            {
                node.IsSelected = true;
            }

            return 0;
        }

        public virtual int OnItemDeleted(uint itemid)
        {
            NodeInfo node;
            _nodes.TryGetValue(itemid, out node);
            if (node != null)
            {
                // The root, not the deleted node, is refreshed; if the deleted node is at level 0 the
                // view navigates to its parent view when it has one.
                Node.NotifyNodesChanged();
                if (node.Level == 0)
                {
                    IWbCompositeView compositeViewParent = CompositeView.Parent;
                    if (compositeViewParent != null)
                    {
                        CompositeView.ParentContainer.NavigateTo(compositeViewParent.Path, null);
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// After the parent is refreshed and expanded, its last inner node, read after the refresh,
        /// is selected. A parent with no children selects nothing.
        /// </summary>
        public virtual int OnItemsAppended(uint itemidParent)
        {
            NodeInfo parentNode;

            _nodes.TryGetValue(itemidParent, out parentNode);
            if (parentNode != null)
            {
                parentNode.NotifyNodesChanged();
                parentNode.IsExpanded = true;
                NodeInfo node = parentNode.
                    InnerNodes.LastOrDefault();
                if (node != null)
                {
                    node.IsSelected = true;
                }
            }

            return 0;
        }

        /// <summary>
        /// Only caption and icon-index changes are forwarded; other property ids are ignored.
        /// </summary>
        public virtual int OnPropertyChanged(uint itemid, int propid, uint flags)
        {
            NodeInfo node;
            _nodes.TryGetValue(itemid, out node);
            if (node != null)
            {
                if (propid == (int)__VSHPROPID.VSHPROPID_Caption)
                {
                    node.NotifyCaptionChanged();
                }
                else if (propid == (int)__VSHPROPID.VSHPROPID_IconIndex)
                {
                    node.NotifyImageChanged();
                }
            }

            return 0;
        }

        /// <summary>
        /// A null path is matched as the empty string. An element with no Path attribute casts to
        /// null and never matches.
        /// </summary>
        private XElement FindTreeNodeElement(string treeNodePath)
        {
            string value = treeNodePath ?? string.Empty;
            return CompositeView.ViewState.Elements("TreeNode")
                .FirstOrDefault(x => (string)x.Attribute("Path") == value);
        }

        /// <summary>
        /// The element is created on the first write and reused afterwards, so these setters add at
        /// most one element per path.
        /// </summary>
        public void SetExpandedState(NodeInfo node, bool isExpanded)
        {
            string path = node.TreeNode.Path;
            XElement xTreenode = FindTreeNodeElement(path);
            if (xTreenode == null)
            {
                xTreenode = new XElement("TreeNode", new XAttribute("Path", node.TreeNode.Path));
                CompositeView.ViewState.Add(xTreenode);
            }
            xTreenode.SetAttributeValue("IsExpanded", isExpanded);
        }
        /// <summary>
        /// Returns false when the element or attribute is missing or the value does not parse; for
        /// example, "True" gives true, but "yes" gives false.
        /// </summary>
        public bool GetExpandedState(NodeInfo node)
        {
            bool isExpanded = false;
            IWbCompositeViewContainer compositeViewContainer = CompositeView.ParentContainer;
            string path = node.TreeNode.Path;
            XElement xTreenode = FindTreeNodeElement(path);
            if (xTreenode != null)
            {
                XAttribute xIsExpanded = xTreenode.Attribute("IsExpanded");
                if (xIsExpanded != null)
                {
                    bool val;
                    if (bool.TryParse(xIsExpanded.Value, out val))
                        isExpanded = val;
                }
            }

            return isExpanded;
        }

        /// <summary>
        /// Unlike SetExpandedState, this returns without writing if reading the path throws
        /// NullReferenceException, for example when node.TreeNode is null.
        /// </summary>
        public void SetIsSelectedState(NodeInfo node, bool isSelected)
        {
            string path;
            try
            {
                path = node.TreeNode.Path;
            }
            catch (NullReferenceException)
            {
                return;
            }
            XElement xTreenode = FindTreeNodeElement(path);
            if (xTreenode == null)
            {
                xTreenode = new XElement("TreeNode", new XAttribute("Path", node.TreeNode.Path));
                CompositeView.ViewState.Add(xTreenode);
            }
            xTreenode.SetAttributeValue("IsSelected", isSelected);
        }
        public bool GetIsSelectedState(NodeInfo node)
        {
            bool isSelected = false;
            IWbCompositeViewContainer compositeViewContainer = CompositeView.ParentContainer;
            string path = node.TreeNode.Path;
            XElement xTreenode = FindTreeNodeElement(path);
            if (xTreenode != null)
            {
                XAttribute xIsExpanded = xTreenode.Attribute("IsSelected");
                if (xIsExpanded != null)
                {
                    bool val;
                    if (bool.TryParse(xIsExpanded.Value, out val))
                        isSelected = val;
                }
            }

            return isSelected;
        }

        internal void SelectNode()
        {
            Node.SelectNode();
        }
        #endregion
    }

}
