/*
 * Virtual node that lists those children of the resource node which the resource's own sections do
 * not show. Its label is a localized text.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Globalization;

namespace ZalveLia.Workbench.DeviceView.Sources
{
	public class TreeNodeResourceOtherNode : TreeNodeVirtual
	{
		public TreeNodeResourceOtherNode(TreeNodeInfo nodeInfo)
			: base(nodeInfo)
		{
		}

		public override IEnumerable<object> Nodes
		{
			get
			{
				var xmlNode = NodeInfo.Node;
				// The data types node, when present, is yielded ahead of the loop below.
				NodeInfo resource = xmlNode.FindTreeNode(xmlNode.InnerNodes, NodeTypes.DataTypes);
				if (resource != null) { yield return resource; }

				foreach (var node in xmlNode.InnerNodes)
				{
					// Skips the categories that TreeNodeResource shows as sections, plus library
					// and variable nodes. Every other child kind is yielded in hierarchy order.
					if (node.TreeNode.NodeType.Guid == NodeTypes.Programs
						|| node.TreeNode.NodeType.Guid == NodeTypes.Interrupts
						|| node.TreeNode.NodeType.Guid == NodeTypes.Functions
						|| node.TreeNode.NodeType.Guid == NodeTypes.FunctionBlocks
						|| node.TreeNode.NodeType.Guid == NodeTypes.Library
						|| node.TreeNode.NodeType.Guid == TreeNodeInfo.guidVariableNode)
					{
						continue;
					}
					yield return node;
				}
			}
		}

		// Text
		public override string ToString()
		{
			return ResDevice.Others;
		}
	}
}
