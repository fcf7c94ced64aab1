namespace SELDALOR.AutomationInterface.Micro800.Types.Variable
{
    /// <summary>
    /// Defines Variable Directions
    /// </summary>
    public enum Directions
    {
        /// <summary>
        /// The values are explicit and not sequential, so a cast from a raw value other than 0, 6
        /// or 7 gives an unnamed Directions; keep these numbers fixed.
        /// </summary>
        Var = 0x00,
        VarInput = 0x06,
        VarOutput = 0x07,
    }
}
