/*
 * Supplies a UI control object per slot and signals view changes; disposable.
 */
using System;

namespace TORLELIX.ModuleExtensionInterface
{
    public interface IPluginViewFactory : IDisposable
    {
        object GetPluginControl(int slotIndex);

        event EventHandler<PluginEventArgs> PluginViewChanged;

        void Cleanup();
    }
}
