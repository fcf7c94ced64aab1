/*
 * A selection statement with a condition and a read-only collection of case alternatives.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	using ZalveLia.Acf;

	public interface IAcfCase : IAcfSelectionStatement, IAcfConditional
	{
		IAcfCollection<IAcfCaseAlternative> Alternatives
		{
			get;
		}
	}
}
