namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Defines the role of this Modbus instance
    /// </summary>
    public enum ModbusRole : byte
    {
        /// <summary>
        /// Sepcifies Modbus Instance to be a Master
        /// </summary>
        ModbusMaster = 0,

        /// <summary>
        /// Sepcifies Modbus Instance to be a Slave.
        /// </summary>
        ModbusSlave = 1,

        /// <summary>
        /// Specifies, the user can choose between Master/Slave.
        /// </summary>
        AutoMode = 2,
    }
}
