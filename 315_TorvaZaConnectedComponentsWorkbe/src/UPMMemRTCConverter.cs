/*
 * Converts the UP module in one slot when moving from a Micro830 or Micro850 controller to a
 * Micro870. In that case it resolves a replacement module from IOModuleManager, swaps it in
 * through UPConfigPresenter, copies the feature's CIP objects from the source configuration and
 * adds a warning. For any other controller pair, or when the source UP configuration or slot
 * module is missing, it falls back to the base class's Convert overload without slotIndex.
 */
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.IOFramework;
using SELDALOR.Micro800.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class UPMMemRTCConverter : FeatureConverterBase
    {
        /// <summary>
        /// Module ID passed to IOModuleManager.GetUPIOModules to look up the replacement module.
        /// </summary>
        private const int MemRtc2ModuleId = 4;

        public override List<OutputMessage> Convert(ControllerFeature feature, int slotIndex, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            this.outputMsgs.Clear();
            // Both configurations are read for catalog IDs, so a null one returns the empty list
            // before any lookup.
            if (srcConfig == null || destConfig == null)
            {
                return this.outputMsgs;
            }

            string srcCatalogId = srcConfig.TDBInfo.CustomFields.CatalogID;
            string destCatalogId = destConfig.TDBInfo.CustomFields.CatalogID;
            // from micro830/850 UPM(MemoryRTC) to micro870
            if ((SuperTDB.IsMicro830Controller(srcCatalogId) || SuperTDB.IsMicro850Controller(srcCatalogId)) && (SuperTDB.IsMicro870Controller(destCatalogId)))
            {
                UniversalPortConfig srcUPConfig = srcConfig.GetConfigObject(SuperTDBConstants.GUID_UPConfig) as UniversalPortConfig;
                if (srcUPConfig != null)
                {
                    // slotIndex selects the module entry directly; a null entry skips the swap and
                    // reaches the base conversion.
                    UPModuleConfig upm = srcUPConfig.Modules[slotIndex];
                    if (upm != null)
                    {
                        // Uses the first module returned for MemRtc2ModuleId with the source
                        // module's vendor ID, formatted into a UPModule.
                        UPModule upModule = (UPModule)TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.UPModuleConfig.FormatUPModule(IOModuleManager.Instance.GetUPIOModules(MemRtc2ModuleId, upm.VendorID)[0]);
                        // The swap goes through the presenter singleton, acting on the slot that
                        // was read from the source.
                        UPConfigPresenter.Instance.ChangeUPModule(upModule, slotIndex, true, true);
                        // deep copy cip object from the old configuration
                        CopyCipObject(feature, srcConfig, destConfig);
                        // output warning information to OutputWindow
                        outputMsgs.Add(new OutputMessage(String.Format(PresentationAndUIRes.ControllerChangeWarningReplaceRtcWithRtc2), MessageType.Warning));
                        // Returning here keeps the base conversion from also running for this
                        // feature.
                        return this.outputMsgs;
                    }
                }
            }
            return base.Convert(feature, srcConfig, ref destConfig);
        }
    }
}
