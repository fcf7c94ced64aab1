/*
 * An array data type: it is itself a data type with an initial value, takes its dimensions from
 * the inherited dimension provider, and names its element type in ElementDataType.
 */
using System.ComponentModel;

namespace ZalveLia.Acf.Control
{
    public interface IAcfArrayType : IAcfDataType, IAcfSymbolicElement, IAcfNamedPart, IAcfInitializedData, IAcfArrayDimensionCollectonProvider, IAcfServiceProviderElement, IAcfCollectionProvider, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfDataType ElementDataType { get; set; }
    }
}
