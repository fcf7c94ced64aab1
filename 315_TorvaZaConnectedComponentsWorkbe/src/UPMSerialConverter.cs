/*
 * Converts the serial port of the UP module in one slot by mapping the slot to a communication
 * channel ID. The inherited InternalSerialPortConverter then does the conversion.
 */
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class UPMSerialConverter : SerialPortConverter
    {
        public UPMSerialConverter()
        {
        }        

        public override List<OutputMessage> Convert(ControllerFeature feature, int slotIndex, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            this.outputMsgs.Clear();
            // Channels for universal slots are numbered upward from COMMSChannelID_UNIV_SLOT_MIN:
            // slot 0 gives that minimum, and slot 2 gives the minimum plus 2.
            ushort srcchannelID = (ushort)(PPICDConstants.COMMSChannelID_UNIV_SLOT_MIN + slotIndex);

            InternalSerialPortConverter(feature, srcchannelID, srcConfig, destConfig);  // Convert Serial Port in UPM (slotIndex)
                                        
            return this.outputMsgs;
        }

    }
}
