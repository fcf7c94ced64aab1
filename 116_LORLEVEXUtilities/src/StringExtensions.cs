/*
 * Extension methods for strings, byte sequences, string builders and enums. They cover searching,
 * trimming, hex byte formatting, XML-safe blanking, chunking, splitting, culture-specific quote
 * pairs, enum display text, and pulling placeholder values out of a string by matching it against
 * a composite format string. Every public IndexNotOfAny and LastIndexNotOfAny overload passes its
 * work to one private regex helper. Overloads that take a start index search a substring and add
 * the offset back to the result. TryParseFormattedString relies on TryFindNextFormat to walk the
 * placeholders and on SubstringOrdinalEquals to anchor the first literal. ParseByteString reads
 * the space-separated hex that ToByteString writes, and it splits that text with Split2.
 */
namespace LORLEVEX.Utilities
{
    #region Imports

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Runtime;
    using System.Text;
    using System.Text.RegularExpressions;

    #endregion Imports

    public static partial class StringExtensions
    {
        #region Methods

        /// <summary>
        /// Starts the search at index 0, so the result is the position of the nth ordinal
        /// occurrence anywhere in str.
        /// </summary>
        public static int IndexOfNth(this string str, string value, int nth)
        {
            return IndexOfNth(str, value, 0, nth);
        }

        /// <summary>
        /// Returns the index of the nth ordinal occurrence of value at or after offset, or -1 if
        /// fewer than nth occurrences exist; nth below 1 throws.
        /// </summary>
        public static int IndexOfNth(this string str, string value, int offset, int nth)
        {
            Guard.ArgumentNotNull(value, "value");

            if (nth < 1)
            {
                throw new ArgumentOutOfRangeException("nth");
            }

            // Each pass resumes one character past the previous hit, so overlapping matches count
            // separately: in "aaa" the second "aa" is found at 1.
            for (int i = 0; i < nth; i++)
            {
                offset = str.IndexOf(value, offset, StringComparison.Ordinal);
                if (offset < 0)
                {
                    return -1;
                }
                // The +1 keeps the next IndexOf from finding the same hit again; the offset then
                // points just past the start of the match.
                offset += 1;
            }

            // Undoes the final +1 so the result is the start of the nth match; for "aaa", "aa",
            // nth 2 the offset goes 0→1, then 1→2, and 2-1 gives 1.
            offset -= 1;
            return offset;
        }

        /// <summary>
        /// Finds the first or, when last is true, the last character of str that does not appear in
        /// search; returns -1 if every character does.
        /// </summary>
        private static int IndexNotOfAny(string str, string search, StringComparison comparisonType, bool last)
        {
            RegexOptions options = RegexOptions.None;

            // Any ignore-case comparison turns on IgnoreCase, so a search set of "a" also treats
            // 'A' as matching.
            switch (comparisonType)
            {
                case StringComparison.CurrentCultureIgnoreCase:
                case StringComparison.InvariantCultureIgnoreCase:
                case StringComparison.OrdinalIgnoreCase:
                    options |= RegexOptions.IgnoreCase;
                    break;
            }

            // Only the ordinal variants add CultureInvariant; the culture-based comparisons keep
            // the regex's default culture handling.
            switch (comparisonType)
            {
                case StringComparison.Ordinal:
                case StringComparison.OrdinalIgnoreCase:
                    options |= RegexOptions.CultureInvariant;
                    break;
            }

            // RightToLeft makes Regex.Match scan from the end of the string, so the first match it
            // reports is the rightmost qualifying character.
            if (last)
            {
                options |= RegexOptions.RightToLeft;
            }

            // Scary regex:
            // - Specified characters that don't match.
            Match match = Regex.Match(str, "[^" + Regex.Escape(search).Replace("]", "\\]").Replace("}", "\\}").Replace("-", "\\-") + "]", options);

            // The pattern is a negated character class made from the escaped search characters,
            // with ']', '}' and '-' escaped by hand so they stay literals inside the class; the
            // match is therefore a single character not in the set.
            if (!match.Success)
            {
                return -1;
            }

            return match.Index;
        }

        /// <summary>
        /// Searches the whole string with current-culture options, which means a case-sensitive
        /// regex with no culture flags.
        /// </summary>
        public static int IndexNotOfAny(this string str, params char[] values)
        {
            return IndexNotOfAny(str, new string(values), StringComparison.CurrentCulture, false);
        }

