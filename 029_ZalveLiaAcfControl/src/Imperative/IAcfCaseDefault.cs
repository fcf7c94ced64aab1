/*
 * Adds a settable Default alternative to a case, whereas the Alternatives collection stays
 * read-only.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	public interface IAcfCaseDefault : IAcfCase
	{
		IAcfSelectionAlternative Default
		{
			get;
			set;
		}
	}
}
