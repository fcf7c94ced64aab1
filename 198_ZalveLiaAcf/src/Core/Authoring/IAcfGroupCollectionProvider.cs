/*
 * Exposes an element's groups as a get-only IAcfGroup collection, and shares the part, factory and
 * service-provider interfaces of the other collection providers.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfGroupCollectionProvider : IAcfServiceProviderElement, System.IServiceProvider, IAcfCollectionProvider, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfGroup> Groups
        {
            get;
        }
    }
}
