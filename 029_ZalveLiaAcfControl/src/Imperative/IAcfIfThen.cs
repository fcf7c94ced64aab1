/*
 * A conditional selection statement that exposes a read-only alternative for its true branch.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	public interface IAcfIfThen : IAcfSelectionStatement, IAcfConditional
	{
		IAcfSelectionAlternative TrueAlternative
		{
			get;
		}
	}
}
