namespace ZalveLia.Acf.Fieldbus.Monitor
{
    /// <summary>
    /// A monitoring session of a set of variables.
    /// </summary>
    public interface IAcfMonitoringSession : IAcfMonitoringSubscriptionCollectionProvider
    {
        bool IsActive { get; }
        bool IsLockAndPVEnabled { get; }
    }
}
