using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.Fieldbus.Monitor
{
    /// <summary>
    /// Connects to devices and starts every kind of online session.
    /// </summary>
    public interface IAcfOnlineSessionManager : IAcfMonitoringSessionProvider, IAcfDownloadSessionProvider, IAcfDebugSessionProvider, IAcfUploadSessionProvider
    {
        IAcfOnlineSession Connect(IAcfDeviceNode node);
        IAcfNetwork Create(IAcfNetworkInfo networkInfo);
        IAcfDeviceNode Create(IAcfConnectionInfo connectInfo);
        bool IsDownloading { get; }
        IAcfCollection<IAcfNetwork> Networks { get; }
        IAcfNetwork CreateNetwork();
        System.Collections.IList ConvertTargetToDocumentLocation(IAcfPou context);
    }
}
