namespace LORLEVEX.Model.StdDrive.Connections.DriveExplorer
{
    /// <summary>
    /// Class for holding the Virtual/Dual info in CSF.
    /// </summary>
    public class Stream_VirtualDualInfo
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is virtual.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is virtual; otherwise, <c>false</c>.
        /// </value>
        public bool IsVirtual { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dual.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is dual; otherwise, <c>false</c>.
        /// </value>
        public bool IsDual { get; set; }

        /// <summary>
        /// Gets or sets the 'real' device family code. Used when the device is Virtual.
        /// </summary>
        /// <value>
        /// The 'real' device family code.
        /// </value>
        public ushort ProductFamilyCode { get; set; }

        /// <summary>
        /// Gets or sets the 'real' device configuration code. Used when the device is Virtual.
        /// </summary>
        /// <value>
        /// The 'real' device configuration code.
        /// </value>
        public ushort ProductConfigurationCode { get; set; }

        /// <summary>
        /// Gets or sets the 'real' device major revision. Used when the device is virtual.
        /// </summary>
        /// <value>
        /// The 'real' device major revision.
        /// </value>
        public ushort ProductMajorRevision { get; set; }

        /// <summary>
        /// Gets or sets the device logix size.
        /// </summary>
        /// <value>
        /// The device logix size.
        /// </value>
        public int DeviceLogixSize { get; set; }

        /// <summary>
        /// Gets or sets the device logix HLP data.
        /// </summary>
        /// <value>
        /// The device logix HLP data.
        /// </value>
        public byte[] DeviceLogixHlpData { get; set; }
    }
}
