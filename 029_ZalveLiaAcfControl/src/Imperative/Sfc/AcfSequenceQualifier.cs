/*
 * Names selection and simultaneous divergence and convergence, numbered implicitly from 0 to 3.
 */
namespace ZalveLia.Acf.Control.Imperative.Sfc
{
	public enum AcfSequenceQualifier : int
	{
		SelectionDivergence,
		SelectionConvergence,
		SimultaneousDivergence,
		SimultaneousConvergence
	}
}
