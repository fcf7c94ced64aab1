using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// Starts the downloads of a system deployment.
    /// </summary>
    public interface IAcfSystemDeploymentDownloadSessionProvider : IAcfOnlineSession
    {

    }
}
