using System;

namespace NORSAREX.Device.Interfaces.Comm
{
    /// <summary>
    /// Enumerated flags indicating the type of incompatibilty found for a specified device.
    /// </summary>
    [FlagsAttribute]
    public enum DeviceCompatibility : byte
    {
        /// <summary>
        /// Indicates the device is compatible.
        /// </summary>
        Compatible = 0,

        /// <summary>
        /// Indicates the revision of the device does not match the revision
        /// that the profile expects.
        /// </summary>
        RevisionMismatch = 1,

        /// <summary>
        /// Indicates the vendor ID of the device does not match the venderID of the profile.
        /// </summary>
        VendorIdMismatch = 2,

        /// <summary>
        /// Indicates the product type of the device does not match the product type of the profile.
        /// </summary>
        ProductTypeMismatch = 4,

        /// <summary>
        /// Indicates the product code of the device does not match the product code of the profile.
        /// </summary>
        ProductCodeMismtach = 8,

        /// <summary>
        /// Bootloader is running.
        /// </summary>
        BootloaderRunning = 0x10,
        
        /// <summary>
        /// Indicated the compatibility of the device is unknown.
        /// </summary>
        Unknown = 0x80
    }
}
