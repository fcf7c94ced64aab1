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
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Control.Imperative.Sfc;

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
