/*
 * Lists the boot-up message font sizes as ushort values from 1 to 3; no member is zero.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RemoteLCD
{
    public enum BootUpMessageFontSize : ushort
    {
        Small = 0x1,
        Large = 0x2,
        ExtraLarge = 0x3
    }   // enum BootUpMessageFontSize
}
