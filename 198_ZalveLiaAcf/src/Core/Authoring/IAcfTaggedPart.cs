/*
 * Lets a part refer to tags through a get-only IAcfTag collection.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfTaggedPart : IAcfNotifyChange, IAcfPart, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
    {
        IAcfCollection<IAcfTag> TagReferences
        {
            get;
        }
    }
}
