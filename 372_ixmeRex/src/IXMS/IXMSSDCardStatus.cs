/*
 * SD card states as byte codes 0x00 to 0x06 with upper-case display descriptions. 0x00 is Unknown,
 * so a default value reads as Unknown rather than as a real state.
 */
using System.ComponentModel;

namespace ixmeRex.IXMS
{
    public enum IXMSSDCardStatus : byte
    {
        [Description("Unknown")]
        Unknown = 0x00,
        [Description("DETECTED")]
        DETECTED = 0x01,
        [Description("MOUNTED")]
        MOUNTED = 0x02,
        [Description("UNMOUNTED")]
        UNMOUNTED = 0x03,
        [Description("FORMATTING")]
        FORMATTING = 0x04,
        [Description("ASSESSING")]
        ASSESSING = 0x05,
        [Description("FORMAT FAIL")]
        FORMATFAILURE = 0x06
    }
}
