/*
 * Product type values that GetModuleCategory maps to categories, plus a default module ID.
 */
namespace TORLELIX.ModuleExtensionInterface
{
    public static class PluginDefConsts
    {
        public const ushort DigitalModuleProductTypeValue = 7;

        public const ushort CommunicationModuleProductTypeValue = 12;

        public static readonly ushort DefaultModuleIdFromCipFile = 0;
    }
}
