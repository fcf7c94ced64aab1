/*
 * Tree node for one variable group, an IAcfTag taken from Selection.Element. The tag's name is
 * both caption and id, and the tag is the property object. Deleting removes it from its parent's
 * tag list only when that parent is an IAcfTagCollectionProvider.
 */
using System.ComponentModel;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	public class NodeVariableGroup : AcfTreeNode
	{
		IAcfTag Group
		{
			get { return Selection.Element as IAcfTag; }
		}

		public override string Caption
		{
			get { return Group.Name; }
		}

		public override string UniqueId
		{
			get { return Group.Name; }
		}

		public override object GetPropertyObject()
		{
			return Group;
		}

		public override bool CanDeleteItem()
		{
			return true;
		}

		public override void Delete()
		{
			var pou = Group.Parent as IAcfTagCollectionProvider;
			if (pou != null)
				pou.Tags.BindingList.Remove(Group);
		}

		/// <summary>
		/// Reacts only to changes raised by this group's own tag. A Name change refreshes the
		/// parent's children with false, and an Order change refreshes them with true; other
		/// properties are ignored.
		/// </summary>
		private void PouPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!ReferenceEquals(sender, Group))
				return;
            if (e.PropertyName == "Name")
            {
                RefreshParentChildren(false);
                return;
            }

            if (e.PropertyName == "Order")
            {
                RefreshParentChildren(true);
                return;
            }

		}
	}
}
