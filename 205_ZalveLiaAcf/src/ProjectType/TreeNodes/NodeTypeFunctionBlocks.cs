/*
 * Node type for the function blocks group under each resource. For each resource node it adds a
 * single element-less child named by the NodeFunctionBlocks type name, which is also that node's
 * UniqueId. It creates NodeFunctionBlocks nodes, and NodeTypeFunctionBlock builds the individual
 * blocks beneath them.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	[Guid("cf487c55-e7a3-49a4-9f39-cddee83a162b")]
	public class NodeTypeFunctionBlocks : AcfTreeNodeType
	{
		public override void InitCommands()
		{
			
		}

		protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
		{
			factory.AddChildNode(null, typeof(NodeFunctionBlocks).Name);
		}

		public override Guid ContextMenuGuid
		{
			get { return Vsx.guidVsxCmdSet; }
		}

		public override int ContextMenuId
		{
			get { return 4104; }
		}

		public override Guid StyleDefault
		{
			get { return Styles.FunctionBlocksDefault; }
		}

		public override Guid[] Parents
		{
			get { return new[] { NodeTypes.Resource }; }
		}

		public override int SortPriority
		{
			get { return NodeTypePriorities.FunctionBlocks; }
		}

		public override AcfTreeNode CreateAcfTreeNode()
		{
			return new NodeFunctionBlocks();
		}
	}
}
