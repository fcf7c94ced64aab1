/*
 * Extension wrappers that let the built-in numeric, char and bool types call value.GetBytes() in
 * place of BitConverter.GetBytes, each returning a newly allocated array in the machine's byte
 * order, as reported by BitConverter.IsLittleEndian.
 */
using System;
namespace LORLEVEX.Utilities
{
    public static class PrimitiveTypeExtensions
    {
        /// <summary>
        /// Returns a single byte: 1 for true, 0 for false.
        /// </summary>
        public static byte[] GetBytes(this bool value)
        {
            return BitConverter.GetBytes(value);
        }
        public static byte[] GetBytes(this char value)
        {
            return BitConverter.GetBytes(value);
        }
        public static byte[] GetBytes(this ushort value)
        {
            return BitConverter.GetBytes(value);
        }
        public static byte[] GetBytes(this short value)
        {
            return BitConverter.GetBytes(value);
        }
        public static byte[] GetBytes(this uint value)
        {
            return BitConverter.GetBytes(value);
        }
        /// <summary>
        /// The array length equals the type's size: 4 for int, and 8 for long, ulong and double; on
        /// a little-endian machine 1.GetBytes() yields 01 00 00 00.
        /// </summary>
        public static byte[] GetBytes(this int value)
        {
            return BitConverter.GetBytes(value);
        }
        public static byte[] GetBytes(this ulong value)
        {
            return BitConverter.GetBytes(value);
        }
        public static byte[] GetBytes(this long value)
        {
            return BitConverter.GetBytes(value);
        }
        public static byte[] GetBytes(this float value)
        {
            return BitConverter.GetBytes(value);
        }
        public static byte[] GetBytes(this double value)
        {
            return BitConverter.GetBytes(value);
        }
    }
}
