/*
 * Offers a read-only variable collection along with methods that return a new variable and a new
 * access path; the collection property has no setter.
 */
namespace ZalveLia.Acf.Control
{
	public interface IAcfVariableCollectionProvider : IAcfServiceProviderElement, IAcfCollectionProvider
	{
		IAcfCollection<IAcfVariable> Variables
		{
			get;
		}

		IAcfVariable CreateVariable();

		IAcfAccessPath CreateAccessPath();
	}
}
