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
        // The members below are used by the editor's view models (113). No file gives their bytes:
        // the input kinds (1 to 3) sit in the low bits and the test outputs A, B and C (0x10, 0x20,
        // 0x30) in the high nibble, so the masks are taken from that layout, and the two mute lamp
        // types take free values that none of the test output masks matches.
        /// <summary>
        /// Bits of the plain input kinds (NC, NO, single wire).
        /// </summary>
        InputMask = 0x03,
        /// <summary>
        /// The remaining low bits, for pulsed input kinds.
        /// </summary>
        PulsedInputMask = 0x0C,
        /// <summary>
        /// Test output A.
        /// </summary>
        Output1Mask = TestOutputA,
        /// <summary>
        /// Test output B.
        /// </summary>
        Output2Mask = TestOutputB,
        /// <summary>
        /// Test output C.
        /// </summary>
        OututMask = TestOutputC,
        /// <summary>
        /// Mute lamp on a regular output.
        /// </summary>
        Mute_Lamp_Regular_Output = 0x80,
        /// <summary>
        /// Mute lamp on an external output.
        /// </summary>
        Mute_Lamp_External_Output = 0xC0,
    }

}
