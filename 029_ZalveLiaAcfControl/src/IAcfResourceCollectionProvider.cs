/*
 * Holds the resources in a collection and creates new ones through CreateResource; like the direct
 * variable provider, it is not a service provider element.
 */
namespace ZalveLia.Acf.Control
{
    public interface IAcfResourceCollectionProvider : IAcfCollectionProvider, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfResource> Resources { get; }

        IAcfResource CreateResource();
    }
}
