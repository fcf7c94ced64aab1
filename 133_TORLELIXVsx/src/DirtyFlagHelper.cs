/*
 * Adds or strips one trailing "*" marker on a name, matched by ordinal comparison. Both methods
 * turn null or empty input into an empty string, and adding is idempotent, so "Main*" stays
 * "Main*".
 */
using System;
using System.Collections.Generic;

namespace TORLELIX.Vsx
{
    public static class DirtyFlagHelper
    {
        public static readonly string DirtyFlagString = "*";
        public static string AddDirtyFlag(string name)
        {
            if (string.IsNullOrEmpty (name)) return string.Empty;
            if (name.EndsWith (DirtyFlagString, StringComparison.Ordinal)) return name;
            return name + DirtyFlagString;
        }

        public static string RemoveDirtyFlag(string name)
        {
            if (string.IsNullOrEmpty(name)) return string.Empty;
            if (name.EndsWith(DirtyFlagString, StringComparison.Ordinal))
            {
                // Drops only the last character, so "A**" becomes "A*" rather than "A".
                return name.Remove(name.Length - 1);
            }
            return name;
        }

    }
}
