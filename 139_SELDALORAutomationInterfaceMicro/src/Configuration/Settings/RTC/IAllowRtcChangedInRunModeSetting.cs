/*
 * Holds one read-write flag that allows the RTC to be changed in run mode.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RTC
{
    public interface IAllowRtcChangedInRunModeSetting
    {
        bool AllowRtcChangedInRunMode { get; set; }
    }
}
