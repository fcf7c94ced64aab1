using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Control.Imperative.Ld
{
    /// <summary>
    /// A ladder branch: parallel sub-branches.
    /// </summary>
    public interface IAcfBranch : IAcfConditional, IAcfPowerFlowStatement, IAcfSubBranchCollectionProvider
    {

    }
}
