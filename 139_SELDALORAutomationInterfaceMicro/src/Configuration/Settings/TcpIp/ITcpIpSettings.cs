namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.TcpIp
{
    /// <summary>
    /// Encapsulates the details to communicate through Ethernet with a Micro800 device.
    /// </summary>
    public interface ITcpIpSettings
    {
        /// <summary>
        /// Gets or sets whether to enable DHCP. 
        /// </summary>
        bool EnableDHCP { get; set; }

        /// <summary>
        /// Gets or sets settings for duplicate IP detection.
        /// </summary>
        bool DetectDuplicateIp { get; set; }

        /// <summary>
        /// Gets or sets the IP Address of the controlelr
        /// </summary>
        string IpAddress { get; set; }

        /// <summary>
        /// Gets or sets the Subnet Mask of the controller
        /// </summary>
        string SubnetMask { get; set; }

        /// <summary>
        /// Gets or sets the Gateway Address of the controller
        /// </summary>
        string GatewayAddress { get; set; }

        /// <summary>
        /// Gets or sets the inactivity timeout in seconds.
        /// </summary>
        ushort InactivityTimeout { get; set; }

        /// <summary>
        /// Specifies whether to enable the inactivity timeout.
        /// </summary>
        bool IsInactivityTimeoutEnabled { get; set; }
    }
}
