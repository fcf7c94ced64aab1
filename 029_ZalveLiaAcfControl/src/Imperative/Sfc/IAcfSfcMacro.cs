using ZalveLia.Acf;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// An SFC macro: a named chart that macro calls expand.
    /// </summary>
    public interface IAcfSfcMacro : IAcfSymbolicElement, IAcfSfcStatementCollectionProvider
    {

    }
}
