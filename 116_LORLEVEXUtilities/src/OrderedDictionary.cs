using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A dictionary that keeps its entries in the order they were added or inserted, and can be
    /// read and changed by position as well as by key.
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    public class OrderedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, IList<KeyValuePair<TKey, TValue>>, IDictionary, IList
    {
        private readonly List<KeyValuePair<TKey, TValue>> m_list = new List<KeyValuePair<TKey, TValue>>();
        private readonly Dictionary<TKey, TValue> m_lookup;
        private readonly IEqualityComparer<TKey> m_comparer;

        public OrderedDictionary() : this(null)
        {
        }

        public OrderedDictionary(IEqualityComparer<TKey> comparer)
        {
            m_comparer = comparer ?? EqualityComparer<TKey>.Default;
            m_lookup = new Dictionary<TKey, TValue>(m_comparer);
            Keys = new OrderedDictionaryKeys(this);
            Values = new OrderedDictionaryValues(this);
        }

        public OrderedDictionaryKeys Keys { get; }

        public OrderedDictionaryValues Values { get; }

        public int Count => m_list.Count;

        /// <summary>
        /// Adds the pair at the end and returns its index. The key must not be present.
        /// </summary>
        public int Add(TKey key, TValue value)
        {
            m_lookup.Add(key, value);
            m_list.Add(new KeyValuePair<TKey, TValue>(key, value));
            return m_list.Count - 1;
        }

        public void Insert(int index, KeyValuePair<TKey, TValue> item)
        {
            if (index < 0 || index > m_list.Count) throw new ArgumentOutOfRangeException(nameof(index));
            m_lookup.Add(item.Key, item.Value);
            m_list.Insert(index, item);
        }

        public bool ContainsKey(TKey key) => m_lookup.ContainsKey(key);

        public bool TryGetValue(TKey key, out TValue value) => m_lookup.TryGetValue(key, out value);

        public int IndexOf(TKey key)
        {
            if (!m_lookup.ContainsKey(key)) return -1;
            for (int i = 0; i < m_list.Count; i++)
            {
                if (m_comparer.Equals(m_list[i].Key, key)) return i;
            }
            return -1;
        }

        public bool Remove(TKey key)
        {
            int index = IndexOf(key);
            if (index < 0) return false;
            RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            m_lookup.Remove(m_list[index].Key);
            m_list.RemoveAt(index);
        }

        public void Clear()
        {
            m_list.Clear();
            m_lookup.Clear();
        }

        /// <summary>
        /// Gets the value of a key; setting a missing key adds it at the end, an existing one keeps its place.
        /// </summary>
        public TValue this[TKey key]
        {
            get => m_lookup[key];
            set
            {
                int index = IndexOf(key);
                if (index < 0)
                {
                    Add(key, value);
                }
                else
                {
                    m_list[index] = new KeyValuePair<TKey, TValue>(m_list[index].Key, value);
                    m_lookup[key] = value;
                }
            }
        }

        /// <summary>
        /// The pair at a position. Setting it may change the key, which must then not be used by another entry.
        /// </summary>
        public KeyValuePair<TKey, TValue> this[int index]
        {
            get => m_list[index];
            set
            {
                TKey oldKey = m_list[index].Key;
                if (!m_comparer.Equals(oldKey, value.Key))
                {
                    if (m_lookup.ContainsKey(value.Key)) throw new ArgumentException("Key already present", nameof(value));
                    m_lookup.Remove(oldKey);
                }
                m_lookup[value.Key] = value.Value;
                m_list[index] = value;
            }
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => m_list.CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => m_list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        #region Interface members

        void IDictionary<TKey, TValue>.Add(TKey key, TValue value) => Add(key, value);
        ICollection<TKey> IDictionary<TKey, TValue>.Keys => Keys;
        ICollection<TValue> IDictionary<TKey, TValue>.Values => Values;
        void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);
        bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item) => ((IList<KeyValuePair<TKey, TValue>>)this).IndexOf(item) >= 0;
        bool ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly => false;

        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
        {
            int index = ((IList<KeyValuePair<TKey, TValue>>)this).IndexOf(item);
            if (index < 0) return false;
            RemoveAt(index);
            return true;
        }

        int IList<KeyValuePair<TKey, TValue>>.IndexOf(KeyValuePair<TKey, TValue> item)
        {
            int index = IndexOf(item.Key);
            return index >= 0 && EqualityComparer<TValue>.Default.Equals(m_list[index].Value, item.Value) ? index : -1;
        }

        void IDictionary.Add(object key, object value) => Add((TKey)key, (TValue)value);
        bool IDictionary.Contains(object key) => key is TKey && ContainsKey((TKey)key);
        IDictionaryEnumerator IDictionary.GetEnumerator() => new DictionaryEnumerator(m_list.GetEnumerator());
        bool IDictionary.IsFixedSize => false;
        bool IDictionary.IsReadOnly => false;
        ICollection IDictionary.Keys => Keys;
        ICollection IDictionary.Values => Values;
        void IDictionary.Remove(object key) => Remove((TKey)key);
        object IDictionary.this[object key] { get => this[(TKey)key]; set => this[(TKey)key] = (TValue)value; }
        void ICollection.CopyTo(Array array, int index) => ((ICollection)m_list).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => ((ICollection)m_list).SyncRoot;
        int IList.Add(object value) { var pair = (KeyValuePair<TKey, TValue>)value; return Add(pair.Key, pair.Value); }
        bool IList.Contains(object value) => value is KeyValuePair<TKey, TValue> && ((ICollection<KeyValuePair<TKey, TValue>>)this).Contains((KeyValuePair<TKey, TValue>)value);
        int IList.IndexOf(object value) => value is KeyValuePair<TKey, TValue> ? ((IList<KeyValuePair<TKey, TValue>>)this).IndexOf((KeyValuePair<TKey, TValue>)value) : -1;
        void IList.Insert(int index, object value) => Insert(index, (KeyValuePair<TKey, TValue>)value);
        void IList.Remove(object value) => ((ICollection<KeyValuePair<TKey, TValue>>)this).Remove((KeyValuePair<TKey, TValue>)value);
        bool IList.IsFixedSize => false;
        bool IList.IsReadOnly => false;
        object IList.this[int index] { get => this[index]; set => this[index] = (KeyValuePair<TKey, TValue>)value; }

        #endregion

        private sealed class DictionaryEnumerator : IDictionaryEnumerator
        {
            private IEnumerator<KeyValuePair<TKey, TValue>> m_pairs;

            internal DictionaryEnumerator(IEnumerator<KeyValuePair<TKey, TValue>> pairs)
            {
                m_pairs = pairs;
            }

            public DictionaryEntry Entry => new DictionaryEntry(m_pairs.Current.Key, m_pairs.Current.Value);
            public object Key => m_pairs.Current.Key;
            public object Value => m_pairs.Current.Value;
            public object Current => Entry;
            public bool MoveNext() => m_pairs.MoveNext();
            public void Reset() => m_pairs.Reset();
        }

        /// <summary>
        /// A live, read-only view of the keys in order.
        /// </summary>
        public sealed class OrderedDictionaryKeys : OrderedView<TKey>
        {
            internal OrderedDictionaryKeys(OrderedDictionary<TKey, TValue> owner) : base(owner, p => p.Key)
            {
            }

            public override bool Contains(TKey item) => Owner.ContainsKey(item);
            public override int IndexOf(TKey item) => Owner.IndexOf(item);
        }

        /// <summary>
        /// A live, read-only view of the values in the order of their keys.
        /// </summary>
        public sealed class OrderedDictionaryValues : OrderedView<TValue>
        {
            internal OrderedDictionaryValues(OrderedDictionary<TKey, TValue> owner) : base(owner, p => p.Value)
            {
            }
        }

        public abstract class OrderedView<T> : IList<T>, ICollection
        {
            private readonly Func<KeyValuePair<TKey, TValue>, T> m_select;

            internal OrderedView(OrderedDictionary<TKey, TValue> owner, Func<KeyValuePair<TKey, TValue>, T> select)
            {
                Owner = owner;
                m_select = select;
            }

            internal OrderedDictionary<TKey, TValue> Owner { get; }

            public T this[int index] => m_select(Owner.m_list[index]);
            public int Count => Owner.Count;

            public virtual int IndexOf(T item)
            {
                var comparer = EqualityComparer<T>.Default;
                for (int i = 0; i < Owner.m_list.Count; i++)
                {
                    if (comparer.Equals(this[i], item)) return i;
                }
                return -1;
            }

            public virtual bool Contains(T item) => IndexOf(item) >= 0;

            public void CopyTo(T[] array, int arrayIndex)
            {
                foreach (var pair in Owner.m_list) array[arrayIndex++] = m_select(pair);
            }

            public IEnumerator<T> GetEnumerator() => Owner.m_list.Select(m_select).GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

            T IList<T>.this[int index] { get => this[index]; set => throw new NotSupportedException(); }
            bool ICollection<T>.IsReadOnly => true;
            void IList<T>.Insert(int index, T item) => throw new NotSupportedException();
            void IList<T>.RemoveAt(int index) => throw new NotSupportedException();
            void ICollection<T>.Add(T item) => throw new NotSupportedException();
            void ICollection<T>.Clear() => throw new NotSupportedException();
            bool ICollection<T>.Remove(T item) => throw new NotSupportedException();
            void ICollection.CopyTo(Array array, int index) { foreach (var item in this) array.SetValue(item, index++); }
            bool ICollection.IsSynchronized => false;
            object ICollection.SyncRoot => ((ICollection)Owner).SyncRoot;
        }
    }
}
