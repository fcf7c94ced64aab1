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
    /// A session connected to a device, with its status.
    /// </summary>
    public interface IAcfOnlineSession : IAcfSession
    {
        event EventHandler StatusChange;
        DateTime LastStatusUpdateTime { get; }
        AcfOnlineStatus Status { get; }
        void ChangeCredentialPassword(IAcfConfiguration conf, System.Security.SecureString current, System.Security.SecureString required);
    }
}
