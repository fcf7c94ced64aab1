namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Defines which flow control this serial port is using
    /// </summary>
    public enum ControlLine
    {
        /// <summary>
        /// None
        /// </summary>
        NoHandshake,

        /// <summary>
        /// Full Duplex
        /// </summary>
        FullDuplex,

        /// <summary>
        /// Half Duplex
        /// </summary>
        HalfDuplex,

        /// <summary>
        /// RS485
        /// </summary>
        Rs485
    }
}
