/*
 * Tree node for a library from Selection.Library. It takes its caption and id from the library
 * name, has no property object and cannot be deleted.
 */
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	public class NodeLibrary : AcfTreeNode
	{
		IAcfLibrary Lib { get { return Selection.Library; } }

		public override string Caption
		{
			get { return Lib.Name; }
		}

		public override string UniqueId
		{
			get { return Lib.Name; }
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
