using SELDALOR.IOFramework;
using SELDALOR.UI.Framework;
using System.Drawing;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>
    /// The plug-in slots as the overview and the tree show them: the module identity, catalog name
    /// and picture of each 0-based slot, and putting a catalog module into a slot.
    /// </summary>
    public partial class UPConfigPresenter
    {
        private IndexedPropDescriptor<string> pluginCatalogIDProp;
        private IndexedPropDescriptor<Image> pluginImageProp;
        private IndexedPropDescriptor<ushort> pluginVenderIDProp, pluginPhysicalIDProp, pluginRevisionProp;

        private IndexedPropDescriptor<T> SlotProp<T>(ref IndexedPropDescriptor<T> field, string id)
        {
            return field ?? (field = new IndexedPropDescriptor<T>(this) { ID = id, GetMaxIndex = () => SlotCount - 1 });
        }

        public IndexedPropDescriptor<string> PluginCatalogIDProp { get { return SlotProp(ref pluginCatalogIDProp, "PluginCatalogID"); } }
        public IndexedPropDescriptor<Image> PluginImageProp { get { return SlotProp(ref pluginImageProp, "PluginImage"); } }
        public IndexedPropDescriptor<ushort> PluginVenderIDProp { get { return SlotProp(ref pluginVenderIDProp, "PluginVenderID"); } }
        public IndexedPropDescriptor<ushort> PluginPhysicalIDProp { get { return SlotProp(ref pluginPhysicalIDProp, "PluginPhysicalID"); } }
        public IndexedPropDescriptor<ushort> PluginRevisionProp { get { return SlotProp(ref pluginRevisionProp, "PluginRevision"); } }

        /// <summary>The text an empty slot shows.</summary>
        public string EmptyStr
        {
            get { return "<Empty>"; } // no resource gives the text; the tree shows placeholders in angle brackets
        }

        /// <summary>Whether the controller has plug-in slots.</summary>
        public bool IsUpmSupported
        {
            get { return SlotCount > 0; }
        }

        public bool IsAvailable
        {
            get { return Config != null; }
        }

        private static int SlotCount
        {
            get
            {
                UniversalPortConfig config = Config;
                return config == null || config.Modules == null ? 0 : config.Modules.Length;
            }
        }

        private static UPModuleConfig ModuleAt(int slot)
        {
            UniversalPortConfig config = Config;
            if (config == null || config.Modules == null || slot < 0 || slot >= config.Modules.Length)
            {
                return null;
            }
            UPModuleConfig module = config.Modules[slot];
            return module == null || module.ModuleID == EmptySlotModuleID || module.ModuleID == 0 ? null : module;
        }

        public bool IsNotEmptySlot(int slot)
        {
            return ModuleAt(slot) != null;
        }

        /// <summary>The first empty slot, or null when all hold modules.</summary>
        public int? GetEmptyModuleSlot()
        {
            for (int slot = 0; slot < SlotCount; slot++)
            {
                if (ModuleAt(slot) == null)
                {
                    return slot;
                }
            }
            return null;
        }

        protected override object GetRawValue(IndexedPropDescriptor propDesc, int index)
        {
            UPModuleConfig module = ModuleAt(index);
            if (module == null)
            {
                return null;
            }
            if (propDesc == pluginVenderIDProp)
            {
                return module.VendorID;
            }
            if (propDesc == pluginPhysicalIDProp)
            {
                return module.ModuleID;
            }
            if (propDesc == pluginRevisionProp)
            {
                return module.Revision;
            }
            if (propDesc == pluginCatalogIDProp)
            {
                return GetCatalogName(module.VendorID, module.ModuleID, module.Revision) ?? UniversalPortConfig.GetModuleNameString(module.ModuleID);
            }
            if (propDesc == pluginImageProp && IOModuleManager.Instance != null)
            {
                IIOModule ioModule = IOModuleManager.Instance.GetIOModule(module.VendorID, module.ModuleID, module.Revision);
                return ioModule == null ? null : ioModule.ModuleImage;
            }
            return null;
        }

        /// <summary>Whether the catalog module may go into the slot (replacing replacedModule).</summary>
        public bool AllowAddOrReplacePlugin(bool isReplace, IIOModule module, int slot, IIOModule replacedModule, out string message)
        {
            message = string.Empty;
            if (module == null || !module.UpModuleID.HasValue)
            {
                return false;
            }
            return AllowAddPlugin(module.VendorID, module.UpModuleID.Value, module.ModuleRevision, slot, module.CatalogName, out message);
        }

        /// <summary>
        /// Puts a catalog module into the slot (an occupied slot is replaced) and tells the views
        /// the slot's new catalog name.
        /// </summary>
        public void ChangeUPModuleByIOModule(IIOModule module, int slot)
        {
            if (module == null || !module.UpModuleID.HasValue)
            {
                return;
            }
            IUPModule upModule = SuperTDB.Instance.GetUPModule(module.VendorID, module.UpModuleID.Value, module.ModuleRevision);
            UPModuleConfig current = ModuleAt(slot);
            bool hadHsc = current != null && PPICDConstants.IsUPHSC(current.ModuleID);
            ChangeUPModuleInSlot(upModule, slot, hadHsc || PPICDConstants.IsUPHSC(module.UpModuleID.Value));
        }

        /// <summary>Puts the module into the slot (replacing) and tells the views the slot's new catalog name.</summary>
        public void ChangeUPModuleInSlot(IUPModule upModule, int slot, bool resetAxisPT)
        {
            ChangeUPModule(upModule, slot, true, resetAxisPT);
            RefreshPropValue(PluginCatalogIDProp, slot, this);
        }
    }

    public static class UPConfigPresenterExtensions
    {
        /// <summary>
        /// Whether the 2080-MOT-HSC in the 0-based slot has a feedback axis configured; message
        /// then tells the user that the axis goes with the module.
        /// </summary>
        public static bool ExistFBAxisNode(int slot, ref string message)
        {
            CIPFBMotion fbMotion = PresenterData.WorkingObject<CIPFBMotion>(SuperTDBConstants.GUID_CIPFBMotion);
            ushort axisSlot = 0;
            FBAxis axis = fbMotion == null ? null : fbMotion.ConfiguredFBAxis.FirstOrDefault(a => FBAxisHandler.SlotOf(a.LogicalAxisId, ref axisSlot) && axisSlot == slot + 1);
            if (axis == null)
            {
                return false;
            }
            message = string.Format("Deleting the plug-in in slot {0} also deletes the feedback axis {1}.", slot + 1, axis.Name); // no resource gives the text
            return true;
        }
    }

    /// <summary>The plug-in slot that a feedback axis counts from.</summary>
    public class FBAxisHandler
    {
        /// <summary>
        /// The 1-based slot of the HSC plug-in of a feedback axis: the n-th feedback axis id
        /// (from PPICDConstants.MinFeedbackAxisLogicalId) goes with the n-th 2080-MOT-HSC slot.
        /// No file gives the pairing; this order is chosen.
        /// </summary>
        internal static bool SlotOf(ushort axisLogicalId, ref ushort slot)
        {
            UniversalPortConfig config = PresenterData.WorkingObject<UniversalPortConfig>(SuperTDBConstants.GUID_UPConfig);
            if (config == null || config.Modules == null || !PPICDConstants.IsFeedbackAxis(axisLogicalId))
            {
                return false;
            }
            int n = axisLogicalId - PPICDConstants.MinFeedbackAxisLogicalId;
            for (int i = 0; i < config.Modules.Length; i++)
            {
                if (config.Modules[i] != null && PPICDConstants.IsUPHSC(config.Modules[i].ModuleID) && n-- == 0)
                {
                    slot = (ushort)(i + 1);
                    return true;
                }
            }
            return false;
        }

        public bool GetFBAxisSlot(ushort axisLogicalId, ref ushort slot)
        {
            return SlotOf(axisLogicalId, ref slot);
        }
    }
}
