namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Defines the number of stop bits on this serial port
    /// </summary>
    public enum StopBits
    {
        /// <summary>
        /// Each value equals its stop bit count, so casting to int gives 1 or 2, and
        /// default(StopBits) is 0, which matches no member.
        /// </summary>
        OneStopBit = 1,
        TwoStopBit = 2
    }
}
