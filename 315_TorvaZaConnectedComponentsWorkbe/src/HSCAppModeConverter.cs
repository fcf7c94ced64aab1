/*
 * Adds a new MotionHSCApplicationCIP object to the destination configuration's CIP objects. It
 * reads nothing from the feature or the source configuration and returns an empty message list.
 */
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class HSCAppModeConverter : FeatureConverterBase
    {
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            // outputMsgs is instance state that is returned directly, so it is cleared first; the
            // list a caller receives is emptied again by the next Convert call on this converter.
            this.outputMsgs.Clear();

            destConfig.CIPObjects.Add(new MotionHSCApplicationCIP());

            return this.outputMsgs;
        }
    }
}
