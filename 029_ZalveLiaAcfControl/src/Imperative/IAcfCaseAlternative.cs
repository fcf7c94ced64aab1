/*
 * One case branch, which holds its selector collection next to the Statements collection it
 * inherits.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	using ZalveLia.Acf;

	public interface IAcfCaseAlternative : IAcfSelectionAlternative, IAcfExpressionCollectionProvider
	{
		IAcfCollection<IAcfCaseSelector> Cases
		{
			get;
		}
	}
}
