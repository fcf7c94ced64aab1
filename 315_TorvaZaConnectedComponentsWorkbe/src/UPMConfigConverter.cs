/*
 * Moves plug-in module configuration from a source controller's universal port config to the
 * destination during a controller change. Convert walks each source slot, and IsSkippedModule
 * drops empty, unknown, out-of-range or simulator-incompatible modules with warnings.
 * ConvertUPModule plugs each remaining module in through UPConfigPresenter, carries over its
 * Optional flag and runs the module's feature converter. A fallback covers an RTC module moving to
 * a Micro870 and an SD memory module on a Micro820, whose datalog and recipe setup is copied.
 * Finally, FB axes missing from the destination are reported.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using IIOModule = SELDALOR.IOFramework.IIOModule;
using IGenericIOModule = SELDALOR.IOFramework.IGenericIOModule;
using IOModuleManager = SELDALOR.IOFramework.IOModuleManager;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class UPMConfigConverter : FeatureConverterBase
    {
        /// <summary>
        /// Used only on the SD memory module path to copy datalog configuration; created once per
        /// converter instance.
        /// </summary>
        private readonly DatalogConverter datalogConverter;

        /// <summary>
        /// Used only on the SD memory module path to copy recipe configuration, after the datalog
        /// copy.
        /// </summary>
        private readonly RecipeConverter recipeConverter;

        public UPMConfigConverter()
        {
            this.datalogConverter = new DatalogConverter();
            this.recipeConverter = new RecipeConverter();
        }

        // Actually this convert class is not a normal feature converter.
        // it only works for UPM.
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig,
            ref ControllerConfiguration destConfig)
        {
            // Warnings from IsSkippedModule, AddUPModule and AddRemovedFBAxisOutputMessage go
            // straight into outputMsgs, while lists returned by per-module converters are appended
            // to it.
            outputMsgs.Clear();
            UniversalPortConfig srcUPM = srcConfig.GetConfigObject(SuperTDBConstants.GUID_UPConfig) as UniversalPortConfig;
            UniversalPortConfig destUPM = DeviceInfo.Instance.FindObject<UniversalPortConfig>(SuperTDBConstants.GUID_UPConfig);
            IOConfig srcIOConfig = srcConfig.GetConfigObject(SuperTDBConstants.GUID_IOConfig) as IOConfig;
            // If the source lacks either config, or the device has no universal port config, no
            // slot is processed, the FB axis check is skipped too, and the empty list is returned.
            if (srcUPM == null || destUPM == null || srcIOConfig == null)
            {
                return outputMsgs;
            }

            // The loop runs over the source's port count; slots beyond the destination's count are
            // rejected inside IsSkippedModule.
            for (ushort slotIndex = 0; slotIndex < srcUPM.NumberOfUniversalPort; slotIndex++)
            {
                // Looked up before the skip test and may be null; ConvertUPModule copies the
                // Optional flag only when both sides have a module.
                IOObjectUP srcIOObjectUP = srcIOConfig.FindModule(IOObjectStructureElement.eIOType.UP, slotIndex) as IOObjectUP;
                if (IsSkippedModule(srcUPM, destUPM, slotIndex))
                {
                    continue;
                }

                outputMsgs.AddRange(this.ConvertUPModule(srcUPM.Modules[slotIndex], slotIndex, srcConfig, ref destConfig, srcIOObjectUP));
            }

            this.AddRemovedFBAxisOutputMessage(srcConfig, destConfig);
            return outputMsgs;
        }

        /// <summary>
        /// Returns true when the slot must not be converted, adding a warning for every reason
        /// except a module ID of 0xFFFF. Checks run in this order: that module ID, a module
        /// IOModuleManager cannot resolve, a slot past the destination's port count, then a generic
        /// IO module on a simulator.
        /// </summary>
        private bool IsSkippedModule(UniversalPortConfig srcUP, UniversalPortConfig destUP, int moduleIndex)
        {
            UPModuleConfig srcModuleConfig = srcUP.Modules[moduleIndex];
            ushort moduleId = srcModuleConfig.ModuleID;
            if (moduleId == 0xFFFF)
            {
                return true;
            }

            string moduleName = srcModuleConfig.UPModule.Name;
            string vendorDescription;
            // A null result skips the slot; a warning is queued only if a non-blank vendor
            // description came back.
            IIOModule genericIOModule = IOModuleManager.Instance.GetIOModule(srcModuleConfig.VendorID, moduleId,
                srcModuleConfig.Revision, out vendorDescription);
            if (genericIOModule == null)
            {
                if (!string.IsNullOrWhiteSpace(vendorDescription))
                {
                    outputMsgs.Add(
                        new OutputMessage(
                            string.Format(PresentationAndUIRes.ControllerChangePlugInModuleGeneralDesWarningMessage,
                                (moduleIndex + 1), vendorDescription), MessageType.Warning));
                }
                return true;
            }

            // An unknown display name is replaced by the IO module's catalog name so later
            // warnings name the module; an empty catalog name keeps the unknown text.
            if (moduleName.Equals(PresentationAndUIRes.PresentationAndUIUnknownValue))
            {
                string ioModuleName = genericIOModule.CatalogName;
                if (!string.IsNullOrEmpty(ioModuleName))
                {
                    moduleName = ioModuleName;
                }
            }

            // Slot numbers in messages are one-based: with a destination of 2 ports, source index
            // 2 is skipped and reported as slot 3.
            if (moduleIndex >= destUP.NumberOfUniversalPort)
            {
                //Skip this module since its slot number is greater than the max slot number of curretn model cpu
                outputMsgs.Add(
                    new OutputMessage(
                        string.Format(PresentationAndUIRes.ControllerChangePlugInModuleFeatureDeleteModuleWarning,
                            moduleName,
                            moduleIndex + 1), MessageType.Warning));
                return true;
            }

            //Check controller status, if it is a simulator then skip adding generic IO in destination controller
            if (genericIOModule is IGenericIOModule && DeviceInfo.Instance.Controller.IsSimulator())
            {
                outputMsgs.Add(
                 new OutputMessage(
                     string.Format(PresentationAndUIRes.ControllerChangePlugInModuleNotSupportDeleteModuleWarning,
                         moduleName,
                         moduleIndex + 1), MessageType.Warning));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds one warning listing source FB axes whose names are absent from the destination
        /// motion config. Nothing is reported when the source has no motion object or axis list, or
        /// when the destination's motion object or axis list is null. Example: source axes A, B, C
        /// and destination axis A give "B, C", after TrimEnd strips the final comma and space.
        /// </summary>
        private void AddRemovedFBAxisOutputMessage(ControllerConfiguration srcConfig, ControllerConfiguration destConfig)
        {
            CIPFBMotion motionCfgOfSourceController = srcConfig.GetConfigObject(SuperTDBConstants.GUID_CIPFBMotion) as CIPFBMotion;
            CIPFBMotion newConfiguredFBAxis = destConfig.GetConfigObject(SuperTDBConstants.GUID_CIPFBMotion) as CIPFBMotion;
            if (motionCfgOfSourceController == null)
            {
                return;
            }
            if (motionCfgOfSourceController.ConfiguredFBAxis != null && newConfiguredFBAxis != null)
            {
                if (newConfiguredFBAxis.ConfiguredFBAxis == null)
                {
                    return;
                }

                string removedFBAxisInfo = string.Empty;
                foreach (FBAxis axis in motionCfgOfSourceController.ConfiguredFBAxis)
                {
                   if (!newConfiguredFBAxis.ConfiguredFBAxis.Exists(ax  => ax.Name == axis.Name))
                    {
                        removedFBAxisInfo += axis.Name + ", ";
                    }
                }
                if (!string.IsNullOrEmpty(removedFBAxisInfo))
                {
                    char[] trimChars = new[] {',', ' '};
                    outputMsgs.Add(
                        new OutputMessage(string.Format(
                            PresentationAndUIRes.ControllerChangeDeleteFBAxisWarningMessage,
                            removedFBAxisInfo.TrimEnd(trimChars)), MessageType.Warning));
                }
            }
        }

        /// <summary>
        /// Returns the module feature converter's messages when the module was plugged and a
        /// converter exists; in every other case the fallback's result is returned. Warnings from
        /// AddUPModule are already in outputMsgs.
        /// </summary>
        private List<OutputMessage> ConvertUPModule(UPModuleConfig upIOModule, int slot, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig, IOObjectUP srcIOObjectUP)
        {
            bool addSuccessfully = AddUPModule(upIOModule, slot);
            if (addSuccessfully)
            {
                //For universal port applications the io file, we would like to perserve the 'Optional' based on whats in the converted io file.
                IOObjectUP destIOObjectUP = DeviceInfo.Instance.FindObject<IOConfig>(
                            configObj =>
                                configObj.GetGuid() == SuperTDBConstants.GUID_IOConfig)
                                .FindModule(IOObjectStructureElement.eIOType.UP, slot) as IOObjectUP;

                if (destIOObjectUP !=null && srcIOObjectUP != null)
                {
                    destIOObjectUP.ConfigElement.IsOptionalModule = srcIOObjectUP.ConfigElement.IsOptionalModule;
                }

                // Get ControllFeature according featureId of the module
                ControllerFeature feature = ControllerFeatureManager.Instance.GetUPModuleFeature(GetFeatureId(upIOModule));
                if (feature != null)
                {
                    IFeatureConverter converter = FeatureConverterProvider.GetFeatureConverter(feature.FeatureConverterId);
                    if (converter != null)
                    {
                        return converter.Convert(feature, slot, srcConfig, ref destConfig);
                    }
                }
            }
            return ReplaceUpModuleInControllerChange(upIOModule, slot, srcConfig, ref destConfig);
        }

        /// <summary>
        /// Tries the RTC conversion and then the SD memory module copy, returning the first
        /// non-empty message list. Each helper checks its own catalog number, so at most one of
        /// them does work for a given module. Modules matching neither get an empty list.
        /// </summary>
        private List<OutputMessage> ReplaceUpModuleInControllerChange(UPModuleConfig upIoModule, int slot, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            if (srcConfig == null || destConfig == null)
            {
                return new List<OutputMessage>();
            }
            string featureId = GetFeatureId(upIoModule);
            List<OutputMessage> messages = ConvertRtcToRtc2(slot, srcConfig, ref destConfig, featureId);
            if (messages.Any())
            {
                return messages;
            }
            messages = KeepSdCardModuleDatalogRecipeConfiguration(srcConfig, ref destConfig, featureId);
            if (messages.Any())
            {
                return messages;
            }
            return new List<OutputMessage>();
        }
        private List<OutputMessage> KeepSdCardModuleDatalogRecipeConfiguration(ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig, string featureId)
        {
            // The catalog number is matched without regard to case, and copying only happens when
            // the current device is a Micro820; other controllers get an empty list.
            if (srcConfig == null || destConfig == null || !featureId.Equals("2080-SDMEMRTC-SC", StringComparison.OrdinalIgnoreCase))
            {
                return new List<OutputMessage>();
            }
            List<OutputMessage> messages = new List<OutputMessage>();

            if (DeviceInfo.Instance.Controller.IsMicro820())
            {
                // Datalog messages are merged before recipe messages.
                List<OutputMessage> datalogMessages = this.datalogConverter.CopyDatalogConfigurationToDestinationController(srcConfig, ref destConfig);
                if (datalogMessages.Any())
                {
                    messages.AddRange(datalogMessages);
                }

                List<OutputMessage> recipeMessages = this.recipeConverter.CopyRecipeConfigurationToDestinationController(srcConfig, ref destConfig);
                if (recipeMessages.Any())
                {
                    messages.AddRange(recipeMessages);
                }
            }

            return messages;
        }
        private List<OutputMessage> ConvertRtcToRtc2(int slot, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig, string featureId)
        {
            // Only this RTC module, moving from a Micro830 or Micro850 source to a Micro870
            // destination, is handed to its feature converter. Both catalog numbers come from the
            // configs' TDB info, not from the current device.
            if (srcConfig == null || destConfig == null || !featureId.Equals("2080-MEMBAK-RTC", StringComparison.OrdinalIgnoreCase))
            {
                return new List<OutputMessage>();
            }
            string srcCatalogNumber = srcConfig.TDBInfo.CustomFields.CatalogID;
            string destCatalogNumber = destConfig.TDBInfo.CustomFields.CatalogID;
            if ((SuperTDB.IsMicro830Controller(srcCatalogNumber) ||
                    SuperTDB.IsMicro850Controller(srcCatalogNumber)) &&
                    SuperTDB.IsMicro870Controller(destCatalogNumber))
            {
                ControllerFeature feature = ControllerFeatureManager.Instance.GetUPModuleFeature(featureId);
                if (feature != null)
                {
                    IFeatureConverter converter = FeatureConverterProvider.GetFeatureConverter(feature.FeatureConverterId);
                    if(converter != null)
                    {
                        return converter.Convert(feature, slot, srcConfig, ref destConfig);
                    }
                }
            }
            return new List<OutputMessage>();
        }

        /// <summary>
        /// Supported universal port modules are identified by their module name, other UPIO modules
        /// share the fixed id UPIOModule, and anything else gets an empty string, as does a null
        /// module.
        /// </summary>
        private string GetFeatureId(UPModuleConfig upIOModule)
        {
            if (upIOModule == null)
            {
                return String.Empty;
            }
            string featureId = String.Empty;
            if (SuperTDB.Instance.IsSupportedUPM(upIOModule.VendorID, upIOModule.ModuleID, upIOModule.Revision))
            {
                featureId = upIOModule.UPModule.Name;
            }
            else if (PPICDConstants.IsUPIO(upIOModule.ModuleID))
            {
                featureId = "UPIOModule";
            }
            return featureId;
        }

        /// <summary>
        /// Plugs the module into the given zero-based slot when UPConfigPresenter allows it and
        /// returns true; otherwise queues a warning and returns false. When AllowAddPlugin gives no
        /// reason text, the warning names the catalog name and one-based slot; when it gives a
        /// reason, the warning quotes that text instead.
        /// </summary>
        private bool AddUPModule(UPModuleConfig upIOModule, int slot)
        {
            if (upIOModule == null)
            {
                return false;
            }

            bool didPlugin = false;

            string catalogName = UPConfigPresenter.Instance.GetCatalogName(upIOModule.VendorID, upIOModule.ModuleID, upIOModule.Revision);
            string message;
            bool pluginOK = UPConfigPresenter.Instance.AllowAddPlugin(upIOModule.VendorID, upIOModule.ModuleID, upIOModule.Revision, slot, catalogName, out message);
            if (pluginOK) // One plugged module
            {
                UPConfigPresenter.Instance.ChangeUPModule(upIOModule.UPModule, slot, false, true);
                didPlugin = true;
            }
            else if (string.IsNullOrWhiteSpace(message))
            {
                outputMsgs.Add(
                    new OutputMessage(
                        string.Format(PresentationAndUIRes.ControllerChangePlugInModuleNotSupportDeleteModuleWarning,
                            catalogName,
                            slot + 1), MessageType.Warning));
            }
            else
            {
                outputMsgs.Add(
                    new OutputMessage(
                        string.Format(PresentationAndUIRes.ControllerChangePlugInModuleGeneralDesWarningMessage, slot + 1, message), MessageType.Warning));
            }

            return didPlugin;
        }
    }
}
