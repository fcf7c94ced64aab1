using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// The breakpoints of a project, SFC elements included.
    /// </summary>
    public interface IAcfSfcBreakpointManager : IAcfBreakpointManager
    {
        IAcfSfcBreakpoint Add(IAcfSfcElement sfcElement, AcfSfcBreakpointType type, string name);
        IAcfSfcBreakpoint Add(IAcfSfcElement sfcElement, AcfSfcBreakpointType type, string name, IAcfServiceProviderElement context);
        bool Contains(IAcfSfcElement sfcElement);
    }
}
