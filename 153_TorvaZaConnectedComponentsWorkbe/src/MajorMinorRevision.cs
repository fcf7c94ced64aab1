/*
 * Holds a two-part revision as unsigned 16-bit major and minor numbers, built either from numbers
 * or from dotted text. It offers two text forms, value equality, and an ordering through Compare.
 */
using System;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// There are 3 versions to keep track of, CIP Identity.Revision, FW, and OS
    /// CIP Revision golden rule is to never increment minor.  Only major gets incremented.<br/>
    /// FW.REV.OS.REV and OS.REV.0.  If FW.REV.VERSION is odd then it is uploadable Flash image. In other words.
    /// these 2 are the same.
    /// </summary>
    public sealed class MajorMinorRevision
    {
        public MajorMinorRevision(String version)
        {
            this.FromString(version);
        }

        public MajorMinorRevision(ushort majorRev, ushort minorRev)
        {
            this.MajorRev = majorRev;
            this.MinorRev = minorRev;
        }

        /// <summary>
        /// Orders by major first, then by minor, and returns the difference: 3.0 against 2.5 gives
        /// 1, and 2.1 against 2.4 gives -3.
        /// </summary>
        public static int Compare(MajorMinorRevision lhs, MajorMinorRevision rhs)
        {
            if (lhs.Equals(rhs))
                return 0;

            // Both parts are ushort, so the subtraction is done in int and can be negative.
            if (lhs.MajorRev != rhs.MajorRev)
                return (lhs.MajorRev - rhs.MajorRev);

            return (lhs.MinorRev - rhs.MinorRev);
        }

        public ushort MajorRev { get; private set; }

        public ushort MinorRev { get; private set; }

        public string FWOSRevisionString
        {
            get
            {
                // Pads the minor part to three digits, so major 2 and minor 1 give "2.001", while
                // ToString gives "2.1".
                return string.Format(FWOSRevisionStandardFormat, this.MajorRev, this.MinorRev);
            }
        }

        public static String FWOSRevisionStandardFormat
        {
            get { return "{0:D}.{1:D3}"; }
        }

        #region Equals Support

        public override string ToString()
        {
            return string.Format("{0:d}.{1:d}", this.MajorRev, this.MinorRev);
        }

        public override bool Equals(object obj)
        {
            MajorMinorRevision mmr = obj as MajorMinorRevision;
            return ((obj != null) && (mmr != null)
              && (this.MinorRev == mmr.MinorRev) && (this.MajorRev == mmr.MajorRev));
        }

        public override int GetHashCode()
        {
            // Consistent with Equals, which compares both parts.
            return (int)this.MinorRev ^ (this.MajorRev << 7);
        }

        /// <summary>
        /// Null or empty text gives 0.0. Otherwise the part before the first dot becomes the major
        /// and the next part the minor, so "5.12" gives 5 and 12.
        /// </summary>
        private void FromString(string version)
        {
            if (String.IsNullOrEmpty(version))
            {
                this.Init();
                return;
            }

            this.MajorRev = TorvaZa.ConnectedComponentsWorkbench.Utilities.Utility.UInt16Parse(version.Split('.').ElementAtOrDefault(0));
            this.MinorRev = TorvaZa.ConnectedComponentsWorkbench.Utilities.Utility.UInt16Parse(version.Split('.').ElementAtOrDefault(1));
        }

        private void Init()
        {
            this.MajorRev = 0;
            this.MinorRev = 0;
        }

        #endregion
    }
}
