/*
 * Four byte-sized direction codes, from Default at 0 to Down at 3.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public enum Direction : byte
    {
        Default = 0,
        Invert = 1,
        Up = 2,
        Down = 3
    }
}
