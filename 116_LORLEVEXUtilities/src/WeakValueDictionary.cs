using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A dictionary that holds its values weakly: a value that nothing else keeps alive is
    /// collected, and its key then reads as missing. Not thread-safe.
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    public class WeakValueDictionary<TKey, TValue> where TValue : class
    {
        private readonly Dictionary<TKey, WeakReference<TValue>> m_items;

        public WeakValueDictionary() : this(null)
        {
        }

        public WeakValueDictionary(IEqualityComparer<TKey> comparer)
        {
            m_items = new Dictionary<TKey, WeakReference<TValue>>(comparer ?? EqualityComparer<TKey>.Default);
        }

        /// <summary>
        /// The number of keys whose values are still alive.
        /// </summary>
        public int Count
        {
            get
            {
                RemoveCollected();
                return m_items.Count;
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                if (!TryGetValue(key, out value)) throw new KeyNotFoundException();
                return value;
            }
            set
            {
                if (m_items.Count > 0 && m_items.Count % 64 == 0) RemoveCollected();
                m_items[key] = new WeakReference<TValue>(value);
            }
        }

        public void Add(TKey key, TValue value)
        {
            if (ContainsKey(key)) throw new ArgumentException("Key already present", nameof(key));
            this[key] = value;
        }

        public bool ContainsKey(TKey key)
        {
            TValue value;
            return TryGetValue(key, out value);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            WeakReference<TValue> reference;
            if (m_items.TryGetValue(key, out reference) && reference.TryGetTarget(out value))
            {
                return true;
            }
            value = null;
            return false;
        }

        public bool Remove(TKey key) => m_items.Remove(key);

        public void Clear() => m_items.Clear();

        /// <summary>
        /// Drops the keys whose values have been collected.
        /// </summary>
        public void RemoveCollected()
        {
            var dead = new List<TKey>();
            foreach (var pair in m_items)
            {
                TValue value;
                if (!pair.Value.TryGetTarget(out value)) dead.Add(pair.Key);
            }
            foreach (TKey key in dead) m_items.Remove(key);
        }
    }
}
