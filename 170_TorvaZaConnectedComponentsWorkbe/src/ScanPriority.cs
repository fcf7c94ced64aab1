/*
 * Seven priority levels with int values 0 through 6, each member's value matching the number in
 * its name.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// Fragment priority level
    /// </summary>
    public enum ScanPriority
    {
        Priority0 = 0,
        Priority1 = 1,
        Priority2 = 2,
        Priority3 = 3,
        Priority4 = 4,
        Priority5 = 5,
        Priority6 = 6
    }
}
