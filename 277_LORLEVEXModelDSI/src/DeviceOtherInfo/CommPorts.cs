namespace LORLEVEX.Model.DSI.DeviceOtherInfo
{
    /// <summary>
    /// Represents internal values of the definitions of the
    /// <see cref="IDsiPortSelect.Parameter"/>.
    /// </summary>
    /// <remarks>These do not depend on the catalog.</remarks>
    internal static class CommPorts
    {
        /// <summary>
        /// This value represents the port number used in the
        /// <see cref="IDsiDeviceOtherInfoClass.DriveSpeedReference"/>
        /// and <see cref="IDsiDeviceOtherInfoClass.DriveStartSource"/>
        /// to represent a configuration against the
        /// embedded's network comm interface. Also for the PF525 this ment the 
        /// EE port.
        /// </summary>
        public const byte SingleDsi = 1;
        
        /// <summary>
        /// This value represents the port number used in the
        /// <see cref="IDsiDeviceOtherInfoClass.DriveSpeedReference"/>
        /// and <see cref="IDsiDeviceOtherInfoClass.DriveStartSource"/>
        /// to represent a configuration area that is conditionally written
        /// against the EE port (see PF525 implementation).
        /// </summary>
        public const byte EENet = 0;

        /// <summary>
        /// This value represents the port number used in the
        /// <see cref="IDsiDeviceOtherInfoClass.DriveSpeedReference"/>
        /// and <see cref="IDsiDeviceOtherInfoClass.DriveStartSource"/>
        /// to represent a configuration against the
        /// HS DSI network.
        /// </summary>
        public const byte SingleHsdsi = 2;

        /// <summary>
        /// This value represents the port number used in the
        /// RS-485 serial MultiDrive which can be both master/slave.
        /// </summary>
        public const byte MultiDriveComm = 5;
    }
}
