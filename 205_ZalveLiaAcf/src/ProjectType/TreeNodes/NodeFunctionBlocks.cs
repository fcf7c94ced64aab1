/*
 * Grouping node for function blocks, identified by its own type name.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Globalization;
using ZalveLia.Acf.VsxBase;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	public class NodeFunctionBlocks : AcfTreeNode
	{
		public override string Caption
		{
			get 
			{
				// The setting names a resource key. When that lookup yields null or empty text,
				// the built-in localized caption is used instead.
				var setting = Settings.FunctionBlocksCaptionSetting;
				var value = global::ZalveLia.Acf.Globalization.Vsx.ResourceManager.GetString(setting);
				if (!string.IsNullOrEmpty(value))
				{
					return value;
				}
				return global::ZalveLia.Acf.Globalization.Vsx.SolutionExplorerNodeCaptionFunctionBlocks; 
			}
		}

		public override string UniqueId
		{
			get { return typeof (NodeFunctionBlocks).Name; }
		}

		public override object GetPropertyObject()
		{
			return null;
		}
	}
}
