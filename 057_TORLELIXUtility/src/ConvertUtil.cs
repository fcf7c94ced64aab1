/*
 * Converts between strings, numbers, byte arrays, structures and geometry types, and validates
 * parameters. Most string parsers wrap TryParse and throw ArgumentException on failure. The
 * StringToNumber overloads and ToType build on these parsers, stripping a 0x prefix and switching
 * to hex style. The IP and MAC helpers translate between dotted or dashed text and raw values. The
 * structure helpers pin a byte array and marshal through it. Every method is static, and no state
 * is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using System.Text;
using System.Windows;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Globalization;

namespace TORLELIX.Utility
{
    public static class ConvertUtil
    {
        #region StringToNumber

        /// <summary>
        /// Parses decimal by default, or hex after stripping a case-insensitive 0x prefix. For
        /// example, "0x1F" gives 31 and "255" gives 255, while "1F" without the prefix throws
        /// ArgumentException from ByteParse. A null s throws on StartsWith.
        /// </summary>
        public static void StringToNumber(string s, out byte b)
        {
            b = 0;
            NumberStyles style = NumberStyles.Integer;
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                //out formate of datagridview in UTK views need this way.
                s = s.Substring(2);
                style = NumberStyles.HexNumber;
            }
            // Uses the UI culture. An out-of-range value such as "256" throws because TryParse
            // fails.
            b = ByteParse(s, style, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Same scheme as the byte overload but for ushort, so "0xFFFF" gives 65535 and "65536"
        /// throws.
        /// </summary>
        public static void StringToNumber(string s, out ushort i)
        {
            i = 0;
            NumberStyles style = NumberStyles.Integer;
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                //out formate of datagridview in UTK views need this way.
                s = s.Substring(2);
                style = NumberStyles.HexNumber;
            }
            i = UInt16Parse(s, style, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Same scheme for uint; "0xFFFFFFFF" gives 4294967295.
        /// </summary>
        public static void StringToNumber(string s, out uint i)
        {
            i = 0;
            NumberStyles style = NumberStyles.Integer;
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                //out formate of datagridview in UTK views need this way.
                s = s.Substring(2);
                style = NumberStyles.HexNumber;
            }
            i = UInt32Parse(s, style, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// This is the only overload callable as an extension method. Hex input is read as two's
        /// complement, so "0xFFFFFFFF" gives -1.
        /// </summary>
        public static void StringToNumber(this string s, out int b)
        {
            b = 0;
            NumberStyles style = NumberStyles.Integer;
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                //out formate of datagridview in UTK views need this way.
                s = s.Substring(2);
                style = NumberStyles.HexNumber;
            }
            b = Int32Parse(s, style, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// ToType uses this overload for every integral type except ulong, so the range checked
        /// here is that of long.
        /// </summary>
        public static void StringToNumber(string s, out long b)
        {
            b = 0;
            NumberStyles style = NumberStyles.Integer;
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                //out formate of datagridview in UTK views need this way.
                s = s.Substring(2);
                style = NumberStyles.HexNumber;
            }
            b = Int64Parse(s, style, CultureInfo.CurrentUICulture);
        }
        #endregion

        /// <summary>
        /// Convert a string to an int value, return defaultValue if convert fail.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="defaultValue"></param>
        /// <param name="isUserInput">True, Current culture; False, Invariant culture.</param>
        /// <returns></returns>
        public static int ParseAsInt32(this string s, int defaultValue, bool isUserInput)
        {
            // Starts at defaultValue and overwrites it only on a successful parse. Null, empty or
            // unparsable input therefore returns the default.
            int value = defaultValue;
            NumberStyles ns = NumberStyles.Integer;
            if (!string.IsNullOrEmpty(s))
            {
                // User input follows the current culture, such as its negative sign, while stored
                // data uses the invariant culture.
                CultureInfo culture = isUserInput ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
                if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                {
                    //out formate of datagridview in UTK views need this way.
                    s = s.Substring(2);
                    ns = NumberStyles.HexNumber;
                }
                int v;
                // With the hex style, int is read as two's complement. For example, "0x80000000"
                // gives int.MinValue, and "0x1FFFFFFFF" fails and keeps the default.
                if (int.TryParse(s, ns, culture, out v))
                {
                    value = v;
                }
            }
            return value;
        }

        /// <summary>
        /// Convert a string to an uint value, return defaultValue if convert fail.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="defaultValue"></param>
        /// <param name="isUserInput">True, Current culture; False, Invariant culture.</param>
        /// <returns></returns>
        public static uint ParseAsUInt32(this string s, uint defaultValue = 0, bool isUserInput = false)
        {
            // Defaults to 0 and the invariant culture. For example, "0x10" gives 16, and "-1"
            // fails and returns defaultValue.
            uint value = defaultValue;
            NumberStyles ns = NumberStyles.Integer;
            if (!string.IsNullOrEmpty(s))
            {
                CultureInfo culture = isUserInput ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
                if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                {
                    //out formate of datagridview in UTK views need this way.
                    s = s.Substring(2);
                    ns = NumberStyles.HexNumber;
                }
                uint v;
                if (uint.TryParse(s, ns, culture, out v))
                {
                    value = v;
                }
            }
            return value;
        }

        /// <summary>
        /// the end of the string run with a specific string.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="suffix"></param>
        /// <returns></returns>
        public static string EndWith(this string s, string suffix)
        {
            // Appends suffix only when it is missing, so "dir" with "/" gives "dir/" and a string
            // that already ends with it is returned unchanged. A null s throws.
            if (s.EndsWith(suffix) == false)
            {
                return s + suffix;
            }
            return s;
        }

        public static string[] CSVArray(string input)
        {
            //CSV format file
            string pattern0 = @",(?=(?:[^\""]*\""[^\""]*\"")*(?![^\""]*\""))";

            // Splits only on commas followed by an even number of double quotes up to the end,
            // which means commas outside quoted fields. For a,"b,c",d the result is a, "b,c" and
            // d, with the quotes kept and no trimming.
            Regex r = new Regex(pattern0);
            string[] items = r.Split(input);
            return items;
        }

        #region parameter validation

        /// <summary>
        /// Throws an exception if the parameter is null.
        /// </summary>
        /// <param name="parameter">Parameter to validate.</param>
        /// <param name="parameterName">Name of the parameter, as it appears in the method signature.</param>
        /// <exception cref="System.ArgumentNullException">This exception is thrown if parameter is a null reference.</exception>
        public static void VerifyParamNotNull(this object parameter, string parameterName)
        {
            if (parameter == null)
            {
                // The name passed becomes ArgumentNullException.ParamName.
                throw new ArgumentNullException(parameterName);
            }
        }

        /// <summary>
        /// Throws an exception if the parameter is null or empty string.
        /// </summary>
        /// <param name="parameter">Parameter to validate.</param>
        /// <param name="parameterName">Name of the parameter, as it appears in the method signature.</param>
        /// <exception cref="System.ArgumentNullException">This exception is thrown if parameter is a null reference.</exception>
        /// <exception cref="System.ArgumentException">This exception is thrown if either parameter is empty string.</exception> 
        public static void VerifyParamNotNullOrEmpty(this string parameter, string parameterName)
        {
            parameter.VerifyParamNotNull(parameterName);
            // Only the exact empty string is rejected; whitespace such as " " passes.
            if (parameter == string.Empty)
            {
                throw new ArgumentException("Parameter is an empty string.", parameterName);
            }
        }
        #endregion

        public static bool ArrayCompare(object[] a, object[] b)
        {
            // The same reference counts as equal before any element is compared, and this includes
            // both arguments being null.
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }
            // Arrays of different runtime types count as different even with equal elements, for
            // example a string[] and an object[] holding the same strings.
            if (a.GetType() != b.GetType())
            {
                return false;
            }

            // Elements are compared pairwise with their Equals method, and the lengths must also
            // match.
            return a.SequenceEqual(b);
        }

        public static bool ArrayCompare(byte[] a, byte[] b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }

            // There is no runtime type check here because both arguments are byte arrays. Equal
            // length and equal bytes give true.
            return a.SequenceEqual(b);
        }

        public static byte ByteParse(string s)
        {
            byte n = 0;
            // Parses with the current culture and integer style. On failure it throws
            // ArgumentException with s given as the parameter name. The same pattern repeats in
            // every parser below.
            if (byte.TryParse(s, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException(@"The string can't be parsed as a Byte value!", s);
            }
            return n;
        }

        public static byte ByteParse(string s, NumberStyles style, IFormatProvider provider)
        {
            byte n = 0;
            // Style and provider go straight to TryParse, so "FF" with NumberStyles.HexNumber
            // gives 255.
            if (byte.TryParse(s, style, provider, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a Byte value!", s);
            }
            return n;
        }

        /// <summary>
        /// Behaves like Int32Parse; both accept the range of int, so "2147483648" throws.
        /// </summary>
        public static int IntParse(string s)
        {
            int n = 0;
            if (int.TryParse(s, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException(@"The string can't be parsed as a int value!", s);
            }
            return n;
        }

        public static int IntParse(string s, NumberStyles style, IFormatProvider provider)
        {
            int n = 0;
            if (int.TryParse(s, style, provider, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException(@"The string can't be parsed as a int value!", s);
            }
            return n;
        }

        public static Int64 Int64Parse(string s)
        {
            Int64 n = 0;
            if (Int64.TryParse(s, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a Int64 value!", s);

            }
            return n;
        }

        /// <summary>
        /// Called by the long overload of StringToNumber, which supplies the style and the UI
        /// culture.
        /// </summary>
        public static Int64 Int64Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            Int64 n = 0;
            if (Int64.TryParse(s, style, provider, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a Int64 value!", s);
            }

            return n;
        }

        public static UInt64 UInt64Parse(string s)
        {
            UInt64 n = 0;
            if (UInt64.TryParse(s, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a UInt64 value!", s);

            }
            return n;
        }

        /// <summary>
        /// ToType uses this for ulong, which covers values above long.MaxValue such as
        /// 18446744073709551615.
        /// </summary>
        public static UInt64 UInt64Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            UInt64 n = 0;
            if (UInt64.TryParse(s, style, provider, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a UInt64 value!", s);
            }

            return n;
        }

        public static Int32 Int32Parse(string s)
        {
            Int32 n = 0;
            if (Int32.TryParse(s, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a Int32 value!", s);

            }
            return n;
        }

        /// <summary>
        /// Called by the int overload of StringToNumber. With the HexNumber style the result is
        /// two's complement.
        /// </summary>
        public static Int32 Int32Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            Int32 n = 0;

            if (Int32.TryParse(s, style, provider, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a Int32 value!", s);
            }

            return n;
        }

        /// <summary>
        /// A negative value such as "-1" fails the parse and throws, as in every unsigned parser
        /// here.
        /// </summary>
        public static UInt32 UInt32Parse(string s)
        {
            UInt32 n = 0;
            if (UInt32.TryParse(s, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a UInt32 value!", s);

            }
            return n;
        }

        public static UInt32 UInt32Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            UInt32 n = 0;

            if (UInt32.TryParse(s, style, provider, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a UInt32 value!", s);
            }
            return n;
        }

        /// <summary>
        /// The range is -32768 to 32767, so "32768" fails the parse and throws.
        /// </summary>
        public static Int16 Int16Parse(string s)
        {
            Int16 n = 0;
            if (Int16.TryParse(s, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a Int16 value!", s);
            }
            return n;
        }

        /// <summary>
        /// Strings are parsed in the current culture. Any other object goes through
        /// Convert.ToInt16, which rounds a double 2.5 to 2 and throws OverflowException for 40000.
        /// A null object gives 0.
        /// </summary>
        public static Int16 Int16Parse(object o)
        {
            Int16 n = 0;
            string s = o as string;
            if (s != null)
            {
                if (Int16.TryParse(s, out n) == false && s.Equals("0") == false)
                {
                    throw new ArgumentException("The string can't be parsed as a Int16 value!", s);
                }
            }
            else
            {
                n = Convert.ToInt16(o);
            }

            return n;
        }

        public static Int16 Int16Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            Int16 n = 0;

            if (Int16.TryParse(s, style, provider, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a Int16 value!", s);
            }
            return n;
        }

        public static UInt16 UInt16Parse(string s)
        {
            UInt16 n = 0;
            if (UInt16.TryParse(s, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a UInt16 value!", s);
            }
            return n;
        }

        public static UInt16 UInt16Parse(string s, NumberStyles style, IFormatProvider provider)
        {
            UInt16 n = 0;
            if (UInt16.TryParse(s, style, provider, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a UInt16 value!", s);
            }
            return n;
        }

        /// <summary>
        /// The default float style allows thousands separators, so "1,5" parses as 15 under en-US
        /// but as 1.5 under de-DE.
        /// </summary>
        public static float FloatParse(string s)
        {
            float n = 0;
            if (float.TryParse(s, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a float value!", s);
            }
            return n;
        }

        /// <summary>
        /// With NumberStyles.Float and the invariant culture, "1.5e3" gives 1500.
        /// </summary>
        public static float FloatParse(string s, NumberStyles style, IFormatProvider provider)
        {
            float n = 0;
            if (float.TryParse(s, style, provider, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a float value!", s);
            }
            return n;
        }

        /// <summary>
        /// Follows the same culture rules as FloatParse, but with double precision.
        /// </summary>
        public static double DoubleParse(string s)
        {
            double n = 0;
            if (double.TryParse(s, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a double value!", s);
            }
            return n;
        }

        public static double DoubleParse(string s, NumberStyles style, IFormatProvider provider)
        {
            double n = 0;
            if (double.TryParse(s, style, provider, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a double value!", s);
            }
            return n;
        }

        /// <summary>
        /// The default decimal style allows a sign, a decimal point and thousands separators but no
        /// exponent, so "1e3" throws.
        /// </summary>
        public static decimal DecimalParse(string s)
        {
            decimal n = 0;
            if (decimal.TryParse(s, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a Decimal value!", s);
            }
            return n;
        }

        /// <summary>
        /// Non-string input goes through Convert.ToDecimal, so a double 1.25 converts directly and
        /// a null object gives 0.
        /// </summary>
        public static decimal DecimalParse(object o)
        {
            decimal n = 0;
            string s = o as string;

            if (s != null)
            {
                if (decimal.TryParse(s, out n) == false && s.Equals("0") == false)
                {
                    throw new ArgumentException("The string can't be parsed as a Decimal value!", s);
                }
            }
            else
            {
                n = Convert.ToDecimal(o);
            }

            return n;
        }

        public static decimal DecimalParse(string s, NumberStyles style, IFormatProvider provider)
        {
            decimal n = 0;
            if (decimal.TryParse(s, style, provider, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a Decimal value!", s);
            }
            return n;
        }

        /// <summary>
        /// Behaves the same as FloatParse, since Single and float are the same type.
        /// </summary>
        public static float SingleParse(string s)
        {
            float n = 0;
            if (float.TryParse(s, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a Single value!", s);
            }
            return n;
        }

        public static float SingleParse(string s, NumberStyles style, IFormatProvider provider)
        {
            float n = 0;
            if (float.TryParse(s, style, provider, out n) == false && s.Equals("0") == false)
            {
                throw new ArgumentException("The string can't be parsed as a Single value!", s);
            }
            return n;
        }

        public static List<bool> ConvertStringToBools(string boolsStr, bool defaultValue)
        {
            List<bool> bools = new List<bool>();
            // Null or blank input returns an empty list rather than one default entry.
            if (string.IsNullOrWhiteSpace(boolsStr))
            {
                return bools;
            }
            string[] values = boolsStr.Split(',');
            bool booValue;
            foreach (string value in values)
            {
                // Each comma-separated part is trimmed and parsed case-insensitively. Unparsable
                // parts, including empty ones, become defaultValue, so "true, x,False" with
                // default false gives true, false, false.
                if (bool.TryParse(value.Trim(), out booValue))
                {
                    bools.Add(booValue);
                }
                else
                {
                    bools.Add(defaultValue);
                }
            }
            return bools;
        }

        /// <summary>
        ///To convert from a 32 bit unsigned integer to IP string
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ConvertUINTToIPString(UInt32 data)
        {
            byte[] rawData = BitConverter.GetBytes(data);
            StringBuilder ip = new StringBuilder();
            ip.Append(rawData[rawData.Length - 1].ToString());
            for (int i = rawData.Length - 2; i >= 0; i--)
            {
                ip.Append(".");
                ip.Append(rawData[i].ToString());
            }
            return ip.ToString();
        }

        public static UInt32 ConvertIPStringToUINT(string ip)
        {
            // Needs at least four dot-separated parts, because the first four are read
            // unconditionally. Extra parts are ignored and empty parts count as 0, so "10..0.1"
            // gives 0x0A000001.
            string[] subList = ip.Split('.');
            uint[] digits = new uint[subList.Length];
            for (int i = 0; i < subList.Length; i++)
            {
                if (subList[i].ToString() != string.Empty)
                {
                    // Convert.ToUInt32 parses decimal text in the current culture and throws
                    // FormatException on anything else.
                    digits[i] = Convert.ToUInt32(subList[i]);
                }
                else
                {
                    digits[i] = 0;
                }
            }
            UInt32 value = (digits[0] << 24) + (digits[1] << 16) + (digits[2] << 8) + (digits[3]);
            return value;
        }

        /// <summary>
        ///To convert from ePLAN mac format data
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ConvertBytesToMacAdrress(byte[] bytes)
        {
            StringBuilder buffer = new StringBuilder();
            string eleBytes;
            int temp;
            // Writes every byte except the last followed by a dash, then the last byte alone, so
            // at least one byte is required. For example, {0x00, 0x1A, 0x2B} gives "00-1A-2B".
            for (temp = 0; temp < bytes.Length - 1; temp++)
            {
                eleBytes = String.Format("{0:X2}", bytes[temp]);
                buffer.Append(eleBytes);
                buffer.Append("-");
            }
            eleBytes = String.Format("{0:X2}", bytes[temp]);
            buffer.Append(eleBytes);
            return buffer.ToString();
        }

        /// <summary>
        ///To convert ePLAN mac format string
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        public static byte[] ConvertMacStringTOBytes(string mac)
        {
            string[] values = mac.Split('-');
            // Only exactly six parts are decoded. Any other count returns six zero bytes, and any
            // empty part returns null.
            if (values.Length == 6)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    if (values[i] == String.Empty)
                    {
                        return null; 
                    }
                }    

                byte[] bytes = new byte[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    // A one-character part is stored as its character code rather than parsed, so
                    // "5" gives 53. A longer part is read as hex, so "1A" gives 26.
                    if (values[i].Length == 1)
                    {
                        bytes[i] = (byte)values[i].ToCharArray()[0];
                    }
                    else
                    {
                        // Parts that exceed one byte, such as "100", or contain non-hex characters
                        // throw from Byte.Parse.
                        bytes[i] = Byte.Parse(values[i], System.Globalization.NumberStyles.HexNumber);
                    }
                }
                return bytes;

            }
            else
            {
                byte[] bytes = new byte[6];
                return bytes;
            }
        }

        public static String FloatToString(float floatData)
        {            
            // Formats with the current culture, so 1.5f becomes "1,5" under de-DE.
            return String.Format(CultureInfo.CurrentCulture, "{0}", floatData);
        }

        /// <summary>
        /// Convert a List of float data to sting list
        /// </summary>
        /// <param name="floatDatas">float List</param>
        /// <returns></returns>
        public static List<string> ConvertFloatsToStrings(List<float> floatDatas)
        {
            List<string> stringDatas = new List<string>();
            // Null or empty input gives an empty list.
            if (floatDatas != null)
            {
                if (floatDatas.Count > 0)
                {
                    float item;
                    foreach (float value in floatDatas)
                    {
                        item = (float)value;
                        stringDatas.Add(FloatToString(item));
                    }
                }
            }
            return stringDatas;
        }

        /// <summary>
        /// Produces one formatted line per index and fills {0}, {1} and so on from the arrays in
        /// order. For example, "{0}={1}" with {1, 2, 3} and {"a", "b"} gives "1=a" and "2=b".
        /// </summary>
        public static List<string> ConvertArraysToFormatStrings(string format, params Array[] objects)
        {
            List<string> strs = new List<string>();
            int length = 0;
            for (int i = 0; i < objects.Length; i++)
            {
                // The number of output rows is the length of the shortest array, so an empty
                // array gives no rows.
                if (i == 0 || objects[i].Length < length)
                {
                    length = objects[i].Length;
                }
            }
            for (int i = 0; i < length; i++)
            {
                string[] objValues = new string[objects.Length];
                for (int j = 0; j < objects.Length; j++)
                {
                    // Floats go through FloatToString so they follow the current culture; other
                    // values use ToString.
                    if (objects[j].GetValue(i) is float)
                    {
                        objValues[j] = ConvertUtil.FloatToString((float)objects[j].GetValue(i));
                    }
                    else
                    {
                        objValues[j] = objects[j].GetValue(i).ToString();
                    }
                }
                strs.Add(string.Format(format, objValues));
            }
            return strs;
        }

        public static Type CreateGenericType(Type genericType, Type[] argTypes)
        {
            Type strongType = null;
            try
            {
                strongType = genericType.MakeGenericType(argTypes);
            }
            catch (Exception ex)
            {
                // Any failure, such as a wrong argument count, is rethrown as a plain Exception
                // carrying only the message. Callers therefore cannot catch the specific exception
                // type.
                throw new Exception(ex.Message);
            }
            return strongType;
        }

        public static object CreateGenericTypeInstanse(Type genericType, Type[] argTypes, params object[] args)
        {
            object obj = null;
            try
            {
                Type strongType = CreateGenericType(genericType, argTypes);
                // The args are passed to the matching constructor of the closed type. Failures
                // here and in CreateGenericType reach the caller as a plain Exception.
                obj = Activator.CreateInstance(strongType, args);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return obj;
        }

        /// <summary>
        /// Convert a struct object to a byte array
        /// </summary>
        /// <param name="obj">object to convert</param>
        /// <param name="maxSize">byte array max size</param>
        /// <returns></returns>
        public static byte[] ToBytes(object obj, int maxSize)
        {
            // Marshal.SizeOf gives the unmanaged layout size of the structure, which can differ
            // from its managed size.
            int byte_size = Marshal.SizeOf(obj);
            byte[] buffer = new byte[byte_size];
            // The buffer is pinned so StructureToPtr can write into it directly. The handle is
            // freed in the finally block even when the size check throws.
            GCHandle gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                // fDeleteOld is false because the buffer is newly allocated and holds no earlier
                // structure to release.
                Marshal.StructureToPtr(obj, gch.AddrOfPinnedObject(), false);

                // The size check runs after the copy, so a structure larger than maxSize throws
                // instead of being truncated.
                if (maxSize < buffer.Length)
                {
                    throw new Exception("The size of byte array is larger than maximum size.");
                }
                return buffer;
            }
            finally
            {
                gch.Free();
            }
        }

        /// <summary>
        /// Conver a ushort to big endian bytes
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] ToBigEndianBytes(ushort data)
        {
            // On a little-endian machine the swap makes GetBytes emit the high byte first, so
            // 0x1234 gives {0x12, 0x34}.
            return BitConverter.GetBytes(EndianConvertor.Swap(data));
        }

        /// <summary>
        /// Convert a byte array to a struct object
        /// </summary>
        /// <param name="bytes">the byte array</param>
        /// <param name="type">the type of the struct object</param>
        /// <returns></returns>
        public static object ToType(byte[] bytes, Type type)
        {
            // The array must be at least as long as the unmanaged size of type, because
            // PtrToStructure reads that many bytes from the pinned address.
            GCHandle gch = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                // The result is a new boxed object built from the bytes, so later changes to the
                // array do not affect it.
                object obj = Marshal.PtrToStructure(gch.AddrOfPinnedObject(), type);
                return obj;
            }
            finally
            {
                gch.Free();
            }
        }

        public static object ToType(string str, Type type)
        {
            try
            {
                // Float text is converted with the current culture through Convert.ChangeType.
                if (type == typeof(float))
                {
                    return Convert.ChangeType(str, type);
                }
                // UInt64 values above Int64.MaxValue do not fit the long below.
                if (type == typeof(ulong))
                {
                    return str.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                        ? UInt64Parse(str.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentUICulture)
                        : UInt64Parse(str, NumberStyles.Integer, CultureInfo.CurrentUICulture);
                }
                long v;
                // Every other type is parsed as a long first, so hex with a 0x prefix is
                // accepted. Convert.ChangeType then throws on overflow for narrower types.
                StringToNumber(str, out v);
                // For example, "0x10" with typeof(byte) gives 16 as a byte. A fractional value
                // such as "1.5" fails the long parse for any type except float, while a whole
                // number still converts, so "2" for double gives 2.0.
                return Convert.ChangeType(v, type);
            }
            catch (Exception ex)
            {
                // Every failure, including ArgumentException from the parsers, reaches the caller
                // as a plain Exception with the same message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Convert from System.Windows.Rect to System.Drawing.Rectangle
        /// </summary>
        /// <param name="value">the source value</param>
        /// <returns></returns>
        public static Rectangle ToRectangle(Rect value)
        {
            Rectangle drawingRectangle = new Rectangle();
            // The casts truncate toward zero, so an X of 1.9 gives 1 and -1.9 gives -1, and width
            // and height are truncated the same way.
            drawingRectangle.X = (int)value.X;
            drawingRectangle.Y = (int)value.Y;
            drawingRectangle.Width = (int)value.Width;
            drawingRectangle.Height = (int)value.Height;
            return drawingRectangle;
        }

        /// <summary>
        /// Convert from System.Drawing.Rectangle to System.Windows.Rect
        /// </summary>
        /// <param name="value">the source value</param>
        /// <returns></returns>
        public static Rect ToRect(Rectangle value)
        {
            // A WPF Rect rejects negative sizes, so a Rectangle with a negative Width or Height
            // makes these setters throw ArgumentException.
            Rect drawingRect = new Rect();
            drawingRect.X = value.X;
            drawingRect.Y = value.Y;
            drawingRect.Width = value.Width;
            drawingRect.Height = value.Height;
            return drawingRect;
        }

        public static string ToHexString(byte[] Bytes)
        {
            // Null gives an empty string rather than throwing.
            if (Bytes == null)
            {
                return string.Empty;
            }
            // BitConverter gives uppercase pairs joined by dashes, which become spaces, so {0x0A,
            // 0xFF} gives "0A FF".
            string t = BitConverter.ToString(Bytes).Replace("-", " ");
            return t;
        }

        public static byte[] ToBytes(string s)
        {
            // Null, empty or blank input returns null rather than an empty array.
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            // Splits on single spaces and parses each part with StringToNumber, so parts are
            // decimal unless prefixed with 0x. For example, "10 0x1F" gives {10, 31}, while "0A"
            // or an empty part from a double space throws ArgumentException.
            string[] vals = s.Split(' ');
            if (vals.Length <= 0)
            {
                return null;
            }
            byte[] bytes = new byte[vals.Length];
            for (int i = 0; i < vals.Length; i++)
            {
                ConvertUtil.StringToNumber(vals[i], out bytes[i]);
            }
            return bytes;
        }
    }
}
