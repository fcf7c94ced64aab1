/*
 * Four byte-coded ways to treat status, each with a Description label for display: keep it,
 * override it from a constant or a Modbus source, or discard it.
 */
using System.ComponentModel;

namespace ixmeRex.DNP3
{
    public enum ReformattingType : byte
    {
        [Description("Normal")]
        Normal = 0,
        [Description("Override Status (Constant)")]
        OverrideConstant = 1,
        [Description("Override Status (Modbus)")]
        OverrideAddress = 2,
        [Description("Discard Status")]
        Discard = 3
    }
}
