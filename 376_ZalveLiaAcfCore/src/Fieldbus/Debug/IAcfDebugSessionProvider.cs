using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// Starts debug sessions.
    /// </summary>
    public interface IAcfDebugSessionProvider : IAcfOnlineSession
    {
        IAcfDebugSession StartDebug(IAcfResource resource);
        IAcfDebugSession StartDebugAsync(IAcfResource resource);
        int OnBeforeDebugLaunch(IAcfLibrary library);
    }
}
