namespace LORLEVEX.Model.StdDrive.Router
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Core;
    using Parameters;
    using Utilities;

    /// <summary>
    /// Manager class for the layer3 router class of data for a standard drive.
    /// </summary>
    [Guid("34584520-1112-4C28-8341-B4CBD63333EA")]
    public interface IStdDriveRouterClass : IStdDriveModuleData
    {
        /// <summary>
        /// The network type supported by the drive.
        /// </summary>
        NetworkType Network { get; }

        /// <summary>
        /// Access to the drive's IPv4 information.
        /// </summary>
        IStdDriveIpv4 Ipv4 { get; }

        /// <summary>
        /// Access to data relating to sync links.
        /// </summary>
        IStdDriveSingleByte SingleByte { get; }
        
        /// <summary>
        /// The address source for the device when it is configured.
        /// </summary>
        IStdDriveAddressSourceValue AddressSourceConfig { get; }

        /// <summary>
        /// The address source that the device is actively using.
        /// </summary>
        IStdDriveAddressSourceValue AddressSourceActual { get; }

        /// <summary>
        /// The parameters associated with the current router for the device.
        /// </summary>
        IReadOnlyList<IStdDriveParameterItem> RouterParamaters { get; }

        /// <summary>
        /// When this value is set to a Result with a Failure value, a router object will not
        /// be created.  Other things can disable a router from being created, but this is
        /// the most common case due to the identification of catalog numbers that do not
        /// have router properties.
        /// </summary>
        Result BlockRouterParameters { get; set; }

        /// <summary>
        /// When true, the lengths of Router parameters will not be compared (because, for instance,
        /// 2 node drives may flicker between "12 Stop" and "Stop" for value lengths).  Going to comm cards
        /// this is desirable.  Going device to device this will often cause false problems to show up like
        /// power cycled configuration issues in the compare dialog.
        /// </summary>
        bool CompareClassNotParameters { get; set; }
    }
}
