namespace LORLEVEX.Model.StdDrive.Router
{
    using Core;
    using Parameters;

    /// <summary>
    /// An interesting that represents a 1 byte address for all attached nodes.
    /// </summary>
    public interface IStdDriveByteAddressValue : IWritableData<byte>,
                                                 IValidateData<byte>,
                                                 ITrendData  
    {
        /// <summary>
        /// The manager for the drive's information.
        /// </summary>
        IStdDriveRouterClass Manager { get; }

        /// <summary>
        /// The parameter for the drive's address.
        /// </summary>
        IStdDriveParameterItem Parameter { get; }
    }
}
