/*
 * Node type for libraries under project nodes. It adds one child per library of the parent element
 * and creates NodeLibrary nodes. It overrides no SortPriority, so it keeps the base value.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	[Guid("55e1301a-f967-42a0-b6a7-72b490dd1e36")]
	public class NodeTypeLibrary : AcfTreeNodeType
	{
		public override void InitCommands()
		{
			
		}

		/// <summary>
		/// A parent element that is not an IAcfLibraryCollectionProvider yields no children.
		/// Otherwise each library is passed to the factory in collection order.
		/// </summary>
		protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
		{
			var provider = parentNode.Selection.Element as IAcfLibraryCollectionProvider;
			if (provider != null)
			{
				foreach (var lib in provider.Libraries)
				{
					factory.AddChildNode(lib, null);
				}
			}
		}

		public override Guid ContextMenuGuid
		{
			get { return Vsx.guidVsxCmdSet; }
		}

		public override int ContextMenuId
		{
			get { return 9010; }
		}

		public override Guid[] Parents
		{
			get { return new[] { NodeTypes.Project }; }
		}

		public override Guid StyleDefault
		{
			get { return Styles.Library; }
		}

		public override AcfTreeNode CreateAcfTreeNode()
		{
			return new NodeLibrary();
		}
	}
}
