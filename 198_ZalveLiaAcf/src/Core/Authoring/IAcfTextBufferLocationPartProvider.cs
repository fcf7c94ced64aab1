/*
 * Lets an element expose its text buffer location part through one read-only property.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfTextBufferLocationPartProvider :
        IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, IAcfPart, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider
    {
        IAcfTextBufferLocationPart TextBufferLocation { get; }
    }
}
