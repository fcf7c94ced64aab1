namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Defines the drivers a serial port can use
    /// </summary>
    public enum SerialCommDriver
    {
        /// <summary>
        /// DF1 driver, the serial port will major in DF1 protocol.
        /// </summary>
        DF1 = 0xA2,

        /// <summary>
        /// ASCII driver, the serial port will major in ASCII data.
        /// </summary>
        ASCII = 0xA3,

        /// <summary>
        /// ModBus driver, the serial will act as modbus master/slave/auto base on the Modbus role
        /// </summary>
        MODUBUS_RTU = 0x46,

        /// <summary>
        /// ShutDown driver, the serial port will not be active.
        /// </summary>
        ShutDown = 0x00,
    }
}
