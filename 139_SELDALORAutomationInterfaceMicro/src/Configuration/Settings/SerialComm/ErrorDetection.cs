namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Detection error for each packet on serial port
    /// </summary>
    public enum ErrorDetection
    {
        /// <summary>
        /// Check Sum - additive binary number of all bytes between header and trailer
        /// </summary>
        BCC,

        /// <summary>
        /// CRC error detection
        /// </summary>
        CRC,

    }
}
