/*
 * Parses array dimension text of the form "[a..b,c..d]" into bound pairs. ParseDimensions scans by
 * index and returns Range objects. ParseDimension uses regular expressions and fills two parallel
 * lists, checking each bound with IsNaturalNumber and requiring lower ≤ upper. Malformed input
 * throws ArgumentException with a localized message; null or blank input gives an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Utilities
{
    public static class DimensionParserUtilities
    {
        public static IAcfRange[] ParseDimensions(string formattedDimensions)
        {
            var result = new List<IAcfRange>();

            if (formattedDimensions == null)
            {
                return result.ToArray();
            }

            formattedDimensions = formattedDimensions.Trim();
            if (formattedDimensions.Length == 0)
            {
                return result.ToArray();
            }

            // Ignore first char which is a '['
            var temp =
                formattedDimensions.Substring(1, formattedDimensions.Length - 1);
            // Index of ".." in the current segment; the lower bound is the text before it.
            var numer = 0;
            var comma = 0;
            var roundBraket = (-1);
            var indice = 0;
            var first = string.Empty;
            var end = string.Empty;

            // Each pass consumes one "lo..hi" segment. The loop stops at the first segment with no
            // comma, and that segment must contain ']'. Trace for "[0..9,1..3]": temp is
            // "0..9,1..3]"; the first pass gives first "0", end "9", temp "1..3]"; the second pass
            // finds no comma, finds ']' at 4, and gives end "3". The result is (0,9),(1,3).
            while (roundBraket == (-1))
            {
                // Get the min. value from current dimension
                numer = temp.IndexOf("..");

                if (numer != (-1))
                {
                    indice = numer;
                    first = temp.Substring(0, indice);
                }

                // Get the max. value from current dimension
                comma = temp.IndexOf(",");
                if (comma != (-1))
                {
                    end = temp.Substring(numer + 2, comma - (numer + 2));
                    temp = temp.Substring(comma + 1, temp.Length - (comma + 1));
                }
                else
                {
                    // The ']' index both ends the loop and marks where the upper bound stops.
                    roundBraket = comma = temp.IndexOf("]");
                    if (roundBraket != (-1))
                    {
                        end = temp.Substring(numer + 2, roundBraket - (numer + 2));
                        indice = roundBraket;
                    }
                    else
                    {
                        throw new ArgumentException(Viewpoints.ERROR_MESSAGE_ParseDimension);
                    }
                }

                // Convert.ToInt32 throws FormatException for non-numeric bounds; this method does
                // not check that lower ≤ upper.
                result.Add(new Range(Convert.ToInt32(first), Convert.ToInt32(end)));
            }

            return result.ToArray();
        }

		
        /// <summary>
        /// Parse dimensions string like [first1..end1, ..., firstN..endN] to two array lists fo first[N] and end[N] each
        /// </summary>
        /// <param name="dimension"></param>
        /// <param name="listStart"></param>
        /// <param name="listEnd"></param>
		public static void ParseDimension (string dimension, out List<int> listStart, out List<int> listEnd)
        {
            listStart = new List<int>();
            listEnd = new List<int>();

            if (string.IsNullOrEmpty(dimension) == false)
            {
                string regInputStr = dimension;

                // Lower captures digits followed by a dot and Upper captures digits preceded by
                // one. For "[0..9,1..3]" this gives "0.", "1." and ".9", ".3", which pair up by
                // index as (0,9),(1,3).
                MatchCollection matchLower = Regex.Matches(regInputStr, @"(?<Lower>\d+)[\.]");
                MatchCollection matchUpper = Regex.Matches(regInputStr, @"[\.](?<Upper>\d+)");
                // Text with no ranges, such as "[5]", or with unbalanced matches, is rejected.
                if(matchLower.Count > 0 && matchLower.Count == matchUpper.Count)
                {
                    for (int i = 0; i < matchLower.Count; i++)
                    {
                        string lower = matchLower[i].Value.Trim(new Char[] { '.' });
                        string upper = matchUpper[i].Value.Trim(new Char[] { '.' });

                        // \d in .NET also matches non-ASCII digits, and this check rejects them
                        // before conversion. A very long digit string can still overflow
                        // Convert.ToInt32.
                        if (IsNaturalNumber(lower) == false)
                        {
                            throw new ArgumentException(string.Format(Viewpoints.ERROR_MESSAGE_ParseDimension));
                        }

                        if (IsNaturalNumber(upper) == false)
                        {
                            throw new ArgumentException(string.Format(Viewpoints.ERROR_MESSAGE_ParseDimension));
                        }

                        int nlower = Convert.ToInt32(lower);
                        int nupper = Convert.ToInt32(upper);
                        // Equal bounds such as "[3..3]" are allowed.
                        if (nlower > nupper)
                        {
                            throw new ArgumentException(string.Format(Viewpoints.ERROR_MESSAGE_ParseDimension));
                        }
                        listStart.Add(nlower);
                        listEnd.Add(nupper);

                    }
                }
                else
                {
                    throw new ArgumentException(string.Format(Viewpoints.ERROR_MESSAGE_ParseDimension));
                }
            }
        }

		/// <summary>
		/// Returns true only for a non-empty string made entirely of ASCII digits, for example
		/// "007". Both "" and "1a" give false, and null throws from Regex.IsMatch.
		/// </summary>
		public static bool IsNaturalNumber(string strNumber)
		{
			Regex notNaturalPattern = new Regex("[^0-9]");
			Regex naturalPattern = new Regex("0*[0-9][0-9]*");

			bool isNotNaturalMatch = notNaturalPattern.IsMatch(strNumber);
			bool isNaturalMatch = naturalPattern.IsMatch(strNumber);

			return isNotNaturalMatch ? false : isNaturalMatch;
        }

        /// <summary>
        /// A mutable pair of long bounds with no ordering check.
        /// </summary>
        public class Range : IAcfRange
        {
            public Range(long lower, long upper)
            {
                Lower = lower;
                Upper = upper;
            }

            #region IAcfRange Members

            public long Lower { get; set; }

            public long Upper { get; set; }

            #endregion IAcfRange Members
        }
    }
}
