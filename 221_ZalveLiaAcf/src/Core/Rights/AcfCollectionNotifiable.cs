using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Core;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Features argument that relies on a specific
    /// <see cref="IAcfCollection"/>.
    /// </summary>
    public interface IAcfCollectionFeatureArgs : IAcfElementListFeatureArg
    {
        /// <summary>
        /// Gets the collection.
        /// </summary>
        IAcfCollection Collection { get; }
    }

    /// <summary>
    /// Notifiable, typed collection. Provide typed notification of collection
    /// changes.
    /// </summary>
    /// <typeparam name="T">
    /// Type of element in collection. 
    /// </typeparam>
    public interface IAcfCollectionNotifiable<T>
        : ICollection<T>, INotifyCollectionChanged, System.Collections.ICollection
    {
        /// <summary>
        /// Gets the id of an element for the specific index.
        /// </summary>
        /// <param name="index">Index of the element.</param>
        IAcfId GetId(int index);

        /// <summary>
        /// Gets the element corresponding to the unique id.
        /// </summary>
        /// <param name="id">Id of the element.</param>
        T GetElement(IAcfId id);
    }
}
