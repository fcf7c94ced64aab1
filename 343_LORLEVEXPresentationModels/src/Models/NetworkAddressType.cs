namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Values are fixed by number. Ethernet types are 1 to 3, indexed gateway types are 4 and 5,
    /// and zero means unrecognized.
    /// </summary>
    public enum NetworkAddressType
    {
        /// <summary>
        /// Type was not recognized.
        /// </summary>
        NotRecognized = 0,

        /// <summary>
        /// Private network using an ethernet connection. [192.168.1.0 - 192.168.1.255]
        /// </summary>
        PrivateNetworkEthernet = 1,

        /// <summary>
        /// IP address using an ethernet connection.
        /// </summary>
        IPAddressEthernet = 2,

        /// <summary>
        /// Host name using an ethernet connection.
        /// </summary>
        HostNameEthernet = 3,

        /// <summary>
        /// CIP-ENI using an CNET gateway.
        /// </summary>
        CNETIndexed = 4,

        /// <summary>
        /// CIP rack and slot using an CNET gateway.
        /// </summary>
        SlotsIndexed = 5,
    }
}
