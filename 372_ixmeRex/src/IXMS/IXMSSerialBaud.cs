/*
 * Baud rates stored as byte indexes 0x00 to 0x07, not as the rates themselves. The Description
 * holds the rate text, so 0x03 shows 9600. Each step doubles the rate except 57600, which is 1.5
 * times 38400.
 */
using System.ComponentModel;

namespace ixmeRex.IXMS
{
    public enum IXMSSerialBaud : byte
    {
        [Description("1200")]
        Baud1200 = 0x00,
        [Description("2400")]
        Baud2400 = 0x01,
        [Description("4800")]
        Baud4800 = 0x02,
        [Description("9600")]
        Baud9600 = 0x03,
        [Description("19200")]
        Baud19200 = 0x04,
        [Description("38400")]
        Baud38400 = 0x05,
        [Description("57600")]
        Baud57600 = 0x06,
        [Description("115200")]
        Baud115200 = 0x07
    }
}
