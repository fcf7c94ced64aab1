/*
 * An expression with a settable Right operand, used by arguments and by binary ladder elements.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	public interface IAcfRightExpressionProvider : IAcfExpression
	{
		IAcfExpression Right
		{
			get;
			set;
		}
	}
}
