namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Defines the number of data bits this serial port is using
    /// </summary>
    public enum DataBits
    {
        /// <summary>
        /// Each value equals its bit count, so casting to int gives 7 or 8 directly.
        /// </summary>
        _7Bit = 7,
        _8Bit = 8
    }
}
