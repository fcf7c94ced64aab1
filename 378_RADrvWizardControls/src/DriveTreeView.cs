using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// How the tree shows one kind of node: its font and colour, whether it is shown, whether the
    /// user can select it (a node that can't passes the selection on to its first child) and
    /// whether it opens when its children are added.
    /// </summary>
    public class DriveTreeNodeOptions
    {
        public enum NodeTypeVisible
        {
            Hidden,
            Visible,
            /// <summary>Shown at the top of the tree.</summary>
            Root,
            /// <summary>Shown only when it has children.</summary>
            VisibleIfChildren,
        }

        public DriveTreeNodeOptions(Font font, Color foreColor, NodeTypeVisible visible, bool selectable, bool expand)
        {
            Font = font;
            ForeColor = foreColor;
            Visible = visible;
            Selectable = selectable;
            Expand = expand;
        }

        public Font Font { get; private set; }
        public Color ForeColor { get; private set; }
        public NodeTypeVisible Visible { get; private set; }
        public bool Selectable { get; private set; }
        public bool Expand { get; private set; }
    }

    /// <summary>
    /// What a node of the drive tree stands for: a device (port and diagram -1), one of its ports
    /// (diagram -1) or a diagram.
    /// </summary>
    public class TreeNodeID
    {
        public TreeNodeID(DiagramID diagramID)
        {
            DiagramID = diagramID;
        }

        public DiagramID DiagramID { get; private set; }
        public DeviceAccess DeviceAccess { get { return DiagramID.DeviceAccess; } }
        public int Port { get { return DiagramID.Port; } }
        public int Diagram { get { return DiagramID.Diagram; } }
    }

    public class DriveTreeNode : TreeNode
    {
        internal DriveTreeNode(TreeNodeID id, string text, DriveTreeNodeOptions options) : base(text)
        {
            TreeNodeID = id;
            Options = options;
            if (options != null)
            {
                NodeFont = options.Font;
                ForeColor = options.ForeColor;
            }
        }

        public TreeNodeID TreeNodeID { get; private set; }
        internal DriveTreeNodeOptions Options { get; private set; }
    }

    /// <summary>The devices of a drive tree.</summary>
    public class DriveTreeNodeCollection
    {
        private readonly DriveTreeView m_View;

        internal DriveTreeNodeCollection(DriveTreeView view)
        {
            m_View = view;
        }

        public bool Contains(DeviceAccess deviceAccess)
        {
            return m_View.Find(deviceAccess, -1, -1) != null;
        }

        /// <summary>Adds the device at the top of the tree and starts reading its diagrams; its
        /// ports and their diagrams come in as the diagram set adds them.</summary>
        public DriveTreeNode Add(DeviceAccess deviceAccess)
        {
            int vendor, family, config;
            bool current;
            string familyText, configText;
            string text = deviceAccess.GetPortDeviceInfo(0, out vendor, out family, out config, out current, out familyText, out configText) == 0 && !string.IsNullOrEmpty(familyText)
                ? familyText : deviceAccess.ToString();
            DriveTreeNode node = new DriveTreeNode(new TreeNodeID(new DiagramID(deviceAccess, -1, -1)), text, m_View.NodeOptions);
            m_View.TreeNodes.Add(node);
            if (m_View.DiagramSet != null)
                m_View.DiagramSet.DiagramRoots.BeginAdd(deviceAccess);
            return node;
        }
    }

    /// <summary>
    /// Tree of the devices, their ports and the ports' diagrams. Selecting a diagram shows it in
    /// the diagram set's viewer.
    /// </summary>
    public class DriveTreeView : TreeView
    {
        private IDiagramSet m_DiagramSet;
        private readonly DriveTreeNodeCollection m_Nodes;

        public DriveTreeView()
        {
            m_Nodes = new DriveTreeNodeCollection(this);
        }

        public DriveTreeNodeOptions NodeOptions { get; set; }
        public DriveTreeNodeOptions PortOptions { get; set; }
        public DriveTreeNodeOptions DiagramOptions { get; set; }
        public DriveTreeNodeOptions ParameterListOptions { get; set; }
        public DriveTreeNodeOptions GroupOptions { get; set; }
        public DriveTreeNodeOptions FileOptions { get; set; }
        public DriveTreeNodeOptions DiagnosticListOptions { get; set; }
        public DriveTreeNodeOptions VirtualParameterListOptions { get; set; }
        public DriveTreeNodeOptions VirtualGroupOptions { get; set; }
        public DriveTreeNodeOptions VirtualFileOptions { get; set; }
        public DriveTreeNodeOptions VirtualDiagnosticListOptions { get; set; }

        public IDiagramSet DiagramSet
        {
            get { return m_DiagramSet; }
            set
            {
                if (m_DiagramSet != null)
                {
                    m_DiagramSet.DiagramsAdded -= DiagramSet_DiagramsAdded;
                    m_DiagramSet.DiagramsRemoved -= DiagramSet_DiagramsRemoved;
                }
                m_DiagramSet = value;
                if (m_DiagramSet != null)
                {
                    m_DiagramSet.DiagramsAdded += DiagramSet_DiagramsAdded;
                    m_DiagramSet.DiagramsRemoved += DiagramSet_DiagramsRemoved;
                }
            }
        }

        public new DriveTreeNodeCollection Nodes
        {
            get { return m_Nodes; }
        }

        internal TreeNodeCollection TreeNodes
        {
            get { return base.Nodes; }
        }

        public new DriveTreeNode SelectedNode
        {
            get { return base.SelectedNode as DriveTreeNode; }
        }

        /// <summary>
        /// Selects the node of a device, port or diagram. A port of a device in the tree whose
        /// diagrams are not read yet is read now (addedNew), and selected once it comes in.
        /// </summary>
        public bool SelectNode(TreeNodeID id, out bool addedNew)
        {
            addedNew = false;
            DriveTreeNode node = Find(id.DeviceAccess, id.Port, id.Diagram);
            if (node == null)
            {
                if (m_DiagramSet != null && id.Port >= 0 && Find(id.DeviceAccess, -1, -1) != null
                    && !m_DiagramSet.DiagramRoots.ContainsKey(new DiagramRootID(id.DeviceAccess, id.Port)))
                {
                    m_DiagramSet.DiagramRoots.BeginAdd(id.DeviceAccess, id.Port);
                    addedNew = true;
                }
                return false;
            }
            while (node.Options != null && !node.Options.Selectable && node.Nodes.Count > 0)
                node = (DriveTreeNode)node.Nodes[0];
            base.SelectedNode = node;
            return true;
        }

        internal DriveTreeNode Find(DeviceAccess deviceAccess, int port, int diagram)
        {
            return Find(base.Nodes, deviceAccess, port, diagram);
        }

        private static DriveTreeNode Find(TreeNodeCollection nodes, DeviceAccess deviceAccess, int port, int diagram)
        {
            foreach (TreeNode n in nodes)
            {
                DriveTreeNode node = n as DriveTreeNode;
                if (node == null) continue;
                TreeNodeID id = node.TreeNodeID;
                if (id.DeviceAccess == deviceAccess && id.Port == port && id.Diagram == diagram)
                    return node;
                DriveTreeNode found = Find(node.Nodes, deviceAccess, port, diagram);
                if (found != null) return found;
            }
            return null;
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            DriveTreeNode node = e.Node as DriveTreeNode;
            if (node != null && node.Options != null && !node.Options.Selectable)
                e.Cancel = true;
            base.OnBeforeSelect(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            DriveTreeNode node = e.Node as DriveTreeNode;
            if (node != null && m_DiagramSet != null && node.TreeNodeID.Diagram >= 0)
                m_DiagramSet.SetSelectedDiagramID(node.TreeNodeID.DiagramID);
        }

        private void DiagramSet_DiagramsAdded(object sender, DiagramSetCollectionChange e)
        {
            foreach (DiagramRootID rootID in e.RootIDs)
            {
                DriveTreeNode deviceNode = Find(rootID.DeviceAccess, -1, -1);
                IDiagramTreeNode root = m_DiagramSet.DiagramRoots[rootID];
                if (deviceNode == null || root == null || Find(rootID.DeviceAccess, rootID.Port, -1) != null)
                    continue;
                DriveTreeNode portNode = new DriveTreeNode(new TreeNodeID(new DiagramID(rootID.DeviceAccess, rootID.Port, -1)),
                    "Port " + rootID.Port, PortOptions);
                AddDiagrams(portNode, root);
                if (IsShown(PortOptions, portNode))
                {
                    deviceNode.Nodes.Add(portNode);
                    if (PortOptions != null && PortOptions.Expand) portNode.Expand();
                }
                if (NodeOptions != null && NodeOptions.Expand) deviceNode.Expand();
            }
        }

        private void AddDiagrams(TreeNode parent, IDiagramTreeNode diagrams)
        {
            foreach (IDiagramTreeNode child in diagrams)
            {
                if (child.DiagramDoc == null) continue;
                DriveTreeNode node = new DriveTreeNode(new TreeNodeID(child.DiagramDoc.DiagramID), child.DiagramDoc.DiagramName, DiagramOptions);
                AddDiagrams(node, child);
                if (!IsShown(DiagramOptions, node)) continue;
                parent.Nodes.Add(node);
                if (DiagramOptions != null && DiagramOptions.Expand) node.Expand();
            }
        }

        private static bool IsShown(DriveTreeNodeOptions options, TreeNode node)
        {
            if (options == null) return true;
            switch (options.Visible)
            {
                case DriveTreeNodeOptions.NodeTypeVisible.Hidden:
                    return false;
                case DriveTreeNodeOptions.NodeTypeVisible.VisibleIfChildren:
                    return node.Nodes.Count > 0;
                default:
                    return true;
            }
        }

        private void DiagramSet_DiagramsRemoved(object sender, DiagramSetCollectionChange e)
        {
            foreach (DiagramRootID rootID in e.RootIDs)
            {
                DriveTreeNode portNode = Find(rootID.DeviceAccess, rootID.Port, -1);
                if (portNode != null) portNode.Remove();
            }
        }
    }
}
