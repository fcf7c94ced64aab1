using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.Micro800.Motion;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    ///  converter for FB_MOTION
    /// </summary>
    public class FBMotionConverter : FeatureConverterBase
    {
        /// <summary>
        /// convert FB_Motion to FB_Motion of destination controller
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="srcConfig"></param>
        /// <param name="destConfig"></param>
        /// <returns></returns>
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            // outputMsgs is shared by every call on this converter, so it is emptied first to keep
            // one run's messages out of the next.
            outputMsgs.Clear();
            //is there any instance of instruction block uses FB_MOTION
            var firstInstance = srcConfig.CIPObjects.FirstOrDefault(obj => obj.GetGuid() == SuperTDBConstants.GUID_CIPFBMotion) as CIPFBMotion;
            //if no FB is used
            if (firstInstance == null) return outputMsgs;

            //converting motion System object - McEngInterval
            CIPMotion motionSourceObj = DeviceInfo.Instance.FindObject<CIPMotion>(SuperTDBConstants.GUID_CIPMotion);
            // The motion object comes from the working device, not from srcConfig; the interval is
            // copied only when the source has no CIPMotion object of its own and the device has
            // one.
            if (!(srcConfig.CIPObjects.FirstOrDefault(obj => obj.GetGuid() == SuperTDBConstants.GUID_CIPMotion) is CIPMotion) && null != motionSourceObj)
            {
                motionSourceObj.McEngInterval = firstInstance.McEngInterval;
            }
            // Only the first FB_MOTION instance found is carried over, as a deep copy, so the
            // source object is left untouched.
            var newFBMotion = firstInstance.DeepCopy() as CIPFBMotion;
            // Axis bindings are cleared on the copy, so the destination starts with no axes
            // attached to the block.
            newFBMotion.ClearFBAxis();
            destConfig.CIPObjects.Add(newFBMotion);

            return outputMsgs;
        }
    }
}
