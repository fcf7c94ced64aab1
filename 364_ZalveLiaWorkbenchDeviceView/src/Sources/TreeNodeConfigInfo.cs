/*
 * Extends the tree view model for a configuration tree so that it shows two section entries: the
 * root node and a virtual "others" node holding a filtered view of the root's children. When the
 * hierarchy reports changes under the root, or any deletion, it tells the others node to refresh
 * its children and re-announces the two-entry list, then runs the base per-node refresh.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Aam.Core.Authoring;

namespace ZalveLia.Workbench.DeviceView.Sources
{
	public class TreeNodeConfigInfo : TreeNodeInfo
	{
		#region Variables

		private readonly TreeNodeConfigOtherNode _othersNode;

		#endregion

		public TreeNodeConfigInfo(IAcfTreeNode treeNode, IWbCompositeView compositeView)
			: base(treeNode, compositeView)
		{
			_othersNode = new TreeNodeConfigOtherNode(this);
		}

		public IEnumerable<object> AllNodes
		{
			get
			{
				// IsSection is set every time the list is enumerated, so both entries come back
				// flagged as sections on each read.
				Node.IsSection = true;
				yield return Node;

				_othersNode.IsSection = true;
				yield return _othersNode;
			}
		}

		#region Overrides of TreeNodeInfo

		/// <summary>
		/// Runs from the base constructor before _othersNode is assigned, so it must not touch that
		/// field. Its nodes get a level one greater than parentLevel.
		/// </summary>
		protected override NodeInfo CreateNodeInfoCore(uint itemId, int parentLevel)
		{
			return new TreeNodeConfig(this, _treeNode.Hierarchy as IVsUIHierarchy, itemId, parentLevel + 1);
		}

		public override int OnInvalidateItems(uint itemidParent)
		{
			if (itemidParent == Node.ItemId)
			{
				//Refresh category folders
				_othersNode.NotifyNodesChanged();

				//Refresh Configuration node
				NotifyPropertyChanged(() => AllNodes);
			}

			return base.OnInvalidateItems(itemidParent);
		}

		public override int OnItemAdded(uint itemidParent, uint itemidSiblingPrev, uint itemidAdded)
		{
			if (itemidParent == Node.ItemId)
			{
				//Refresh category folders
				_othersNode.NotifyNodesChanged();

				//Refresh Configuration node
				NotifyPropertyChanged(() => AllNodes);
			}
			return base.OnItemAdded(itemidParent, itemidSiblingPrev, itemidAdded);
		}

		public override int OnItemsAppended(uint itemidParent)
		{
			if (itemidParent == Node.ItemId)
			{
				//Refresh category folders
				_othersNode.NotifyNodesChanged();

				//Refresh Configuration node
				NotifyPropertyChanged(() => AllNodes);
			}
			return base.OnItemsAppended(itemidParent);
		}

		/// <summary>
		/// Refreshes whatever item was deleted, because this event carries no parent id to filter
		/// on.
		/// </summary>
		public override int OnItemDeleted(uint itemid)
		{
			//Refresh category folders
			_othersNode.NotifyNodesChanged();

			//Refresh Configuration node
			NotifyPropertyChanged(() => AllNodes);

			return base.OnItemDeleted(itemid);
		}

		#endregion
	}
}
