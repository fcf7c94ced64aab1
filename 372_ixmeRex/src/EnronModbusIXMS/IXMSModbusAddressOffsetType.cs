/*
 * Selects base-0 Modbus or base-1 PLC address numbering, each with a display description.
 */
using System.ComponentModel;

namespace ixmeRex.EnronModbusIXMS
{
    public enum IXMSModbusAddressOffsetType : byte
    {
        [Description("Modbus (Base 0)")]
        Normal = 0,
        [Description("PLC (Base 1)")]
        PLC = 1
    }
}
