/*
 * Turns bracketed dimension text such as "[1..3,0..5]" into pairs of lower and upper bounds, in
 * two ways. ParseDimensions walks the string by hand with IndexOf and builds nested Range objects.
 * ParseDimension finds the pairs with two regular expressions, checks each bound with
 * IsNaturalNumber, rejects reversed ranges and returns parallel start and end lists. Both report
 * malformed input with an ArgumentException carrying the same localized message, while null or
 * empty input yields empty results.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Utilities
{
    public static class DimensionParserUtilities
    {
        public static IAcfRange[] ParseDimensions(string formattedDimensions)
        {
            List<IAcfRange> dimensions = new List<IAcfRange>();
            if (formattedDimensions == null)
            {
                return dimensions.ToArray();
            }

            formattedDimensions = formattedDimensions.Trim();

            if (formattedDimensions.Length == 0)
            {
                return dimensions.ToArray();
            }

            // Drops the first character without checking it, expecting the opening "["; for
            // "[1..3,0..5]" this leaves "1..3,0..5]".
            string remainingDimensions = formattedDimensions.Substring(1, formattedDimensions.Length - 1);

            int indexSeparatorRangeLimits = 0;
            int indexSeparatorRanges = 0;
            int indexEndOfDimensions = -1;
            int indexLowerRangeLimitEnd = 0;

            string lowerRangeLimit = string.Empty;
            string upperRangeLimit = string.Empty;

            // Runs until "]" is found; a missing "]" after the last range throws.
            while (indexEndOfDimensions == -1)
            {
                // Each pass consumes one "lower..upper" range from the front of
                // remainingDimensions, and the lower limit is the text before the first "..".
                indexSeparatorRangeLimits = remainingDimensions.IndexOf("..");
                
                if (indexSeparatorRangeLimits != -1)
                {
                    indexLowerRangeLimitEnd = indexSeparatorRangeLimits;
                    lowerRangeLimit = remainingDimensions.Substring(0, indexLowerRangeLimitEnd);
                }

                indexSeparatorRanges = remainingDimensions.IndexOf(",");

                if (indexSeparatorRanges != -1)
                {
                    // The upper limit lies between ".." and ",", and everything after the comma
                    // becomes the input for the next pass; "1..3,0..5]" gives lower "1", upper "3"
                    // and leaves "0..5]".
                    upperRangeLimit = remainingDimensions.Substring(indexSeparatorRangeLimits + 2, indexSeparatorRanges - (indexSeparatorRangeLimits + 2));
                    remainingDimensions = remainingDimensions.Substring(indexSeparatorRanges + 1, remainingDimensions.Length - (indexSeparatorRanges + 1));
                }
                else
                {
                    // With no comma left this is the last range, so the "]" index both bounds the
                    // upper limit and ends the loop; "0..5]" gives upper "5".
                    indexSeparatorRanges = indexEndOfDimensions = remainingDimensions.IndexOf("]");
                
                    if (indexEndOfDimensions != -1)
                    {
                        upperRangeLimit = remainingDimensions.Substring(indexSeparatorRangeLimits + 2, indexEndOfDimensions - (indexSeparatorRangeLimits + 2));
                        indexLowerRangeLimitEnd = indexEndOfDimensions;
                    }
                    else
                    {
                        throw new ArgumentException(Globalization.Viewpoints.ERROR_MESSAGE_ParseDimension);
                    }
                }


                // Convert.ToInt32 throws FormatException for limits that are not numbers, and the
                // ints widen into the long properties of Range.
                dimensions.Add(new Range(Convert.ToInt32(lowerRangeLimit), Convert.ToInt32(upperRangeLimit)));
            }

            return dimensions.ToArray();
        }

        public static void ParseDimension(string dimension, out List<int> listStart, out List<int> listEnd)
        {
            listStart = new List<int>();
            listEnd = new List<int>();
            if (!string.IsNullOrEmpty(dimension))
            {
                string targetString = dimension;
                // Lower bounds are digit runs followed by a dot and upper bounds are digit runs
                // preceded by one; in "1..3,0..5" they match "1.", "0." and ".3", ".5", paired by
                // position.
                MatchCollection matchsLower = Regex.Matches(targetString, @"(?<Lower>\d+)[\.]");
                MatchCollection matchsUpper = Regex.Matches(targetString, @"[\.](?<Upper>\d+)");

                // Unequal counts mean a bound has no partner, so the whole input is rejected
                // instead of pairing the wrong values.
                if (matchsLower.Count > 0 && matchsLower.Count == matchsUpper.Count)
                {
                    for (int i = 0; i < matchsLower.Count; i++)
                    {
                        // Trim removes the dot captured by each match, leaving only the digits.
                        string lower = matchsLower[i].Value.Trim('.');
                        string upper = matchsUpper[i].Value.Trim('.');
                        if (!IsNaturalNumber(lower))
                        {
                            throw new ArgumentException(string.Format(Globalization.Viewpoints.ERROR_MESSAGE_ParseDimension));
                        }

                        if (!IsNaturalNumber(upper))
                        {
                            throw new ArgumentException(string.Format(Globalization.Viewpoints.ERROR_MESSAGE_ParseDimension));
                        }

                        // Digits alone can still exceed the Int32 range, which makes
                        // Convert.ToInt32 throw OverflowException.
                        int start = Convert.ToInt32(lower);
                        int end = Convert.ToInt32(upper);
                        // Equal bounds such as "2..2" pass; only a reversed range such as "5..2"
                        // throws.
                        if (start > end)
                        {
                            throw new ArgumentException(string.Format(Globalization.Viewpoints.ERROR_MESSAGE_ParseDimension));
                        }

                        listStart.Add(start);
                        listEnd.Add(end);
                    }
                }
                else
                {
                    throw new ArgumentException(string.Format(Globalization.Viewpoints.ERROR_MESSAGE_ParseDimension));
                }
            }
        }

        /// <summary>
        /// To determinate wether a string is a integer literal.
        /// </summary>
        /// <param name="strNumber">
        /// the string to valid.
        /// </param>
        /// <returns>
        /// whether a string is a integer literal.
        /// </returns>
        public static bool IsNaturalNumber(string strNumber)
        {
            Regex notIntPattern = new Regex("[^0-9]");
            Regex intPattern = new Regex("0*[0-9][0-9]*");
            bool isNotInt = notIntPattern.IsMatch(strNumber);
            bool isInt = intPattern.IsMatch(strNumber);
            // Returns true only when no non-digit character appears and at least one digit does,
            // so "007" is true while "" and "-1" are false.
            if (!isNotInt)
            {
                return isInt;
            }

            return false;
        }

        /// <summary>
        /// Mutable IAcfRange holding 64-bit bounds; ParseDimensions fills it from Int32 values.
        /// </summary>
        public class Range : IAcfRange
        {
            public Range(long lower, long upper)
            {
                this.Lower = lower;
                this.Upper = upper;
            }

            public long Lower
            {
                get;
                set;
            }

            public long Upper
            {
                get;
                set;
            }
        }
    }
}
