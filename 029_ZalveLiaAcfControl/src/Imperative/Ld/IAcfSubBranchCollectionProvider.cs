/*
 * Exposes a read-only collection of sub-branches.
 */
namespace ZalveLia.Acf.Control.Imperative.Ld
{
	public interface IAcfSubBranchCollectionProvider : ZalveLia.Acf.IAcfCollectionProvider
	{
		ZalveLia.Acf.IAcfCollection<IAcfSubBranch> SubBranches
		{
			get;
		}
	}
}
