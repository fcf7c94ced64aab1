using System.ComponentModel;

namespace ZalveLia.Acf
{
    public partial class AcfCollection<T>
    {
        /// <summary>
        /// The owner becomes the aggregator of the collection, and the owner's handlers hear the
        /// collection's property and list changes.
        /// </summary>
        protected virtual void PostInitializeCore(IAcfElement owner,
                                                  PropertyChangingEventHandler onPropertyChanging,
                                                  PropertyChangedEventHandler onPropertyChanged,
                                                  ListChangedEventHandler onListChanged)
        {
            lock (_sync)
            {
                SetAggregator(owner);
                foreach (T item in Items)
                    SubscribeToComponent(item);
            }
            _notifyChangeManager.PostInitialize(owner, onPropertyChanging, onPropertyChanged, onListChanged);
        }
    }
}
