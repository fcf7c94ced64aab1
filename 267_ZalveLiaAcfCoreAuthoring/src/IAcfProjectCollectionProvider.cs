/*
 * Gives any element that can own projects a typed collection of them.
 */
using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfProjectCollectionProvider : IAcfServiceProviderElement, IAcfCollectionProvider, IAcfElement, IAcfPartFactory, IAcfFactory
    {
        IAcfCollection<IAcfProject> Projects { get; }
    }
}
