/*
 * Helpers for checking and normalising strings against a set of allowed characters. CleanUppercase
 * chains upper-casing, StripInvalidCharacters and Truncate into one call.
 */
using System;
using System.Text;
using System.Linq;

namespace TorvaZa.EasyActivate
{
    static class StringUtility
    {
        /// <summary>
        /// An empty string returns true, since no character fails the check.
        /// </summary>
        static public bool IsStringComposedOnlyOfChars(string theString, string charSet)
        {
            foreach (char c in theString)
            {
                if (charSet.IndexOf(c) == -1)
                {
                    return false;
                }
            }

            return true;
        }
        
        static public string Truncate(string source, int length)
        {
            // Null passes through as null rather than empty.
            if (source == null)
            {
                return null;
            }

            if (source.Length <= length)
            {
                return source;
            }
            
            return source.Substring(0, length);
        }
        
        /// <summary>
        /// Returns a new string in which all characters which are not in the supplied allowed chars
        /// string are removed.
        /// </summary>
        static private string StripInvalidCharacters(string input, string allowedChars)
        {
            // Null and empty input both give an empty string.
            if (String.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder();

            foreach (char c in input)
            {
                if (allowedChars.IndexOf(c) != -1)
                {
                    result.Append(c);
                }
            }

            return result.ToString();
        }
        
        static public string CleanUppercase(string raw, string allowedChars, int maxLength)
        {
            if (string.IsNullOrEmpty(raw))
            {
                return string.Empty;
            }
            
            string temp = raw.ToUpperInvariant();
            // The allowed set is upper-cased as well, so a lower-case set still matches; for
            // example, "ab-c1" with allowed "abc" and maxLength 2 becomes "AB-C1", then "ABC",
            // then "AB".
            temp = StripInvalidCharacters(temp, allowedChars.ToUpperInvariant());
            temp = Truncate(temp, maxLength);
            return temp;
        }
    }
}
