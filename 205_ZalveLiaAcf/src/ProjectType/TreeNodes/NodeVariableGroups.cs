/*
 * Fixed node holding variable groups, with a localized caption and its type name as id. It shows
 * the parent element's properties, offers no label to edit, ignores label changes and cannot be
 * deleted.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	public class NodeVariableGroups : AcfTreeNode
	{
		public override string Caption
		{
			get { return global::ZalveLia.Acf.Globalization.Vsx.SolutionExplorerNodeCaptionVariableGroups; }
		}

		public override string UniqueId
		{
			get { return typeof (NodeVariableGroups).Name; }
		}

		public override object GetPropertyObject()
		{
			return Parent != null ? Parent.Selection.Element : null;
		}

		public override string GetEditLabel()
		{
			return null;
		}

		public override void SetEditLabel(string label)
		{
		    return;
		}

        public override bool CanDeleteItem()
		{
			return false;
		}
	}
}
