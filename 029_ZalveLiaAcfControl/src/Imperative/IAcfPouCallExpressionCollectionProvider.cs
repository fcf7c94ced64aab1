/*
 * A service-providing element that exposes a read-only collection of calls, marked
 * non-CLS-compliant like IAcfPouCall.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	[System.CLSCompliant(false)]
	public interface IAcfPouCallExpressionCollectionProvider : ZalveLia.Acf.IAcfServiceProviderElement, ZalveLia.Acf.IAcfCollectionProvider
	{
		ZalveLia.Acf.IAcfCollection<IAcfPouCall> Calls
		{
			get;
		}
	}
}
