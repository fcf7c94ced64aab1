using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Control.Imperative.Sfc;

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
