/*
 * Exposes an element's dependencies as a get-only IAcfDependency collection, and inherits the part
 * and factory interfaces and IServiceProvider for service lookup.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfDependencyCollectionProvider : IAcfServiceProviderElement, System.IServiceProvider, IAcfCollectionProvider, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfDependency> Dependencies
        {
            get;
        }
    }
}
