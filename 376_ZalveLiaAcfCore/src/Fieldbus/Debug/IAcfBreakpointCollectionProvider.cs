using ZalveLia.Acf;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// The breakpoints of a debug session.
    /// </summary>
    public interface IAcfBreakpointCollectionProvider : IAcfServiceProviderElement
    {
        IAcfCollection<IAcfBreakpoint> Breakpoints { get; }
    }
}
