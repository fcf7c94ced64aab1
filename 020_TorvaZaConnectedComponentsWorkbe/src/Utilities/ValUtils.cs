using System;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// Joins member names into one string with '|' and splits them back apart.
    /// </summary>
    public static class ValUtils
    {
        private static readonly Char MemberSeparator = '|';

        /// <summary>
        /// Generates a concatenated, formatted set of member names from the given valid member names.
        /// </summary>
        /// <param name="memberNames">
        /// variable-length list of valid member names to join as a single string.  This list will be the values that are 
        /// concatenated together.
        /// </param>
        /// <returns>
        /// Returns a concatenated string representation of the member names.
        /// If no values are provided, String.Empty will be returned.
        /// </returns>
        public static string JoinMembers(params string[] memberNames)
        {
            // A name that already contains '|' will not come back the same after SplitMembers.
            return string.Join(MemberSeparator.ToString(), memberNames);
        }
        /// <summary>
        /// Splits a concatenated set of member names to an array of well-formed member names.
        /// </summary>
        /// <param name="concatenatedMemberNames">
        /// concatenated member names from which to generate well-formed member names.
        /// </param>
        /// <returns>
        /// Returns a string array of well-formed member names.
        /// </returns>
        public static string[] SplitMembers(string concatenatedMemberNames)
        {
            // An empty string gives one empty element, not an empty array; null throws.
            return concatenatedMemberNames.Split(MemberSeparator);
        }
    }
}
