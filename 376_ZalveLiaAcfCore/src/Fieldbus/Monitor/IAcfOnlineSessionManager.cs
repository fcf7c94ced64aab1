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
