/*
 * Exposes the active plugin configuration and view factory, plus a cleanup call.
 */
namespace TORLELIX.ModuleExtensionInterface
{
    public interface IModuleExtensionManager
    {
        IPluginConfiguration ActiveConfig { get; }

        IPluginViewFactory ActiveFactory { get; }

        void CleanUp();
    }
}
