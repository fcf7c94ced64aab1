/*
 * Carries expansion I/O modules from a source controller configuration into the working
 * configuration during a controller change, and collects warnings in the shared outputMsgs list.
 * Convert walks each source slot and runs the skip checks in IsSlotSkipped. For each kept slot,
 * AppendExpansionModule maps the physical slot to a target slot, adds the module through the
 * ExpansionIOPresenter singleton, and then copies the data, I/O size, optional flag and scan-skip
 * settings onto the new destination module. Modules with no catalog match are copied as raw config
 * data instead. Writes go to the configuration found through DeviceInfo; destConfig only supplies
 * the target catalog ID and major revision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using SELDALOR.IOFramework;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using SELDALOR.UI.Framework;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class ExpansionIOConverter : FeatureConverterBase
    {
        /// <summary>
        /// Returns an empty list early when either the source or the current device
        /// (SuperTDB.Instance) has no expansion slots, or when either expansion config object is
        /// missing; otherwise the result is the list of warnings gathered on the way.
        /// </summary>
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            outputMsgs.Clear();
            if (srcConfig.TDBInfo.NumNEO == 0 || SuperTDB.Instance.NumNEO == 0)
            {
                return outputMsgs;
            }

            var exp = srcConfig.GetConfigObject(SuperTDBConstants.GUID_ExpansionIOConfig) as ExpansionIOConfig;
            var expIOConfig = DeviceInfo.Instance.FindObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig);
            if (exp == null || expIOConfig == null)
            {
                return outputMsgs;
            }

            // Slots are 1-based physical ids, so a source with NumNEO 4 visits slots 1 to 4.
            for (int i = 1; i <= srcConfig.TDBInfo.NumNEO; i++)
            {
                var expansionIO = exp.FindModule((uint)i) as IOObjectExpansion;
                // IsSlotSkipped looks up the same module again and can add warnings or copy an
                // unknown module as a side effect, so it only runs when a module exists in that
                // slot.
                if (expansionIO != null && !IsSlotSkipped(exp, expIOConfig, i))
                {
                    AppendExpansionModule(exp, expIOConfig, i, srcConfig.TDBInfo.CustomFields.CatalogID, srcConfig.TDBInfo.FWOSRevision.MajorRev,
                        destConfig.TDBInfo.CustomFields.CatalogID, destConfig.TDBInfo.FWOSRevision.MajorRev);
                }
            }

            // Scan priority is recomputed only when moving from a non-Micro870 source to a
            // Micro870 target; for 870 to 870, AppendExpansionModule copies CustomScanPriority
            // instead.
            if (!SuperTDB.IsMicro870Controller(srcConfig.TDBInfo.CustomFields.CatalogID) && SuperTDB.IsMicro870Controller(destConfig.TDBInfo.CustomFields.CatalogID))
            {
                expIOConfig.CalculateModuleScanPriority();
            }

            return outputMsgs;
        }

        /// <summary>
        /// Looks up the catalog module that matches the source module's vendor, product type,
        /// product code and series revision through the registered module keeper service. Returns
        /// null when that service is not registered or when no catalog entry has that revision.
        /// </summary>
        private static IIOModule GetIOModule(IOObjectExpansion exp)
        {
            ushort vendorId = exp.ConfigElement.VendorID;
            ushort productType = exp.ConfigElement.ProductType;
            ushort productCode = exp.ConfigElement.ProductCode;
            ushort moduleRevision = exp.ConfigElement.SeriesRev;
            IModuleKeeper moduleKeeper = CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_IOModuleKeeper) as IModuleKeeper;
            if (moduleKeeper != null)
            {
                IIOModule module = moduleKeeper.IOModuleMgr.GetIOModules(null, vendorId, productType, productCode)
                    .FirstOrDefault(i => i.ModuleRevision == moduleRevision);
                return module;
            }

            return null;
        }

        /// <summary>
        /// slot is 1-based but the presenter index is 0-based, so slot 3 becomes Index 2. The
        /// presenter is asked whether the add is allowed first; on refusal a warning with the
        /// catalog name and slot is recorded and false tells the caller to leave the destination
        /// module alone.
        /// </summary>
        private bool AddExpansionIO(IIOModule module, int slot)
        {
            bool isSucceed = false;
            IdentifiedValue id = ExpansionIOPresenter.Instance.ExpansionIOCatalogIDProp.GetValueFromString(module.CatalogName);
            id.Index = slot - 1;
            IDictionary<string, object> data = ExpansionIOPresenter.Instance.FormatExpasnionIOConfigData(module, (uint)slot);
            String msg;
            if (ExpansionIOPresenter.Instance.AllowAddOrReplaceExpansionIO(false, module.VendorID, module.ProductType, module.ProductCode, module.ModuleRevision, id.Index, null, out msg))
            {
                ExpansionIOPresenter.Instance.AddOrReplaceExpansionIO(id, this, data, false);
                isSucceed = true;
            }
            else
            {
                outputMsgs.Add(new OutputMessage(string.Format(PresentationAndUIRes.ControllerChangeExpansionIOFeatureModuleNotSupportWarning, module.CatalogName, slot), MessageType.Warning));
            }

            return isSucceed;
        }

        #region Delete skip

        /// <summary>
        /// The checks run in this order, and true means the slot is not appended. The simulator
        /// check comes before the null-module check, so on a simulator an unknown module is warned
        /// about and dropped rather than copied raw.
        /// </summary>
        private bool IsSlotSkipped(ExpansionIOConfig src, ExpansionIOConfig des, int physicalSlotId)
        {
            if (src == null || des == null)
            {
                return true;
            }

            var sourceExpansion = src.FindModule((uint)physicalSlotId) as IOObjectExpansion;
            IIOModule module = null;
            if (sourceExpansion == null)
            {
                return true;
            }

            module = ExpansionIOConverter.GetIOModule(sourceExpansion);
            if (this.IsSkippedForSimulator(module, physicalSlotId))
            {
                return true;
            }

            // An unrecognised module is still carried over by copying its raw config data, then
            // reported as skipped so AppendExpansionModule does not try to add it through the
            // presenter.
            if (module == null)
            {
                this.AddUnknowModule(des, sourceExpansion);
                return true;
            }

            if (this.IsSkippedForPowerSupply(module, physicalSlotId))
            {
                return true;
            }

            if (this.IsNoMatchOfSlotNum(src, module, physicalSlotId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing if either argument is null; otherwise adds the source module's config data
        /// to the destination config as is.
        /// </summary>
        private void AddUnknowModule(ExpansionIOConfig des, IOObjectExpansion srcExp)
        {
            if (des == null || srcExp == null)
            {
                return;
            }

            var moduleConfigData = srcExp.GetConfigData();
            des.AddExpansionModule(moduleConfigData);
        }

        /// <summary>
        /// Only applies when the current controller is a simulator; then a null or generic module
        /// is dropped with a warning, and the resource text for an unknown module stands in for a
        /// missing catalog name.
        /// </summary>
        private bool IsSkippedForSimulator(IIOModule module, int physicalSlotId)
        {
            if (!DeviceInfo.Instance.Controller.IsSimulator())
            {
                return false;
            }

            if (module == null || module is IGenericIOModule)
            {
                string catalogId = module == null ? PresentationAndUIRes.CatalogMgrUnknownModule : module.CatalogName;
                outputMsgs.Add(new OutputMessage(string.Format(PresentationAndUIRes.ControllerChangeExpansionIONotSupportDeleteModuleWarning, catalogId, physicalSlotId), MessageType.Warning));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Expansion power supplies are dropped with a warning unless the current controller is a
        /// Micro870; a null module is never skipped here.
        /// </summary>
        private bool IsSkippedForPowerSupply(IIOModule module, int physicalSlotId)
        {
            if (module == null)
            {
                return false;
            }

            if (DeviceInfo.Instance.Controller.IsMicro870())
            {
                return false;
            }

            if (ExpansionIOUtility.IsExpansionPowerSupply(module.ProductType))
            {
                outputMsgs.Add(new OutputMessage(string.Format(PresentationAndUIRes.ControllerChangeExpansionIONotSupportDeleteModuleWarning, module.CatalogName, physicalSlotId), MessageType.Warning));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Skips when the mapped target slot is beyond the current device's slot count, e.g. target
        /// slot 5 on a device with NumNEO 4 gives a warning and a skip.
        /// </summary>
        private bool IsNoMatchOfSlotNum(ExpansionIOConfig src, IIOModule module, int physicalSlotId)
        {
            if (src == null || module == null)
            {
                return false;
            }

            int targetSlotId = this.GetTargetSlotId(src, physicalSlotId);
            if (targetSlotId > SuperTDB.Instance.NumNEO)
            {
                outputMsgs.Add(new OutputMessage(string.Format(PresentationAndUIRes.ControllerChangeExpansionIOFeatureDeleteModuleWarning, module.CatalogName, physicalSlotId), MessageType.Warning));
                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// CustomScanPriority and IsSyncInitial are copied only for 870 to 870, and are reassigned
        /// on every kept slot. The module is then added at its target slot; if the add fails,
        /// nothing else is copied for that slot.
        /// </summary>
        private void AppendExpansionModule(ExpansionIOConfig src, ExpansionIOConfig dest, int physicalSlotId, string srcCatalogId, ushort srcMajorRev, string destCatalogId, ushort destMajorRev)
        {
            if (src != null && dest != null)
            {
                if (SuperTDB.IsMicro870Controller(srcCatalogId) && SuperTDB.IsMicro870Controller(destCatalogId))
                {
                    dest.CustomScanPriority = src.CustomScanPriority;
                    dest.IsSyncInitial = src.IsSyncInitial;
                }

                var expansion = src.FindModule((uint)physicalSlotId) as IOObjectExpansion;
                if (expansion != null)
                {
                    int targetSlotId = this.GetTargetSlotId(src, physicalSlotId);
                    IIOModule module = ExpansionIOConverter.GetIOModule(expansion);
                    bool addSuc = this.AddExpansionIO(module, targetSlotId);
                    if (addSuc)
                    {
                        // Looked up by target slot because the presenter placed the new module
                        // there, which can differ from the physical slot.
                        var destExpansion = dest.FindModule((uint)targetSlotId) as IOObjectExpansion;
                        if (destExpansion != null)
                        {
                            // Overwrites the defaults the presenter gave the new module with the
                            // source module's data element, I/O size and optional flag.
                            destExpansion.SetDataElement(expansion.DataElement);
                            destExpansion.ConfigElement.SizeOfIOData = expansion.ConfigElement.SizeOfIOData;
                            destExpansion.ConfigElement.IsOptionalModule = expansion.ConfigElement.IsOptionalModule;
                            ConvertSkipCounterConfig(expansion, destExpansion, srcCatalogId, srcMajorRev, destCatalogId, destMajorRev);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Four cases by skip-counter support. If both controllers support it, ScanInit and
        /// ScanInterval are copied. If only the source does, both are zeroed. If only the
        /// destination does, only ScanInterval is zeroed and ScanInit keeps the value the presenter
        /// set. If neither does, nothing changes.
        /// </summary>
        private void ConvertSkipCounterConfig(IOObjectExpansion sourceExpansion, IOObjectExpansion targetExpansion, string srcCatalogId, ushort srcMajorRev, string destCatalogId, ushort destMajorRev)
        {
            if (SuperTDB.ControllerSupportsSkipCounter(srcCatalogId, srcMajorRev) && SuperTDB.ControllerSupportsSkipCounter(destCatalogId, destMajorRev))
            {
                targetExpansion.ConfigElement.ScanInit = sourceExpansion.ConfigElement.ScanInit;
                targetExpansion.ConfigElement.ScanInterval = sourceExpansion.ConfigElement.ScanInterval;
                return;
            }

            if (SuperTDB.ControllerSupportsSkipCounter(srcCatalogId, srcMajorRev) && !SuperTDB.ControllerSupportsSkipCounter(destCatalogId, destMajorRev))
            {
                targetExpansion.ConfigElement.ScanInit = 0;
                targetExpansion.ConfigElement.ScanInterval = 0;
                return;
            }

            if (!SuperTDB.ControllerSupportsSkipCounter(srcCatalogId, srcMajorRev) && SuperTDB.ControllerSupportsSkipCounter(destCatalogId, destMajorRev))
            {
                targetExpansion.ConfigElement.ScanInterval = 0;
            }
        }

        /// <summary>
        /// Decided by the current device, not the source catalog: on Micro870 the physical slot is
        /// used as is. Otherwise it is turned into a 0-based index, mapped to a logical index, and
        /// turned back to 1-based; e.g. physical 3 becomes index 2, and a logical index of 1 gives
        /// target slot 2.
        /// </summary>
        private int GetTargetSlotId(ExpansionIOConfig src, int physicalSlotId)
        {
            int targetSlotId;
            if (DeviceInfo.Instance.Controller.IsMicro870())
            {
                targetSlotId = physicalSlotId;
            }
            else
            {
                targetSlotId = ExpansionIOUtility.GetExpansionIOLogicalSlotIndex(src, physicalSlotId - 1) + 1;
            }

            return targetSlotId;
        }
    }
}
