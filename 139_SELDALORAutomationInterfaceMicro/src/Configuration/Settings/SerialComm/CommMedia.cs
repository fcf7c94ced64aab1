namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Defines the media of the serial comm port.
    /// </summary>
    public enum CommMedia
    {
        /// <summary>
        /// The numbers are explicit and skip 3 and 4, so a value read back as 3 or 4 has no name
        /// here; keep them as they are rather than renumbering.
        /// </summary>
        Rs232_3_Wire = 1,
        Rs232_Rts_Cts = 2,
        Rs485_3_Wire = 5
    }
}
