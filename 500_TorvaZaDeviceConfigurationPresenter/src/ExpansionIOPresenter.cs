using SELDALOR.IOFramework;
using SELDALOR.UI.Framework;
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>
    /// The expansion I/O modules of the controller: which module stands in which slot, and the
    /// add/replace action, which goes to the working ExpansionIOConfig.
    /// </summary>
    public partial class ExpansionIOPresenter : PresenterBase
    {
        public static ExpansionIOPresenter Instance { get; } = new ExpansionIOPresenter();

        /// <summary>The catalog name of the module in a slot; the value's Index is the 0-based slot.</summary>
        public PropDescriptor<string> ExpansionIOCatalogIDProp { get; private set; }

        private ExpansionIOPresenter()
        {
            ExpansionIOCatalogIDProp = new PropDescriptor<string>(this) { ID = "ExpansionIOCatalogID" };
            SupportedProperties.Add(ExpansionIOCatalogIDProp);
        }

        private static ExpansionIOConfig Config
        {
            get { return PresenterData.WorkingObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig); }
        }

        /// <summary>The configuration data of a catalog module for a 1-based slot.</summary>
        public IDictionary<string, object> FormatExpasnionIOConfigData(IIOModule module, uint slot)
        {
            ExpansionIOConfig config = Config;
            return config == null ? null : config.FormatExpasnionIOConfigData(module, slot);
        }

        /// <summary>
        /// Whether the module may be put in the 0-based slot: the catalog must know it, the slot
        /// must take it and the controller must not already hold its maximum number. A replaced
        /// module (replacedModule) leaves the count first.
        /// </summary>
        public bool AllowAddOrReplaceExpansionIO(bool isReplace, ushort vendorID, ushort prodType, ushort prodCode, ushort revision,
            int index, IIOModule replacedModule, out string message)
        {
            message = string.Empty;
            if (Config == null || IOModuleManager.Instance == null)
            {
                return false;
            }
            if (isReplace && replacedModule != null && replacedModule.VendorID == vendorID
                && replacedModule.ProductType == prodType && replacedModule.ProductCode == prodCode)
            {
                return true;
            }
            return IOModuleManager.Instance.IsSupportedSlot(null, vendorID, prodType, prodCode, revision, (ushort)index, out message);
        }

        /// <summary>
        /// Puts the module described by data into slot id.Index (0-based). With isReplace the
        /// module standing there is deleted first. The views hear of it through ValueChanged.
        /// </summary>
        public void AddOrReplaceExpansionIO(IdentifiedValue id, object initiator, IDictionary<string, object> data, bool isReplace)
        {
            ExpansionIOConfig config = Config;
            if (config == null || data == null)
            {
                return;
            }
            uint slot = (uint)id.Index + 1;
            if (isReplace && config.FindModule(slot) != null)
            {
                config.DeleteExpansionIOModule(slot);
            }
            config.AddExpansionModule(data);
            PresenterData.Edited(config);
            ChangeValue(id, initiator);
        }
    }
}
