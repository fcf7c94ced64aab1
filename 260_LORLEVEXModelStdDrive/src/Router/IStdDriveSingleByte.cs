namespace LORLEVEX.Model.StdDrive.Router
{
    /// <summary>
    /// A data area of the router object that deals with a single byte address for the device.
    /// </summary>
    public interface IStdDriveSingleByte
    {
        /// <summary>
        /// The manager of the drive's information.
        /// </summary>
        IStdDriveRouterClass Manager { get; }

        /// <summary>
        /// The address configured in the drive.
        /// </summary>
        IStdDriveByteAddressValue SingleByteAddressConfig { get; }

        /// <summary>
        /// The address that is actually being used by the drive.
        /// </summary>
        IStdDriveByteAddressValue SingleByteAddressActual { get; }

        /// <summary>
        /// The minimum node address for the module.
        /// </summary>
        byte MinNodeAddress { get; }

        /// <summary>
        /// The max value for the host portion of the node.
        /// </summary>
        byte MaxNodeAddress { get; }
    }
}
