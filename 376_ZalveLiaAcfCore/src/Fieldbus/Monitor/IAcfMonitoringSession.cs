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
    /// A monitoring session of a set of variables.
    /// </summary>
    public interface IAcfMonitoringSession : IAcfMonitoringSubscriptionCollectionProvider
    {
        bool IsActive { get; }
        bool IsLockAndPVEnabled { get; }
    }
}
