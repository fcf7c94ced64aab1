using System;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.DeviceManagement;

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
