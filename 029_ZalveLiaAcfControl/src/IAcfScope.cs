using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// An element that declares variables: a POU, a resource or a configuration.
    /// </summary>
    public interface IAcfScope : IAcfVariableCollectionProvider
    {
        IAcfCollection<IAcfGroup> Groups { get; }
    }
}
