/*
 * An expression with a settable EN expression and a read-only ENO expression.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	public interface IAcfPowerFlowStatement : IAcfExpression
	{
		IAcfExpression EN
		{
			get;
			set;
		}

		IAcfExpression ENO
		{
			get;
		}
	}
}
