using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;

namespace TorvaZa.Client.Services.Query
{
   /// <summary>
   /// IObservableCollection - an observable collection of NotifyPropertyChanged and NotifyCollectionChanged objects (<T>)
   /// </summary>
   /// <typeparam name="T">a type of NotifyPropertyChanged and NotifyCollectionChanged  objects</typeparam>
   public interface IObservableCollection<T>: IList<T>, INotifyPropertyChanged, INotifyCollectionChanged
   {
      /// <summary>
      /// Flags that let a caller turn off add, remove and property notifications, for example
      /// around a large AddRange.
      /// </summary>
      bool SuspendAddRemoveNotifications{ get; set; }
      bool SuspendPropertyNotifications{ get; set; }
      /// <summary>
      /// Adds several items in one call; whether it raises one notification or many is left to the
      /// implementation.
      /// </summary>
      void AddRange(IEnumerable<T> items);
   }
}
