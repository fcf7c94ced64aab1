/*
 * Copies the free-running clock value and the real-time clock date and time from the source
 * configuration into the destination's working configuration objects. Each pair is copied only
 * when both its source and destination objects exist, and the two copies are independent of each
 * other. No messages are ever added, so Convert always returns the cleared inherited list.
 */
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// DateTimeConverter
    /// </summary>
    public class DateTimeConverter : FeatureConverterBase
    {
        /// <summary>
        /// Date Time Conversion
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="srcConfig"></param>
        /// <param name="destConfig"></param>
        /// <returns></returns>
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            outputMsgs.Clear();
            var srcStatusFile = srcConfig.GetConfigObject(SuperTDBConstants.GUID_StatusFile) as SystemStatus;
            // Destination objects come from the helper's working configuration; destConfig itself
            // is not touched.
            var destStatusFile = ControllerChangeHelper.GetWorkingConfigObject(SuperTDBConstants.GUID_StatusFile) as SystemStatus;
            if (srcStatusFile != null&&destStatusFile!=null)
            {
                destStatusFile.FreeRunClock = srcStatusFile.FreeRunClock;
            }

            var srcRTCFile=   srcConfig.GetConfigObject(SuperTDBConstants.GUID_RTCFile) as RealTimeClock;
            var destRTCFile =ControllerChangeHelper.GetWorkingConfigObject(SuperTDBConstants.GUID_RTCFile) as RealTimeClock;

            // A missing clock object skips only this copy; the status file copy above still
            // applies.
            if (srcRTCFile != null && destRTCFile != null)
            {
                destRTCFile.DateTime = srcRTCFile.DateTime;
            }
           
            return outputMsgs;
        }

    }
}
