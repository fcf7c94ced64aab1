/*
 * Tree node for one function block, the POU in Selection.Pou cast to IAcfFunctionBlock. Its name
 * gives both caption and id, and the block itself is the property object. Deleting it removes the
 * block from its parent's POU binding list.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	public class NodeFunctionBlock : AcfTreeNode
	{
		IAcfFunctionBlock Pou
		{
			get { return Selection.Pou as IAcfFunctionBlock; }
		}

		public override string Caption
		{
			get { return Pou.Name; }
		}

		public override string UniqueId
		{
			get { return Pou.Name; }
		}

		public override object GetPropertyObject()
		{
			return Pou;
		}

		public override bool CanDeleteItem()
		{
			return true;
		}

		public override void Delete()
		{
			var p = Pou.Parent as IAcfPouCollectionProvider;
			p.Pous.BindingList.Remove(Pou);
		}
	}
}
