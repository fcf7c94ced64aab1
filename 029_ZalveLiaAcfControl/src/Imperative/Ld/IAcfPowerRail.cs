/*
 * A conditional power-flow element that returns a list of the rungs connected to it.
 */
namespace ZalveLia.Acf.Control.Imperative.Ld
{
	using System.Collections.Generic;

	public interface IAcfPowerRail : IAcfConditional, IAcfPowerFlowStatement
	{
		System.Collections.Generic.IList<IAcfRung> GetConnectedRungs();
	}
}
