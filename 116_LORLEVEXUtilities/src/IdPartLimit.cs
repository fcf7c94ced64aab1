using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// holds the information for a segment of a dashed range of FileIds
    /// </summary>
    class IdPartLimit
    {
        /// <summary>
        /// parsed file id info
        /// </summary>
        internal List<Tuple<Char, UInt64?>> LevelInfo { [DebuggerStepThrough] get { return m_levelInfo; } }
        
        /// <summary>
        /// Each entry is a header character and an optional hex number. A null number means only
        /// the header character is checked at that level.
        /// </summary>
        readonly List<Tuple<Char, UInt64?>> m_levelInfo = new List<Tuple<Char, UInt64?>>();

        /// <summary>
        /// private constructor to allow static definition of the only one that matters
        /// </summary>
        private IdPartLimit() { }

        /// <summary>
        /// creates a new limit for a set of specialized file ids
        /// </summary>
        /// <param name="str">a string like: _XXXXXXXX\YXXXX\Z or X\Z\W where Z or W can be an x or an inf (+)</param>
        public IdPartLimit(String str)
        {
            // Text is split on backslashes into levels. "X1F\Y2" gives ('X', 0x1F) and ('Y', 2). A
            // level with only its header character, such as "X", gets no number.
            if (String.IsNullOrEmpty(str) || str.Length < 2 || str[0].Equals('\0'))
            {
                throw new Exception("provided string doesn't have enough data");
            }
                
            String[] parts = str.Split('\\');
            foreach (String part in parts)
            {
                // An empty level, as produced by a leading, trailing or doubled backslash, throws
                // rather than being skipped.
                if (String.IsNullOrEmpty(part) || part.Length < 1 || part[0].Equals('\0'))
                {
                    throw new Exception("provided string doesn't have enough data");
                }

                UInt64 temp;

                UInt64? levelNumber = null;
                if (part.Length > 1)
                {
                    // Everything after the first character must parse as hex. This part has no
                    // prefix.
                    if (!Math2.TryParseHex(part.Substring(1), out temp))
                    {
                        throw new Exception("could not parse min as a hex number");
                    }
                    levelNumber = temp;
                }

                m_levelInfo.Add(new Tuple<Char, UInt64?>(part[0], levelNumber));
            }
        }

        /// <summary>
        /// Determines if all the parts in a <paramref name="parts"/> are less than or equal to those in this limit.
        /// </summary>
        /// <param name="parts">the parts</param>
        /// <param name="myIndex">the index of the startpoint of the set if parts. this is the point where this limit is 
        /// defined to start checking</param>
        /// <returns>
        /// <c>null</c> if <paramref name="parts"/> is not deep enough to struct this check. <c>false</c> if the given 
        /// part is not less than to this limit. <c>true</c> if it is.
        /// </returns>
        public Boolean? IsLessThanOrEqualTo(IList<ObjectCatalogIdPart> parts, Int32 myIndex)
        {
            // Checking starts at the part after myIndex, and level n of this limit is compared
            // with part myIndex + 1 + n.
            Int32 partIndex = myIndex + 1;
            
            foreach (Tuple<Char, UInt64?> level in m_levelInfo)
            {                
                // When there are too few parts or a header character differs, the result is null
                // (undecided), not false. Callers such as IsInRange treat that as a failure.
                if (partIndex >= parts.Count)
                {
                    return null;
                }
                if (level.Item1 != parts[partIndex].HeaderChar)
                {
                    return null;
                }
                if (level.Item2.HasValue)
                {
                    // The method returns false when this limit's number exceeds the part's number.
                    // It returns true when every numbered level is at most the part, so this limit
                    // acts as a minimum.
                    if (level.Item2.Value > parts[partIndex].Number)
                    {
                        return false;
                    }
                }

                partIndex++;
            }

            return true;
        }
        /// <summary>
        /// Determines if all the parts in a <paramref name="parts"/> are greater than or equal to those in this limit.
        /// </summary>
        /// <param name="parts">the parts</param>
        /// <param name="myIndex">the index of the startpoint of the set if parts. this is the point where this limit is 
        /// defined to start checking</param>
        /// <returns>
        /// <c>null</c> if <paramref name="parts"/> is not deep enough to struct this check. <c>false</c> if the given 
        /// part is not greater than this limit. <c>true</c> if it is.
        /// </returns>
        public Boolean? IsGreaterThanOrEqualTo(IList<ObjectCatalogIdPart> parts, Int32 myIndex)
        {
            Int32 partIndex = myIndex + 1;
            
            foreach (Tuple<Char, UInt64?> level in m_levelInfo)
            {                
                if (partIndex >= parts.Count)
                {
                    return null;
                }
                if (level.Item1 != parts[partIndex].HeaderChar)
                {
                    return null;
                }
                if (level.Item2.HasValue)
                {
                    // The method returns false when the part's number exceeds this limit's number,
                    // so this limit acts as a maximum.
                    if (level.Item2.Value < parts[partIndex].Number)
                    {
                        return false;
                    }
                }

                partIndex++;
            }

            return true;
        }

        /// <summary>
        /// Creates a human readable form of this limit
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach(Tuple<Char, UInt64?> level in m_levelInfo)
            {
                if (sb.Length != 0)
                {
                    sb.Append("\\");
                }
                sb.Append(level.Item1);
                if (level.Item2.HasValue)
                {
                    sb.Append(Math2.ToHexString(level.Item2.Value));
                }
            }

            // Only a limit with no levels prints as "∞". The shared True instance is one such
            // limit.
            if (sb.Length == 0)
            {
                sb.Append("∞");
            }

            return sb.ToString();
        }

        /// <summary>
        /// constant usable when there is only one limitation necessary during IsLessThanOrEqualTo or IsGreaterThanOrEqualTo
        /// </summary>
        public static readonly IdPartLimit True = new IdPartLimit();
    }
}
