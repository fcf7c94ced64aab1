/*
 * Node type for language containers under program, function block and function nodes. It creates
 * NodeLanguageContainer nodes and reports Guid.Empty and id 0 for its context menu.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	[Guid("80c8fc24-4501-4122-af89-d22b737a540c")]
	public class NodeTypeLanguageContainer : AcfTreeNodeType
	{
		public override void InitCommands()
		{
			
		}

		/// <summary>
		/// The parent's Selection.Pou is taken as the container provider. When it is null nothing
		/// is added. Otherwise each non-null container becomes one child, so a list holding two
		/// containers and one null entry yields two children.
		/// </summary>
		protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
		{
			IAcfLanguageContainerCollectionProvider provider = parentNode.Selection.Pou;
			if (provider != null)
			{
				foreach (var lan in provider.LangageContainers)
				{
					if (lan != null)
					{
						factory.AddChildNode(lan, null);
					}
				}
			}
		}

		public override Guid ContextMenuGuid
		{
			get { return Guid.Empty; }
		}

		public override int ContextMenuId
		{
			get { return 0; }
		}

		public override Guid StyleDefault
		{
			get { return Styles.LanguageContainerDefault; }
		}

		public override Guid[] Parents
		{
			get { return new[] { NodeTypes.Program, NodeTypes.FunctionBlock, NodeTypes.Function }; }
		}

		public override int SortPriority
		{
			get { return NodeTypePriorities.LanguageContainer; }
		}

		public override AcfTreeNode CreateAcfTreeNode()
		{
			return new NodeLanguageContainer();
		}
	}
}
