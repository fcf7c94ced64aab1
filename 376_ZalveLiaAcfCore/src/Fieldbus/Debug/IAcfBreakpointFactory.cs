using ZalveLia.Acf;
using ZalveLia.Acf.DeviceManagement;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// A language container that creates breakpoints at text locations.
    /// </summary>
    public interface IAcfBreakpointFactory : IAcfPart
    {
        IAcfBreakpoint CreateBreakpoint(IAcfLocation location);
        IAcfBreakpoint CreateBreakpoint(IAcfLocation location, IAcfServiceProviderElement context);
    }
}
