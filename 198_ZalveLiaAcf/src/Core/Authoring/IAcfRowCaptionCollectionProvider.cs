/*
 * Exposes an element's row captions as a get-only IAcfCaption collection, the counterpart of the
 * column caption provider's ColumnssCaptions.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfRowCaptionCollectionProvider : IAcfServiceProviderElement, System.IServiceProvider, IAcfCollectionProvider, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfCaption> RowsCaptions
        {
            get;
        }
    }
}
