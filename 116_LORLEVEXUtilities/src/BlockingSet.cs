/*
 * Wraps an ISet<T> so that each set, collection and producer/consumer operation runs under one
 * private lock object, which SyncRoot also exposes. Enumeration and ToArray return copies taken
 * under the lock, so callers iterate without holding it. TryAdd and TryTake map the
 * IProducerConsumerCollection contract onto set Add and TryPopFirst.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using System.Collections.Concurrent;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// The debugger display reads Count, which takes the lock.
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    public class BlockingSet<T> : ISet<T>, IProducerConsumerCollection<T>
    {
        /// <summary>
        /// When an existing set is passed in, it is wrapped, not copied. Code still holding that
        /// reference changes it without this lock.
        /// </summary>
        private ISet<T> m_set;
        /// <summary>
        /// The same object is returned by SyncRoot. Monitor locks are reentrant, so a caller
        /// holding SyncRoot can call these members to make compound operations atomic.
        /// </summary>
        private object m_lockObject = new object();

        public BlockingSet()
        {
            m_set = new HashSet<T>();
        }

        public BlockingSet(ISet<T> set)
        {
            m_set = set;
        }

        public BlockingSet(IEnumerable<T> collection)
        {
            m_set = new HashSet<T>(collection);
        }

        public BlockingSet(IEqualityComparer<T> comparer)
        {
            m_set = new HashSet<T>(comparer);
        }

        public BlockingSet(IEnumerable<T> collection, IEqualityComparer<T> comparer)
        {
            m_set = new HashSet<T>(collection, comparer);
        }

        public bool Add(T item)
        {
            lock (m_lockObject){
                return m_set.Add(item);
            }
        }

        public void ExceptWith(IEnumerable<T> other)
        {
            lock (m_lockObject){
                m_set.ExceptWith(other);
            }
        }

        public void IntersectWith(IEnumerable<T> other)
        {
            lock (m_lockObject){
                m_set.IntersectWith(other);
            }
        }

        public bool IsProperSubsetOf(IEnumerable<T> other)
        {
            lock (m_lockObject){
                return m_set.IsProperSubsetOf(other);
            }
        }

        public bool IsProperSupersetOf(IEnumerable<T> other)
        {
            lock (m_lockObject){
                return m_set.IsProperSupersetOf(other);
            }
        }

        public bool IsSubsetOf(IEnumerable<T> other)
        {
            lock (m_lockObject){
                return m_set.IsSubsetOf(other);
            }
        }

        public bool IsSupersetOf(IEnumerable<T> other)
        {
            lock (m_lockObject){
                return m_set.IsSupersetOf(other);
            }
        }

        public bool Overlaps(IEnumerable<T> other)
        {
            lock (m_lockObject){
                return m_set.Overlaps(other);
            }
        }

        public bool SetEquals(IEnumerable<T> other)
        {
            lock (m_lockObject){
                return m_set.SetEquals(other);
            }
        }

        public void SymmetricExceptWith(IEnumerable<T> other)
        {
            lock (m_lockObject){
                m_set.SymmetricExceptWith(other);
            }
        }

        public void UnionWith(IEnumerable<T> other)
        {
            lock (m_lockObject){
                m_set.UnionWith(other);
            }
        }

        /// <summary>
        /// The explicit ICollection&lt;T&gt;.Add discards the bool that says whether the item was
        /// new.
        /// </summary>
        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        public void Clear()
        {
            lock (m_lockObject){
                m_set.Clear();
            }
        }

        public bool Contains(T item)
        {
            lock (m_lockObject){
                return m_set.Contains(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (m_lockObject){
                m_set.CopyTo(array, arrayIndex);
            }
        }

        public int Count
        {
            get
            {
                lock (m_lockObject){
                    return m_set.Count;
                }
            }
        }

        bool ICollection<T>.IsReadOnly
        {
            get
            {
                lock (m_lockObject){
                    return m_set.IsReadOnly;
                }
            }
        }

        public bool Remove(T item)
        {
            lock (m_lockObject){
                return m_set.Remove(item);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (m_lockObject){
                // ToList makes a snapshot under the lock, so later changes to the set do not
                // affect an enumeration already in progress, and the lock is released before
                // iteration starts.
                return m_set.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public T[] ToArray()
        {
            lock (m_lockObject){
                return m_set.ToArray();
            }
        }

        public bool TryAdd(T item)
        {
            // Returns false for an item that is already present, because a set rejects duplicates.
            return Add(item);
        }

        public bool TryTake(out T item)
        {
            lock (m_lockObject){
                // Which element is removed depends on TryPopFirst and the inner set's order.
                return m_set.TryPopFirst(out item);
            }
        }

        public void CopyTo(Array array, int index)
        {
            lock(m_lockObject) {
                // Items are written from index onward in the set's enumeration order.
                // Array.SetValue throws if the array's element type can't hold a T or the index
                // runs past the end.
                foreach (T item in m_set){
                    array.SetValue(item, index);
                    ++index;
                }
            }
        }

        public bool IsSynchronized
        {
            // Reports true because every member routes through m_lockObject.
            get { return true; }
        }

        public object SyncRoot
        {
            get { return m_lockObject; }
        }
    }
}
