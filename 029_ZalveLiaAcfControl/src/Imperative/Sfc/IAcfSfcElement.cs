using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// An element of a sequential function chart: a step, a transition, a jump or a macro call.
    /// </summary>
    public interface IAcfSfcElement : IAcfSymbolicElement, IAcfExpressionPart
    {

    }
}
