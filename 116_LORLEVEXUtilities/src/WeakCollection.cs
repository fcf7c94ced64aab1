using System;
using System.Collections.Generic;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A collection that holds its items weakly; collected items drop out. Thread-safe.
    /// </summary>
    public class WeakCollection<T> where T : class
    {
        private readonly List<WeakReference<T>> m_items = new List<WeakReference<T>>();

        public void Add(T item)
        {
            lock (m_items)
            {
                RemoveCollected();
                m_items.Add(new WeakReference<T>(item));
            }
        }

        /// <summary>
        /// Removes the first reference to item; true if it was held. collectionEmpty tells whether
        /// no live item is left, so the caller can drop the collection.
        /// </summary>
        public bool Remove(T item, out bool collectionEmpty)
        {
            lock (m_items)
            {
                bool removed = false;
                for (int i = 0; i < m_items.Count; i++)
                {
                    T target;
                    if (m_items[i].TryGetTarget(out target) && ReferenceEquals(target, item))
                    {
                        m_items.RemoveAt(i);
                        removed = true;
                        break;
                    }
                }
                RemoveCollected();
                collectionEmpty = m_items.Count == 0;
                return removed;
            }
        }

        /// <summary>
        /// A strong snapshot of the items still alive, in the order they were added.
        /// </summary>
        public List<T> GetAllItems()
        {
            lock (m_items)
            {
                var result = new List<T>(m_items.Count);
                foreach (var reference in m_items)
                {
                    T target;
                    if (reference.TryGetTarget(out target)) result.Add(target);
                }
                return result;
            }
        }

        private void RemoveCollected()
        {
            m_items.RemoveAll(reference => { T target; return !reference.TryGetTarget(out target); });
        }
    }
}
