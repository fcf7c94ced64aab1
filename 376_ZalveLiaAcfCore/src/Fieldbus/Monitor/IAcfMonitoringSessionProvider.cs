using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Fieldbus.Monitor
{
    /// <summary>
    /// Starts and stops monitoring sessions.
    /// </summary>
    public interface IAcfMonitoringSessionProvider : IAcfOnlineSession
    {
        IAcfMonitoringSession StartMonitoring(ICollection<IAcfVariable> variables, uint updateRate, string context, bool physicalValueEnabled, bool lockValueEnabled);
        IAcfMonitoringSession StartMonitoring(ICollection<IAcfVariableAccess> variables, uint updateRate, string context, bool physicalValueEnabled, bool lockValueEnabled);
        void StopMonitoring(IAcfMonitoringSession monitoringSession);
    }
}