        /// <summary>
        /// Searches the tail that begins at startIndex, then shifts a found index back into str's
        /// coordinates; -1 is passed through unchanged.
        /// </summary>
        public static int IndexNotOfAny(this string str, char[] values, int startIndex)
        {
            int index = IndexNotOfAny(str.Substring(startIndex), new string(values), StringComparison.CurrentCulture, false);

            if (index < 0)
            {
                return index;
            }

            return index + startIndex;
        }

        public static int IndexNotOfAny(this string str, char[] values, StringComparison comparisonType)
        {
            return IndexNotOfAny(str, new string(values), comparisonType, false);
        }

        /// <summary>
        /// Same tail search as the startIndex overload, with the case and culture handling taken
        /// from comparisonType.
        /// </summary>
        public static int IndexNotOfAny(this string str, char[] values, int startIndex, StringComparison comparisonType)
        {
            int index = IndexNotOfAny(str.Substring(startIndex), new string(values), comparisonType, false);

            if (index < 0)
            {
                return index;
            }

            return index + startIndex;
        }

        /// <summary>
        /// Returns the position of the rightmost character that is not in values, or -1 if there is
        /// none.
        /// </summary>
        public static int LastIndexNotOfAny(this string str, params char[] values)
        {
            return IndexNotOfAny(str, new string(values), StringComparison.CurrentCulture, true);
        }

        /// <summary>
        /// Searches only from startIndex to the end of str, finds the rightmost non-member there
        /// and adds startIndex back; for "ab  " with ' ' and startIndex 1 the tail is "b  ", the
        /// hit is at 0 and the result is 1.
        /// </summary>
        public static int LastIndexNotOfAny(this string str, char[] values, int startIndex)
        {
            int index = IndexNotOfAny(str.Substring(startIndex), new string(values), StringComparison.CurrentCulture, true);

            if (index < 0)
            {
                return index;
            }

            return index + startIndex;
        }

        public static int LastIndexNotOfAny(this string str, char[] values, StringComparison comparisonType)
        {
            return IndexNotOfAny(str, new string(values), comparisonType, true);
        }

        /// <summary>
        /// Combines the tail search from startIndex with the comparison flags, then adds the offset
        /// back the same way as the other overloads.
        /// </summary>
        public static int LastIndexNotOfAny(this string str, char[] values, int startIndex, StringComparison comparisonType)
        {
            int index = IndexNotOfAny(str.Substring(startIndex), new string(values), comparisonType, true);

            if (index < 0)
            {
                return index;
            }

            return index + startIndex;
        }

        /// <summary>
        /// Removes trailing characters in place by shortening the builder's Length; nothing is
        /// copied.
        /// </summary>
        public static void TrimEnd(this StringBuilder sb, params char[] toRemove)
        {
            // A null set removes nothing. An empty set also removes nothing, because the first
            // character checked is not found.
            if (toRemove == null)
            {
                return;
            }

            // i ends on the last character to keep, or -1 when every character matches: "ab  "
            // trimmed of ' ' stops at i = 1 and sets Length to 2.
            int i = sb.Length - 1;

            for (; i >= 0; i--)
            {
                char c = sb[i];
                bool found = false;

                foreach (char r in toRemove)
                {
                    if (r == c)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    break;
                }
            }

            sb.Length = i + 1;
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits followed by a space, so {0x0A, 0xFF} first
        /// builds "0A FF ".
        /// </summary>
        public static string ToByteString(this IEnumerable<byte> bytes)
        {
            StringBuilder sb = new StringBuilder();

            foreach (byte b in bytes)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0:X2} ", b);
            }

            // Drops the trailing separator space; an empty sequence skips this and yields "".
            if (sb.Length > 0)
            {
                sb.Length--;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same format as the other overload, but enumeration stops once maxLength bytes have been
        /// written.
        /// </summary>
        public static string ToByteString(this IEnumerable<byte> bytes, int maxLength)
        {
            StringBuilder sb = new StringBuilder();

            int i = 0;

            foreach (byte b in bytes)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0:X2} ", b);
                // The count rises before the limit is checked, so a maxLength of 0 or less still
                // writes the first byte.
                i++;
                if (i >= maxLength)
                {
                    break;
                }
            }

