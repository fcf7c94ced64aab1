/*
 * Node type for the variable groups node, declared under variable nodes, with a Vsx context menu.
 * It creates NodeVariableGroups nodes.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	[Guid("B58EA1C5-E04A-47AF-BC0F-91BBDFCEEE0C")]
	public class NodeTypeVariableGroups : AcfTreeNodeType
	{
		public override void InitCommands()
		{
			
		}

		/// <summary>
		/// Adds the group only when the node being built sits directly under a resource node. A
		/// variable node whose parent is a resource gets one child, named by the NodeVariableGroups
		/// type name that is also that node's UniqueId; under any other parent it gets none.
		/// </summary>
		protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
		{
			if (factory.ParentNode.Parent.NodeType.Guid == NodeTypes.Resource)
			{
				factory.AddChildNode(null, typeof(NodeVariableGroups).Name);
			}
		}

		public override Guid ContextMenuGuid
		{
			get { return Vsx.guidVsxCmdSet; }
		}

		public override int ContextMenuId
		{
			get { return 4128; }
		}

		public override Guid[] Parents
		{
			get { return new[] { NodeTypes.VariableNode }; }
		}

		public override Guid StyleDefault
		{
			get { return Styles.VariableGroupsDefault; }
		}

		public override int SortPriority
		{
			get { return NodeTypePriorities.VariableGroups; }
		}

		public override AcfTreeNode CreateAcfTreeNode()
		{
			return new NodeVariableGroups();
		}
	}
}
