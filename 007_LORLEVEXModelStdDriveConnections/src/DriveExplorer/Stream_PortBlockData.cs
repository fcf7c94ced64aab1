using System.Collections.Generic;
using LORLEVEX.Model.DPI.Config;

namespace LORLEVEX.Model.StdDrive.Connections.DriveExplorer
{
    /// <summary>
    /// Class for holding the data within a given ports block data group in CSF.
    /// </summary>
    public class Stream_PortBlockData
    {
        /// <summary>
        /// Gets or sets the DPI config blocks.
        /// </summary>
        public List<DpiConfigBlock> ConfigBlocks { get; set; }

        /// <summary>
        /// Gets or sets the raw bytes.
        /// </summary>
        public List<byte[]> RawBlocks { get; set; }
    }
}
