namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Enumeration indicating a hint on what has changed in the controller state 
    /// </summary>
    public enum ControllerStateChangeHint
    {
        /// <summary>
        /// Indicating there is no change on the controller state
        /// </summary>
        NoChange = 0,

        /// <summary>
        /// Indiciating the controller mode has changed
        /// </summary>
        ModeChanged = 1,

        /// <summary>
        /// Indicating the controller protection state has changed
        /// </summary>
        ProtectionChanged = 2,

        /// <summary>
        /// Indicating both the controller mode and controller protection have changed
        /// </summary>
        ModeAndProtectionChanged = 3,

        /// <summary>
        /// Indicating the user action has changed
        /// Currently User action indicates if the controller connection is lost vs. not lost
        /// </summary>
        UserActionChanged = 4
    }
}
