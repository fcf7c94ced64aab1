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
    /// A session that watches the lock state of the variables of a resource.
    /// </summary>
    public interface IAcfLockMonitoringSession : IAcfOnlineSession
    {

    }
}
