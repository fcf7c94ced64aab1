using System.Collections.Generic;

namespace ZalveLia.Acf
{
    /// <summary>
    /// Provides access to strongly typed items in a collection...
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IAcfCollection<T> : IAcfCollection, IList<T> where T : IAcfElement
    {
        /// <summary>
        /// Changes the index of the specified element.
        /// </summary>
        /// <param name="oldIndex">The index of the element which position will be changed.</param>
        /// <param name="newIndex">The new position of the element.</param>
        void Move(int oldIndex, int newIndex);

        /// <summary>
        /// Add a range of elements to this containers.
        /// </summary>
        /// <param name="collection"></param>
        void AddRange(IEnumerable<T> collection);
    }
}
