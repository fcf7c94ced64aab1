namespace Ccw.Simulator.Enum
{
    /// <summary>
    /// Stored as ushort, with 0xFF set apart from the sequential values 0 to 2.
    /// </summary>
    public enum ControllerSwitch : ushort
    {
        /// <summary>
        /// Indicates Program.
        /// </summary>
        Program,
            
        /// <summary>
        /// Indicates Run.
        /// </summary>
        Run,
            
        /// <summary>
        /// Indicates Remote.
        /// </summary>
        Remote,
            
        /// <summary>
        /// Indicates being undefined.
        /// </summary>
        Undefined = 0xFF
    }
}
