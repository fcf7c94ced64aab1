/*
 * Holds one read-write flag that enables the firmware RTC.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RTC
{
    public interface IEnableFirmwareRtcSetting
    {
        bool EnableFirmwareRtc { get; set; }
    }
}
