/*
 * Two scan rates backed by int: Fast 0 and Slow 1.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public enum ScanPriorityRate
    {
        Fast = 0,
        Slow = 1
    }
}
