/*
 * Holds the LCD settings: the enable flags, contrast, backlight time and mode, and a load memory
 * operation taken from the memory card namespace.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.MemoryCard;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.LCD
{
    public interface ILcdSettings
    {
        bool EnableConfiguration { get; set; }

        bool EnablePushButton { get; set; }

        ushort LcdContrast { get; set; }

        ushort BacklightTime
        { get; set; }

        BacklightMode BacklightMode
        { get; set; }

        LoadMemoryOperation Operation
        { get; set; }

    }   // interface ILcdSettings
}
