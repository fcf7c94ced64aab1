using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The online session manager that the shell offers as a service.
    /// </summary>
    public interface IAcfMainOnlineSessionManager : IAcfOnlineSessionManager
    {

    }
}
