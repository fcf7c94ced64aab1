using LORLEVEX.Model.DPI.Config;

namespace LORLEVEX.Model.StdDrive.Connections.DriveExplorer
{
    /// <summary>
    /// Holds one port's header, virtual/dual info and block data as read from a csf file.
    /// </summary>
    internal class CsfPortInfo
    {
        /// <summary>
        /// Gets or sets the current stream index for this port.
        /// </summary>
        public int StartIndex { get; set; }

        /// <summary>
        /// Gets or sets the start index for this port's blocks.
        /// </summary>
        public int BlockStartIndex { get; set; }

        /// <summary>
        /// Gets or sets the port for this port.
        /// </summary>
        public int CurrentPort { get; set; }

        /// <summary>
        /// Gets or sets the instance for this port.
        /// </summary>
        public ushort Instance { get; set; }

        /// <summary>
        /// Gets or sets the parsed data for this port.
        /// </summary>
        public DpiConfigParsedSet ParsedData { get; set; }

        /// <summary>
        /// Gets or sets the stream instance header info for this port.
        /// </summary>
        public Stream_InstanceHeaderInfo InstanceHeaderInfo { get; set; }

        /// <summary>
        /// Gets or sets the stream virtual dual info for this port.
        /// </summary>
        public Stream_VirtualDualInfo VirtualDualInfo { get; set; }
        
        /// <summary>
        /// Gets or sets the stream block data for this port.
        /// </summary>
        public Stream_PortBlockData PortBlockData { get; set; }
    }
}
