/*
 * Outcome codes for Modbus address validation, with NoErr as the zero value.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public enum InvalidMBAddr
    {
        NoErr = 0,
        Empty = 1,
        InvalidFormat = 2,
        InvalidRegType = 3,
        ExceedMaxAddr = 4
    }
}
