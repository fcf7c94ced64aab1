using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The AcfResourceOnlineSessionProvider provides services to connect to a runtime resource for monitoring purposes
    /// </summary>
    public partial class AcfResourceOnlineSessionProvider : AcfDebugSessionProvider, IAcfResourceOnlineSessionProvider
    {
    }
}
