namespace ixmeRex.StandardModbus
{
    /// <summary>
    /// Modify a float so it can accommodate the byte variations in enron36 and older devices
    /// </summary>
    public enum IXMSModbusModifier : byte
    {
        /// <summary>
        /// Values are explicit 0 to 3, so stored or sent numbers stay fixed.
        /// </summary>
        Direct = 0,
        Reverse = 1,
        PairSwap = 2,
        ReversePairSwap = 3
        
    }
}
