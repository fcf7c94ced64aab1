namespace SELDALOR.AutomationInterface.Micro800.Types.Variable
{
    /// <summary>
    /// Defines Access Rights for variables or constants
    /// </summary>
    public enum AccessRights
    {
        /// <summary>
        /// Value Access Type reserved for feedback variables
        /// </summary>
        Read = 1,

        /// <summary>
        /// Value Access Type reserved for command variables
        /// </summary>
        Write = 2,

        /// <summary>
        /// Value Access Type reserved for User Variables
        /// </summary>
        ReadWrite = 3,
    }
}
