/*
 * Copies six power-up and memory module load settings from the source SystemStatus onto the
 * SystemStatus in the working configuration during a controller change. destConfig itself is not
 * touched and no messages are produced.
 */
using System;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class StartupConverter : FeatureConverterBase
    {
        public StartupConverter()
        {
        }

        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig,
            ref ControllerConfiguration destConfig)
        {
            outputMsgs.Clear();
            // Only the feature's first guid is used; First throws if the feature lists none.
            Guid guid = feature.CIPGuids.First();
            SystemStatus srcSystemStatus = srcConfig.GetConfigObject(guid) as SystemStatus;
            SystemStatus destSystemStatus = ControllerChangeHelper.GetWorkingConfigObject(guid) as SystemStatus;
            // Both casts must succeed: a missing or differently typed object in either
            // configuration ends in a NullReferenceException here.
            destSystemStatus.RunOnPowerUp = srcSystemStatus.RunOnPowerUp;
            destSystemStatus.OverrideFaultOnPowerUp = srcSystemStatus.OverrideFaultOnPowerUp;
            destSystemStatus.LoadAlways = srcSystemStatus.LoadAlways;
            destSystemStatus.MMLoadOnError = srcSystemStatus.MMLoadOnError;
            destSystemStatus.IgnoreEthernetSettings = srcSystemStatus.IgnoreEthernetSettings;
            destSystemStatus.MMLoadLogicalValue = srcSystemStatus.MMLoadLogicalValue;
            return outputMsgs;
        }
    }
}
