/*
 * Data context for a resource's composite view: it exposes the resource's own tree node plus a
 * virtual "others" node that gathers further child categories. Hierarchy change events go on to
 * the base class. When an event touches the resource node's direct children, the others node is
 * told to refresh first, because its list is built from those children.
 */
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Globalization;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Workbench.DeviceView.Sources
{
	public class TreeNodeResourceInfo : TreeNodeInfo
	{
		private readonly TreeNodeResourceOtherNode _othersNode;

		public TreeNodeResourceInfo(IAcfTreeNode treeNode, IWbCompositeView compositeView)
			: base(treeNode, compositeView)
		{
			// Create additional nodes
			_othersNode = new TreeNodeResourceOtherNode(this);
		}

		// Nodes
		public IEnumerable<object> AllNodes
		{
			get
			{
				// The resource node is expanded and marked as a section, and it is yielded ahead
				// of the others node.
				if (Node != null)
				{
					Node.IsSection = true;
					Node.IsExpanded = true;
					yield return Node;
				}
				if (_othersNode != null)
				{
					_othersNode.IsSection = true;
					yield return _othersNode;
				}
			}
		}

		// Node info
		protected override NodeInfo CreateNodeInfoCore(uint itemId, int parentLevel)
		{
			// Child node infos sit one level below their parent.
			return new TreeNodeResource(this, _treeNode.Hierarchy as IVsUIHierarchy, itemId, parentLevel + 1);
		}

		public override int OnInvalidateItems(uint itemidParent)
		{
			if (itemidParent == Node.ItemId) { _othersNode.NotifyNodesChanged(); }

			return base.OnInvalidateItems(itemidParent);
		}

		public override int OnItemAdded(uint itemidParent, uint itemidSiblingPrev, uint itemidAdded)
		{
			if (itemidParent == Node.ItemId) { _othersNode.NotifyNodesChanged(); }

			return base.OnItemAdded(itemidParent, itemidSiblingPrev, itemidAdded);
		}

		public override int OnItemsAppended(uint itemidParent)
		{
			if (itemidParent == Node.ItemId) { _othersNode.NotifyNodesChanged(); }

			return base.OnItemsAppended(itemidParent);
		}

		public override int OnItemDeleted(uint itemid)
		{
			// Deletions carry no parent id, so the others node is refreshed on every deletion.
			_othersNode.NotifyNodesChanged();

			return base.OnItemDeleted(itemid);
		}
	}
}
