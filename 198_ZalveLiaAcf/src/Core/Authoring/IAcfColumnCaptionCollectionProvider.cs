/*
 * Gives access to an element's column captions through a get-only IAcfCaption collection, the same
 * item type the row caption provider exposes.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfColumnCaptionCollectionProvider : IAcfServiceProviderElement, System.IServiceProvider, IAcfCollectionProvider, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfCaption> ColumnssCaptions
        {
            get;
        }
    }
}
