/*
 * Two byte-coded key wrap algorithms, AES-128 as 0x01 and AES-256 as 0x02, each with a display
 * description.
 */
using System.ComponentModel;

namespace ixmeRex.DNP3Config
{
    public enum DNPKeyWrapAlgorithm : byte
    {
        [Description("AES-128 Key Wrap")]
        AES128 = 0x01,
        [Description("AES-256 Key Wrap")]
        AES256 = 0x02
    }
}
