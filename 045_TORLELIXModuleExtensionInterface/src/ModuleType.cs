/*
 * Classifies a module as Embeded, Expansion or Plugin, stored as ushort.
 */
namespace TORLELIX.ModuleExtensionInterface
{
    public enum ModuleType : ushort
    {
        Embeded,

        Expansion,

        Plugin,
    }
}
