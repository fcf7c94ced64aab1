/*
 * Parses a semicolon-separated list of id ranges into pairs of IdPartLimit bounds, then tests a
 * list of ObjectCatalogIdPart values against them. Each entry is either "min+" (open above),
 * "min-max", or a single limit used as both bounds. IsInRange accepts the parts when some pair has
 * every numbered min level at or below the matching part number and every numbered max level at or
 * above it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// holds the information about a range of file ids that is supported in this subpanel
    /// </summary>
    class IdPartRange
    {
        readonly List<Tuple<IdPartLimit, IdPartLimit>> m_rangeInfo = new List<Tuple<IdPartLimit, IdPartLimit>>();

        /// <summary>
        /// creates a new range provided a range described in a string
        /// </summary>
        /// <param name="str">string: min[ -max]"+"?', ' for example: X-y', or C\Rxx+'</param>
        public IdPartRange(String str)
        {
            // A trailing or doubled ';' yields an empty entry, which the check below rejects with
            // an exception.
            String[] ranges = str.Split(';');

            foreach(String range in ranges)
            {
                if (String.IsNullOrEmpty(range) || range.Length < 2 || range[0].Equals('\0'))
                {
                    throw new Exception("provided string doesn't have enough data");
                }
                // A trailing '+' drops the maximum: "C\R10+" gives min "C\R10" and
                // IdPartLimit.True, whose empty level list makes the upper check always return
                // true.
                if (range[range.Length-1] == '+')
                {
                    IdPartLimit min = new IdPartLimit(range.Substring(0, range.Length-1));

                    m_rangeInfo.Add(new Tuple<IdPartLimit, IdPartLimit>(min, IdPartLimit.True));
                    continue;
                }
                // More than one '-' gives three or more parts and throws.
                String[] parts = range.Split(new Char[] { '-' });

                if (parts.Length != 1 && parts.Length != 2)
                {
                    throw new Exception("min-max split did not provide 1 or 2 parts");
                }

                IdPartLimit Min = new IdPartLimit(parts[0]);
                IdPartLimit Max;
                if (parts.Length == 2)
                {
                    Max = new IdPartLimit(parts[1]);
                }
                else
                {
                    // A single limit is used as both bounds, so each numbered level must equal the
                    // part number exactly; a level with no number matches any number with the same
                    // header char.
                    Max = Min;
                }

                m_rangeInfo.Add(new Tuple<IdPartLimit, IdPartLimit>(Min, Max));
            }
        }

        /// <summary>
        /// Determines if the set of <paramref name="parts"/> is supported by this range
        /// </summary>
        /// <param name="parts"></param>
        /// <param name="myIndex"></param>
        /// <returns></returns>
        public Boolean IsInRange(IList<ObjectCatalogIdPart> parts, Int32 myIndex)
        {
            Boolean? result;
            // The first pair that passes both checks wins. A null result, meaning too few parts or
            // a header char mismatch, counts as not in range.
            foreach (Tuple<IdPartLimit, IdPartLimit> rangePair in m_rangeInfo)
            {
                result = rangePair.Item1.IsLessThanOrEqualTo(parts, myIndex);            
                if(result == true) 
                {
                    result = rangePair.Item2.IsGreaterThanOrEqualTo(parts, myIndex);
                    if(result == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Every pair prints as min-max, including single values ("A1" prints "A1-A1") and open
        /// ranges, whose upper bound prints as "∞".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Tuple<IdPartLimit, IdPartLimit> set in m_rangeInfo)
            {
                if (sb.Length != 0)
                {
                    sb.Append(';');
                }

                sb.Append(set.Item1.ToString());
                sb.Append('-');
                sb.Append(set.Item2.ToString());
            }
            
            return sb.ToString();
        }
    }
}
