/*
 * Describes the bits of an unsigned word type T as selectable items and reads one bit from a
 * value. GetBits yields one item per bit, and GetBitValue indexes the value's bit array by the
 * item's Bit.
 */
namespace TorvaZa.TrendingPackage.Micro800
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using Trending.Dto;

    public class WordParser<T>
    {
        /// <summary>
        /// Only these types pass the check in GetBits.
        /// </summary>
        private Type[] supportedTypes = new[]
        {
            typeof(byte),
            typeof(ushort),
            typeof(uint),
            typeof(ulong)
        };

        public IEnumerable<BitSelectionItem> GetBits()
        {
            Type type = typeof(T);

            if (!supportedTypes.Contains(type))
            {
                throw new ArgumentException("Specified type is not supported.");
            }

            // Width comes from the marshalled size: ushort is 2 bytes, so 16 items, Bit 0 to Bit
            // 15.
            int bitsCount = Marshal.SizeOf(default(T)) * 8;

            for (ushort i = 0; i < bitsCount; i++)
            {
                var name = $"Bit {i}";
                yield return new BitSelectionItem(DeviceType.Micro800)
                {
                    Name = name,
                    Bit = i,
                    FullName = name,
                    IsBool = true,
                    IsVirtual = false
                };
            }
        }

        private System.Collections.BitArray GetBytesArray(object value)
        {
            byte[] bytes = new byte[0];

            switch (value)
            {
                case byte v:
                    // Widened to short, so a byte gives 16 bits, the upper 8 of them zero.
                    bytes = BitConverter.GetBytes((short)v);
                    break;

                case ushort v:
                    bytes = BitConverter.GetBytes(v);
                    break;

                case uint v:
                    bytes = BitConverter.GetBytes(v);
                    break;

                case ulong v:
                    bytes = BitConverter.GetBytes(v);
                    break;
            }

            // BitArray index 0 is the lowest bit of the first byte, so on a little-endian machine
            // Bit 0 is the least significant bit. A value of any other type leaves the array
            // empty.
            return new System.Collections.BitArray(bytes);
        }

        public bool GetBitValue(T word, BitSelectionItem bit)
        {
            System.Collections.BitArray barr = this.GetBytesArray(word);

            // Throws when bit.Bit is at or past the array length.
            return barr[bit.Bit];
        }
    }
}
