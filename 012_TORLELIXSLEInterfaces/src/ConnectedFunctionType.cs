namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Function Block connection types
    /// </summary>
    public enum ConnectedFunctionType : byte
    {
        /// <summary>
        /// Pin not connected (its instance is ConstDefines.NonConnectionFlag). No file gives its
        /// byte; 0, the enum's default, is taken.
        /// </summary>
        NoSource = 0,
        /// <summary>
        /// Connections to a terminal, a mute-off or an EDM feedback signal (027's safety file
        /// reader); no file gives their bytes, the free values 1 to 3 are chosen.
        /// </summary>
        Input = 1,
        MuteOff = 2,
        EDMFeedback = 3,
        /// <summary>
        /// SMF function Block
        /// </summary>
        SMF = 10,
        /// <summary>
        /// LLA - Logic Lane A
        /// </summary>
        LLA = 11,
        /// <summary>
        /// LLA PassThorugh
        /// </summary>
        LLAPassThrough = 12,
        /// <summary>
        /// LLB - Logic Lane B
        /// </summary>
        LLB = 13,
    }
}
