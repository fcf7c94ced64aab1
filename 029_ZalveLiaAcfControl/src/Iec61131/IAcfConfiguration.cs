using ZalveLia.Acf;
using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// A configuration: the controller with its resources.
    /// </summary>
    public interface IAcfConfiguration : IAcfScope, IAcfSymbolicElement, IAcfResourceCollectionProvider
    {
        IAcfCollection<IAcfResource> Resources { get; }
        bool IsResourcesInitialized();
    }
}
