/*
 * Gives a collection of array dimensions and a factory for new ones. IAcfArrayType inherits it, so
 * an array type carries its dimensions this way.
 */
namespace ZalveLia.Acf.Control
{
    public interface IAcfArrayDimensionCollectonProvider : IAcfServiceProviderElement, IAcfCollectionProvider, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfArrayDimension> ArrayDimensions { get; }

        IAcfArrayDimension CreateArrayDimension();
    }
}
