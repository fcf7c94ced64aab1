/*
 * Adds or strips a single trailing "*" that marks a name as modified; null or whitespace names
 * become an empty string.
 */
using System;
using System.Collections.Generic;

namespace NORSAREX.Base
{
    public static class DirtyFlagHelper
    {
        public const string DirtyFlagString = "*";

        public static string AddDirtyFlag(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            // An already-flagged name returns unchanged, so calling this twice still leaves one
            // star.
            if (name.EndsWith(DirtyFlagString, StringComparison.Ordinal))
            {
                return name;
            }

            return name + DirtyFlagString;
        }

        public static string RemoveDirtyFlag(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            // Only one star is removed: "A**" becomes "A*".
            if (name.EndsWith(DirtyFlagString, StringComparison.Ordinal))
            {
                return name.Remove(name.Length - 1);
            }

            return name;
        }
    }
}
