using ZalveLia.Acf.Control.Aam.Variables;
using ZalveLia.Acf.Core.Authoring;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Control.Iec61131.Aam.Configuration;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.Control.Iec61131.Variables;
using ZalveLia.Acf.Control.Aam.Graphic;
using ZalveLia.Acf.Control.Aam.IO.Variables;
using ZalveLia.Workbench.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Workbench.Wpf.Utility;
using ZalveLia.Acf.Control.Iec61131.Aam;

namespace ZalveLia.Workbench.DeviceView.Sources
{
    public class TreeNodeConfig : NodeInfo
    {
        public TreeNodeConfig(TreeNodeInfo treeNodeInfo, IVsUIHierarchy hierarchy, uint itemId, int level)
            : base(treeNodeInfo, hierarchy, itemId, level)
        { 
        }

        /// <summary>
        /// A configuration lists each resource's programs, functions and function blocks directly
        /// under itself, followed by the resource folder node, and lists other children unchanged.
        /// </summary>
        public override IEnumerable<NodeInfo> Nodes
        {
            get
            {
                foreach (IAcfTreeNode node in (AcfTreeNode.GetTreeNode(Element)).Nodes)
                {
                    if (node.NodeType.Guid == NodeTypes.Resource)
                    {
                        NodeInfo resourceNode = TreeNodeInfo.CreateNodeInfo(node.ItemId, Level);
                        // Throws if a resource has no Resources folder beneath it, since
                        // resourcesNode is used unchecked.
                        NodeInfo resourcesNode = FindTreeNode(resourceNode.InnerNodes, NodeTypes.Resources);
                        // The predicate overload is used, so the search also covers descendants at
                        // any depth.
                        NodeInfo programsNode = FindTreeNode(resourcesNode.InnerNodes, n => n.TreeNode.NodeType.Guid == NodeTypes.Programs);
                        NodeInfo functionsNode = FindTreeNode(resourcesNode.InnerNodes, n => n.TreeNode.NodeType.Guid == NodeTypes.Functions);
                        NodeInfo functionBlocksNode = FindTreeNode(resourcesNode.InnerNodes, n => n.TreeNode.NodeType.Guid == NodeTypes.FunctionBlocks);
                        
                        if (programsNode != null)
                            yield return programsNode;

                        if (functionsNode != null)
                            yield return functionsNode;

                        if (functionBlocksNode != null)
                            yield return functionBlocksNode;

                        yield return resourcesNode;
                    }
                    else
                    {
                        yield return TreeNodeInfo.CreateNodeInfo(node.ItemId, Level);
                    }
                }
            }
        }
    }
}
