using System;
using System.Globalization;
using System.Text;

namespace telvoTor.Utility
{
    /// <summary>
    /// Byte-array helpers of the message encoders: growing and padding arrays, taking parts of
    /// them, the CIP string forms (SHORT_STRING: a length byte then the characters; STRING: a
    /// 16-bit length then the characters, padded to an even count) and checksums.
    /// </summary>
    public static class ArrayHelper
    {
        /// <summary>Replaces array with a copy that has extra appended.</summary>
        public static void AppendToArray(ref byte[] array, byte[] extra)
        {
            byte[] joined = new byte[array.Length + extra.Length];
            Buffer.BlockCopy(array, 0, joined, 0, array.Length);
            Buffer.BlockCopy(extra, 0, joined, array.Length, extra.Length);
            array = joined;
        }

        public static void AppendToArray(ref byte[] array, byte extra)
        {
            AppendToArray(ref array, new byte[] { extra });
        }

        /// <summary>An odd-length array gets one zero byte at its end.</summary>
        public static void PadArrayToEven(ref byte[] array)
        {
            if (array.Length % 2 != 0)
                AppendToArray(ref array, (byte)0);
        }

        /// <summary>The count bytes from offset, or fewer where the array ends first.</summary>
        public static byte[] ArraySubset(byte[] array, int offset, int count)
        {
            count = Math.Max(0, Math.Min(count, array.Length - offset));
            byte[] part = new byte[count];
            Buffer.BlockCopy(array, offset, part, 0, count);
            return part;
        }

        public static byte[] ArraySubset(byte[] array, int offset)
        {
            return ArraySubset(array, offset, array.Length - offset);
        }

        public static byte[] ShortStringToArray(string text)
        {
            byte[] chars = Encoding.ASCII.GetBytes(text ?? "");
            byte[] array = new byte[] { (byte)chars.Length };
            AppendToArray(ref array, chars);
            return array;
        }

        public static string ShortStringFromArray(byte[] array)
        {
            int offset = 0;
            return ShortStringFromArray(array, ref offset);
        }

        /// <summary>Reads a SHORT_STRING at offset and moves offset past it.</summary>
        public static string ShortStringFromArray(byte[] array, ref int offset)
        {
            if (array.Length < offset + 1)
                return "";
            int length = Math.Min(array[offset], array.Length - offset - 1);
            string text = Encoding.ASCII.GetString(array, offset + 1, length);
            offset += 1 + length;
            return text;
        }

        /// <summary>
        /// Reads a SHORT_STRING from a fixed slot of a length byte and maxLength characters, and
        /// moves offset past the whole slot.
        /// </summary>
        public static string ShortStringFromArray(byte[] array, ref int offset, int maxLength)
        {
            if (array.Length < offset + 1)
                return "";
            int length = Math.Min(Math.Min(array[offset], maxLength), array.Length - offset - 1);
            string text = Encoding.ASCII.GetString(array, offset + 1, length);
            offset += 1 + maxLength;
            return text;
        }

        public static byte[] StringToArray(string text)
        {
            byte[] chars = Encoding.ASCII.GetBytes(text ?? "");
            byte[] array = BitConverter.GetBytes((ushort)chars.Length);
            AppendToArray(ref array, chars);
            PadArrayToEven(ref array);
            return array;
        }

        /// <summary>Reads a STRING at offset and moves offset past it and its pad byte.</summary>
        public static string StringFromArray(byte[] array, ref int offset)
        {
            if (array.Length < offset + 2)
                return "";
            int length = Math.Min((int)BitConverter.ToUInt16(array, offset), array.Length - offset - 2);
            string text = Encoding.ASCII.GetString(array, offset + 2, length);
            offset += 2 + length + (length % 2);
            return text;
        }

        /// <summary>CRC-32 of IEEE 802.3 (reflected polynomial 0xEDB88320).</summary>
        public static uint CalculateCRC32ofArray(byte[] array)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in array)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }

        /// <summary>CRC-16 with the Modbus polynomial (reflected 0xA001, start value 0xFFFF).</summary>
        public static ushort CalculateCRC16ofArray(byte[] array)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in array)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        /// <summary>
        /// Bytes from pairs of hexadecimal digits ("0A1B" gives 0x0A, 0x1B); a pair that is no
        /// hexadecimal number gives 0 and an odd last digit is dropped. Null text gives null.
        /// </summary>
        public static byte[] ConvertHexStringToArray(string hex)
        {
            if (hex == null)
                return null;
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                byte b;
                bytes[i] = byte.TryParse(hex.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out b) ? b : (byte)0;
            }
            return bytes;
        }

        /// <summary>One step of the sign-on key build: the block is turned end to end.</summary>
        public static void Reformat(ref byte[] array)
        {
            Array.Reverse(array);
        }
    }
}
