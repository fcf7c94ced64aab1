using SELDALOR.IOFramework;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>
    /// The plug-in (universal port) modules of the controller, over the working UniversalPortConfig.
    /// Slots are 0-based.
    /// </summary>
    public partial class UPConfigPresenter : PresenterBase
    {
        public static UPConfigPresenter Instance { get; } = new UPConfigPresenter();

        private const ushort EmptySlotModuleID = 0xFFFF;

        private UPConfigPresenter()
        {
        }

        private static UniversalPortConfig Config
        {
            get { return PresenterData.WorkingObject<UniversalPortConfig>(SuperTDBConstants.GUID_UPConfig); }
        }

        /// <summary>The catalog name of a plug-in module, or null when the catalog does not know it.</summary>
        public string GetCatalogName(ushort vendorID, ushort moduleID, ushort revision)
        {
            return IOModuleManager.Instance == null ? null : IOModuleManager.Instance.GetIOModuleName(moduleID, vendorID, revision);
        }

        /// <summary>
        /// Whether the plug-in module may go into the slot; message tells why not (empty when the
        /// catalog has no such module).
        /// </summary>
        public bool AllowAddPlugin(ushort vendorID, ushort moduleID, ushort revision, int slot, string catalogName, out string message)
        {
            message = string.Empty;
            if (Config == null || IOModuleManager.Instance == null || string.IsNullOrEmpty(catalogName))
            {
                return false;
            }
            return IOModuleManager.Instance.IsSupportedSlot(moduleID, vendorID, 0, 0, revision, (ushort)slot, out message);
        }

        /// <summary>
        /// Puts the module into the slot. A module already there stays unless overwrite is set.
        /// With resetAxisPT the motion view reloads, as axes may have used the old module.
        /// </summary>
        public void ChangeUPModule(IUPModule module, int slot, bool overwrite, bool resetAxisPT)
        {
            UniversalPortConfig config = Config;
            if (config == null || (module == null && !overwrite))
            {
                return;
            }
            if (module == null)
            {
                // The editor deletes a plug-in by changing its slot to no module.
                config.RemoveUPModule(slot, true);
                PresenterData.Edited(config);
                ChangeValue(new IdentifiedValue(PluginCatalogIDProp, slot, string.Empty), this); // the views show the slot empty
                return;
            }
            UPModuleConfig current = config.Modules[slot];
            bool occupied = current != null && current.ModuleID != EmptySlotModuleID && current.ModuleID != 0;
            if (occupied && !overwrite)
            {
                return;
            }
            config.AddUPModule(slot, module, true);
            PresenterData.Edited(config);
            if (resetAxisPT)
            {
                MotionConfigPresenter.Instance.ReloadMotionNode();
            }
        }
    }
}
