using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// A language container that creates breakpoints on SFC elements.
    /// </summary>
    public interface IAcfSfcBreakpointFactory : IAcfPart
    {
        IAcfSfcBreakpoint CreateBreakpoint(IAcfSfcElement sfcElement, AcfSfcBreakpointType type);
        IAcfSfcBreakpoint CreateBreakpoint(IAcfSfcElement sfcElement, AcfSfcBreakpointType type, IAcfServiceProviderElement context);
    }
}
