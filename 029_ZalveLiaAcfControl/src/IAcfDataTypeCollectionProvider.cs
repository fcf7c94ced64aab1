/*
 * Holds a collection of data types, with one factory method per kind: elementary, array, string,
 * structure, enumeration and POU instance types. Each method returns the specific interface, so
 * kind-specific members such as an array's ElementDataType or a string's Length can be set.
 */
namespace ZalveLia.Acf.Control
{
    public interface IAcfDataTypeCollectionProvider : IAcfServiceProviderElement, IAcfCollectionProvider, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfDataType> DataTypes { get; }

        IAcfElementaryType CreateElementaryType();

        IAcfArrayType CreateArrayType();

        IAcfStringType CreateStringType();

        IAcfStructureType CreateStructureType();

        IAcfEnumType CreateEnumType();

        IAcfPouInstanceType CreatePouInstanceType();
    }
}
