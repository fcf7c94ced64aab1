/*
 * Provides string helpers: an ordinal equality test with optional case folding, and a converter
 * that joins space-separated words with underscores.
 */
using System;
using System.Text;

namespace TORLELIX.Utility
{
    public static class StringExtensions
    {
        public static bool EqualsOrdinal(this string source, string strToCompare)
        {
            return source.EqualsOrdinal(strToCompare, false);
        }

        /// <summary>
        /// Uses the static string.Equals, so a null source does not throw and two nulls compare
        /// equal.
        /// </summary>
        public static bool EqualsOrdinal(this string source, string strToCompare, bool ignoreCase)
        {
            StringComparison comparisonType = ignoreCase
                ? StringComparison.OrdinalIgnoreCase
                : StringComparison.Ordinal;

            return string.Equals(source, strToCompare, comparisonType);
        }

        /// <summary>
        /// Null or empty input returns null. Runs of spaces collapse, so "  Safe  Relay 1 " becomes
        /// "Safe_Relay_1", and an all-space string becomes an empty string. Only the space
        /// character splits; tabs stay inside words.
        /// </summary>
        public static string CombineWithUnderline(this string source)
        {

            if (string.IsNullOrEmpty(source))
            {
                return null;
            }

            string[] stringArray = source.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder();

            foreach (var str in stringArray)
            {
                sb.Append(str);
                sb.Append("_");
            }
            string resultStr = sb.ToString();
            if (resultStr.EndsWith("_"))
            {
                resultStr = resultStr.Substring(0, resultStr.Length - 1);
            }

            return resultStr;
        }
    }
}
