using System;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// The virtual devices that are required, the host and each of its ports.
    /// </summary>
    [Flags]
    public enum RequiredVirtualDevices : ushort
    {
        /// <summary>
        /// No virtual device is required.
        /// </summary>
        None = 0,
        /// <summary>
        /// The host device is required.
        /// </summary>
        Host = 1 << 0,
        /// <summary>
        /// Port N sits at bit N, next to Host at bit 0. The ushort base leaves only bit 15 free, so
        /// at most one more port can be added.
        /// </summary>
        Port1 = 1 << 1,
        Port2 = 1 << 2,
        Port3 = 1 << 3,
        Port4 = 1 << 4,
        Port5 = 1 << 5,
        Port6 = 1 << 6,
        Port7 = 1 << 7,
        Port8 = 1 << 8,
        Port9 = 1 << 9,
        Port10 = 1 << 10,
        Port11 = 1 << 11,
        Port12 = 1 << 12,
        Port13 = 1 << 13,
        Port14 = 1 << 14,
    }
}
