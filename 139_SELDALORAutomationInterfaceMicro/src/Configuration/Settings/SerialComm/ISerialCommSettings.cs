namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Encapsulates the details of a serial communication port
    /// </summary>
    public interface ISerialCommSettings
    {
        /// <summary>
        /// Getsthe serial port's communication driver.
        /// </summary>
        SerialCommDriver Driver { get; }
        /// <summary>
        /// Gets or sets the serial port's BaudRate
        /// </summary>
        BaudRate BaudRate { get; set; }

        /// <summary>
        /// Gets or sets the serial port's Parity
        /// </summary>
        Parity Parity { get; set; }

    }
}
