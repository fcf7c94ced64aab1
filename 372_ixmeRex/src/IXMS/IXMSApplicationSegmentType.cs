/*
 * Ushort codes 0x11 to 0x15 naming five application segment kinds.
 */
namespace ixmeRex.IXMS
{
    public enum IXMSApplicationSegmentType : ushort
    {
        General = 0x11,
        DNP3 = 0x12,
        Modbus = 0x13,
        Enron = 0x14,
        WMP = 0x15,
    }
}
