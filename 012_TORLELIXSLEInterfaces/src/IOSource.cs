namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Represents a device terminal source
    /// </summary>
    public enum IOSource
    {
        /// <summary>
        /// Embedded Terminal
        /// </summary>
        Embedded,
        /// <summary>
        /// Plugin Terminal one
        /// </summary>
        Plugin_1,
        /// <summary>
        /// Plugin Terminal two
        /// </summary>
        Plugin_2,
        /// <summary>
        /// Modbus
        /// </summary>
        Modbus,
        /// <summary>
        /// SMF Srtatus
        /// </summary>
        SMFStatus,
        /// <summary>
        /// SOF Status
        /// </summary>
        SOFStatus,
    }
}
