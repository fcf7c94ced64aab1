namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using System;
    using System.Linq;

    /// <summary>
    /// A plain major.minor revision, separate from the CIPDataType hierarchy. Equality and hashing
    /// depend on both parts.
    /// </summary>
    [Serializable]
    /// <summary>
    /// Class of CIP Revision Data type
    /// </summary>
    public sealed class CIPRevision
    {
        /// <summary>
        /// Compare the version number
        /// </summary>
        /// <param name="lhs">CIPRevision</param>
        /// <param name="rhs">CIPRevision</param>
        /// <returns>if equally return 0, bigger than 0,other return -1</returns>
        private static int Compare(CIPRevision lhs, CIPRevision rhs)
        {
            // A null lhs throws here. The sign is reversed from the usual convention: it is
            // positive when rhs is greater.
            if (lhs.Equals(rhs))
            {
                return 0;
            }

            if (lhs.MajorRev != rhs.MajorRev)
            {
                // The ushort values become int before subtracting, so the result cannot overflow.
                // For example, 3 against 5 gives 2.
                return rhs.MajorRev - lhs.MajorRev;
            }

            return rhs.MinorRev - lhs.MinorRev;
        }

        /// <summary>
        /// Gets the major revision of the CIP device from revision string
        /// </summary>
        public ushort MajorRev { get; private set; }

        /// <summary>
        /// Gets the minor revision of the CIP device from revision string
        /// </summary>
        public ushort MinorRev { get; private set; }

        /// <summary>
        /// Constructor function for CIPRevision, will detect m_vstrVersion
        /// member variable and cal the Init function to set value
        /// </summary>
        /// <param name="version">version string</param>
        public CIPRevision(string version)
        {
            FromString(version);
        }

        /// <summary>
        /// Gets new CIPRevision since MajorRev and MinorRev will be read-only
        /// </summary>
        /// <param name="majorRev">revision</param>
        /// <param name="minorRev">revision</param>
        public CIPRevision(ushort majorRev, ushort minorRev)
        {
            MajorRev = majorRev;
            MinorRev = minorRev;
        }

        /// <summary>
        /// Gets the revision of the CIP device from revision string
        /// For phase II2.0, the FWOSRevisionString  is 6.008.
        /// Refer to C:\GSR_Tools\ECM2\Firmware\edds\ModularConnect_2009_10\Firmware\ASP\Version.h for detail.
        /// Version is combind of FWMajor(6) and FWMinor(008)
        /// </summary>
        public string FWOSRevisionString
        {
            get
            {
                // The minor part is padded to three digits: 6 and 8 give "6.008".
                return string.Format(FWOSRevisionStandardFormat, MajorRev, MinorRev);
            }
        }

        /// <summary>
        /// Gets the Firmware revision number's standard output format,
        /// Refer to C:\GSR_Tools\ECM2\Firmware\edds\ModularConnect_2009_10\Firmware\ASP\Version.h for detail.
        /// e.g., the standard version number is 6.008.
        /// </summary>
        public static string FWOSRevisionStandardFormat
        {
            get
            {
                return "{0:D}.{1:D3}";
            }
        }

        /// <summary>
        /// Convert the CIPRevision object as string
        /// </summary>
        /// <returns>a string, m_vstrVersion</returns>
        public override string ToString()
        {
            // Unlike FWOSRevisionString, there is no padding: 6 and 8 give "6.8". Parsing "6.008"
            // back also gives 8.
            return string.Format("{0:d}.{1:d}", MajorRev, MinorRev);
        }

        /// <summary>
        /// Comparing the Version number for this one and the obj one
        /// </summary>
        /// <param name="obj">The CIPRevision</param>
        /// <returns>bool of comparing value</returns>
        public override bool Equals(object obj)
        {
            CIPRevision rhs = obj as CIPRevision;
            return obj != null && rhs != null && this.MinorRev == rhs.MinorRev && this.MajorRev == rhs.MajorRev;
        }

        /// <summary>
        /// Get hash code for the object
        /// </summary>
        public override int GetHashCode()
        {
            int hash = this.MinorRev;
            // The major part is shifted left by 7 before combining. For example, 1.2 gives 2 ^ 128
            // = 130.
            hash ^= this.MajorRev << 7;

            return hash;
        }

        /// <summary>
        /// Init the mMejorRev and mMinorRev with the Standard format
        /// </summary>
        /// <param name="version"> CIPRivision version string</param>
        private void FromString(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                Init();
                return;
            }

            // Split the m_vstrVersion to get the MajorRev and MinorRev
            MajorRev = ushort.Parse(version.Split('.').ElementAtOrDefault(0));
            MinorRev = ushort.Parse(version.Split('.').ElementAtOrDefault(1));
        }

        /// <summary>
        /// Initlize function for CIPRevision
        /// </summary>
        private void Init()
        {
            // Init MajorRev and MinorRev to zero
            MajorRev = 0;
            MinorRev = 0;
        }
    }
}
