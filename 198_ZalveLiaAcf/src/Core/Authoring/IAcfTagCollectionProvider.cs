/*
 * Exposes an element's tags as a get-only IAcfTag collection and declares CreateTag for new tags;
 * IAcfTaggedPart refers to tags with the same item type.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfTagCollectionProvider : IAcfServiceProviderElement, System.IServiceProvider, IAcfCollectionProvider, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfTag> Tags
        {
            get;
        }

        IAcfTag CreateTag();
    }
}
