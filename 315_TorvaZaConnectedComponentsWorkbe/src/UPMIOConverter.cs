/*
 * Carries the UP I/O module at one slot from the source configuration into the working I/O
 * configuration held by ControllerChangeHelper. The method looks up the source I/O configuration,
 * finds the module, fetches the working destination configuration and adds the module to it. It
 * returns the empty message list on every path, including every early exit.
 */
using System;
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class UPMIOConverter : FeatureConverterBase
    {
        public UPMIOConverter()
        {
        }

        public override List<OutputMessage> Convert(ControllerFeature feature, int slotIndex, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            this.outputMsgs.Clear();

            IOConfig srcIOConfig = srcConfig.GetConfigObject(SuperTDBConstants.GUID_IOConfig) as IOConfig;
            // A missing source I/O configuration or module ends the conversion silently, with no
            // message added.
            if (srcIOConfig == null)
            {
                return this.outputMsgs;
            }
            IOObjectUP ioObjectUP = srcIOConfig.FindModule(IOObjectStructureElement.eIOType.UP, slotIndex) as IOObjectUP;
            if (ioObjectUP == null)
            {
                return this.outputMsgs;
            }

            // The target is the helper's working configuration object, not the destConfig
            // parameter, which this method never touches.
            IOConfig destIOConfig = ControllerChangeHelper.GetWorkingConfigObject(SuperTDBConstants.GUID_IOConfig) as IOConfig;
            if (destIOConfig == null)
            {
                return this.outputMsgs;
            }
            destIOConfig.AddUPModule(ioObjectUP);
            
            return this.outputMsgs;
        }
    }
}
