/*
 * Two counter kinds stored in one byte: Ring 0, Linear 1.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public enum CounterType : byte
    {
        Ring = 0,
        Linear = 1
    }
}
