namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    ///
    /// Represents the state of the auto refresh subsystem - note that it's always started, but might be turned off in preferences.
    /// Starting is the intermediate state between these two.
    /// 
    public enum AutoRefresherState
    {
        /// <summary>
        /// Values are explicit; Starting is numbered after Running even though it comes between
        /// Stopped and Running.
        /// </summary>
        Stopped     = 0,    // Refresher is fully stopped.
        Running     = 1,
        Starting    = 2
    }
}
