using ZalveLia.Acf.Control;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// Starts downloads of resources.
    /// </summary>
    public interface IAcfDownloadSessionProvider : IAcfOnlineSession, IAcfDownloadTypeCollectionProvider
    {
        IAcfDownloadSession StartDownload(IAcfResource resource, bool isTransacted, bool save, bool start, int type);
        IAcfDownloadSession StartDownloadAsync(IAcfResource resource, bool isTransacted, bool save, bool start, int type);
    }
}
