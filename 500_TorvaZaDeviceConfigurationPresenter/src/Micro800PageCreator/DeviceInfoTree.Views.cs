using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SELDALOR.Micro800.Motion;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800PageCreator
{
    /// <summary>What a node of the controller tree stands for: its feature category and help topic.</summary>
    public class DeviceInfoTreeTag
    {
        public DeviceInfoTreeTag(Guid category, string helpTopic)
        {
            Category = category;
            HelpTopic = helpTopic;
        }

        public Guid Category { get; private set; }

        public string HelpTopic { get; set; }
    }

    /// <summary>The physical ids that mark a plug-in slot as empty or its module as unknown.</summary>
    public enum UpPhysicalIdName : ushort
    {
        Empty = 0xFFFF,
        UNSUPPORTED = 0xFFFE // no file gives the value; the one below Empty is chosen
    }

    /// <summary>A plug-in slot node (IsModuleRootTag) or one of its module pages. Slot is 0-based.</summary>
    public class DeviceInfoTreeTagUP : DeviceInfoTreeTag
    {
        public DeviceInfoTreeTagUP(int slot, ushort vendorID, ushort physicalID, ushort revision, string icon, Guid category)
            : base(category, "PlugInModules")
        {
            Slot = slot;
            VendorID = vendorID;
            PhysicalID = physicalID;
            Revision = revision;
            Icon = icon;
        }

        public int Slot { get; private set; }
        public ushort VendorID { get; private set; }
        public ushort PhysicalID { get; private set; }
        public ushort Revision { get; private set; }
        public string Icon { get; private set; }

        public bool IsModuleRootTag
        {
            get { return Category == SuperTDBConstants.CAT_UPInstance; }
        }
    }

    /// <summary>An expansion slot node (0-based Index).</summary>
    public class DeviceInfoTreeTagNEO : DeviceInfoTreeTag
    {
        public DeviceInfoTreeTagNEO(int index) : base(SuperTDBConstants.CAT_ExpansionIOInstance, "ExpansionModules")
        {
            Index = index;
        }

        public int Index { get; private set; }
    }

    /// <summary>A configuration page of an expansion module (or the module node itself when IsModuleRootNode).</summary>
    public class DeviceInfoTreeTagNEOPage : DeviceInfoTreeTag
    {
        public DeviceInfoTreeTagNEOPage(int index, Guid pageID, bool isDefaultPage, bool isModuleRootNode)
            : base(SuperTDBConstants.CAT_ExpansionIOInstance, "ExpansionModules")
        {
            Index = index;
            PageID = pageID;
            IsDefaultPage = isDefaultPage;
            IsModuleRootNode = isModuleRootNode;
        }

        public int Index { get; private set; }
        public Guid PageID { get; private set; }
        public bool IsDefaultPage { get; private set; }
        public bool IsModuleRootNode { get; private set; }
    }

    /// <summary>A motion axis node: embedded PTO axis or feedback axis.</summary>
    public class DeviceInfoTreeTagAxis : DeviceInfoTreeTag
    {
        public DeviceInfoTreeTagAxis(Guid category, ushort axisLogicalId, bool configured) : base(category, "Motion")
        {
            AxisLogicalId = axisLogicalId;
            AxisNodeConfigured = configured;
        }

        public ushort AxisLogicalId { get; private set; }

        public bool AxisNodeConfigured { get; set; }
    }

    /// <summary>A page of an axis (motor and load, limits, ...).</summary>
    public class DeviceInfoTreeTagAxisConfig : DeviceInfoTreeTag
    {
        public DeviceInfoTreeTagAxisConfig(Guid category, DeviceInfoTreeTagAxis parent) : base(category, "Motion")
        {
            Parent = parent;
        }

        public DeviceInfoTreeTagAxis Parent { get; private set; }
    }

    /// <summary>
    /// Builds the controller tree of the device-details editor from the controller's capabilities
    /// (SuperTDB) and its working configuration: one node a feature page, plug-in and expansion
    /// slots with their modules, and the motion axes.
    /// </summary>
    public class DeviceInfoTree
    {
        private readonly Dictionary<int, TreeNode> upNodes = new Dictionary<int, TreeNode>();
        private readonly Dictionary<int, TreeNode> expansionNodes = new Dictionary<int, TreeNode>();
        private TreeNode upmNode;

        /// <summary>Whether the plug-in node shows its slots.</summary>
        public bool IsUpmNodeExpanded
        {
            get { return upmNode != null && upmNode.IsExpanded; }
            set
            {
                if (upmNode != null)
                {
                    if (value) { upmNode.Expand(); } else { upmNode.Collapse(); }
                }
            }
        }

        internal static string UnconfiguredAxisText(ushort axisLogicalId)
        {
            return "<New Axis>"; // the tree's placeholder texts are in angle brackets
        }

        private static TreeNode Add(TreeNodeCollection nodes, string name, string text, DeviceInfoTreeTag tag)
        {
            TreeNode node = nodes.Add(name, text);
            node.Tag = tag;
            return node;
        }

        /// <summary>Rebuilds the whole tree in the view.</summary>
        public void Refresh(TreeView tree)
        {
            tree.BeginUpdate();
            try
            {
                tree.Nodes.Clear();
                upNodes.Clear();
                expansionNodes.Clear();
                upmNode = null;
                IDeviceInfo device = DeviceInfo();
                if (device == null || device.Controller == null)
                {
                    return;
                }
                SuperTDB tdb = SuperTDB.Instance;
                TreeNode root = Add(tree.Nodes, DeviceInfoTreeConstants.ControllerFeatureName, "Controller", new DeviceInfoTreeTag(SuperTDBConstants.CAT_Controller, "ControllerTree"));
                Add(root.Nodes, DeviceInfoTreeConstants.GeneralNodeName, "General", new DeviceInfoTreeTag(SuperTDBConstants.CAT_General, "General"));
                Add(root.Nodes, DeviceInfoTreeConstants.MemoryUsageFeatureName, "Memory", new DeviceInfoTreeTag(SuperTDBConstants.CAT_Memory, "Memory"));
                Add(root.Nodes, DeviceInfoTreeConstants.StartupFeatureName, "Startup/Faults", new DeviceInfoTreeTag(SuperTDBConstants.CAT_StartupFaults, "StartupFaults"));
                if (tdb.NumEmSer > 0)
                {
                    Add(root.Nodes, DeviceInfoTreeConstants.SelectionNameSerialPort, "Serial Port", new DeviceInfoTreeTag(SuperTDBConstants.CAT_Serial, "SerialPort"));
                }
                Add(root.Nodes, DeviceInfoTreeConstants.SelectionNameUSBPort, "USB Port", new DeviceInfoTreeTag(SuperTDBConstants.CAT_USB, "USBPort"));
                if (tdb.NumEmEth > 0)
                {
                    Add(root.Nodes, DeviceInfoTreeConstants.SelectionNameEthernet, "Ethernet", new DeviceInfoTreeTag(SuperTDBConstants.CAT_Ethernet, "Ethernet"));
                }
                Add(root.Nodes, "DateTime", "Date and Time", new DeviceInfoTreeTag(SuperTDBConstants.CAT_DateTime, "DateTime"));
                Add(root.Nodes, DeviceInfoTreeConstants.InterruptsFeatureName, "Interrupts", new DeviceInfoTreeTag(SuperTDBConstants.CAT_Interrupts, "Interrupts"));
                Add(root.Nodes, DeviceInfoTreeConstants.ModbusMappingSubFeatureName, "Modbus Mapping", new DeviceInfoTreeTag(SuperTDBConstants.CAT_AddressMapping, "ModbusMapping"));
                Add(root.Nodes, DeviceInfoTreeConstants.SelectionNameEmbeddedIO, "Embedded I/O", new DeviceInfoTreeTag(SuperTDBConstants.CAT_EmbeddedIO, "EmbeddedIO"));

                if (UPConfigPresenter.Instance.IsUpmSupported)
                {
                    upmNode = Add(root.Nodes, DeviceInfoTreeConstants.PlugInbFeatureName, "Plug-In Modules", new DeviceInfoTreeTag(SuperTDBConstants.CAT_UP, "PlugInModules"));
                    for (int slot = 0; slot <= UPConfigPresenter.Instance.PluginCatalogIDProp.MaxIndex; slot++)
                    {
                        UPConfigPresenter up = UPConfigPresenter.Instance;
                        ushort vendor = up.GetValue<ushort>(up.PluginVenderIDProp, slot, (ushort)0);
                        ushort physical = up.GetValue<ushort>(up.PluginPhysicalIDProp, slot, (ushort)UpPhysicalIdName.Empty);
                        ushort revision = up.GetValue<ushort>(up.PluginRevisionProp, slot, (ushort)0);
                        string catalog = up.PluginCatalogIDProp.GetCurrValue(slot);
                        TreeNode node = Add(upmNode.Nodes, DeviceInfoTreeConstants.SelectionNameSlotPrefix + (slot + 1),
                            string.IsNullOrEmpty(catalog) ? up.EmptyStr : catalog,
                            new DeviceInfoTreeTagUP(slot, vendor, physical, revision, null, SuperTDBConstants.CAT_UPInstance));
                        upNodes[slot] = node;
                        if (!string.IsNullOrEmpty(catalog))
                        {
                            AddUPModuleSubnodes(node, slot, vendor, physical, revision);
                        }
                    }
                    upmNode.Expand();
                }

                if (ExpansionIOPresenter.Instance.IsSupport)
                {
                    TreeNode expNode = Add(root.Nodes, DeviceInfoTreeConstants.SelectionNameExpansionIOPrefix, "Expansion Modules", new DeviceInfoTreeTag(SuperTDBConstants.CAT_ExpansionIO, "ExpansionModules"));
                    for (int i = 0; i < ExpansionIOPresenter.Instance.NumSlotsProp.GetCurrValue(); i++)
                    {
                        string catalog = ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetCurrValue(i);
                        TreeNode node = Add(expNode.Nodes, DeviceInfoTreeConstants.SelectionNameExpansionIOPrefix + (i + 1),
                            string.IsNullOrEmpty(catalog) ? "<Empty>" : catalog, new DeviceInfoTreeTagNEO(i));
                        expansionNodes[i] = node;
                        UpdateExpansionSubNodesOnSlot(i, node);
                    }
                }

                CIPMotion cipMotion = device.FindObject<CIPMotion>(SuperTDBConstants.GUID_CIPMotion);
                if (cipMotion != null && SuperTDB.Instance.NumPTO > 0)
                {
                    TreeNode motion = Add(root.Nodes, DeviceInfoTreeConstants.MotionFeatureName, "Motion", new DeviceInfoTreeTag(SuperTDBConstants.CAT_Motion, "Motion"));
                    for (ushort id = 0; id < SuperTDB.Instance.NumPTO; id++)
                    {
                        CIPMotion.Axis axis = cipMotion.GetConfiguredAxis(id);
                        var tag = new DeviceInfoTreeTagAxis(SuperTDBConstants.CAT_Axis, id, axis != null);
                        Add(motion.Nodes, DeviceInfoTreeConstants.SelectionNameAxis + id, axis != null ? axis.Name : UnconfiguredAxisText(id), tag);
                    }
                }
                root.Expand();
            }
            finally
            {
                tree.EndUpdate();
            }
        }

        private static IDeviceInfo DeviceInfo()
        {
            return TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DeviceInfo.Instance;
        }

        /// <summary>The node of the 0-based plug-in slot.</summary>
        public TreeNode GetUPModuleNode(int slot)
        {
            TreeNode node;
            return upNodes.TryGetValue(slot, out node) ? node : null;
        }

        /// <summary>The node of the 0-based expansion slot.</summary>
        public TreeNode GetExpanionIOModuleNode(int slot)
        {
            TreeNode node;
            return expansionNodes.TryGetValue(slot, out node) ? node : null;
        }

        /// <summary>Gives a plug-in slot node the page of the module now in it.</summary>
        public void AddUPModuleSubnodes(TreeNode slotNode, int slot, ushort vendorID, ushort physicalID, ushort revision)
        {
            slotNode.Nodes.Clear();
            slotNode.Tag = new DeviceInfoTreeTagUP(slot, vendorID, physicalID, revision, null, SuperTDBConstants.CAT_UPInstance);
            Add(slotNode.Nodes, slotNode.Name + "." + DeviceInfoTreeConstants.GeneralNodeName, "General",
                new DeviceInfoTreeTagUP(slot, vendorID, physicalID, revision, null, SuperTDBConstants.CAT_UPGeneral));
        }

        /// <summary>Gives an expansion slot node the page of the module now in it (none when empty).</summary>
        public void UpdateExpansionSubNodesOnSlot(int slot, TreeNode slotNode)
        {
            slotNode.Nodes.Clear();
            if (string.IsNullOrEmpty(ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetCurrValue(slot)))
            {
                slotNode.Tag = new DeviceInfoTreeTagNEO(slot);
                return;
            }
            slotNode.Tag = new DeviceInfoTreeTagNEOPage(slot, Guid.Empty, false, true);
            Add(slotNode.Nodes, slotNode.Name + "." + DeviceInfoTreeConstants.GeneralNodeName, "General", new DeviceInfoTreeTagNEOPage(slot, Guid.Empty, true, false));
        }
    }

    /// <summary>Selecting tree nodes by a condition.</summary>
    public static class TreeViewExtensions
    {
        /// <summary>Selects the first node (depth first) that matches; returns it, or null when none does.</summary>
        public static TreeNode SelectNode(this TreeView tree, Func<TreeNode, bool> match)
        {
            TreeNode found = Find(tree.Nodes, match);
            if (found != null)
            {
                tree.SelectedNode = found;
            }
            return found;
        }

        private static TreeNode Find(TreeNodeCollection nodes, Func<TreeNode, bool> match)
        {
            foreach (TreeNode node in nodes)
            {
                if (match(node))
                {
                    return node;
                }
                TreeNode child = Find(node.Nodes, match);
                if (child != null)
                {
                    return child;
                }
            }
            return null;
        }
    }

    /// <summary>The context menus of plug-in and expansion slot nodes: the catalog modules that fit.</summary>
    public static class SlotContextMenuExtensions
    {
        /// <summary>Lists the plug-in modules the 0-based slot takes; choosing one puts it there.</summary>
        public static void PopulateWithUPCategories(this ContextMenuStrip menu, int slot)
        {
            menu.Items.Clear();
            if (SuperTDB.PluginElements == null)
            {
                return; // the catalog data lists no plug-in modules
            }
            foreach (IUPModule module in SuperTDB.Instance.GetAnalogUPModules(slot + 1).Concat(SuperTDB.Instance.GetDigitalUPModules(slot + 1))
                .Concat(SuperTDB.Instance.GetCommsUPModules(slot + 1)).Concat(SuperTDB.Instance.GetSpecialtyUPModules(slot + 1)))
            {
                IUPModule chosen = module;
                menu.Items.Add(new ToolStripMenuItem(module.Name, null, (s, e) => UPConfigPresenter.Instance.ChangeUPModuleInSlot(chosen, slot, false)));
            }
        }

        /// <summary>Lists the expansion modules of the catalog for the 0-based slot.</summary>
        public static void PopulateWithExpnCategories(this ContextMenuStrip menu, int index, bool isInsert)
        {
            menu.Items.Clear();
            SELDALOR.IOFramework.IIOModuleManager manager = SELDALOR.IOFramework.IOModuleManager.Instance;
            if (manager == null)
            {
                return;
            }
            foreach (SELDALOR.IOFramework.IIOModule module in manager.QueryFrameworkModules(SELDALOR.IOFramework.Categories.expansion, index + 1))
            {
                SELDALOR.IOFramework.IIOModule chosen = module;
                menu.Items.Add(new ToolStripMenuItem(module.CatalogName, null, (s, e) =>
                {
                    var value = ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetValueFromString(chosen.CatalogName);
                    value.Index = index;
                    ExpansionIOPresenter.Instance.AddOrReplaceExpansionIO(value, menu, ExpansionIOPresenter.Instance.FormatExpasnionIOConfigData(chosen, (uint)index + 1), true);
                }));
            }
        }
    }
}
