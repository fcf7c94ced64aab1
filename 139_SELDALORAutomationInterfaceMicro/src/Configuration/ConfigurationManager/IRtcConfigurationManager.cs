/*
 * Offers get and setup pairs for two RTC settings: whether the RTC may be changed in run mode, and
 * whether the firmware RTC is enabled.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RTC;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager
{
    public interface IRtcConfigurationManager
    {
        IAllowRtcChangedInRunModeSetting GetAllowRtcChangedInRunModeSetting();

        void SetupAllowRtcChangedInRunModeSetting(IAllowRtcChangedInRunModeSetting settings);

        IEnableFirmwareRtcSetting GetEnableFirmwareRtcSetting();

        void SetupEnableFirmwareRtcSetting(IEnableFirmwareRtcSetting settings);
    }
}
