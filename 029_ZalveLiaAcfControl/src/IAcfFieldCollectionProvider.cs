/*
 * Holds the fields of a structured type and creates new ones; IAcfPouInstanceType takes its fields
 * through it, and each field reports its position in Index.
 */
namespace ZalveLia.Acf.Control
{
    public interface IAcfFieldCollectionProvider : IAcfServiceProviderElement, IAcfCollectionProvider, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfField> Fields { get; }

        IAcfField CreateField();
    }
}
