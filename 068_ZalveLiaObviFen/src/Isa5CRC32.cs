/*
 * Computes a 32-bit checksum of a string by folding each character, as one byte, bit by bit into a
 * running value that starts at InitialValue; ToInt reinterprets the result as a signed int. Null
 * or empty input returns InitialValue unchanged, and no final inversion is applied.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace ZalveLia.ObviFen
{
    public class Isa5CRC32
    {
        public const uint InitialValue = 0xffffffff;

        /// <summary>
        /// Interpret the bits of a unsigned int as an int.
        /// </summary>
        /// <param name="crc"></param>
        /// <returns></returns>
        public static int ToInt(uint crc)
        {
            return unchecked((int)crc);
        }

        public static uint MakeCRC(string source)
        {
            var re = InitialValue;
            if (string.IsNullOrEmpty(source))
            {
                return re;
            }

            IEnumerable<byte> bytes = ToBytes(source);

            //http://social.msdn.microsoft.com/forums/en-US/csharpgeneral/thread/0b529509-f0c7-4959-8a07-3acc4c80e015
            return bytes.Aggregate(re, AggregateByte);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private static IEnumerable<byte> ToBytes(string chars)
        {
            // Each char is narrowed under checked, so a char above 255 throws OverflowException
            // while the sequence is being enumerated.
            foreach (var c in chars)
            {
                //http://social.msdn.microsoft.com/forums/en-US/csharpgeneral/thread/0b529509-f0c7-4959-8a07-3acc4c80e015
                yield return checked((byte)c);
            }
        }

        private static uint AggregateByte(uint crc, byte b)
        {
            // The byte is XORed into the low bits, then eight right shifts each XOR in the
            // constant when the shifted-out bit was 1.
            crc ^= b;
            for (int j = 8; j > 0; j--)
            {
                bool lsb = (crc & 1) == 1;
                crc >>= 1;
                if (lsb)
                {
                    crc ^= 0xa000a001;
                }
            }

            return crc;
        }
    }
}
