/*
 * Lists the backlight modes, stored as ushort values from 0 to 2.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.LCD
{
    public enum BacklightMode : ushort
    {
        AlwaysOff = 0,
        Interval = 1,
        AlwaysOn = 2
    }   // enum BacklightMode
}
