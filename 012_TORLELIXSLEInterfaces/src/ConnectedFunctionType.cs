namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Function Block connection types
    /// </summary>
    public enum ConnectedFunctionType : byte
    {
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
