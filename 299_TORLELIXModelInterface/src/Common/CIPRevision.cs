using System.Linq;

namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// CIP device revision information
    /// </summary>
    public sealed class CIPRevision
    {
        #region Properties

        /// <summary>
        /// CIP Major Revision Number of this device
        /// </summary>
        public ushort MajorRev { get; private set; }

        /// <summary>
        /// CIP Minor Revision Number of this device
        /// </summary>
        public ushort MinorRev { get; private set; }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public CIPRevision(string version)
        {
            // A null or empty string gives revision 0.0. Any other string must hold two
            // dot-separated ushort parts, or ushort.Parse throws.
            FromString(version);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CIPRevision(ushort majorRev, ushort minorRev)
        {
            MajorRev = majorRev;
            MinorRev = minorRev;
        }

        /// <summary>
        /// FWOS revision
        /// </summary>
        public string FWOSRevisionString
        {
            get
            {
                // The minor revision is zero-padded to three digits, e.g. 2 and 5 give "2.005".
                // ToString gives "2.5" for the same values.
                var fwosRev = string.Format(FWOSRevisionStandardFormat, MajorRev, MinorRev);
                return fwosRev;
            }
        }

        /// <summary>
        /// Standard format for FWOS revision display
        /// </summary>
        public static string FWOSRevisionStandardFormat
        {
            get
            {
                return "{0:D}.{1:D3}";
            }
        } 

        #region Override & Implemented Method

        /// <summary>
        /// To string
        /// </summary>
        public override string ToString()
        {
            // No padding here, so this text differs from FWOSRevisionString whenever the minor
            // revision has fewer than three digits.
            return string.Format("{0:d}.{1:d}", MajorRev, MinorRev);
        }

        /// <summary>
        /// Equal to other object, or not
        /// </summary>
        public override bool Equals(object obj)
        {
            CIPRevision rev = obj as CIPRevision;
            // Any non-CIPRevision object, including null, compares unequal.
            return (obj != null) && (rev != null)
                && this.MinorRev == rev.MinorRev
                && this.MajorRev == rev.MajorRev;
        }

        /// <summary>
        /// Hash code
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = this.MinorRev; 
            // Major is shifted left by 7 before the XOR, e.g. 2.5 gives 5 ^ 256 = 261. This keeps
            // the hash consistent with Equals, which compares both parts.
            hashCode ^= (this.MajorRev << 7);
            return hashCode;
        }        

        /// <summary>
        /// Compare
        /// </summary>
        static int Compare(CIPRevision lhs, CIPRevision rhs)
        {
            // lhs must be non-null, or this call throws.
            if (lhs.Equals(rhs))
                return 0;

            // The result is positive when rhs is newer, so the sign runs opposite to the usual
            // Compare convention. Example: lhs 1.0 and rhs 2.0 give 1.
            return lhs.MajorRev != rhs.MajorRev ? rhs.MajorRev - lhs.MajorRev : rhs.MinorRev - lhs.MinorRev;
        }

        /// <summary>
        /// From string
        /// </summary>
        private void FromString(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                Init();
            }
            else
            {
                // A string without a dot leaves ElementAtOrDefault(1) null, and ushort.Parse(null)
                // throws ArgumentNullException. Parts after the second dot are ignored.
                var revSplitValue = version.Split(new char[] { '.' });
                this.MajorRev = ushort.Parse(revSplitValue.ElementAtOrDefault(0));
                this.MinorRev = ushort.Parse(revSplitValue.ElementAtOrDefault(1));
            }
        }

        private void Init()
        {
            MajorRev = 0;
            MinorRev = 0;
        }

        #endregion
    }
}
