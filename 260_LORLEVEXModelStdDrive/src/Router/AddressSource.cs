namespace LORLEVEX.Model.StdDrive.Router
{
    /// <summary>
    /// The address source for the address.
    /// </summary>
    public enum AddressSource
    {
        /// <summary>
        /// The address is derived from switches.
        /// </summary>
        Switches,

        /// <summary>
        /// The address is derived from parameters.
        /// </summary>
        Parameters,

        /// <summary>
        /// The address is derived from bootp (bootstrap protocol).
        /// </summary>
        BootP,

        /// <summary>
        /// The address is derived from DHCP (dynamic host configuration protocol).
        /// </summary>
        DHCP, 
    }
}
