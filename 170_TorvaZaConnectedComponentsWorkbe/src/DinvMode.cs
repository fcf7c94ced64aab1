/*
 * Byte-backed flag with two states: Disable 0 and Enabled 1.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public enum DinvMode : byte
    {
        Disable = 0,
        Enabled = 1
    }
}
