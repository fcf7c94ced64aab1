using ZalveLia.Acf.Control.Imperative.Sfc;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// A breakpoint set on an SFC element.
    /// </summary>
    public interface IAcfSfcBreakpoint : IAcfBreakpoint
    {
        IAcfSfcElement SfcElement { get; }
        AcfSfcBreakpointType BreakpointType { get; }
    }
}
