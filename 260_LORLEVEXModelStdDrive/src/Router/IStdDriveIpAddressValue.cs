namespace LORLEVEX.Model.StdDrive.Router
{
    using System.Collections.Generic;
    using Core;
    using Parameters;
    using Utilities;

    /// <summary>
    /// EtherNet/IP IP address interface.  This is actually made up largely
    /// of 4 parameters in the drive.
    /// </summary>
    public interface IStdDriveIpAddressValue : IWritableData<IPv4Address>,
                                               IValidateData<IPv4Address>,
                                               ITrendData  
    {
        /// <summary>
        /// The manager of the drive's information.
        /// </summary>
        IStdDriveRouterClass Manager { get; }

        /// <summary>
        /// Access to the parameters that are read.
        /// </summary>
        IReadOnlyList<IStdDriveParameterItem> Parameters { get; }
    }
}
