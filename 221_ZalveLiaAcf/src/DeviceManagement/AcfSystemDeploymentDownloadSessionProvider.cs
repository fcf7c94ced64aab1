using ZalveLia.Acf.Control.Iec61499;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf;

namespace ZalveLia.Acf.DeviceManagement
{
    public partial class AcfSystemDeploymentDownloadSessionProvider : AcfOnlineSession, IAcfSystemDeploymentDownloadSessionProvider
    {
    }
}
