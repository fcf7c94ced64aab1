namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Model
{
    /// <summary>
    /// Type of access on LCD Display
    /// </summary>
    public enum LcdDisplayValues
    {
        /// <summary>
        /// No access
        /// </summary>
        None = 0,

        /// <summary>
        /// Read/Write access
        /// </summary>
        ReadWrite = 4,

        /// <summary>
        /// ReadOnly access
        /// </summary>
        ReadOnly = 12
    }
}
