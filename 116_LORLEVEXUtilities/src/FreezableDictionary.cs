using System.Collections;
using System.Collections.Generic;

namespace LORLEVEX.Utilities {
    /// <summary>
    /// A dictionary that can be frozen: once frozen, every change throws.
    /// </summary>
    public abstract class FreezableDictionary<TKey, TValue> : FreezableBase, IDictionary<TKey, TValue> {
        private readonly Dictionary<TKey, TValue> m_items = new Dictionary<TKey, TValue>();

        public TValue this[TKey key] {
            get { return m_items[key]; }
            set {
                FailIfImmutable();
                m_items[key] = value;
            }
        }

        public ICollection<TKey> Keys { get { return m_items.Keys; } }

        public ICollection<TValue> Values { get { return m_items.Values; } }

        public int Count { get { return m_items.Count; } }

        public bool IsReadOnly { get { return IsFrozen; } }

        public void Add(TKey key, TValue value) {
            FailIfImmutable();
            m_items.Add(key, value);
        }

        public void Add(KeyValuePair<TKey, TValue> item) {
            FailIfImmutable();
            ((ICollection<KeyValuePair<TKey, TValue>>)m_items).Add(item);
        }

        public bool Remove(TKey key) {
            FailIfImmutable();
            return m_items.Remove(key);
        }

        public bool Remove(KeyValuePair<TKey, TValue> item) {
            FailIfImmutable();
            return ((ICollection<KeyValuePair<TKey, TValue>>)m_items).Remove(item);
        }

        public void Clear() {
            FailIfImmutable();
            m_items.Clear();
        }

        public bool ContainsKey(TKey key) {
            return m_items.ContainsKey(key);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item) {
            return ((ICollection<KeyValuePair<TKey, TValue>>)m_items).Contains(item);
        }

        public bool TryGetValue(TKey key, out TValue value) {
            return m_items.TryGetValue(key, out value);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) {
            ((ICollection<KeyValuePair<TKey, TValue>>)m_items).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
