using System;
using System.Linq;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Version of a project database, as the project records it ("5.30.09"): dot-separated numbers
    /// compared one by one, a missing number counting as 0, so "5.30.09" equals "5.30.9" and is
    /// older than "5.30.10" and "5.31". A part that is not a number throws FormatException.
    /// </summary>
    internal class ProjectDataBaseVersion : IComparable<ProjectDataBaseVersion>
    {
        private readonly string text;
        private readonly int[] parts;

        public ProjectDataBaseVersion(string theVersion)
        {
            text = (theVersion ?? string.Empty).Trim();
            parts = text.Split('.').Select(p => int.Parse(p, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        }

        public int CompareTo(ProjectDataBaseVersion other)
        {
            if (other == null)
            {
                return 1;
            }
            for (int i = 0; i < Math.Max(parts.Length, other.parts.Length); i++)
            {
                int mine = i < parts.Length ? parts[i] : 0;
                int theirs = i < other.parts.Length ? other.parts[i] : 0;
                if (mine != theirs)
                {
                    return mine < theirs ? -1 : 1;
                }
            }
            return 0;
        }

        public override string ToString()
        {
            return text;
        }
    }
}
