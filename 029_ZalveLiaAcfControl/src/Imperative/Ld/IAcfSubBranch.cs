using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Control.Imperative.Ld
{
    /// <summary>
    /// A sub-branch of a ladder branch, with its statements.
    /// </summary>
    public interface IAcfSubBranch : IAcfConditional, IAcfPowerFlowStatement, IAcfExpressionCollectionProvider
    {

    }
}
