namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Enumerate the types of error categories
    /// </summary>
    public enum CCWBuildErrorType
    {
        /// <summary>
        /// Indicates it is an error status
        /// </summary>
        Error = 0,

        /// <summary>
        /// Indicates it is a warning message
        /// </summary>
        Warning,

        /// <summary>
        /// Indicates it is information message
        /// </summary>
        Message
    }
}
