/*
 * Copies two real-time clock options from the source project's RealTimeClock object to the one in
 * the working configuration: whether the clock may be changed in run mode, and the free-running
 * RTC option. Each option is copied only when both clock objects support it; otherwise the target
 * keeps its own value.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506 : AvoidExcessiveClassCoupling", Justification = SuppressWarningReason.LegacyCodeReason)]
    public class RealTimeClockConverter : FeatureConverterBase
    {
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            outputMsgs.Clear();

            // Convert Real Time Clock Info
            var realTimeClock = srcConfig.GetConfigObject(SuperTDBConstants.GUID_RTCFile) as RealTimeClock;
            // The object read from srcConfig is passed as the source and this
            // working-configuration object, named srcRealTimeClock, as the destination. Both must
            // exist, or nothing is changed.
            var srcRealTimeClock = ControllerChangeHelper.GetWorkingConfigObject(SuperTDBConstants.GUID_RTCFile) as RealTimeClock;
            if (realTimeClock != null && srcRealTimeClock != null)
            {
                ConvertRealTimeClockRunModeChangeOption(realTimeClock, srcRealTimeClock);
                ConvertFreeRunningRtcOption(realTimeClock, srcRealTimeClock);
            }

            return outputMsgs;
        }

        /// <summary>
        /// Copy srcRealTimeClock.IsRunModeClockChangeEnabled to destRealTimeClock.
        /// </summary>
        /// <param name="srcRealTimeClock">Source RealTimeClock.</param>
        /// <param name="destRealTimeClock">Destination RealTimeClock.</param>
        private void ConvertRealTimeClockRunModeChangeOption(RealTimeClock srcRealTimeClock, RealTimeClock destRealTimeClock)
        {
            if (srcRealTimeClock == null || destRealTimeClock == null)
            {
                return;
            }

            // Both sides must report the run-mode clock change as configurable; if either does
            // not, the destination keeps its current setting.
            if (srcRealTimeClock.IsRunModeClockChangeConfigurable && destRealTimeClock.IsRunModeClockChangeConfigurable)
            {
                destRealTimeClock.IsRunModeClockChangeEnabled = srcRealTimeClock.IsRunModeClockChangeEnabled;
            }
        }

        /// <summary>
        /// Applies the same rule to the free-running option: the value is copied only when both
        /// objects report support, so an unsupporting target is left unchanged.
        /// </summary>
        private void ConvertFreeRunningRtcOption(RealTimeClock srcRealTimeClock, RealTimeClock destRealTimeClock)
        {
            if (srcRealTimeClock == null || destRealTimeClock == null)
            {
                return;
            }

            if (srcRealTimeClock.IsFreeRunningRtcSupported && destRealTimeClock.IsFreeRunningRtcSupported)
            {
                destRealTimeClock.IsFreeRunningRtcOptionEnabled = srcRealTimeClock.IsFreeRunningRtcOptionEnabled;
            }
        }
    }
}
