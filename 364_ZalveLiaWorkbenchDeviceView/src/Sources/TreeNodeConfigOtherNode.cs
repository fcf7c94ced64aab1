/*
 * Supplies the children of the virtual "Others" section. These are the root's inner nodes except
 * those whose node type is resource, programs, interrupts, functions, function blocks, library or
 * the variable node type. ToString gives the localized caption.
 */
using System.Collections.Generic;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Workbench.Globalization;

namespace ZalveLia.Workbench.DeviceView.Sources
{
	public class TreeNodeConfigOtherNode : TreeNodeVirtual
	{
		public TreeNodeConfigOtherNode(TreeNodeInfo nodeInfo)
			: base(nodeInfo)
		{
		}

		public override IEnumerable<object> Nodes
		{
			get 
			{
				// The filter is evaluated lazily, so it reflects the root's current children on
				// every read of Nodes.
				foreach (NodeInfo node in NodeInfo.Node.InnerNodes)
				{
					if (node.TreeNode.NodeType.Guid == NodeTypes.Resource)
						continue;
					if (node.TreeNode.NodeType.Guid == NodeTypes.Programs)
						continue;
					if (node.TreeNode.NodeType.Guid == NodeTypes.Interrupts)
						continue;
					if (node.TreeNode.NodeType.Guid == NodeTypes.Functions)
						continue;
					if (node.TreeNode.NodeType.Guid == NodeTypes.FunctionBlocks)
						continue;
					if (node.TreeNode.NodeType.Guid == NodeTypes.Library)
						continue;
					if (node.TreeNode.NodeType.Guid == TreeNodeInfo.guidVariableNode)
						continue;
					yield return node;
				}
			}
		}

		public override string ToString()
		{
			return ResDevice.Others;
		}
	}
}
