using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Class RemoteLCDConverter, which inherited from class FeatureConverterBase
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "accepted for Micro 800, scheduled remove.")]
    public class RemoteLCDConverter : FeatureConverterBase
    {
        /// <summary>
        /// Convert Source Controller Configuration to Target Controller Configuration
        /// </summary>
        /// <param name="feature">Target Controller Feature</param>
        /// <param name="srcConfig">Source Controller Configuration</param>
        /// <param name="destConfig">Target Controller Configuration</param>
        /// <returns>output messages</returns>
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            // No converter-specific handling is done here; the base conversion is used as it is.
            return base.Convert(feature, srcConfig, ref destConfig);
        }
    }
}
