/*
 * Combines left and right operands with power flow and declares no members of its own.
 */
namespace ZalveLia.Acf.Control.Imperative.Ld
{
	public interface IAcfBinary : IAcfLeftExpressionProvider, IAcfRightExpressionProvider, IAcfPowerFlowStatement
	{
	}
}
