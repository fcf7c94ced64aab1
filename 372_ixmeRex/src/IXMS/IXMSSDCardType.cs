/*
 * Byte codes for card types: 0x00 Unknown, then MMC, SD1, SD2, SDC and Block at 0x01 to 0x05, each
 * with a display description.
 */
using System.ComponentModel;

namespace ixmeRex.IXMS
{
    public enum IXMSSDCardType : byte
    {
        [Description("Unknown")]
        Unknown = 0x00,
        [Description("MMC")]
        MMC = 0x01,
        [Description("SD1")]
        SD1 = 0x02,
        [Description("SD2")]
        SD2 = 0x03,
        [Description("SDC")]
        SDC = 0x04,
        [Description("Block")]
        BLOCK = 0x05
    }
}
