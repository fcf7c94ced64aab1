/*
 * Byte codes for Z function choices, including the combined Tp-and-Preset and Tp-and-Hold.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public enum ZFunction : byte
    {
        Unassigned = 0,
        Tp = 1,
        Preset = 2,
        Hold = 3,
        TpAndPreset = 4,
        TpAndHold = 5
    }
}
