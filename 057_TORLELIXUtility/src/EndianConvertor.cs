/*
 * Reverses the byte order of 16- and 32-bit unsigned values, so 0x1234 becomes 0x3412.
 */
namespace TORLELIX.Utility
{
    public class EndianConvertor
    {
        public static ushort Swap(ushort v)
        {
            return (ushort)((((v) & 0xFF) << 8) | ((v >> 8) & 0xFF));
        }

        public static uint Swap(uint v)
        {
            // For example, 0x12345678 becomes 0x78563412.
            return (uint)((((uint)Swap((ushort)v)) & 0xFFFF) << 16) | (((uint)Swap((ushort)(v >> 16))) & 0xFFFF);
        }
    }
}
