/*
 * An expression with a settable Left operand; IAcfBinary pairs it with the Right provider.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	using ZalveLia;

	public interface IAcfLeftExpressionProvider : IAcfExpression
	{
		IAcfExpression Left
		{
			get;
			set;
		}
	}
}
