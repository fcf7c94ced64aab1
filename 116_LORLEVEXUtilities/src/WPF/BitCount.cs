/*
 * Each member's value is its bit width; for example, (int)BitCount.UInt16 is 16.
 */
namespace LORLEVEX.Utilities.WPF
{
    public enum BitCount
    {
        Byte = 8,
        UInt16 = 16,
        UInt32 = 32,
        UInt64 = 64
    }
}
