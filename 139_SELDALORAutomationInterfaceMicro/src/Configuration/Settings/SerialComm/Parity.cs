namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Defines the pairty of this serial port
    /// </summary>
    public enum Parity
    {
        /// <summary>
        /// These rely on implicit numbering from zero: None is 0, Odd is 1 and Even is 2, so
        /// inserting a member would shift the later values.
        /// </summary>
        None,
        Odd,
        Even
    }
}
