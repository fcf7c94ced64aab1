using ZalveLia.Acf;

namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// A label that jumps go to.
    /// </summary>
    public interface IAcfLabel : IAcfExpression, IAcfSymbolicElement
    {

    }
}
