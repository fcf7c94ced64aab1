using ZalveLia.Acf;
using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Fieldbus.Aam.Monitor
{
    /// <summary>
    /// Starts and stops the lock monitoring of resources.
    /// </summary>
    public interface IAcfLockMonitoringSessionProvider : IAcfPart
    {
        IAcfLockMonitoringSession StartMonitoring(IAcfResource resource, uint updateRate, string context);
        void StopMonitoring(IAcfLockMonitoringSession monitoringSession);
    }
}
