/*
 * An IAcfSfcElement that provides language containers and a read-only action control.
 */
namespace ZalveLia.Acf.Control.Imperative.Sfc
{
	using ZalveLia;

	using ZalveLia.Acf.Core.Authoring;

	public interface IAcfAction : IAcfSfcElement, IAcfLanguageContainerCollectionProvider
	{
		IAcfActionControl Control
		{
			get;
		}
	}
}
