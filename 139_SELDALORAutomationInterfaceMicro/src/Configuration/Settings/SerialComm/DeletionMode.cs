namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Defines what does the backspace do 
    /// </summary>
    public enum DeletionMode : byte
    {
        /// <summary>
        /// the backspace will be processed as a character; 
        /// </summary>
        IGNORE = 0,

        /// <summary>
        /// Control Reset Terminal mode; 
        /// </summary>
        CRT,

        /// <summary>
        /// Printer mode
        /// </summary>
        PRINTER
    }
}
