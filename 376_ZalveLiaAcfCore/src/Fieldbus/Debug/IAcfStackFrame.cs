using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// A frame of the call stack of a stopped resource.
    /// </summary>
    public interface IAcfStackFrame : IAcfServiceProviderElement
    {
        IAcfPou Pou { get; }
        int Offset { get; }
        IAcfCollection<IAcfArgument> Arguments { get; }
    }
}
