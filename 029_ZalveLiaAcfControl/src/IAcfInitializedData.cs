/*
 * A part with a settable initial value; data types, array types and direct variables inherit it,
 * so each carries an InitialValue.
 */
namespace ZalveLia.Acf.Control
{
    public interface IAcfInitializedData : IAcfServiceProviderElement, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, IAcfPart, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider
    {
        IAcfValue InitialValue { get; set; }
    }
}
