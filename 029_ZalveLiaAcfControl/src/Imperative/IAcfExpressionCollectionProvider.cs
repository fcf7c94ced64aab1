/*
 * Exposes a read-only Statements collection that case alternatives, variable accesses and
 * statement containers all share.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	public interface IAcfExpressionCollectionProvider : ZalveLia.Acf.IAcfCollectionProvider
	{
		ZalveLia.Acf.IAcfCollection<IAcfExpression> Statements
		{
			get;
		}
	}
}
