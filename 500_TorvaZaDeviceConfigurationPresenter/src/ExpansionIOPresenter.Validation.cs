using System.Linq;
using SELDALOR.IOFramework;
using SELDALOR.Micro800.Globalization;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>
    /// The expansion I/O rules that the page shows and the build reports: slot count, power
    /// supplies and each module's data. Slot indexes are 0-based (slot 1 is index 0).
    /// </summary>
    public partial class ExpansionIOPresenter
    {
        /// <summary>Modules that the controller, or one expansion power supply, feeds (no file gives it).</summary>
        private const int ModulesPerSupply = 4;

        /// <summary>Expansion power supplies allowed on the bus (no file gives it).</summary>
        private const int MaxPowerSupplies = 1;

        /// <summary>The text of an empty slot.</summary>
        public string EmptyStr
        {
            get { return string.Empty; }
        }

        /// <summary>The catalog name of the module in the 0-based slot, or defaultValue for an empty slot.</summary>
        public T GetValue<T>(PropDescriptor<T> propDesc, int index, T defaultValue)
        {
            string catalogId = (object)propDesc == ExpansionIOCatalogIDProp ? GetExpansionIOCatalogID(index) : null;
            return catalogId == null ? defaultValue : (T)(object)catalogId;
        }

        /// <summary>Whether the catalog lets the module in the slot (catalogId names it) be marked optional.</summary>
        public bool IsOptionalFeatureSupported(string catalogId, int slotIndex)
        {
            IIOModule catalog = Catalog(ModuleAt(slotIndex));
            return catalog != null && catalog.IsOptionalModule;
        }

        /// <summary>No module may stand in a slot beyond the controller's expansion slots (NumNEO).</summary>
        public bool VerifyDigitalIONumber(out string message, out int slotId)
        {
            message = string.Empty;
            slotId = 0;
            ExpansionIOConfig config = Config;
            IOObject beyond = config == null ? null
                : config.ExpansionIOConfigs.Where(m => m != null && m.GetSlotID() > SuperTDB.Instance.NumNEO).OrderBy(m => m.GetSlotID()).FirstOrDefault();
            if (beyond == null)
            {
                return true;
            }
            slotId = beyond.GetSlotID();
            message = PresentationAndUIRes.DeviceInfoExpansionIOExceedMessage ?? "I/O number is not supported on the device.";
            return false;
        }

        /// <summary>A power supply cannot stand in slot 1: the controller feeds the first modules itself.</summary>
        public bool ValidateExpansionForFirstSlot(int slotIndex, out string message)
        {
            message = string.Empty;
            if (slotIndex == 0 && ModuleAt(slotIndex) is PowerSupplyObjectExpansion)
            {
                message = "An expansion power supply cannot be in slot 1.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when the module stands more than ModulesPerSupply modules after the controller or
        /// the last power supply to its left, so it needs a power supply before it.
        /// </summary>
        public bool NeedPowerSupply(int slotIndex, out string message)
        {
            message = string.Empty;
            IOObjectExpansion module = ModuleAt(slotIndex);
            if (module == null || module is PowerSupplyObjectExpansion)
            {
                return false;
            }
            int fed = 0;
            foreach (IOObject left in Config.ExpansionIOConfigs.Where(m => m != null && m.GetSlotID() <= slotIndex + 1).OrderBy(m => m.GetSlotID()))
            {
                fed = left is PowerSupplyObjectExpansion ? 0 : fed + 1;
            }
            if (fed <= ModulesPerSupply)
            {
                return false;
            }
            message = PresentationAndUIRes.ExpansionIOPresenterNeedPowerSupplyToolTip
                ?? string.Format("Slot {0}: the module needs an expansion power supply before it (one supply feeds {1} modules).", slotIndex + 1, ModulesPerSupply);
            return true;
        }

        /// <summary>The module's configuration data must be valid and at most 255 words.</summary>
        public bool ValidateExpansionModuleConfigData(int slotIndex, out string message)
        {
            message = string.Empty;
            IOObjectExpansion module = ModuleAt(slotIndex);
            if (module == null || module.DataElement == null)
            {
                return true;
            }
            if (module.DataElement.IsInvalidConfigData)
            {
                message = module.DataElement.InvalidConfigDataString ?? "Invalid Expansion I/O configuration.";
                return false;
            }
            if (module.DataElement.Data != null && (module.DataElement.Data.Length + 1) / 2 > PPICDConstants.ExpansionModuleMaximumnConfigWords)
            {
                message = PresentationAndUIRes.ExpansionConfigDataCannotExceed255WordsMsessage ?? "Expansion module configuration data cannot exceed 255 words.";
                return false;
            }
            return true;
        }

        /// <summary>At most MaxPowerSupplies power supplies: the one in the slot must not be past that count.</summary>
        public bool ValidatePowerSupplyCount(int slotIndex, out string message)
        {
            message = string.Empty;
            if (!(ModuleAt(slotIndex) is PowerSupplyObjectExpansion)
                || ExpansionIOUtility.GetPowerSupplyCountBeforeTargetSlotId(Config, slotIndex) < MaxPowerSupplies)
            {
                return true;
            }
            message = string.Format("Slot {0}: at most {1} expansion power supply is allowed.", slotIndex + 1, MaxPowerSupplies);
            return false;
        }

        /// <summary>The module's configured input channels must be the catalog module's.</summary>
        public bool ValidateExpansionInputValue(int slotIndex, out string message)
        {
            IOObjectExpansion module = ModuleAt(slotIndex);
            IIOModule catalog = Catalog(module);
            bool valid = catalog == null || module.ConfigElement.NumberOfInputChannels == catalog.NumOfInputs;
            message = valid ? string.Empty : PresentationAndUIRes.ExpansionIOPresenterValidateExpansionInputValueMessage
                ?? string.Format("Slot {0}: {1} input channels are configured, the module has {2}.", slotIndex + 1, module.ConfigElement.NumberOfInputChannels, catalog.NumOfInputs);
            return valid;
        }

        /// <summary>The module's configured output channels must be the catalog module's.</summary>
        public bool ValidateExpansionOutputValue(int slotIndex, out string message)
        {
            IOObjectExpansion module = ModuleAt(slotIndex);
            IIOModule catalog = Catalog(module);
            bool valid = catalog == null || module.ConfigElement.NumberOfOutputChannels == catalog.NumOfOutputs;
            message = valid ? string.Empty : PresentationAndUIRes.ExpansionIOPresenterValidateExpansionOutputValueMessage
                ?? string.Format("Slot {0}: {1} output channels are configured, the module has {2}.", slotIndex + 1, module.ConfigElement.NumberOfOutputChannels, catalog.NumOfOutputs);
            return valid;
        }

        /// <summary>
        /// The I/O modules (power supplies not counted) must not outnumber the controller's
        /// expansion slots (NumNEO); errorSlot is the 1-based slot of the first module too many.
        /// </summary>
        public bool ValidateExpansionTotalValue(out string message, out int errorSlot)
        {
            message = string.Empty;
            errorSlot = 0;
            ExpansionIOConfig config = Config;
            if (config == null)
            {
                return true;
            }
            IOObject tooMany = config.ExpansionIOConfigs.Where(m => m != null && !(m is PowerSupplyObjectExpansion))
                .OrderBy(m => m.GetSlotID()).Skip(SuperTDB.Instance.NumNEO).FirstOrDefault();
            if (tooMany == null)
            {
                return true;
            }
            errorSlot = tooMany.GetSlotID();
            message = PresentationAndUIRes.ExpansionIOPresenterValidateExpansionTotalValueMessage
                ?? string.Format("More than {0} expansion I/O modules are configured.", SuperTDB.Instance.NumNEO);
            return false;
        }

        private static IIOModule Catalog(IOObjectExpansion module)
        {
            if (module == null || module.ConfigElement == null || IOModuleManager.Instance == null)
            {
                return null;
            }
            ExpansionIOConfigElement c = module.ConfigElement;
            return IOModuleManager.Instance.GetIOModule(null, c.VendorID, c.ProductType, c.ProductCode, c.SeriesRev);
        }
    }
}
