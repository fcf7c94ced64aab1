using System.Collections.Generic;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.LCDModule
{
    /// <summary>The Micro810 LCD module page's rules.</summary>
    public static class LCDModuleValidator
    {
        /// <summary>Errors and warnings that the page's own field checks left for the build to report.</summary>
        public static List<string> Errors { get; } = new List<string>();
        public static List<string> Warnings { get; } = new List<string>();

        /// <summary>The backlight-on time, in seconds: 10..120. Null when allowed.</summary>
        public static string ValidateBacklightTime(ushort seconds)
        {
            return seconds >= PPICDConstants.BacklightTimeLowerLimit && seconds <= PPICDConstants.BacklightTimeUpperLimit ? null
                : Validators.RangeMessage(null, Validators.GetFriendlyLabelName(PresentationAndUIRes.BacklightTimeLabelText ?? "Backlight time"),
                    PPICDConstants.BacklightTimeLowerLimit, PPICDConstants.BacklightTimeUpperLimit);
        }
    }
}
