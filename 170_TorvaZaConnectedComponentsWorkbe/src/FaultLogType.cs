/*
 * Two fault log kinds, backed by int: Hard 0, Nonhard 1.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public enum FaultLogType
    {
        Hard = 0,
        Nonhard = 1
    }
}
