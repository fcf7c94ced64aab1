namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    /// <summary>
    /// Represents a representation of how many drives are on MultiDrive.
    /// </summary>
    public enum DriveCount : int
    {
        /// <summary>
        /// No value given by device; charade only.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Just connected comm port is configured for MultiDrive.
        /// </summary>
        Drive_0,

        /// <summary>
        /// Connected port and secondary comm port are configured
        /// for MultiDrives.
        /// </summary>
        Drive_0_1,

        /// <summary>
        /// Connected port and the following secondary comm
        /// ports are configured for MultiDrives.
        /// </summary>
        Drive_0_2,

        /// <summary>
        /// Connected port and the following secondary comm
        /// ports are configured for MultiDrives.
        /// </summary>
        Drive_0_3,

        /// <summary>
        /// Connected port and the following secondary comm
        /// ports are configured for MultiDrives.
        /// </summary>
        Drive_0_4
    }
}
