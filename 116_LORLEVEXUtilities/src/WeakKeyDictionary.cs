using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A dictionary that holds its keys weakly: an entry goes away once nothing else keeps its key
    /// alive. Keys are compared by reference. Not thread-safe; callers lock <see cref="SyncRoot"/>.
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    public class WeakKeyDictionary<TKey, TValue> where TKey : class
    {
        private readonly Dictionary<int, List<KeyValuePair<WeakReference<TKey>, TValue>>> m_buckets =
            new Dictionary<int, List<KeyValuePair<WeakReference<TKey>, TValue>>>();

        public object SyncRoot { get; } = new object();

        /// <summary>
        /// The number of entries whose keys are still alive.
        /// </summary>
        public int Count
        {
            get
            {
                RemoveCollected();
                int count = 0;
                foreach (var bucket in m_buckets.Values) count += bucket.Count;
                return count;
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
                if (key == null) throw new ArgumentNullException(nameof(key));
                RemoveCollected();
                List<KeyValuePair<WeakReference<TKey>, TValue>> bucket;
                int hash = RuntimeHelpers.GetHashCode(key);
                if (!m_buckets.TryGetValue(hash, out bucket))
                {
                    m_buckets[hash] = bucket = new List<KeyValuePair<WeakReference<TKey>, TValue>>();
                }
                int index = Find(bucket, key);
                var entry = new KeyValuePair<WeakReference<TKey>, TValue>(new WeakReference<TKey>(key), value);
                if (index < 0) bucket.Add(entry);
                else bucket[index] = entry;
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
            List<KeyValuePair<WeakReference<TKey>, TValue>> bucket;
            if (key != null && m_buckets.TryGetValue(RuntimeHelpers.GetHashCode(key), out bucket))
            {
                int index = Find(bucket, key);
                if (index >= 0)
                {
                    value = bucket[index].Value;
                    return true;
                }
            }
            value = default(TValue);
            return false;
        }

        public bool Remove(TKey key)
        {
            List<KeyValuePair<WeakReference<TKey>, TValue>> bucket;
            int hash = key == null ? 0 : RuntimeHelpers.GetHashCode(key);
            if (key == null || !m_buckets.TryGetValue(hash, out bucket)) return false;
            int index = Find(bucket, key);
            if (index < 0) return false;
            bucket.RemoveAt(index);
            if (bucket.Count == 0) m_buckets.Remove(hash);
            return true;
        }

        public void Clear() => m_buckets.Clear();

        /// <summary>
        /// A strong copy of the live entries.
        /// </summary>
        public Dictionary<TKey, TValue> CloneStrong()
        {
            var result = new Dictionary<TKey, TValue>(RefEqualityComparer<TKey>.Instance);
            foreach (var bucket in m_buckets.Values)
            {
                foreach (var entry in bucket)
                {
                    TKey key;
                    if (entry.Key.TryGetTarget(out key)) result[key] = entry.Value;
                }
            }
            return result;
        }

        /// <summary>
        /// Drops the entries whose keys have been collected.
        /// </summary>
        public void RemoveCollected()
        {
            var emptyBuckets = new List<int>();
            foreach (var pair in m_buckets)
            {
                pair.Value.RemoveAll(entry => { TKey key; return !entry.Key.TryGetTarget(out key); });
                if (pair.Value.Count == 0) emptyBuckets.Add(pair.Key);
            }
            foreach (int hash in emptyBuckets) m_buckets.Remove(hash);
        }

        private static int Find(List<KeyValuePair<WeakReference<TKey>, TValue>> bucket, TKey key)
        {
            for (int i = 0; i < bucket.Count; i++)
            {
                TKey target;
                if (bucket[i].Key.TryGetTarget(out target) && ReferenceEquals(target, key)) return i;
            }
            return -1;
        }
    }
}
