/*
 * Fixed grouping node for data types. It has a localized caption and the Const.DATA_TYPES id,
 * shows no properties and cannot be deleted.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	public class NodeDataTypes : AcfTreeNode
	{
		public override string Caption
		{
			get { return global::ZalveLia.Acf.Globalization.Vsx.SolutionExplorerNodeCaptionDataTypes; }
		}

		public override string UniqueId
		{
			get { return Const.DATA_TYPES; }
		}

		public override object GetPropertyObject()
		{
			return null;
		}

		public override bool CanDeleteItem()
		{
			return false;
		}
	}
}
