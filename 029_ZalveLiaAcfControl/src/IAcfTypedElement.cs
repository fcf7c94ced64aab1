/*
 * An element that carries a settable data type, as fields, direct variables and elementary values
 * do.
 */
namespace ZalveLia.Acf.Control
{
    public interface IAcfTypedElement : IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, IAcfPart, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider
    {
        IAcfDataType DataType { get; set; }
    }
}
