/*
 * A thread-safe wrapper around OrderedDictionary that serializes every state-changing call and
 * most reads through one private lock object. Dictionary, list and collection interface members,
 * generic and non-generic, forward to a small set of public methods or straight to the wrapped
 * collection. Compound operations such as TryAdd, GetOrAdd, AddOrUpdate, TryUpdate and TryTake
 * hold the lock across their check and their change, so no other thread can change the collection
 * in between. They can call other locked members from inside the lock because Monitor locks are
 * re-entrant for the thread that already owns them. Enumeration copies the entries under the lock,
 * so callers iterate a snapshot rather than the live collection.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Entries keep their insertion order and can be reached by key or by position, and every
    /// mutator goes through m_lockObject.
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    public class BlockingOrderedDictionary<TKey, TValue> : IConcurrentOrderedDictionary<TKey, TValue>
    {
        /// <summary>
        /// The only storage; it is read or written under m_lockObject everywhere except the Keys
        /// and Values getters, which return its views directly.
        /// </summary>
        private OrderedDictionary<TKey, TValue> m_collection;
        /// <summary>
        /// The lock used by every synchronized member; ICollection.SyncRoot also exposes it, so
        /// outside code can hold it across several calls.
        /// </summary>
        private object m_lockObject = new object();

        public BlockingOrderedDictionary()
        {
            m_collection = new OrderedDictionary<TKey, TValue>();
        }

        /// <summary>
        /// Uses the given instance itself, not a copy, so changes made through another reference to
        /// it do not pass through this wrapper's lock.
        /// </summary>
        public BlockingOrderedDictionary(OrderedDictionary<TKey, TValue> collection)
        {
            m_collection = collection;
        }

        public BlockingOrderedDictionary(IEqualityComparer<TKey> comparer)
        {
            m_collection = new OrderedDictionary<TKey, TValue>(comparer);
        }

        /// <summary>
        /// Returns the int result of the wrapped collection's Add, and that call runs while the
        /// lock is held.
        /// </summary>
        public int Add(TKey key, TValue value)
        {
            lock (m_lockObject)
            {
                return m_collection.Add(key, value);
            }
        }

        /// <summary>
        /// Unpacks the pair and reuses the locked Add(key, value), so this overload takes no lock
        /// of its own.
        /// </summary>
        public int Add(KeyValuePair<TKey, TValue> toAdd)
        {
            return Add(toAdd.Key, toAdd.Value);
        }

        // IDictionary<> Members

        #region IDictionary<TKey,TValue> Members

        public OrderedDictionary<TKey, TValue>.OrderedDictionaryValues Values
        {
            // Returns the wrapped collection's values view without taking the lock; reads made
            // through the view later are outside this class's locking.
            get { return m_collection.Values; }
        }

        public OrderedDictionary<TKey, TValue>.OrderedDictionaryKeys Keys
        {
            get { return m_collection.Keys; }
        }
        /// <summary>
        /// The IDictionary contract returns void, so the int result of the public Add is discarded
        /// here.
        /// </summary>
        void IDictionary<TKey, TValue>.Add(TKey key, TValue value)
        {
            Add(key, value);
        }

        public bool ContainsKey(TKey key)
        {
            lock (m_lockObject)
            {
                return m_collection.ContainsKey(key);
            }
        }

        /// <summary>
        /// The explicit interface views of Keys and Values all return the same OrderedDictionary
        /// views as the public properties.
        /// </summary>
        ICollection<TKey> IDictionary<TKey, TValue>.Keys
        {
            get { return Keys; }
        }

        IEnumerable<TKey> IReadOnlyDictionary<TKey, TValue>.Keys
        {
            get { return Keys; }
        }

        public bool Remove(TKey key)
        {
            lock (m_lockObject)
            {
                return m_collection.Remove(key);
            }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (m_lockObject)
            {
                return m_collection.TryGetValue(key, out value);
            }
        }

        ICollection<TValue> IDictionary<TKey, TValue>.Values
        {
            get { return Values; }
        }

        IEnumerable<TValue> IReadOnlyDictionary<TKey, TValue>.Values
        {
            get { return Values; }
        }

        /// <summary>
        /// Each access locks separately, so a get followed by a set from the caller is not atomic;
        /// use AddOrUpdate or TryUpdate for that.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                lock (m_lockObject)
                {
                    return m_collection[key];
                }
            }
            set
            {
                lock (m_lockObject)
                {
                    m_collection[key] = value;
                }
            }
        }

        #endregion

        // ICollection<KeyValuePair<>> Members

        #region ICollection<KeyValuePair<TKey,TValue>> Members

        void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }


        public void Clear()
        {
            lock (m_lockObject)
            {
                m_collection.Clear();
            }
        }

        /// <summary>
        /// Compares a whole key/value pair using the wrapped collection's ICollection
        /// implementation, not just the key.
        /// </summary>
        bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
        {
            lock (m_lockObject)
            {
                return ((ICollection<KeyValuePair<TKey, TValue>>)m_collection).Contains(item);
            }
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            lock (m_lockObject)
            {
                m_collection.CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// The count can change as soon as the lock is released, so callers that branch on it
        /// should do so inside SyncRoot or use the Try methods.
        /// </summary>
        public int Count
        {
            get
            {
                lock (m_lockObject)
                {
                    return m_collection.Count;
                }
            }
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly
        {
            get
            {
                lock (m_lockObject)
                {
                    return ((ICollection<KeyValuePair<TKey, TValue>>)m_collection).IsReadOnly;
                }
            }
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
        {
            lock (m_lockObject)
            {
                return ((ICollection<KeyValuePair<TKey, TValue>>)m_collection).Remove(item);
            }
        }

        #endregion

        // IEnumerable<KeyValuePair<>> Members

        #region IEnumerable<KeyValuePair<TKey,TValue>> Members

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // ToList copies every entry while the lock is held, and the returned enumerator walks
            // that copy, so a thread iterating it sees no later Add or Remove.
            lock (m_lockObject)
            {
                return ((IEnumerable<KeyValuePair<TKey, TValue>>)m_collection.ToList()).GetEnumerator();
            }
        }

        /// <summary>
        /// The non-generic enumerator shares the same snapshot path as the generic one.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        // IList<KeyValuePair<>> Members

        #region IList<KeyValuePair<TKey,TValue>> Members

        int IList<KeyValuePair<TKey, TValue>>.IndexOf(KeyValuePair<TKey, TValue> item)
        {
            // Searches for a whole key/value pair, while the public IndexOf below searches by key
            // alone.
            lock (m_lockObject)
            {
                return ((IList<KeyValuePair<TKey, TValue>>)m_collection).IndexOf(item);
            }
        }

        public int IndexOf(TKey key)
        {
            lock (m_lockObject)
            {
                return m_collection.IndexOf(key);
            }
        }

        /// <summary>
        /// Position-based insert and removal lock the same object as the key-based members, so the
        /// two views of the data stay consistent.
        /// </summary>
        public void Insert(int index, KeyValuePair<TKey, TValue> item)
        {
            lock (m_lockObject)
            {
                m_collection.Insert(index, item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (m_lockObject)
            {
                m_collection.RemoveAt(index);
            }
        }

        /// <summary>
        /// Positional indexer; each get and set locks on its own, as the key indexer does.
        /// </summary>
        public KeyValuePair<TKey, TValue> this[int index]
        {
            get
            {
                lock (m_lockObject)
                {
                    return m_collection[index];
                }
            }
            set
            {
                lock (m_lockObject)
                {
                    m_collection[index] = value;
                }
            }
        }

        #endregion

        #region IDictionary Members

        /// <summary>
        /// Walks a list snapshot taken under the lock and rebuilds a DictionaryEntry on each
        /// successful MoveNext so Entry and Current return it.
        /// </summary>
        private class OrderedDictionaryEnumerator : IDictionaryEnumerator
        {
            private IEnumerator<KeyValuePair<TKey, TValue>> m_enumerator;
            private DictionaryEntry m_entry;
            internal OrderedDictionaryEnumerator(List<KeyValuePair<TKey, TValue>> list)
            {
                m_enumerator = list.GetEnumerator();
            }

            #region IDictionaryEnumerator Members

            /// <summary>
            /// Entry and Current both return the entry cached by the most recent MoveNext.
            /// </summary>
            public DictionaryEntry Entry
            {
                get { return m_entry; }
            }

            /// <summary>
            /// Key and Value read straight from the list enumerator's current pair, not from the
            /// cached entry.
            /// </summary>
            public object Key
            {
                get { return m_enumerator.Current.Key; }
            }

            public object Value
            {
                get { return m_enumerator.Current.Value; }
            }

            #endregion

            #region IEnumerator Members

            public object Current
            {
                get { return m_entry; }
            }

            /// <summary>
            /// When the snapshot is exhausted it returns false and replaces the cached entry's key.
            /// </summary>
            public bool MoveNext()
            {
                bool ret = m_enumerator.MoveNext();
                if (ret)
                {
                    m_entry = new DictionaryEntry(Key, Value);
                    return true;
                }
                else
                {
                    m_entry.Key = new Object();
                    return false;
                }

            }

            /// <summary>
            /// Resets the list enumerator and clears the cached entry to a default DictionaryEntry.
            /// </summary>
            public void Reset()
            {
                m_enumerator.Reset();
                m_entry = new DictionaryEntry();
            }

            #endregion
        }

        /// <summary>
        /// These casts run before any lock is taken, so a key or value of the wrong type throws
        /// InvalidCastException without touching the collection.
        /// </summary>
        void IDictionary.Add(object key, object value)
        {
            Add((TKey)key, (TValue)value);
        }

        bool IDictionary.Contains(object key)
        {
            return ContainsKey((TKey)key);
        }

        /// <summary>
        /// Takes the same kind of ToList snapshot as the generic GetEnumerator and hands the copy
        /// to the dictionary enumerator.
        /// </summary>
        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            lock (m_lockObject)
            {
                return new OrderedDictionaryEnumerator(m_collection.ToList());
            }
        }

        bool IDictionary.IsFixedSize
        {
            get
            {
                lock (m_lockObject)
                {
                    return ((IDictionary)m_collection).IsFixedSize;
                }
            }
        }

        bool IDictionary.IsReadOnly
        {
            get
            {
                lock (m_lockObject)
                {
                    return ((IDictionary)m_collection).IsReadOnly;
                }
            }
        }

        ICollection IDictionary.Keys
        {
            get { return Keys; }
        }

        void IDictionary.Remove(object key)
        {
            Remove((TKey)key);
        }

        ICollection IDictionary.Values
        {
            get
            {
                return Values;
            }
        }

        object IDictionary.this[object key]
        {
            get
            {
                return this[(TKey)key];
            }
            set
            {
                this[(TKey)key] = (TValue)value;
            }
        }

        #endregion

        #region ICollection Members

        void ICollection.CopyTo(Array array, int index)
        {
            lock (m_lockObject)
            {
                ((ICollection)m_collection).CopyTo(array, index);
            }
        }

        /// <summary>
        /// Reports true because every call that touches the wrapped collection, apart from the view
        /// getters, takes the lock.
        /// </summary>
        bool ICollection.IsSynchronized
        {
            get { return true; }
        }

        /// <summary>
        /// Locking this object from outside blocks every locked member of the wrapper, which lets a
        /// caller make a sequence of calls atomic.
        /// </summary>
        object ICollection.SyncRoot
        {
            get { return m_lockObject; }
        }

        #endregion

        #region IList Members

        /// <summary>
        /// The value must be a KeyValuePair&lt;TKey, TValue&gt;; the cast throws for any other type
        /// before the locked Add runs.
        /// </summary>
        int IList.Add(object value)
        {
            return Add((KeyValuePair<TKey, TValue>)value);
        }

        int IList.IndexOf(object value)
        {
            // Calls through this wrapper's own IList<> implementation so the pair search runs
            // under the lock.
            return ((IList<KeyValuePair<TKey, TValue>>)this).IndexOf((KeyValuePair<TKey, TValue>)value);
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (KeyValuePair<TKey, TValue>)value);
        }

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (KeyValuePair<TKey, TValue>)value;
            }
        }

        /// <summary>
        /// Removes only when both key and value match, because it goes through
        /// ICollection&lt;&gt;.Remove rather than Remove(key).
        /// </summary>
        void IList.Remove(object value)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)this).Remove((KeyValuePair<TKey, TValue>)value);
        }

        bool IList.IsReadOnly
        {
            get
            {
                lock (m_lockObject)
                {
                    return ((IList)m_collection).IsReadOnly;
                }
            }
        }

        bool IList.IsFixedSize
        {
            get
            {
                lock (m_lockObject)
                {
                    return ((IList)m_collection).IsFixedSize;
                }
            }
        }

        bool IList.Contains(object item)
        {
            return this.Contains((KeyValuePair<TKey, TValue>)item);
        }

        #endregion

        /// <summary>
        /// Holds the lock across ContainsKey and Add, so two threads adding the same key cannot
        /// both succeed; the nested locks are re-entrant for the same thread.
        /// </summary>
        public bool TryAdd(KeyValuePair<TKey, TValue> item)
        {
            lock (m_lockObject)
            {
                if (ContainsKey(item.Key))
                {
                    return false;
                }
                else
                {
                    Add(item);
                    return true;
                }
            }
        }

        /// <summary>
        /// Takes from the end, so it works as last-in first-out: with entries a, b, c it returns c
        /// and leaves a, b. On an empty collection it returns false and item stays default.
        /// </summary>
        public bool TryTake(out KeyValuePair<TKey, TValue> item)
        {
            item = default(KeyValuePair<TKey, TValue>);
            lock (m_lockObject)
            {
                if (Count == 0)
                {
                    return false;
                }
                
                // Count is read again on each line, but the lock held above keeps it stable
                // between the read and the RemoveAt.
                item = this[Count - 1];
                RemoveAt(Count - 1);
                return true;
            }
        }

        /// <summary>
        /// Copies the entries under the lock, so the array is a consistent snapshot in insertion
        /// order.
        /// </summary>
        public KeyValuePair<TKey, TValue>[] ToArray()
        {
            lock (m_lockObject)
            {
                return m_collection.ToArray();
            }
        }

        /// <summary>
        /// The IConcurrentOrderedDictionary views return the same Keys and Values views as the
        /// public properties.
        /// </summary>
        ICollection<TKey> IConcurrentOrderedDictionary<TKey, TValue>.Keys
        {
            get { return Keys; }
        }

        ICollection<TValue> IConcurrentOrderedDictionary<TKey, TValue>.Values
        {
            get { return Values; }
        }

        /// <summary>
        /// Goes through Count, so it takes the lock, and like Count it can be out of date by the
        /// time the caller acts on it.
        /// </summary>
        public bool IsEmpty
        {
            get { return Count == 0; }
        }
        
        /// <summary>
        /// Both factories run while the lock is held, so each call invokes exactly one of them, and
        /// other threads wait until it returns. For example, with key k stored as 5 and an update
        /// factory that adds one, the method stores 6 and returns 6.
        /// </summary>
        public TValue AddOrUpdate(TKey key, Func<TKey, TValue> addValueFactory, Func<TKey, TValue, TValue> updateValueFactory)
        {
            lock (m_lockObject)
            { 
                TValue valueToSet;
                if (TryGetValue(key, out valueToSet))
                {
                    valueToSet = updateValueFactory(key, valueToSet);
                }
                else
                {
                    valueToSet = addValueFactory(key);
                }

                // The same indexer write is used for both the add case and the update case.
                this[key] = valueToSet;

                return valueToSet;
            }
        }

        /// <summary>
        /// Wraps the fixed value in a lambda so it shares the locked path of the factory overload.
        /// </summary>
        public TValue AddOrUpdate(TKey key, TValue addValue, Func<TKey, TValue, TValue> updateValueFactory)
        {
            return AddOrUpdate(key, k => addValue, updateValueFactory);
        }

        /// <summary>
        /// The check and the insert happen under one lock, so concurrent callers for the same key
        /// get the same stored value and the factory runs at most once per missing key.
        /// </summary>
        public TValue GetOrAdd(TKey key, Func<TKey, TValue> valueFactory)
        {
            lock (m_lockObject)
            {
                TValue value;

                if (TryGetValue(key, out value))
                {
                    return value;
                }

                // The factory runs inside the lock, so it should not block for long or call into
                // this dictionary from another thread.
                value = valueFactory(key);

                Add(key, value);

                return value;
            }
        }

        /// <summary>
        /// Wraps the supplied value in a lambda so the locked factory overload does the work.
        /// </summary>
        public TValue GetOrAdd(TKey key, TValue value)
        {
            return GetOrAdd(key, k => value);
        }

        /// <summary>
        /// Same check-then-add pattern as TryAdd(KeyValuePair), kept atomic by the enclosing lock.
        /// </summary>
        public bool TryAdd(TKey key, TValue value)
        {
            lock (m_lockObject)
            {
                if (ContainsKey(key))
                {
                    return false;
                }
                else
                {
                    Add(key, value);
                    return true;
                }
            }
        }

        /// <summary>
        /// The lookup and the removal share one lock hold, so the value returned belongs to the
        /// entry that was removed; the return value comes from Remove.
        /// </summary>
        public bool TryRemove(TKey key, out TValue value)
        {
            value = default(TValue);

            lock (m_lockObject)
            {
                TryGetValue(key, out value);
                return Remove(key);
            }
        }

        /// <summary>
        /// Replaces the value only when the stored one equals comparisonValue, so a caller can
        /// update from a value it read earlier and detect that another thread changed it first.
        /// </summary>
        public bool TryUpdate(TKey key, TValue newValue, TValue comparisonValue)
        {
            lock (m_lockObject)
            {
                TValue value;
                if (!TryGetValue(key, out value))
                {
                    return false;
                }

                // object.Equals treats two nulls as equal and otherwise uses the stored value's
                // Equals, so for value types the comparison is by content.
                if (!object.Equals(value, comparisonValue))
                {
                    return false;
                }

                this[key] = newValue;
                return true;
            }
        }
    }
}
