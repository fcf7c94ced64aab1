/*
 * Child-node model for entries beneath a resource in the device view tree. For the resource node
 * itself, it regroups the children into fixed level-one sections. For any other node, it passes
 * the inner nodes through but hides variable nodes. TreeNodeResourceInfo creates the instances,
 * each one level deeper than its parent.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Aam.Core.Authoring;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.ProjectType;

namespace ZalveLia.Workbench.DeviceView.Sources
{
	public class TreeNodeResource : NodeInfo
	{
		public TreeNodeResource(TreeNodeInfo treeNodeInfo, IVsUIHierarchy hierarchy, uint itemId, int level)
			: base(treeNodeInfo, hierarchy, itemId, level)
		{
		}

		public override IEnumerable<NodeInfo> Nodes
		{
			get
			{
				var parent = TreeNode;
				if (parent != null)
				{
					// Only programs, interrupts, functions and function blocks are shown here,
					// always in that order whatever their order in the hierarchy. A missing
					// category is simply left out.
					if (parent.NodeType.Guid == NodeTypes.Resource)
					{
						NodeInfo intNode = FindTreeNode(AllInnerNodes, NodeTypes.Interrupts);
						NodeInfo prgNode = FindTreeNode(AllInnerNodes, NodeTypes.Programs);
						NodeInfo funcNode = FindTreeNode(AllInnerNodes, NodeTypes.Functions);
						NodeInfo funcblockNode = FindTreeNode(AllInnerNodes, NodeTypes.FunctionBlocks);

						if (prgNode != null)
						{
							prgNode.IsSection = true;
							prgNode.SectionLevel = 1;
							yield return prgNode;
						}

						if (intNode != null)
						{
							intNode.IsSection = true;
							intNode.SectionLevel = 1;
							yield return intNode;
						}

						if (funcNode != null)
						{
							funcNode.IsSection = true;
							funcNode.SectionLevel = 1;
							yield return funcNode;
						}
						if (funcblockNode != null)
						{
							funcblockNode.IsSection = true;
							funcblockNode.SectionLevel = 1;
							yield return funcblockNode;
						}
					}
					else
					{
						foreach (var node in InnerNodes)
						{
							// Variable nodes are filtered out at every non-resource level.
							if (node.TreeNode.NodeType.Guid == TreeNodeInfo.guidVariableNode)
							{
								continue;
							}
							yield return node;
						}
					}
				}
			}
		}
	}
}
