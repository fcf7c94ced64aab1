/*
 * Holds the memory card settings; the load operation enum defined here is also used by
 * ILcdSettings.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.MemoryCard
{
    public enum LoadMemoryOperation
    { LoadAlways, LoadOnMemoryError, LoadNothing };

    public interface IMemoryCardSettings
    {
        LoadMemoryOperation LoadMemoryOperation { get; set; }
        bool IncludeLogicalValue { get; set; }
        bool OverwriteEthernetSettings { get; set; }
    }
}
