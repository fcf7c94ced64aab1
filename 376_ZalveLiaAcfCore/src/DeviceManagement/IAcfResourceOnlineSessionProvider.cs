using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The online sessions of one resource.
    /// </summary>
    public interface IAcfResourceOnlineSessionProvider : IAcfDebugSessionProvider
    {

    }
}