            if (sb.Length > 0)
            {
                sb.Length--;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reverses ToByteString by parsing each space-separated token as hex, so "0A FF" yields 10
        /// and 255. The method is an iterator, so parsing, and any format or overflow exception
        /// such as one for "100", happens only as the caller enumerates.
        /// </summary>
        public static IEnumerable<byte> ParseByteString(this string byteString)
        {
            foreach (string s in byteString.Split2(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                yield return byte.Parse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns a copy of the same length in which 0x00–0x09, 0x0B–0x0C, 0x0E–0x1F and every
        /// code unit from 0xFFFD up are replaced by a space; 0x0A and 0x0D are kept.
        /// </summary>
        public static string BlankOutInvalidXmlChars(this string str)
        {
            StringBuilder sb = new StringBuilder(str);
            for (int i = 0; i < sb.Length; i++)
            {
                ushort c = sb[i];
                if ((c >= 0 && c <= 0x9)
                    || (c >= 0x0b && c <= 0x0c)
                    || (c >= 0x0e && c <= 0x1f)
                    || c >= 0xfffd)
                {
                    sb[i] = ' ';
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns a same-length copy with every character that Char.IsControl reports, such as
        /// '\n' or '\t', replaced by a full block so it shows up visibly.
        /// </summary>
        public static String ReplaceBadCharacters(this string s)
        {
            StringBuilder sb = new StringBuilder(s);
            for (int i = 0; i < sb.Length; i++)
            {
                if (Char.IsControl(sb[i]))
                {
                    sb[i] = '█';
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Lazily cuts str into consecutive pieces of length characters, with a shorter last piece:
        /// "abcde" with 2 gives "ab", "cd", "e". An empty string yields nothing.
        /// </summary>
        public static IEnumerable<string> EnumerateByLength(this string str, int length)
        {
            int index = 0;
            while (index < str.Length)
            {
                // Math.Min keeps the final Substring inside the string when the remainder is
                // shorter than length.
                yield return str.Substring(index, Math.Min(length, str.Length - index));
                index += length;
            }
        }

        /// <summary>
        /// Checks whether value appears at startIndex in str by comparing char codes directly, with
        /// no culture rules.
        /// </summary>
        public static bool SubstringOrdinalEquals(this string str, int startIndex, string value)
        {
            // Rejects early when value would run past the end, which also keeps the indexing below
            // in range; an empty value matches at any startIndex up to str.Length.
            if (str.Length < value.Length + startIndex)
            {
                return false;
            }

            for (int i = 0; i < value.Length; i++)
            {
                if (str[startIndex + i] != value[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Matches str against a format string such as "x={0}, y={1}" and fills values by part
        /// number with the text found at each placeholder, and formats with the placeholder text
        /// such as "{0}". Both lists are always new and are indexed by part number, with null for
        /// numbers that never appear. It returns false for a malformed format, for two placeholders
        /// with no literal text between them, or when the literals cannot be found in str.
        /// </summary>
        public static bool TryParseFormattedString(this string str, string formatString, out IList<string> formats, out IList<string> values)
        {
            formats = new List<string>();
            values = new List<string>();

            var stringSections = new List<string>();
            var sectionMap = new List<int>();
            string format;
            int nextPlaceholder, partNumber, currentIndex = 0;

            // The first pass splits the format into literal sections; sectionMap[k] holds the part
            // number of the placeholder that follows section k, or -1 after the last literal.
            do
            {
                if (!TryFindNextFormat(formatString, currentIndex, out nextPlaceholder, out format, out partNumber))
                {
                    return false;
                }

                // The literal runs from currentIndex to the start of the placeholder, found by
                // subtracting the placeholder's length from its end index. When no placeholder is
                // left, format is "" and this is the remaining tail.
                var ss = formatString.Substring(currentIndex, nextPlaceholder - format.Length - currentIndex);
                // An empty literal after an earlier section means two placeholders touch, as in
                // "{0}{1}", and there would be no way to tell where one value ends; a placeholder
                // at the very start is allowed.
                if (String.IsNullOrEmpty(ss) && partNumber >= 0 && stringSections.Count > 0)
                {
                    return false;
                }

                // Escaped braces are unescaped here because the literals are compared against str,
                // which holds single braces.
                stringSections.Add(ss.Replace("{{", "{").Replace("}}", "}"));
                sectionMap.Add(partNumber);

                // Grows both lists to partNumber + 1 entries so they can be indexed by part
                // number; partNumber -1 adds nothing.
                while (formats.Count <= partNumber)
                {
                    formats.Add(null);
                    values.Add(null);
                }
                // When a part number repeats, the first placeholder's format is kept.
                if (partNumber >= 0 && formats[partNumber] == null)
                {
                    formats[partNumber] = format;
                }

                currentIndex = nextPlaceholder;
            } while (nextPlaceholder < formatString.Length);

            if (stringSections.Count == 0)
            {
                return true;
            }

            currentIndex = 0;

            // The first literal must be a prefix of str, which anchors the match at position 0.
            if (!str.SubstringOrdinalEquals(0, stringSections[0]))
            {
                return false;
            }

            currentIndex = stringSections[0].Length;
            // The empty sentinel section stands for the end of str, so the last placeholder's
            // value runs to the end.
            stringSections.Add(String.Empty);
            // For each later literal, its next occurrence from currentIndex ends the previous
            // placeholder's value. For "x={0}, y={1}" on "x=3, y=4", ", y=" is found at 3, giving
            // part 0 the value "3", and the sentinel gives part 1 the value "4".
            for (int i = 1; i < stringSections.Count; ++i)
            {
                int nextIndex;
                if (String.IsNullOrEmpty(stringSections[i]))
                {
                    nextIndex = str.Length;
                }
                else
                {
                    nextIndex = str.IndexOf(stringSections[i], currentIndex, StringComparison.Ordinal);
                }

                // A literal missing from the rest of str means the string does not fit the format;
                // values already captured stay in the list.
                if (nextIndex < 0)
                {
                    return false;
                }

                partNumber = sectionMap[i - 1];
                // As with formats, the first occurrence of a repeated part number decides its
                // value.
                if (partNumber >= 0 && values[partNumber] == null)
                {
                    values[partNumber] = str.Substring(currentIndex, nextIndex - currentIndex);
                }
                currentIndex = nextIndex + stringSections[i].Length;
            }

            return true;
        }

        /// <summary>
        /// Finds the next placeholder at or after startIndex and returns its full text in format,
        /// its end in endIndex and its index in partNumber. "No more placeholders" is reported as
        /// true with format "", partNumber -1 and endIndex equal to the length. A format that
        /// cannot be parsed returns false.
        /// </summary>
        private static bool TryFindNextFormat(string formatString, int startIndex, out int endIndex, out string format, out int partNumber)
        {
            format = String.Empty;
            partNumber = -1;
            endIndex = formatString.Length;

            int prefixIndex = 0, postfixIndex = 0;

            if (startIndex >= formatString.Length)
            {
                return true;
            }

            prefixIndex = formatString.IndexOf('{', startIndex);
            if (prefixIndex < 0)
            {
                return true;
            }

            // "{{" is an escaped brace and not a placeholder, so the search resumes two characters
            // later; the caller still takes the escaped text as part of its literal.
            if (prefixIndex < formatString.Length - 1 && formatString[prefixIndex + 1] == '{')
            {
                return TryFindNextFormat(formatString, prefixIndex + 2, out endIndex, out format, out partNumber);
            }

            startIndex = prefixIndex;
            if (startIndex >= formatString.Length)
            {
                return false;
            }

            // A '{' with no '}' after it makes the whole format invalid.
            postfixIndex = formatString.IndexOf('}', startIndex);
            if (postfixIndex < 0)
            {
                return false;
            }

            if (postfixIndex < formatString.Length - 1 && formatString[postfixIndex + 1] == '}')
            {
                startIndex = postfixIndex + 2;
            }

            // format covers everything from '{' through the first '}', so "{2,5:X}" is taken
            // whole.
            format = formatString.Substring(prefixIndex, postfixIndex - prefixIndex + 1);
            endIndex = postfixIndex + 1;

            // The index ends at the first '}', ',' or ':' after the brace. The closing '}'
            // guarantees a hit, so "{2,5:X}" gives "2" as the index text.
            int formatValueEnd = format.IndexOfAny(new[] { '}', ',', ':' }, 1);

            // Names, empty braces such as "{}" and negative numbers are rejected, so partNumber is
            // non-negative whenever true is returned for a real placeholder.
            if (!int.TryParse(format.Substring(1, formatValueEnd - 1), out partNumber) || partNumber < 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Strips leading and trailing '\0' and Unicode white space; a string made only of those,
        /// or an empty string, returns "".
        /// </summary>
        public static string TrimNullWhite(this string str)
        {
            int beginIndex = 0, endIndex = str.Length - 1;

            for (beginIndex = 0; beginIndex < str.Length && (str[beginIndex] == '\0' || Char.IsWhiteSpace(str[beginIndex])); beginIndex++) ;
            // The end scan stops at beginIndex, so after an all-blank string has moved beginIndex
            // to Length, the Substring gets a length of 0.
            for (; endIndex >= beginIndex && (str[endIndex] == '\0' || Char.IsWhiteSpace(str[endIndex])); endIndex--) ;

            return str.Substring(beginIndex, endIndex - beginIndex + 1);
        }

        /// <summary>
        /// Strips only trailing '\0' and white space; for an empty string endIndex is -1 and the
        /// result is "".
        /// </summary>
        public static string TrimEndNullWhite(this string str)
        {
            int beginIndex = 0, endIndex = str.Length - 1;

            for (; endIndex >= beginIndex && (str[endIndex] == '\0' || Char.IsWhiteSpace(str[endIndex])); endIndex--) ;

            return str.Substring(beginIndex, endIndex - beginIndex + 1);
        }

        /// <summary>
        /// Returns str unchanged if it is null or already short enough, otherwise its first
        /// maxLength characters; a negative maxLength makes Substring throw.
        /// </summary>
        public static string Truncate(this string str, int maxLength)
        {
            if (str == null)
            {
                return str;
            }

            maxLength = Math.Min(str.Length, maxLength);
            return str.Substring(0, maxLength);
        }

        /// <summary>
        /// Gets the quote set associated with the current culture.
        /// </summary>
        /// <param name="primary">
        /// <term>True</term>
        /// <description>Use the primary quote set associated with the culture.</description>
        /// <term>False</term>
        /// <description>Use the alternative quote set associated with the culture.</description>
        /// <term>Null</term>
        /// <description>Use both the primary and alternative quote set.</description>
        /// </param>
        /// <returns>The culture-defined quote set.</returns>
        public static List<Tuple<char, char>> GetQuoteSet(bool? primary)
        {
            // Uses the UI culture rather than CurrentCulture to pick the set.
            return GetQuoteSet(primary, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Gets the quote set associated with the given culture.
        /// </summary>
        /// <param name="primary">
        /// <term>True</term>
        /// <description>Use the primary quote set associated with the culture.</description>
        /// <term>False</term>
        /// <description>Use the alternative quote set associated with the culture.</description>
        /// <term>Null</term>
        /// <description>Use both the primary and alternative quote set.</description>
        /// </param>
        /// <param name="culture">The culture object reference.</param>
        /// <returns>The culture-defined quote set.</returns>
        public static List<Tuple<char, char>> GetQuoteSet(bool? primary, CultureInfo culture)
        {
            // Builds a new list of pairs in which Item1 is the opening mark and Item2 the closing
            // mark. The culture's own pairs come first and the generic ASCII pairs are appended
            // last, so the list is never empty and can hold duplicates.
            var ret = new List<Tuple<char, char>>();

            // The full culture's LCID is kept so that regional variants such as en-GB and de-CH
            // can override their language's default; the switch itself uses the neutral culture's
            // LCID.
            int culStringUi = culture.LCID;
            var neutralCultureNode = culture.GetNeutralCulture();
            int culNumber = neutralCultureNode.LCID;
            // A null primary sets both flags, so both sets are returned.
            bool usePrimary = !primary.HasValue || primary.Value;
            bool useAlternative = !primary.HasValue || !primary.Value;

            // Some languages add certain pairs whatever the flag, such as Arabic's first two pairs
            // or Armenian's guillemets. A language with no case here gets only the generic pairs
            // added after the switch.
            switch (culNumber)
            {

                case 54: // Afrikaans
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('“', '”'));
                        ret.Add(new Tuple<char, char>('„', '”'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                        ret.Add(new Tuple<char, char>('‚', '’'));
                    }

                    break;

                case 28: // Albanian
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('„', '“'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                    }

                    break;

                case 1: // Arabic
                    ret.Add(new Tuple<char, char>('”', '“'));
                    ret.Add(new Tuple<char, char>('«', '»'));

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('"', '"'));
                    }

                    break;

                case 43: // Armenian
                    ret.Add(new Tuple<char, char>('«', '»'));
                    break;

                case 44: // Azeri
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('«', '»'));
                        ret.Add(new Tuple<char, char>('“', '”'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‹', '›'));
                        ret.Add(new Tuple<char, char>('‘', '’'));
                    }

                    break;

                case 45: // Basque
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('«', '»'));
                        ret.Add(new Tuple<char, char>('“', '”'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‹', '›'));
                        ret.Add(new Tuple<char, char>('‘', '’'));
                    }

                    break;

                case 35: // Belarusian
                    ret.Add(new Tuple<char, char>('«', '»'));
                    ret.Add(new Tuple<char, char>('„', '“'));
                    break;

                case 2: // Bulgarian
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('„', '“'));
                        ret.Add(new Tuple<char, char>('«', '»'));
                        ret.Add(new Tuple<char, char>('“', '”'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('’', '’'));
                        ret.Add(new Tuple<char, char>('‘', '’'));
                        ret.Add(new Tuple<char, char>('‛', '’'));
                    }

                    break;

                case 3: // Catalan
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('«', '»'));
                    }

                    ret.Add(new Tuple<char, char>('“', '”'));

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                    }

                    break;

                case 4: // Chinese Simplified
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('“', '”'));
                        ret.Add(new Tuple<char, char>('﹃', '﹄'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                        ret.Add(new Tuple<char, char>('﹁', '﹂'));
                    }

                    break;

                case 31748: // Chinese Traditional
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('「', '」'));
                        ret.Add(new Tuple<char, char>('﹁', '﹂'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('『', '』'));
                        ret.Add(new Tuple<char, char>('﹃', '﹄'));
                    }

                    break;

                case 26: // Croatian
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('„', '”'));
                        ret.Add(new Tuple<char, char>('»', '«'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‚', '’'));
                    }

                    break;

                case 5: // Czech
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('„', '“'));
                        ret.Add(new Tuple<char, char>('»', '«'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‚', '‘'));
                        ret.Add(new Tuple<char, char>('›', '‹'));
                    }

                    break;

                case 6: // Danish
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('»', '«'));
                        ret.Add(new Tuple<char, char>('›', '‹'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('„', '“'));
                        ret.Add(new Tuple<char, char>('“', '”'));
                        ret.Add(new Tuple<char, char>('‚', '‘'));
                    }

                    break;

                case 19: // Dutch
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                        ret.Add(new Tuple<char, char>('‚', '’'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('“', '”'));
                        ret.Add(new Tuple<char, char>('„', '”'));
                    }

                    break;

                case 9: // English
                    // en-GB returns single then double curly quotes for every value of primary;
                    // other English cultures follow the flag.
                    if (culStringUi == 2057) // en-GB
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                        ret.Add(new Tuple<char, char>('“', '”'));
                    }
                    else
                    {
                        if (usePrimary)
                        {
                            ret.Add(new Tuple<char, char>('“', '”'));
                        }

                        if (useAlternative)
                        {
                            ret.Add(new Tuple<char, char>('‘', '’'));
                        }
                    }

                    break;

                case 37: // Estonian
                    ret.Add(new Tuple<char, char>('„', '“'));
                    ret.Add(new Tuple<char, char>('«', '»'));
                    break;

                case 11: // Finnish
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('”', '”'));
                        ret.Add(new Tuple<char, char>('»', '»'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('’', '’'));
                    }

                    break;

                case 12: // French
                    ret.Add(new Tuple<char, char>('«', '»'));

                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('“', '”'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                    }

                    break;

                case 55: // Georgian
                    ret.Add(new Tuple<char, char>('„', '“'));
                    ret.Add(new Tuple<char, char>('“', '”'));
                    break;

                case 7: // German
                    // de-CH uses guillemets in place of the low-high quotes used by other German
                    // cultures.
                    if (culStringUi == 2055) // de-CH
                    {
                        if (usePrimary)
                        {
                            ret.Add(new Tuple<char, char>('«', '»'));
                        }

                        if (useAlternative)
                        {
                            ret.Add(new Tuple<char, char>('‹', '›'));
                        }
                    }
                    else
                    {
                        if (usePrimary)
                        {
                            ret.Add(new Tuple<char, char>('„', '“'));
                            ret.Add(new Tuple<char, char>('»', '«'));
                        }

                        if (useAlternative)
                        {
                            ret.Add(new Tuple<char, char>('‚', '‘'));
                            ret.Add(new Tuple<char, char>('›', '‹'));
                        }
                    }

                    break;

                case 8: // Greek
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('«', '»'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('“', '”'));
                    }

                    break;

                case 13: // Hebrew
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('„', '”'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‚', '’'));
                    }

                    break;

                case 14: // Hungarian
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('„', '”'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('»', '«'));
                    }

                    break;

                case 15: // Icelandic
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('„', '“'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‚', '‘'));
                    }

                    break;

                case 33: // Indonesian
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('“', '”'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                    }

                    break;

                case 16: // Italian
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('«', '»'));
                    }

                    ret.Add(new Tuple<char, char>('“', '”'));

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                    }

                    break;

                case 17: // Japanese
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('「', '」'));
                        ret.Add(new Tuple<char, char>('﹁', '﹂'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('『', '』'));
                        ret.Add(new Tuple<char, char>('﹃', '﹄'));
                    }

                    break;

                case 18: // Korean
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('“', '”'));
                        ret.Add(new Tuple<char, char>('『', '』'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                        ret.Add(new Tuple<char, char>('「', '」'));
                    }

                    break;

                case 38: // Latvian
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('«', '»'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('„', '“'));
                    }

                    break;

                case 39: // Lithuanian
                    ret.Add(new Tuple<char, char>('„', '“'));
                    break;

                case 47: // Macedonian
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('„', '“'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('’', '‘'));
                    }

                    break;

                case 20: // Norwegian
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('«', '»'));
                        ret.Add(new Tuple<char, char>('„', '”'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('’', '’'));
                        ret.Add(new Tuple<char, char>(',', '’'));
                    }

                    break;

                case 21: // Polish
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('„', '”'));
                    }

