namespace LORLEVEX.Model.StdDrive.Router
{
    using Utilities;

    /// <summary>
    /// IP Addresses, subnet mask and gateway address for Ethernet door of the drive.
    /// </summary>
    public interface IStdDriveIpv4
    {
        /// <summary>
        /// The manager for the drive's information.
        /// </summary>
        IStdDriveRouterClass Manager { get; }

        /// <summary>
        /// The address configured in the drive.
        /// </summary>
        IStdDriveIpAddressValue IPAddressConfig { get; }

        /// <summary>
        /// This IP Address that is actually being used by the drive.
        /// </summary>
        IStdDriveIpAddressValue IPAddressActual { get; }

        /// <summary>
        /// The subnet mask configured.
        /// </summary>
        IStdDriveIpAddressValue SubnetMaskConfig { get; }

        /// <summary>
        /// The subnet mask that is actively being used right now.
        /// </summary>
        IStdDriveIpAddressValue SubnetMaskActual { get; }

        /// <summary>
        /// The configured gateway address.
        /// </summary>
        IStdDriveIpAddressValue GatewayAddressConfig { get; }

        /// <summary>
        /// The gateway address that is actively being used right now.  In some cases
        /// this can be different from the configured value.
        /// </summary>
        IStdDriveIpAddressValue GatewayAddressActual { get; }

        /// <summary>
        /// The minimum node address for the module.
        /// </summary>
        IPv4Address MinNodeAddress { get; }

        /// <summary>
        /// The max value for the host portion of the node.
        /// </summary>
        IPv4Address MaxNodeAddress { get; }
    }
}
