/*
 * Exposes an element's libraries as a get-only IAcfLibrary collection; unlike the sibling
 * collection providers, it does not inherit IServiceProvider or IAcfServiceProviderElement.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfLibraryCollectionProvider : IAcfCollectionProvider, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfLibrary> Libraries
        {
            get;
        }
    }
}
