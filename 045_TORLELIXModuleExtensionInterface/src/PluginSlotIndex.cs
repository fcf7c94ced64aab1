/*
 * Names the two plugin slot positions: Host is 0, Safety is 1.
 */
namespace TORLELIX.ModuleExtensionInterface
{
    public enum PluginSlotIndex
    {
        Host,
        Safety,
    }
}
