namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Numeric values must match the address source values used by the device.
    /// </summary>
    public enum IPNodeAddressSource
    {
        /// <summary>
        /// The switches
        /// </summary>
        Switches = 0,
        /// <summary>
        /// The manual
        /// </summary>
        Manual = 1,
        /// <summary>
        /// The boot p
        /// </summary>
        BootP = 2,
        /// <summary>
        /// The DHCP
        /// </summary>
        DHCP = 3
    }
}
