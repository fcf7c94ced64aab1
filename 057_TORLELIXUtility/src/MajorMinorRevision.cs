/*
 * Holds a two-part version number, parsed from text such as "2.10" or built from two UInt16
 * values. Versions are ordered by major number, then minor, through Compare, which CompareTo also
 * uses. Equals and GetHashCode use the same two fields, so equal versions hash alike. There are
 * two text forms: ToString prints the plain numbers, and FWOSRevisionString pads the minor part to
 * three digits.
 */
using System;
using System.Linq;

namespace TORLELIX.Utility
{
    /// <summary>
    /// Encapsulates a major/minor version number pair.
    /// </summary>
    public sealed class MajorMinorRevision : IComparable
    {
        /// <summary>
        /// Compares two version numbers
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <returns></returns>
        public static int Compare(MajorMinorRevision lhs, MajorMinorRevision rhs)
        {
            // Both arguments must be non-null: lhs.Equals is called on lhs, and rhs.MajorRev is
            // read when they differ.
            if (lhs.Equals(rhs))
            {
                return 0;
            }

            if (lhs.MajorRev != rhs.MajorRev)
            {
                // The UInt16 operands are promoted to int, so the subtraction cannot overflow and
                // its sign gives the order. 2.5 against 1.9 returns 1, and 1.2 against 1.10
                // returns -8.
                return lhs.MajorRev - rhs.MajorRev;
            }

            return lhs.MinorRev - rhs.MinorRev;
        }

        /// <summary>
        /// Gets the version number from the string
        /// </summary>
        /// <param name="version"></param>
        public MajorMinorRevision(string version)
        {
            FromString(version);
        }

        /// <summary>
        /// Gets the version number from values
        /// </summary>
        /// <param name="majorRev"></param>
        /// <param name="minorRev"></param>
        public MajorMinorRevision(System.UInt16 majorRev, System.UInt16 minorRev)
        {
            MajorRev = majorRev;
            MinorRev = minorRev;
        }


        public System.UInt16 MajorRev
        {
            get; private set;
        }

        public System.UInt16 MinorRev
        {
            get; private set;
        }

        /// <summary>
        /// Gets FW OS version string, its format should be "n.nnn"
        /// </summary>
        public string FWOSRevisionString
        {
            get
            {
                // For example, 1 and 5 give "1.005" here, while ToString gives "1.5".
                return string.Format(FWOSRevisionStandardFormat, MajorRev, MinorRev);
            }
        }

        public static string FWOSRevisionStandardFormat
        {
            get { return "{0:D}.{1:D3}"; }
        }

        /// <summary>
        /// Display the value as a formatted string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("{0:d}.{1:d}", MajorRev, MinorRev);
        }

        /// <summary>
        /// Compares two version numbers
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            var other = obj as MajorMinorRevision;
            return obj != null
                   && other != null
                   && MinorRev == other.MinorRev
                   && MajorRev == other.MajorRev;
        }

        /// <summary>
        /// Gets the hashcode of the object instance
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            int result = MinorRev;
            // For example, version 1.5 hashes to 5 ^ 128 = 133.
            result ^= (MajorRev << 7);
            return result;
        }

        /// <summary>
        /// Compares two MajorMinorRevision objects
        /// </summary>
        public int CompareTo(object obj)
        {
            // null sorts before any instance, and an object of another type throws.
            if (obj == null)
            {
                return 1;
            }

            var other = obj as MajorMinorRevision;
            if (other == null)
            {
                throw new ArgumentException("Object is not a MajorMinorRevision type.");
            }
            return Compare(this, other);
        }


        private void FromString(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                Init();
                return;
            }
            // Only the first two dot-separated parts are read, so "2.10.7" becomes 2 and 10.
            // "2.10" has minor 10, not 100, and each part must fit in a UInt16.
            this.MajorRev = UInt16Parse(version.Split('.').ElementAtOrDefault(0));
            this.MinorRev = UInt16Parse(version.Split('.').ElementAtOrDefault(1));
          
        }

        private void Init()
        {
            MajorRev = 0;
            MinorRev = 0;
        }

        /// <summary>
        /// Returns the parsed value, or throws ArgumentException for text that is not a number from
        /// 0 to 65535, such as "abc" or "70000".
        /// </summary>
        public static ushort UInt16Parse(string s)
        {
            System.UInt16 i = 0;
            if (!System.UInt16.TryParse(s, out i) && !s.Equals("0"))
            {
                throw new ArgumentException("The string can't be parsed as a UInt16 value!", s);
            }
            return i;
        }
    }
}
