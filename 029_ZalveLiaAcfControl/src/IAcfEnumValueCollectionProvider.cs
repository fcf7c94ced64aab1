/*
 * Exposes the values of an enumeration as a collection; unlike the field or defined word
 * providers, it declares no factory method.
 */
namespace ZalveLia.Acf.Control
{
    public interface IAcfEnumValueCollectionProvider : IAcfServiceProviderElement, IAcfCollectionProvider, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfEnumValue> Values { get; }
    }
}
