using LORLEVEX.Utilities;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// DeviceLogix data structure.
    /// </summary>
    public class SDlxData
    {
        /// <summary>
        /// size of the capabilities table
        /// </summary>
        public int nDlxCapabilitiesSize;
        /// <summary>
        /// block data for the capabilities table
        /// </summary>
        public byte[] dlxCapabilities;
        /// <summary>
        /// size of the dlx helper data
        /// </summary>
        public int nDlxHlpSize;
        /// <summary>
        /// block data for the helper table
        /// </summary>
        public byte[] dlxHlpData;

        /// <summary>
        /// construtor
        /// </summary>
        public SDlxData()
        { }
    }
}
