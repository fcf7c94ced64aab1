/*
 * Carries the HSC instruction CIP object from the source configuration to the destination, found
 * by a fixed GUID rather than the feature's GUID list. If the source has no such object, or the
 * first object with that GUID is not an HSCInstructionsCIP, nothing is added. No messages are ever
 * produced, so the returned list is always empty.
 */
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class HSCInstructionConverter : FeatureConverterBase
    {
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            outputMsgs.Clear();

            HSCInstructionsCIP srcHSCInstructionCIP = srcConfig.CIPObjects.FirstOrDefault(obj => obj.GetGuid() == SuperTDBConstants.GUID_HSCInstructionCIP) as HSCInstructionsCIP;
            if (srcHSCInstructionCIP == null)
            {
                return outputMsgs;
            }

            destConfig.CIPObjects.Add(srcHSCInstructionCIP);

            return outputMsgs;
        }
    }
}
