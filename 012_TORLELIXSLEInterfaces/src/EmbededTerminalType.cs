namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Safety Device Terminal Types.
    /// </summary>
    public enum EmbededTerminalType : byte
    {
        /// <summary>
        /// NotConfigured
        /// </summary>
        NotConfigured = 0x00,
        /// <summary>
        /// InputNC
        /// </summary>
        InputNC = 0x01,
        /// <summary>
        /// InputNO
        /// </summary>
        InputNO = 0x02,
        /// <summary>
        /// InputSingleWire
        /// </summary>
        InputSingleWire = 0x03,
        /// <summary>
        /// TestOutputA
        /// </summary>
        TestOutputA = 0x10,
        /// <summary>
        /// TestOutputB
        /// </summary>
        TestOutputB = 0x20,
        /// <summary>
        /// TestOutputC
        /// </summary>
        TestOutputC = 0x30,
        /// <summary>
        /// SingleWireSafetyOutput
        /// </summary>
        SingleWireSafetyOutput = 0x40,
        /// <summary>
        /// OSSDWithTestpulse
        /// </summary>
        OSSDWithTestpulse = 0x50,
        /// <summary>
        /// OSSDWithoutTestPulse
        /// </summary>
        OSSDWithoutTestPulse = 0x70,
    }

}
