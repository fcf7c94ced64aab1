/*
 * Exposes a plain collection of values; it declares no factory method and is not a service
 * provider element.
 */
namespace ZalveLia.Acf.Control
{
    public interface IAcfValueCollectionProvider : IAcfCollectionProvider, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfValue> Values { get; }

    }
}
