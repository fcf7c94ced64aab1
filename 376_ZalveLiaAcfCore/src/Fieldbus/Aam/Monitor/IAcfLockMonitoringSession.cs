using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.Fieldbus.Aam.Monitor
{
    /// <summary>
    /// A session that watches the lock state of the variables of a resource.
    /// </summary>
    public interface IAcfLockMonitoringSession : IAcfOnlineSession
    {

    }
}
