namespace TORLELIX.ModelInterface.Comms
{
    /// <summary>
    /// Describes user actions
    /// </summary>
    public enum UserAction
    {
        /// <summary>
        /// Idle tells a forced disconnect apart from one made while another action is running.
        /// </summary>
        Idle,//useful to distingguish the situation of forceDisconnecting in middle of ACTION_IN_PROGRESS, note the change of transactions collection is chosen by the latest
        /// <summary>
        /// Actions the user can start.
        /// </summary>
        Connect,
        Disconnect,
        Download,
        Upload,
        Verify,
        GenerateSignature
    }
}
