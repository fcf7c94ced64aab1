namespace ZalveLia.Acf.Fieldbus.Monitor
{
    /// <summary>
    /// The state of an online session or of a monitored value.
    /// </summary>
    public enum AcfOnlineStatus
    {
        Undefined,
        Unknown,
        NONE,
        Offline,
        Online,
        NotConnected,
        Connecting,
        Connected,
        ConnectionFailed,
        Disconnecting,
        Disconnected,
        Active,
        Running,
        Started,
        Paused,
        Stopped,
        BreakDebug,
        DebugNextException,
        Executable,
        Normal,
        NotWorking,
        Error,
        Errored,
        Failed,
        INVALID_ITEM_ID,
        OnlineStatusActive,
        OnlineStatusOffline,
    }
}
