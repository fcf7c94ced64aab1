using System;

namespace LORLEVEX.Model.StdDrive.Connections.DriveExplorer
{
    /// <summary>
    /// Container class for holding instance header data from CSF.
    /// </summary>
    public class Stream_InstanceHeaderInfo
    {
        /// <summary>
        /// Gets or sets the port number portion of this header.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets the instance number portion of this header.
        /// </summary>
        public int Instance { get; set; }

        /// <summary>
        /// Gets or sets the active storage parameters.
        /// </summary>
        public ActiveStorageParameters ActiveStorageParameters { get; set; }

        /// <summary>
        /// Gets or sets the vendor code.
        /// </summary>
        public UInt16 VendorCode { get; set; }

        /// <summary>
        /// Gets or sets the device family code.
        /// </summary>
        public UInt16 FamilyCode { get; set; }

        /// <summary>
        /// Gets or sets the device configuration code.
        /// </summary>
        public UInt16 ConfigurationCode { get; set; }

        /// <summary>
        /// Gets or sets the major revision. Lo byte of wMajorRev in int. Hi byte is internal.
        /// </summary>
        public UInt16 MajorRev { get; set; }

        /// <summary>
        /// Gets or sets the custom configured drive code.
        /// </summary>
        public UInt16 CustomConfiguredDriveCode { get; set; }

        /// <summary>
        /// Gets or sets the custom configured drive revision.
        /// </summary>
        public UInt16 CustomConfiguredDriveRevision { get; set; }

        /// <summary>
        /// Gets or sets the rating code.
        /// </summary>
        public uint RatingCode { get; set; }

        /// <summary>
        /// Gets or sets the total blocks within this port header.
        /// </summary>
        public UInt16 TotalBlocks { get; set; }
    }
}
