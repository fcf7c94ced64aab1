namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// How an element takes part in online sessions.
    /// </summary>
    public enum AcfOnlineBehavior
    {
        Default,
        Inherit,
        Auto,
        Always,
        Design,
        DebugOnly,
        SimulateOnly,
        ReadOnly,
        StandardOnline,
        CanWriteOnline,
        CanRevisionOnline,
        HavingDescription,
        LaunchOnConfigurationStart,
        LaunchOnRequest,
        Standby,
        ColdRestart,
    }
}
