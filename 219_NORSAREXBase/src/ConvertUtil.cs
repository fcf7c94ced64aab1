/*
 * Parses decimal or 0x-prefixed hex text into integer types, copies structures to and from byte
 * arrays, formats bytes as space-separated hex, and reads keyword values from multi-line remarks.
 * Each StringToNumber overload first strips a 0x prefix with GetNumberStyleAndRemovePrefix, then
 * passes the rest and the matching NumberStyles to a typed parser that throws on failure.
 * ConvertStringToBytes and ConvertBytesToHexString are inverses, so "0x0A 0xFF" round-trips to
 * {0x0A, 0xFF}.
 */
using NORSAREX.Globalization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace NORSAREX.Base
{
    public static class ConvertUtil
    {
        /// <summary>
        /// Space separator: the array feeds string.Split in ConvertStringToBytes and the char joins
        /// bytes in ConvertBytesToHexString, so changing one without the other breaks round trips.
        /// </summary>
        private static readonly char[] ByteSuffix = { SByteSuffix };
        private const char SByteSuffix = ' ';
        private const string HexPrefix = "0x";

        /// <summary>
        /// Parses with the current UI culture; text such as "0x1F" becomes 31, and failure raises
        /// ArgumentException from ByteParse rather than LcException.
        /// </summary>
        public static void StringToNumber(string s, out byte b)
        {
            NumberStyles style = GetNumberStyleAndRemovePrefix(ref s);
            b = ByteParse(s, style, CultureInfo.CurrentUICulture);
        }

        public static ushort StringToUshort(this string s)
        {
            ushort ret;
            StringToNumber(s, out ret);
            return ret;
        }

        public static void StringToNumber(string s, out ushort i)
        {
            NumberStyles style = GetNumberStyleAndRemovePrefix(ref s);
            i = UInt16Parse(s, style, CultureInfo.CurrentUICulture);
        }

        public static void StringToNumber(string s, out int i)
        {
            NumberStyles style = GetNumberStyleAndRemovePrefix(ref s);
            i = Int32Parse(s, style, CultureInfo.CurrentUICulture);
        }

        public static void StringToNumber(string s, out uint i)
        {
            NumberStyles style = GetNumberStyleAndRemovePrefix(ref s);
            i = UInt32Parse(s, style, CultureInfo.CurrentUICulture);
        }

        public static void StringToNumber(string s, out long i)
        {
            NumberStyles style = GetNumberStyleAndRemovePrefix(ref s);
            i = Int64Parse(s, style, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Removes a case-insensitive "0x" prefix in place through ref and picks HexNumber, which
        /// allows no sign; otherwise it picks Integer style, which allows surrounding whitespace
        /// and a leading sign. Callers must parse the shortened s, and s must not be null.
        /// </summary>
        public static NumberStyles GetNumberStyleAndRemovePrefix(ref string s)
        {
            NumberStyles style = NumberStyles.Integer;

            if (s.StartsWith(HexPrefix, StringComparison.OrdinalIgnoreCase))
            {
                s = s.Substring(2);
                style = NumberStyles.HexNumber;
            }

            return style;
        }

        /// <summary>
        /// Returns the TryParse result on success; text that fails, such as "256" or "", throws
        /// ArgumentException, which unlike LcException does not log.
        /// </summary>
        public static byte ByteParse(string s, NumberStyles style, IFormatProvider provider)
        {
            byte result;

            if (!byte.TryParse(s, style, provider, out result) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a Byte value!", s);
            }

            return result;
        }

        public static ushort UInt16Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            ushort result;

            if (!ushort.TryParse(s, style, provider, out result) && !s.EqualsOrdinal("0"))
            {
                throw new LcException(typeof(ConvertUtil).ToString(), "The string can't be parsed as a UInt16 value!");
            }

            return result;
        }

        public static int Int32Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            int result;

            if (!int.TryParse(s, style, provider, out result) && !s.EqualsOrdinal("0"))
            {
                throw new LcException(typeof(ConvertUtil).ToString(), "The string can't be parsed as a Int32 value!");
            }

            return result;
        }

        public static uint UInt32Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            uint result;

            if (!uint.TryParse(s, style, provider, out result) && !s.EqualsOrdinal("0"))
            {
                throw new LcException(typeof(ConvertUtil).ToString(), "The string can't be parsed as a UInt32 value!");
            }

            return result;
        }

        public static long Int64Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            long result;

            if (!long.TryParse(s, style, provider, out result) && !s.EqualsOrdinal("0"))
            {
                throw new LcException(typeof(ConvertUtil).ToString(), "The string can't be parsed as a Int64 value!");
            }

            return result;
        }

        public static byte[] ToBytes(object obj, int maxSize)
        {
            // Marshal.SizeOf gives the unmanaged size of obj's layout; obj must be a structure or
            // formatted class, and the array is sized to exactly that many bytes.
            int size = Marshal.SizeOf(obj);
            byte[] bytes = new byte[size];

            // maxSize caps the output: a 12-byte structure with maxSize 8 throws before any copy.
            if (maxSize < bytes.Length)
            {
                throw new LcException(typeof(ConvertUtil).ToString(), "The size of byte array is larger than maximum size.");
            }

            // Pinning keeps the array fixed in memory while StructureToPtr writes through its
            // address; the finally frees the handle even when the copy fails.
            GCHandle gch = GCHandle.Alloc(bytes, GCHandleType.Pinned);

            try
            {
                Marshal.StructureToPtr(obj, gch.AddrOfPinnedObject(), false);
            }
            finally
            {
                gch.Free();
            }

            return bytes;
        }

        /// <summary>
        /// Reverse of ToBytes: reads a structure of the given type from the pinned array, which
        /// must hold at least that type's unmanaged size.
        /// </summary>
        public static object ToObject(byte[] bytes, Type type)
        {
            GCHandle gch = GCHandle.Alloc(bytes, GCHandleType.Pinned);

            try
            {
                object obj = Marshal.PtrToStructure(gch.AddrOfPinnedObject(), type);
                return obj;
            }
            finally
            {
                gch.Free();
            }
        }

        /// <summary>
        /// Strings pass through; floats use Convert.ChangeType with the current culture; every
        /// other type is parsed as long (decimal or 0x hex) and then converted, so "0xFF" to byte
        /// gives 255 while "300" to byte fails in ChangeType. Any failure is rethrown as
        /// LcException carrying the original message.
        /// </summary>
        public static object ToObject(string str, Type type)
        {
            try
            {
                if (type == typeof(string))
                {
                    return str;
                }

                if (type == typeof(float))
                {
                    return Convert.ChangeType(str, type);
                }

                long l;
                StringToNumber(str, out l);
                return Convert.ChangeType(l, type);
            }
            catch (Exception ex)
            {
                throw new LcException(typeof(ConvertUtil).ToString(), ex.Message);
            }
        }

        /// <summary>
        /// The format of value could be "0xHH 0xHH 0xHH 0xHH". "HH" means hex value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] ConvertStringToBytes(string value)
        {
            List<byte> ret = new List<byte>();

            if (string.IsNullOrWhiteSpace(value))
            {
                return ret.ToArray();
            }

            // Splitting on single spaces means doubled or trailing spaces yield empty entries,
            // which fail to parse and make the whole call throw.
            string[] resArry = value.Split(ByteSuffix);

            try
            {
                byte b;

                foreach (string s in resArry)
                {
                    StringToNumber(s, out b);
                    ret.Add(b);
                }
            }
            catch (Exception ex)
            {
                throw new LcException(typeof(ConvertUtil).ToString(), string.Format("Failed to parse {0} to bytes", value), ex);
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Null and empty arrays both yield an empty string; {0x0A, 0xFF} becomes "0x0A 0xFF", with
        /// no separator after the last byte.
        /// </summary>
        public static string ConvertBytesToHexString(this byte[] buffer)
        {
            if (buffer == null)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < buffer.Length; i++)
            {
                string str = ConvertNumberToHexString(buffer[i], HexPrefix);
                builder.Append(str);

                if (i < buffer.Length - 1)
                {
                    builder.Append(SByteSuffix);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// X2 pads to at least two uppercase hex digits, so 10 gives "0x0A" and 300 gives "0x12C";
        /// the X format suits only integral types.
        /// </summary>
        public static string ConvertNumberToHexString<T>(this T b, string prefix = "0x") where T : IFormattable
        {
            return string.Format("{0}{1:X2}", prefix, b);
        }

        /// <summary>
        /// Returns the text after the colon on the first line that begins with keyword (ordinal,
        /// case-sensitive); for remark "Name: A\nSerial : 123" and keyword "Serial" the split gives
        /// ["", "123"] and the result is "123". With no such line, invalidValue chooses
        /// DiagnocticRes.InvalidValue or an empty string.
        /// </summary>
        public static string GetValueRemark(this string remark, string keyword, bool invalidValue = true)
        {
            if (string.IsNullOrWhiteSpace(remark) ||
                string.IsNullOrWhiteSpace(keyword))
            {
                return string.Empty;
            }

            byte[] remarkBytes = Encoding.UTF8.GetBytes(remark);
            string[] items = null;

            using (MemoryStream ms = new MemoryStream(remarkBytes))
            {
                using (StreamReader sr = new StreamReader(ms))
                {
                    string line;
                    // Built once before the loop; \s* allows spaces on either side of the colon,
                    // and the keyword text is used as a regex pattern.
                    string template = string.Format("{0}\\s*:\\s*", keyword);
                    while ((line = sr.ReadLine()) != null)
                    {
                        //Found the line starting with "keyword"
                        //Then split it by ":" with possible aditional white spaces
                        int n = string.CompareOrdinal(line, 0, keyword, 0, keyword.Length);

                        if (n == 0)
                        {
                            items = Regex.Split(line, template);
                            // A matching line without a colon splits into one item, so the search
                            // goes on to later lines.
                            if (items.Length > 1)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            if (items != null && items.Count() > 1)
            {
                return items[1];
            }

            if (invalidValue)
            {
                return DiagnocticRes.InvalidValue;
            }

            return string.Empty;
        }

        /// <summary>
        /// Reverse the order of bits according to the specified bitLength. The left leading 0 are restored.
        /// </summary>
        public static int ReverseIntegerByBit(int value, int bitLength)
        {
            // Starting from the bit position 0 to the left up to bitLength.
            return Convert.ToInt32(new string(Convert.ToString(value, 2).PadLeft(bitLength, '0').Reverse().ToArray()), 2);
        }
    }
}
