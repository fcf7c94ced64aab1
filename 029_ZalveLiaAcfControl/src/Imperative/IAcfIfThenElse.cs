/*
 * Adds a read-only false branch to if-then. It has no access modifier, so the interface is
 * internal, unlike its siblings.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	using ZalveLia.Acf.Core.Authoring;

	interface IAcfIfThenElse : IAcfIfThen
	{
		IAcfSelectionAlternative FalseAlternative
		{
			get;
		}
	}
}
