using System;
using System.Collections.Generic;

namespace SELDALOR.CrossReferenceBrowserPackage
{
    /// <summary>
    /// Orders element names so that runs of digits compare by numeric value, placing "Var2" before
    /// "Var10", unlike a plain ordinal sort.
    /// </summary>
    public class AlphanumericComparator : System.Collections.Generic.IComparer<SELDALOR.CrossReferenceBrowserPackage.SolutionData.ElementData>
    {
        
        /// <summary>
        /// A null name on either side counts as equal to anything, so such elements keep no defined
        /// place in the order.
        /// </summary>
        public int Compare(SELDALOR.CrossReferenceBrowserPackage.SolutionData.ElementData x, SELDALOR.CrossReferenceBrowserPackage.SolutionData.ElementData y)
        {
            string s1 = x.Name;
            if (s1 == null)
            {
                return 0;
            }

            string s2 = y.Name;
            if (s2 == null)
            {
                return 0;
            }

            int len1 = s1.Length;
            int len2 = s2.Length;
            int marker1 = 0;
            int marker2 = 0;

            // Walk through two the strings with two markers.
            while (marker1 < len1 && marker2 < len2)
            {
                char ch1 = s1[marker1];
                char ch2 = s2[marker2];

                // Some buffers we can build up characters in for each chunk.
                char[] space1 = new char[len1];
                int loc1 = 0;
                char[] space2 = new char[len2];
                int loc2 = 0;

                // Walk through all following characters that are digits or
                // characters in BOTH strings starting at the appropriate marker.
                // Collect char arrays.
                do
                {
                    space1[loc1++] = ch1;
                    marker1++;

                    if (marker1 < len1)
                    {
                        ch1 = s1[marker1];
                    }
                    else
                    {
                        break;
                    }
                } while (char.IsDigit(ch1) == char.IsDigit(space1[0]));

                do
                {
                    space2[loc2++] = ch2;
                    marker2++;

                    if (marker2 < len2)
                    {
                        ch2 = s2[marker2];
                    }
                    else
                    {
                        break;
                    }
                } while (char.IsDigit(ch2) == char.IsDigit(space2[0]));

                // If we have collected numbers, compare them numerically.
                // Otherwise, if we have strings, compare them alphabetically.
                string chunk1 = new string(space1);
                string chunk2 = new string(space2);

                int result;

                // Numeric comparison applies only when both chunks are digits; "a1" against "11"
                // falls back to a string comparison.
                if (char.IsDigit(space1[0]) && char.IsDigit(space2[0]))
                {
                    // Digit runs are compared by length without leading zeros, then digit by digit, so any length works.
                    string thisNumericChunk = new string(space1, 0, loc1).TrimStart('0');
                    string thatNumericChunk = new string(space2, 0, loc2).TrimStart('0');
                    result = thisNumericChunk.Length != thatNumericChunk.Length
                        ? thisNumericChunk.Length.CompareTo(thatNumericChunk.Length)
                        : string.CompareOrdinal(thisNumericChunk, thatNumericChunk);
                }
                else
                {
                    result = chunk1.CompareTo(chunk2);
                }

                if (result != 0)
                {
                    return result;
                }
            }
            // When every chunk compares equal, the shorter name sorts first, e.g. "Var1" before
            // "Var1b".
            return len1 - len2;
        }
    }
}
