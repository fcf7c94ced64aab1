/*
 * Carries identity settings across a controller change. The target identity object is taken from
 * the working configuration via ControllerChangeHelper, not from destConfig, and gets its assigned
 * name from srcConfig.TargetControllerName and its description from the source identity object.
 */
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class IdentityConverter : FeatureConverterBase
    {
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            outputMsgs.Clear();
            // Only the feature's first GUID is used; an empty list makes First throw
            // InvalidOperationException.
            var guid = feature.CIPGuids.First();
            var srcCIP = srcConfig.GetConfigObject(guid) as IdentityObject;
            var targetCIP = ControllerChangeHelper.GetWorkingConfigObject(guid) as IdentityObject;
            targetCIP.Assigned_Name = srcConfig.TargetControllerName;
            targetCIP.Assigned_Description = srcCIP.Assigned_Description;

            return outputMsgs;
        }
    }
}
