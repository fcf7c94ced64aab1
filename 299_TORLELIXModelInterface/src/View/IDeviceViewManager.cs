/*
 * Exposes the active device view factory and a cleanup call.
 */
namespace TORLELIX.ModelInterface.View
{
    public interface IDeviceViewManager
    {
        IDeviceViewFactory ActiveDeviceViewFactory { get; }

        void Cleanup();
    }
}
