/*
 * Node for a configuration in the device view tree. For each Resource child, it shows the
 * resource's Programs, Functions and FunctionBlocks folders followed by the resource's library
 * node. Every other child appears as an ordinary node. Children are created lazily through
 * TreeNodeInfo.CreateNodeInfo at the parent's Level, so every enumeration builds new instances.
 */
using ZalveLia.Acf.Core.Authoring;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Workbench.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Workbench.Wpf.Utility;

namespace ZalveLia.Workbench.DeviceView.Sources
{
    public class TreeNodeConfig : NodeInfo
    {
        public TreeNodeConfig(TreeNodeInfo treeNodeInfo, IVsUIHierarchy hierarchy, uint itemId, int level)
            : base(treeNodeInfo, hierarchy, itemId, level)
        { 
        }

        /// <summary>
        /// The resource node itself is never yielded, only its folders and library. Non-resource
        /// children keep their hierarchy order.
        /// </summary>
        public override IEnumerable<NodeInfo> Nodes
        {
            get
            {
                // TreeNode is the tree node that shows Element (this configuration).
                foreach (IAcfTreeNode node in TreeNode.Nodes)
                {
                    if (node.NodeType.Guid == NodeTypes.Resource)
                    {
                        // Wrapping the resource gives access to its hierarchy children through
                        // InnerNodes.
                        NodeInfo resourceNode = TreeNodeInfo.CreateNodeInfo(node.ItemId, Level);
                        // The resource's library node is the folder that holds its POUs (the resource's
                        // other-nodes section leaves it out for that reason). Throws if a resource has
                        // no library node beneath it, since resourcesNode is used unchecked.
                        NodeInfo resourcesNode = FindTreeNode(resourceNode.InnerNodes, NodeTypes.Library);
                        // The searches are confined to the library's subtree, and the first
                        // depth-first match wins. A missing folder is skipped.
                        NodeInfo programsNode = FindTreeNode(resourcesNode.InnerNodes, n => n.TreeNode.NodeType.Guid == NodeTypes.Programs);
                        NodeInfo functionsNode = FindTreeNode(resourcesNode.InnerNodes, n => n.TreeNode.NodeType.Guid == NodeTypes.Functions);
                        NodeInfo functionBlocksNode = FindTreeNode(resourcesNode.InnerNodes, n => n.TreeNode.NodeType.Guid == NodeTypes.FunctionBlocks);
                        
                        if (programsNode != null)
                            yield return programsNode;

                        if (functionsNode != null)
                            yield return functionsNode;

                        if (functionBlocksNode != null)
                            yield return functionBlocksNode;

                        // The library node is always yielded last, after the folders found beneath
                        // it.
                        yield return resourcesNode;
                    }
                    else
                    {
                        // Any other child of the configuration is wrapped unchanged.
                        yield return TreeNodeInfo.CreateNodeInfo(node.ItemId, Level);
                    }
                }
            }
        }
    }
}
