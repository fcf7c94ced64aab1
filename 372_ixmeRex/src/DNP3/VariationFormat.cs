/*
 * Names 24 byte-coded layouts, 0 to 23, for DNP3 object variations. Most names combine parts such
 * as Status8, Value16, Value32, ValueSingle, ValueDouble and Time48, while Bit, Bit2 and Crob
 * stand apart from that pattern.
 */
namespace ixmeRex.DNP3
{
    public enum VariationFormat : byte
    {
        Bit = 0,
        Bit2 = 1,
        Crob = 2,
        Status8 = 3,
        Status8Time16 = 4,
        Status8Time48 = 5,
        Status8Value16 = 6,
        Status8Value16Time48 = 7,
        Status8Value32 = 8,
        Status8Value32Time48 = 9,
        Status8ValueDouble = 10,
        Status8ValueDoubleTime48 = 11,
        Status8ValueSingle = 12,
        Status8ValueSingleTime48 = 13,
        Time48Interval32 = 14,
        Time48Value32Units8 = 15,
        Value16 = 16,
        Value16Status8 = 17,
        Value32 = 18,
        Value32Status8 = 19,
        Value64 = 20,
        ValueDoubleStatus8 = 21,
        ValueSingle = 22,
        ValueSingleStatus8 = 23
    }
}
