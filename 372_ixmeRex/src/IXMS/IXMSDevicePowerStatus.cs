/*
 * Device power state as a byte, 0 unknown, 1 off and 2 on, each with a display description.
 */
using System.ComponentModel;

namespace ixmeRex.IXMS
{
    public enum IXMSDevicePowerStatus : byte
    {
        [Description("Unknown")]
        Unknow = 0x00,
        [Description("OFF")]
        OFF = 0x01,
        [Description("ON")]
        ON = 0x02,
    }
}
