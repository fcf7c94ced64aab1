/*
 * Extends the LCD settings with a boot-up message, its font size and how long it is displayed.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.LCD;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RemoteLCD
{
    public interface IRemoteLcdSettings : ILcdSettings
    {
        string BootUpMessage
        { get; set; }

        BootUpMessageFontSize FontSize
        { get; set; }
        ushort BootMessageDisplayTime
        { get; set; }
    }   // IRemoteLcdSettings
}
