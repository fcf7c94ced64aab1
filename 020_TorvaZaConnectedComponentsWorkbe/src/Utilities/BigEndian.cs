/*
 * Reverses the byte order of integer and single-precision values for data stored in the opposite
 * endianness. The 16-bit swaps exchange the two bytes by masking and shifting. The 32- and 64-bit
 * swaps byte-swap each half with the next smaller swap and exchange the halves' positions.
 */
using System;
using System.Text;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// A class to help in deserializing big endian data.
    /// </summary>
    public class BigEndian
    {
        static BigEndian()
        {
        }

        public static Int16 SwapInt16(Int16 v)
        {
            // The low byte moves up and the high byte moves down, so 0x1234 becomes 0x3412.
            return (Int16)(((((UInt16)v) & 0xff) << 8) | ((((UInt16)v) >> 8) & 0xff));
        }

        public static UInt16 SwapUInt16(UInt16 v)
        {
            return (UInt16)(((((UInt16)v) & 0xff) << 8) | ((((UInt16)v) >> 8) & 0xff));
        }

        public static Int32 SwapInt32(Int32 v)
        {
            // Masking with 0xffff drops the sign bits a negative Int16 gains when widened. For
            // example, 0x11223344 gives 0x4433 on top and 0x2211 below, which is 0x44332211.
            return (Int32)(((0xffff & SwapInt16((Int16)v)) << 16) | (0xffff & SwapInt16((Int16)(v >> 16))));
        }

        public static UInt32 SwapUInt32(UInt32 v)
        {
            return (UInt32)(((0xffffu & SwapUInt16((UInt16)v)) << 16) | (0xffffu & SwapUInt16((UInt16)(v >> 16))));
        }

        public static Int64 SwapInt64(Int64 v)
        {
            return (Int64)(((0xffffffffL & SwapInt32((Int32)v)) << 32) | (0xffffffffL & SwapInt32((Int32)(v >> 32))));
        }

        public static UInt64 SwapUInt64(UInt64 v)
        {
            return (UInt64)(((0xffffffffUL & SwapUInt32((UInt32)v)) << 32) | (0xffffffffUL & SwapUInt32((UInt32)(v >> 32))));
        }

        /// <summary>
        /// Reverses the byte order of an IEEE-754 single.
        /// </summary>
        /// <see cref="http://en.wikipedia.org/wiki/IEEE_floating-point_standard"/>
        /// <param name="v"></param>
        /// <returns></returns>
        public static float SwapSingle(float v)
        {
            byte[] buf = BitConverter.GetBytes(v);
            byte[] temp = new byte[buf.Length];
            // For four bytes the loop writes temp[3]=buf[0] through temp[0]=buf[3], fully
            // reversing the array.
            for (int i = buf.Length; i > 0; i--)
            {
                temp[i - 1] = buf[buf.Length - i];
            }
            return BitConverter.ToSingle(temp, 0);
        }
    }
}