                    ret.Add(new Tuple<char, char>('«', '»'));
                    ret.Add(new Tuple<char, char>('»', '«'));
                    break;

                case 22: // Portuguese
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('«', '»'));
                    }

                    ret.Add(new Tuple<char, char>('“', '”'));

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                    }

                    break;

                case 24: // Romanian
                    ret.Add(new Tuple<char, char>('„', '”'));
                    ret.Add(new Tuple<char, char>('«', '»'));
                    break;

                case 25: // Russian
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('«', '»'));
                    }

                    ret.Add(new Tuple<char, char>('„', '”'));
                    break;

                case 2074: // Serbian Latin
                case 3098: // Serbian Cyrillic
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('„', '”'));
                        ret.Add(new Tuple<char, char>('„', '“'));
                        ret.Add(new Tuple<char, char>('»', '«'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('’', '’'));
                    }

                    break;

                case 27: // Slovak
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('„', '“'));
                        ret.Add(new Tuple<char, char>('»', '«'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‚', '‘'));
                        ret.Add(new Tuple<char, char>('›', '‹'));
                    }

                    break;

                case 36: // Slovenian
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('„', '“'));
                        ret.Add(new Tuple<char, char>('»', '«'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‚', '‘'));
                        ret.Add(new Tuple<char, char>('›', '‹'));
                    }

                    break;

                case 10: // Spanish
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('«', '»'));
                    }

                    ret.Add(new Tuple<char, char>('“', '”'));

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                    }

                    break;

                case 29: // Swedish
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('”', '”'));
                        ret.Add(new Tuple<char, char>('»', '»'));
                        ret.Add(new Tuple<char, char>('»', '«'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('’', '’'));
                    }

                    break;

                case 30: // Thai
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('“', '”'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                    }

                    break;

                case 31: // Turkish
                    if (usePrimary)
                    {
                        ret.Add(new Tuple<char, char>('“', '”'));
                        ret.Add(new Tuple<char, char>('«', '»'));
                    }

                    if (useAlternative)
                    {
                        ret.Add(new Tuple<char, char>('‘', '’'));
                        ret.Add(new Tuple<char, char>('‹', '›'));
                    }

                    break;

                case 34: // Ukrainian
                    ret.Add(new Tuple<char, char>('«', '»'));
                    ret.Add(new Tuple<char, char>('„', '“'));
                    break;

                case 42: // Vietnamese
                    ret.Add(new Tuple<char, char>('“', '”'));
                    break;
            }

            // The ASCII fallbacks are added for every culture: the straight double quote for
            // primary, and the straight single quote plus the backtick-apostrophe pair for
            // alternative. For en-US with primary true the result is “” followed by "".
            if (usePrimary)
            {
                ret.Add(new Tuple<char, char>('"', '"'));
            }

            if (useAlternative)
            {
                ret.Add(new Tuple<char, char>('\'', '\''));
                ret.Add(new Tuple<char, char>('`', '\''));
            }

            return ret;
        }

        /// <summary>
        /// Returns true if the string is not null or equal to an empty string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [TargetedPatchingOptOut("Performance critical to inline across NGen image boundaries")]
        public static bool HasContent(this string value)
        {
            return !String.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Returns true if the string is null or equal to an empty string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [TargetedPatchingOptOut("Performance critical to inline across NGen image boundaries")]
        public static bool IsNullOrEmpty(this string value)
        {
            return String.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Returns true if the string is not null, not empty and not only white space.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [TargetedPatchingOptOut("Performance critical to inline across NGen image boundaries")]
        public static bool HasNonWhiteSpace(this string value)
        {
            return !String.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Returns true if the string is null, empty or only white space.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [TargetedPatchingOptOut("Performance critical to inline across NGen image boundaries")]
        public static bool IsNullOrWhiteSpace(this string value)
        {
            return String.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Enumerates the text elements in the string.
        /// Text elements ar the smallest usable part of text.
        /// For example A character might consist of de text elements A and `.
        /// Use this method instead of standard indexing a string to make sure
        /// you are processing whole characters.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static IEnumerable<string> EnumerateTextElements(this string text)
        {
            // Text elements are grapheme clusters, so a base letter followed by a combining accent
            // comes back as one two-char string. The method is an iterator, so nothing runs until
            // the caller enumerates.
            var charEnum = System.Globalization.StringInfo.GetTextElementEnumerator(text);
            while (charEnum.MoveNext())
            {
                yield return charEnum.GetTextElement();
            }
        }

        /// <summary>
        /// Get the description defined by the DisplayNameAttribute or the DescriptionAttribute. If neither
        /// attribute is present the Enum is converted to a string.
        /// </summary>
        /// <param name="enum">The enum object.</param>
        /// <returns>The description or string transformation.</returns>
        public static string GetLocalizedDescription(this Enum @enum)
        {
            // Resolves the name of the enum's field through reflection. DisplayNameAttribute is
            // preferred over DescriptionAttribute, and the plain name is the fallback.
            if (@enum == null)
            {
                return null;
            }

            string enumName = @enum.ToString();

            // Combined flag values such as "A, B" and undefined values such as "42" have no
            // matching field, so their ToString text is returned.
            var fieldInfo = @enum.GetType().GetField(enumName);
            if (fieldInfo == null)
            {
                return enumName;
            }
            var displayNameAttribute = (DisplayNameAttribute[])fieldInfo.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (displayNameAttribute.Any())
            {
                return displayNameAttribute[0].DisplayName;
            }

            var descriptionAttribute = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (descriptionAttribute.Any())
            {
                return descriptionAttribute[0].Description;
            }

            return enumName;
        }

        /// <summary>
        /// Same functionality of string#Split, splitting on white space characters.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public static IEnumerable<string> Split2(this string text, StringSplitOptions options)
        {
            // Splits on every Char.IsWhiteSpace character, not only the space.
            return Split2(text, Char.IsWhiteSpace, options);
        }

        /// <summary>
        /// Same functionality of string#Split, splitting on white space characters.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static IEnumerable<string> Split2(this string text)
        {
            return Split2(text, Char.IsWhiteSpace, StringSplitOptions.None);
        }

        /// <summary>
        /// Same functionality of string#Split, splitting on the given characters.
        /// </summary>
        public static IEnumerable<string> Split2(this string text, char[] separators, StringSplitOptions options)
        {
            // Each character is looked up in separators by a linear search, so the cost grows with
            // the number of separators.
            return Split2(text, c => Array.IndexOf(separators, c) >= 0, options);
        }

        /// <summary>
        /// Same functionality of string#Split, splitting on the characters matched by the predicate.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="splitPredicate"></param>
        /// <returns></returns>
        public static IEnumerable<string> Split2(this string text, Func<char, bool> splitPredicate)
        {
            return Split2(text, splitPredicate, StringSplitOptions.None);
        }

        /// <summary>
        /// Same functionality of string#Split, splitting on the characters matched by the predicate.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="splitPredicate"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public static IEnumerable<string> Split2(this string text, Func<char, bool> splitPredicate, StringSplitOptions options)
        {
            // Because the method is an iterator, these checks and the options check run only when
            // enumeration starts, not at the call.
            Guard.ArgumentNotNull(text, "text");
            Guard.ArgumentNotNull(splitPredicate, "splitPredicate");

            // Only None (0) and RemoveEmptyEntries (1) are accepted; any other value throws.
            if (options < StringSplitOptions.None || options > StringSplitOptions.RemoveEmptyEntries)
            {
                throw new ArgumentOutOfRangeException();
            }

            int iTokenStart = 0;
            var removeEmptyEntries = options.HasFlag(StringSplitOptions.RemoveEmptyEntries);

            // The bound is inclusive, so a token is still produced after a trailing separator.
            // Without RemoveEmptyEntries there is always one more token than there are separators,
            // and "" yields one empty token.
            for (int i = 0; i <= text.Length; ++i)
            {
                iTokenStart = i;
                // The inner loop moves i to the next separator or to the end; the outer ++i then
                // skips that separator. "a,,b" split on ',' yields "a", "", "b".
                while (i < text.Length && !splitPredicate(text[i]))
                {
                    ++i;
                }

                // An empty token is one where the start equals i; it is skipped only when
                // RemoveEmptyEntries is set.
                if (iTokenStart != i || !removeEmptyEntries)
                {
                    yield return text.Substring(iTokenStart, i - iTokenStart);
                }
            }
        }

        #endregion Methods
    }
}
