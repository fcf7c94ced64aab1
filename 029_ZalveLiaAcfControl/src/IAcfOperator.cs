using ZalveLia.Acf;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// An operator of the expressions (NOT, AND, +...).
    /// </summary>
    public interface IAcfOperator : IAcfSymbolicElement
    {

    }
}
