using System.ComponentModel;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf
{
    /// <summary>
    /// Allows an object to be notified by any changes on it or on its collections.
    /// </summary>
    public interface IAcfNotifyChange : IAcfPart, INotifyPropertyChanging, INotifyPropertyChanged
    {
        event ListChangedEventHandler ListChanged;
        /// <summary>
        /// Called after construction to attach the owning element and the three handlers for
        /// property and list changes.
        /// </summary>
        void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged);
    }
}
