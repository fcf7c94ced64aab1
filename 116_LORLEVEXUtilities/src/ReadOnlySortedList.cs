using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A read-only view of a SortedList: keys stay in sorted order and are looked up by key or by
    /// position. Changes to the wrapped list show through; every mutating member throws.
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    public class ReadOnlySortedList<TKey, TValue> : IDictionary<TKey, TValue>, IReadOnlyDictionary<TKey, TValue>
    {
        private readonly SortedList<TKey, TValue> m_list;

        public ReadOnlySortedList(SortedList<TKey, TValue> list)
        {
            m_list = list ?? throw new ArgumentNullException(nameof(list));
        }

        public int Count => m_list.Count;

        public TValue this[TKey key] => m_list[key];

        /// <summary>The keys in sorted order.</summary>
        public IList<TKey> Keys => m_list.Keys;

        /// <summary>The values in the order of their keys.</summary>
        public IList<TValue> Values => m_list.Values;

        public IComparer<TKey> Comparer => m_list.Comparer;

        public bool ContainsKey(TKey key) => m_list.ContainsKey(key);

        public bool ContainsValue(TValue value) => m_list.ContainsValue(value);

        public bool TryGetValue(TKey key, out TValue value) => m_list.TryGetValue(key, out value);

        public int IndexOfKey(TKey key) => m_list.IndexOfKey(key);

        public int IndexOfValue(TValue value) => m_list.IndexOfValue(value);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => m_list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => ((ICollection<KeyValuePair<TKey, TValue>>)m_list).CopyTo(array, arrayIndex);

        TValue IDictionary<TKey, TValue>.this[TKey key] { get => m_list[key]; set => throw new NotSupportedException(); }
        ICollection<TKey> IDictionary<TKey, TValue>.Keys => m_list.Keys;
        ICollection<TValue> IDictionary<TKey, TValue>.Values => m_list.Values;
        IEnumerable<TKey> IReadOnlyDictionary<TKey, TValue>.Keys => m_list.Keys;
        IEnumerable<TValue> IReadOnlyDictionary<TKey, TValue>.Values => m_list.Values;
        bool ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly => true;
        bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)m_list).Contains(item);
        void IDictionary<TKey, TValue>.Add(TKey key, TValue value) => throw new NotSupportedException();
        bool IDictionary<TKey, TValue>.Remove(TKey key) => throw new NotSupportedException();
        void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item) => throw new NotSupportedException();
        void ICollection<KeyValuePair<TKey, TValue>>.Clear() => throw new NotSupportedException();
        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item) => throw new NotSupportedException();
    }
}
