using ZalveLia.Acf;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// An operator of the expressions (NOT, AND, +...): a program unit of kind Operator, cloned by
    /// the block selector (096) to change its number of inputs.
    /// </summary>
    public interface IAcfOperator : IAcfSymbolicElement, IAcfPou, System.ICloneable
    {

    }
}
