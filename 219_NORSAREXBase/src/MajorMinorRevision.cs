/*
 * Holds a two-part ushort revision, parsed from "major.minor" text or given directly, with
 * ordering, value equality and two text forms. Equals and GetHashCode both use the pair, so
 * instances work as dictionary keys.
 */
using System;
using System.Globalization;

namespace NORSAREX.Base
{
    public sealed class MajorMinorRevision
    {
        private const char Dot = '.';
        public ushort MajorRev { get; private set; }
        public ushort MinorRev { get; private set; }

        public MajorMinorRevision(string version)
        {
            this.FromString(version);
        }

        public MajorMinorRevision(ushort majorRev, ushort minorRev)
        {
            this.MajorRev = majorRev;
            this.MinorRev = minorRev;
        }

        /// <summary>
        /// Equal revisions give 0; otherwise the result is the difference of the first differing
        /// part as an int: 2.5 vs 1.9 gives 1, and 1.3 vs 1.10 gives -7. lhs must not be null.
        /// </summary>
        public static int Compare(MajorMinorRevision lhs, MajorMinorRevision rhs)
        {
            if (lhs.Equals(rhs))
            {
                return 0;
            }

            if (lhs.MajorRev != rhs.MajorRev)
            {
                return lhs.MajorRev - rhs.MajorRev;
            }

            return lhs.MinorRev - rhs.MinorRev;
        }

        public override string ToString()
        {
            // Minor is zero-padded to three digits: 1.5 prints "1.005", which FromString parses
            // back to 1.5.
            return string.Format("{0:D}.{1:D3}", this.MajorRev, this.MinorRev);
        }

        public string TileFormat()
        {
            // Joins the parts with no separator: 1.5 gives "15" and 12.3 gives "123".
            return string.Format("{0}{1}", this.MajorRev, this.MinorRev);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            MajorMinorRevision rev = obj as MajorMinorRevision;
            return rev != null && this.MinorRev == rev.MinorRev && this.MajorRev == rev.MajorRev;
        }

        public override int GetHashCode()
        {
            // Minor XOR major shifted left 7: 1.5 gives 5 ^ 128 = 133.
            int ret;
            ret = this.MinorRev;
            ret ^= (this.MajorRev << 7);
            return ret;
        }

        private void FromString(string version)
        {
            // Null or blank text yields 0.0 instead of throwing.
            if (string.IsNullOrWhiteSpace(version))
            {
                this.Init();
                return;
            }

            string[] r = version.Split(new char[] { Dot });

            // Exactly one dot is required, so "1" or "1.2.3" throw; each part must then fit a
            // ushort, so "1.70000" throws.
            if (r.Length != 2)
            {
                throw new LcException(this.ToString(), "Invalid Revision info.");
            }

            this.MajorRev = ConvertUtil.UInt16Parse(r[0], NumberStyles.Integer, CultureInfo.CurrentUICulture);
            this.MinorRev = ConvertUtil.UInt16Parse(r[1], NumberStyles.Integer, CultureInfo.CurrentUICulture);
        }

        private void Init()
        {
            this.MajorRev = 0;
            this.MinorRev = 0;
        }
    }
}
