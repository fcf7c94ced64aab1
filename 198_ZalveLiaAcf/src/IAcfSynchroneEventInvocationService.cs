using System;
using ZalveLia.Acf.Core.Authoring;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace ZalveLia.Acf
{
    /// <summary>
    /// Provides a service to call event handlers on the main thread. It is used to provide 
    /// change notification on synchrone way 
    /// (i.e. for a action which doesn't support events in other thread than main thread) 
    /// while change notification is done in asynchrone way with any other thread.
    /// </summary>
    [Guid("ee6d5817-d041-49a3-b80d-40542f156dbc")]
    public interface IAcfSynchroneEventInvocationService : IAcfService, IAcfPart
    {
        /// <summary>
        /// Handler, sender and args are passed separately so the service can raise the event on the
        /// main thread for actions that cannot receive events on another thread.
        /// </summary>
        void InvokePropertyChangedEvent(PropertyChangedEventHandler handler, INotifyPropertyChanged sender, PropertyChangedEventArgs args);
        void InvokeListChangedEvent(ListChangedEventHandler handler, IBindingList sender, ListChangedEventArgs args);
        void InvokeCollectionChangedEvent(NotifyCollectionChangedEventHandler handler, INotifyCollectionChanged sender, NotifyCollectionChangedEventArgs args);
    }
}
