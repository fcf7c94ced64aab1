/*
 * An expression with a settable Condition, which is itself an expression; IAcfCase, IAcfIfThen and
 * IAcfPowerRail build on it.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	public interface IAcfConditional : IAcfExpression
	{
		IAcfExpression Condition
		{
			get;
			set;
		}
	}
}
