/*
 * String extensions for ordinal comparison, lenient unsigned parsing with a fallback, and taking
 * the tail of a string.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace NORSAREX.Base
{
    public static class StringEx
    {
        // Return whether the specified strings are equals in ordinal or not
        public static bool EqualsOrdinal(this string source, string strToCompare, bool ignoreCase = false)
        {
            // Uses the static string.Equals, so a null source is allowed and two nulls compare
            // equal.
            var compaisionType = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return string.Equals(source, strToCompare, compaisionType);
        }

        /// <summary>
        /// Never throws on bad input: null, blank or unparsable text such as "abc" or "-1" returns
        /// defaultValue, while "0x10" gives 16 through the shared prefix handling.
        /// </summary>
        public static uint ParseAsUInt32(this string s, uint defaultValue, bool isCultureIndependent)
        {
            uint ret = defaultValue;

            if (!string.IsNullOrWhiteSpace(s))
            {
                var style = ConvertUtil.GetNumberStyleAndRemovePrefix(ref s);
                var formatProvider = isCultureIndependent ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture;
                uint temp;

                if (uint.TryParse(s, style, formatProvider, out temp))
                {
                    ret = temp;
                }
            }

            return ret;
        }

        /// <summary>
        /// Null or empty input returns as given, and a length at or past the string length returns
        /// it whole; "ABCDEF" with 2 gives "EF", and 0 gives an empty string.
        /// </summary>
        public static string GetLast(this string source, int length)
        {
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }

            if (length >= source.Length)
            {
                return source;
            }

            return source.Substring(source.Length - length);
        }
    }
}
