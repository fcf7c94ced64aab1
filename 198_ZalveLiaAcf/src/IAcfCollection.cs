using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace ZalveLia.Acf
{
    /// <summary>
    /// Provides access to notifying information about collection.
    /// </summary>
    public interface IAcfCollection : INotifyCollectionChanged, IAcfNotifyChange
    {
        IAcfPart Aggregator { get; }
        /// <summary>
        /// Lets code that lacks the generic argument learn what type of items the collection holds.
        /// </summary>
        Type ItemsType { get; }
        string ItemsDescription { get; }
        IBindingList BindingList { get; }
    }
}
