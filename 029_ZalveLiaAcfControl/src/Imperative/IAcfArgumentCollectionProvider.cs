/*
 * Gives read-only access to an argument collection and carries the same non-CLS-compliant
 * attribute as IAcfArgument.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	[System.CLSCompliant(false)]
	public interface IAcfArgumentCollectionProvider : ZalveLia.Acf.IAcfCollectionProvider
	{
		ZalveLia.Acf.IAcfCollection<IAcfArgument> Arguments
		{
			get;
		}
	}
}
