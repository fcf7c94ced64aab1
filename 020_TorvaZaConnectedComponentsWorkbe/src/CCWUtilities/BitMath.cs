namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Bit operations on the words of controller data: bit 0 is the least significant; Bits takes
    /// the bits low to high (both included) down to bit 0.
    /// </summary>
    public static class BitMath
    {
        public static bool BitIsSet(this byte value, int bit)
        {
            return ((ulong)value & (1UL << bit)) != 0;
        }

        public static byte SetBit(this byte value, int bit, bool set)
        {
            return (byte)(set ? ((ulong)value | (1UL << bit)) : ((ulong)value & ~(1UL << bit)));
        }

        public static byte Bits(this byte value, int low, int high)
        {
            return (byte)(((ulong)value >> low) & ((1UL << (high - low + 1)) - 1));
        }

        public static bool BitIsSet(this ushort value, int bit)
        {
            return ((ulong)value & (1UL << bit)) != 0;
        }

        public static ushort SetBit(this ushort value, int bit, bool set)
        {
            return (ushort)(set ? ((ulong)value | (1UL << bit)) : ((ulong)value & ~(1UL << bit)));
        }

        public static ushort Bits(this ushort value, int low, int high)
        {
            return (ushort)(((ulong)value >> low) & ((1UL << (high - low + 1)) - 1));
        }

        public static bool BitIsSet(this uint value, int bit)
        {
            return ((ulong)value & (1UL << bit)) != 0;
        }

        public static uint SetBit(this uint value, int bit, bool set)
        {
            return (uint)(set ? ((ulong)value | (1UL << bit)) : ((ulong)value & ~(1UL << bit)));
        }

        public static uint Bits(this uint value, int low, int high)
        {
            return (uint)(((ulong)value >> low) & ((1UL << (high - low + 1)) - 1));
        }

        public static bool BitIsSet(this int value, int bit)
        {
            return ((ulong)value & (1UL << bit)) != 0;
        }

        public static int SetBit(this int value, int bit, bool set)
        {
            return (int)(set ? ((ulong)value | (1UL << bit)) : ((ulong)value & ~(1UL << bit)));
        }

        public static int Bits(this int value, int low, int high)
        {
            return (int)(((ulong)value >> low) & ((1UL << (high - low + 1)) - 1));
        }

        /// <summary>
        /// Replaces the bits of target that mask selects with those of value; the others stay.
        /// </summary>
        public static void MaskedCopy(ref byte target, byte value, byte mask)
        {
            target = (byte)((target & ~mask) | (value & mask));
        }
    }
}
