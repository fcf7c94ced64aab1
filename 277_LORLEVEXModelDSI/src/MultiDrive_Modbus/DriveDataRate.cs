namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    /// <summary>
    /// Represents a representation of the serial port MultiDrive data rate settings.
    /// </summary>
    public enum DriveDataRate : int
    {
        /// <summary>
        /// No value given by device; charade only.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Configured for limited to data rate of 1200.
        /// </summary>
        _1200 = 1,

        /// <summary>
        /// Configured for limited to data rate of 2400.
        /// </summary>
        _2400 = 2,

        /// <summary>
        /// Configured for limited to data rate of 4800.
        /// </summary>
        _4800 = 3,

        /// <summary>
        /// Configured for limited to data rate of 9600.
        /// </summary>
        _9600 = 4,

        /// <summary>
        /// Configured for limited to data rate of 19200.
        /// </summary>
        _19200 = 5,

        /// <summary>
        /// Configured for limited to data rate of 38400.
        /// </summary>
        _38400 = 6
    }
}
