using System.Runtime.InteropServices;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// The same 64 bits read as a double, a signed or an unsigned integer.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Int64Double
    {
        [FieldOffset(0)]
        public double Double;

        [FieldOffset(0)]
        public long Int64;

        [FieldOffset(0)]
        public ulong UInt64;

        /// <summary>The 32 bits at the lower address.</summary>
        [FieldOffset(0)]
        public int LowerInt32;

        /// <summary>The 32 bits at the higher address.</summary>
        [FieldOffset(4)]
        public int UpperInt32;
    }
}
