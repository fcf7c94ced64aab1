/*
 * Defines the tree node type for the I/O wiring tool and the command that opens it. InitCommands
 * attaches OpenCmdQuery and OpenCmdInvoke to the open command's handler on both the resource and
 * the configuration node types. The query shows the command only on configuration nodes whose
 * resource child is hidden. Invoking it finds the child of this tool's node type and sends the
 * standard Open command for it through its hierarchy. Nodes of this type are created as
 * IoWiringToolNode, and one is added on each parent build.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.Concrete;
using ZalveLia.Acf.ProjectType.TreeNodes;
using ZalveLia.Workbench.Globalization;

namespace ZalveLia.Workbench.IoWiringTool.Vsx.Node
{
    [Guid(IoWiringTool.guidIoWiringToolNodeString)]
    class IoWiringNodeType : AcfTreeNodeType
    {
        private static readonly CommandID OpenIoWiringCmdId = new CommandID(IoWiringTool.guidIoWiringToolCmdSet, IoWiringTool.cmdidIoWiringTool);
        public override Guid ContextMenuGuid { get { return IoWiringTool.guidIoWiringToolCmdSet; } }
        public override int ContextMenuId { get { return IoWiringTool.MyMenuGroup; } }

        /// <summary>
        /// Example: on a resource node the command is invisible. On a configuration node it is also
        /// invisible when there is no resource child or when the first one is visible. Only when
        /// that child exists and is hidden is the command enabled, with the tool caption as its
        /// text.
        /// </summary>
        private static void OpenCmdQuery(IAcfTreeNode node, ref AcfCommandStatus status, ref string text)
        {
            if (!(node.NodeType is NodeTypeConfig))
            {
                status = AcfCommandStatus.INVISIBLE;
                return;
            }

            // Only the first resource child is checked, and it is cast to AcfTreeNode to read its
            // visibility.
            var backplaneNode = node.Nodes.Where(n => n.NodeType is NodeTypeResource).FirstOrDefault();

            if (backplaneNode == null || ((AcfTreeNode)backplaneNode).Visible)
            {
                status = AcfCommandStatus.INVISIBLE;
            }
            else
            {
                status = AcfCommandStatus.SUPPORTED | AcfCommandStatus.ENABLED;
                text = IoWiring.IoWiringCaption;
            }

        }

        private static void OpenCmdInvoke(IAcfTreeNode node)
        {
            var trGuid = new Guid(IoWiringTool.guidIoWiringToolNode.ToString());

            // Children are matched by node type GUID against this tool's node GUID. When no child
            // matches, the command does nothing.
            var treeNode = node.Nodes.Where(n => n.NodeType.Guid.Equals(trGuid)).FirstOrDefault();

            if (treeNode == null)
                return;

            Guid commandGroup = VSConstants.GUID_VSStandardCommandSet97;

            // Nothing happens if the child's hierarchy is not an IVsUIHierarchy; otherwise the
            // standard Open command runs for the child's item id.
            var vsUIHier = treeNode.Hierarchy as IVsUIHierarchy;
            if (vsUIHier != null)
                vsUIHier.ExecCommand(treeNode.ItemId, ref commandGroup,
                                     (uint)VSConstants.VSStd97CmdID.Open, 0, IntPtr.Zero, IntPtr.Zero);
        }

        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new IoWiringToolNode();
        }

        public override void InitCommands()
        {
            // Both node types get the handlers, but the query hides the command on anything that
            // is not a configuration node.
            InitHandlers(NodeTypes.Resource);
            InitHandlers(NodeTypes.Configuration);
        }

        public override Guid[] Parents
        {
            // Configuration is the only parent type declared.
            get { return new[] { NodeTypes.Configuration }; }
        }

        public override Guid StyleDefault
        {
            get { return IoWiringTool.guidIoWiringToolDefault; }
        }

        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            factory.AddChildNode(null, "IO WIRING NODE");
        }

        private void InitHandlers(Guid guid)
        {
            // Assumes both node types are registered and each has a handler for the open command.
            var nodeType = Service.GetNodeType(guid);
            var handler = nodeType.GetCommandHandler(OpenIoWiringCmdId);
            handler.Query += OpenCmdQuery;
            handler.Invoke += OpenCmdInvoke;
        }
    }
}
