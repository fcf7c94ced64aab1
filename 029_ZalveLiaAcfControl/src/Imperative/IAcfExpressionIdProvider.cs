/*
 * An element that exposes a read-only expression identifier.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	public interface IAcfExpressionIdProvider : ZalveLia.Acf.IAcfElement
	{
		ZalveLia.Acf.IAcfId ExpressionId
		{
			get;
		}
	}
}
