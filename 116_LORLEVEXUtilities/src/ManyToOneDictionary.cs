using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections;
using System.Linq;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Represents a dictionary with multiple keys per value.  Values can map to multiple keys, however keys can be used
    /// for only a single key-value pair.
    /// </summary>
    [DebuggerTypeProxy(typeof(ManyToOneDictionary<,>.DictionaryDebug))]
    [DebuggerDisplay("Count = {Count}")]
    public class ManyToOneDictionary<TKey, TValue> : IManyToOneDictionary<TKey, TValue>, IDictionary<TKey, TValue>, ICollection {
        /// <summary>
        /// Forward map, one value per key. Every key here must also appear in exactly one key set
        /// in m_keysForValues, under the value it maps to; every mutator below updates both maps
        /// together.
        /// </summary>
        private Dictionary<TKey, TValue> m_valuesForKeys;
        /// <summary>
        /// Reverse map from each value to the set of keys that point to it. A value is present only
        /// while its key set is non-empty, so Remove(TKey) drops the entry once its last key goes.
        /// </summary>
        private Dictionary<TValue, ICollection<TKey>> m_keysForValues;
        /// <summary>
        /// Returned as SyncRoot by this dictionary and both views, so callers that lock on it lock
        /// all three together; nothing in this class takes the lock itself.
        /// </summary>
        private object m_syncObject = new object();
        /// <summary>
        /// The views hold a reference to this dictionary rather than a copy, so they always reflect
        /// the current contents and are created once per instance.
        /// </summary>
        private ValueKeyCollection m_valueKeyCollection;
        private ValueCollection m_valueCollection;

        /// <summary>
        /// Creates a new empty ManyToOneDictionary using the default comparers for the key and value type.
        /// </summary>
        public ManyToOneDictionary() {
            m_valuesForKeys = new Dictionary<TKey, TValue>();
            m_keysForValues = new Dictionary<TValue, ICollection<TKey>>();
            m_valueKeyCollection = new ValueKeyCollection(this);
            m_valueCollection = new ValueCollection(this);
        }

        /// <summary>
        /// Creates a new ManyToOneDictionary initialized with the contents of the passed in IManyToOneDictionary.
        /// 
        /// The created dictionary will use the default comparers for the key and value typs.
        /// </summary>
        public ManyToOneDictionary(IManyToOneDictionary<TKey, TValue> collection) {
            // The forward map is copied pair by pair, and each of the source's key sets into a new
            // set, so an Add or Remove on either dictionary leaves the other one's keys unchanged.
            m_valuesForKeys = new Dictionary<TKey, TValue>(collection);
            m_keysForValues = collection.ValueKeys.ToDictionary(p => p.Key, p => (ICollection<TKey>)new HashSet<TKey>(p.Value));
            m_valueKeyCollection = new ValueKeyCollection(this);
            m_valueCollection = new ValueCollection(this);
        }

        /// <summary>
        /// Creates a new empty ManyToOneDictionary with the specified eqaulity comparer for the keys.
        /// </summary>
        public ManyToOneDictionary(IEqualityComparer<TKey> keyComparer) {
            m_valuesForKeys = new Dictionary<TKey, TValue>(keyComparer);
            m_keysForValues = new Dictionary<TValue, ICollection<TKey>>();
            m_valueKeyCollection = new ValueKeyCollection(this);
            m_valueCollection = new ValueCollection(this);
        }

        /// <summary>
        /// Creates a new empty ManyToOneDictionary with the specified equality comparers for the keys and values.
        /// </summary>
        public ManyToOneDictionary(IEqualityComparer<TKey> keyComparer, IEqualityComparer<TValue> valueComparer) {
            m_valuesForKeys = new Dictionary<TKey, TValue>(keyComparer);
            m_keysForValues = new Dictionary<TValue, ICollection<TKey>>(valueComparer);
            m_valueKeyCollection = new ValueKeyCollection(this);
            m_valueCollection = new ValueCollection(this);
        }

        /// <summary>
        /// Creates a new ManyToOneDictionary initialized with the contents of the passed in IManyToOneDictionary with the
        /// specified eqaulity comparers for the keys and values.
        /// </summary>
        public ManyToOneDictionary(IManyToOneDictionary<TKey, TValue> collection, IEqualityComparer<TKey> keyComparer, IEqualityComparer<TValue> valueComparer) {
            // Key sets are copied as in the other copying constructor; the outer maps are built
            // with the given comparers. If these comparers disagree with the source's, key sets
            // can end up grouped differently from how this instance would group them.
            m_valuesForKeys = new Dictionary<TKey, TValue>(collection, keyComparer);
            m_keysForValues = collection.ValueKeys.ToDictionary(p => p.Key, p => (ICollection<TKey>)new HashSet<TKey>(p.Value), valueComparer);
            m_valueKeyCollection = new ValueKeyCollection(this);
            m_valueCollection = new ValueCollection(this);
        }

        /// <summary>
        /// Provides access to a view of the value keys.
        /// </summary>
        public ValueKeyCollection ValueKeys {
            [DebuggerStepThrough]
            get {
                return m_valueKeyCollection;
            }
        }

        #region IManyToOneDictionary<TKey,TValue> Members

        IDictionary<TValue, ICollection<TKey>> IManyToOneDictionary<TKey,TValue>.ValueKeys {
            [DebuggerStepThrough]
            get {
                return ValueKeys;
            }
        }

        #endregion

        #region IDictionary<TKey,TValue> Members

        /// <summary>
        /// Adds a key and a value to the dictionary.  The key must not already be present in the dictionary.
        /// </summary>
        public void Add(TKey key, TValue value) {
            // Checked before touching the reverse map so that a duplicate key leaves both maps
            // unchanged rather than creating an empty key set for the value.
            if (m_valuesForKeys.ContainsKey(key)) {
                throw new ArgumentException("Key already present", "key");
            }

            ICollection<TKey> keys;
            if (!m_keysForValues.TryGetValue(value, out keys)) {
                // A HashSet keeps each key at most once per value and makes the Remove and
                // Contains calls below constant time. It uses the default key comparer, not the
                // one passed to the constructor, so with a custom key comparer the set and the
                // forward map can treat two keys differently.
                keys = new HashSet<TKey>();
                m_keysForValues[value] = keys;    // must go through dictionary because we use a special comparer for values
            }

            // The key set is updated before the forward map. Both steps can only fail on a null
            // key, which the ContainsKey check above already rejects with an exception, so in
            // practice both adds succeed together.
            keys.Add(key);
            m_valuesForKeys.Add(key, value);
        }

        /// <summary>
        /// Returns true if the dictioanry contains the specified key.  Checks to see if the key was passed
        /// to an earlier call to Add.
        /// </summary>
        [DebuggerStepThrough]
        public bool ContainsKey(TKey key) {
            return m_valuesForKeys.ContainsKey(key);
        }

        /// <summary>
        /// Returns a collection of all of the keys in the dictionary.
        /// </summary>
        public Dictionary<TKey, TValue>.KeyCollection Keys {
            [DebuggerStepThrough]
            get {
                return m_valuesForKeys.Keys;
            }
        }
        ICollection<TKey> IDictionary<TKey, TValue>.Keys {
            [DebuggerStepThrough]
            get { return Keys; }
        }

        /// <summary>
        /// Remove the specified key and it's associated value from the dictionary.
        /// </summary>
        public bool Remove(TKey key) {
            TValue curValue;
            if (!m_valuesForKeys.TryGetValue(key, out curValue)) {
                return false;
            }

            // The key is known to exist, so its value's key set must exist too; the indexer below
            // relies on that invariant and throws KeyNotFoundException if the two maps have
            // drifted apart.
            m_valuesForKeys.Remove(key);

            var keys = m_keysForValues[curValue];
            keys.Remove(key);

            // Removing the last key also removes the value, so ValueKeys, Values and
            // ValueKeys.Count never report a value that has no keys.
            if (keys.Count == 0) {
                m_keysForValues.Remove(curValue);
            }
            return true;
        }

        /// <summary>
        /// Remove the specified value and all keys and associated key - value pairs for the dictionary.bool
        /// </summary>
        /// <returns>True if the value was present in the dictionary otherwise false.</returns>
        public bool Remove(TValue value) {
            ICollection<TKey> keys;
            if (!m_keysForValues.TryGetValue(value, out keys)) {
                return false;
            }

            // Enumerates the key set while changing only the forward map, so the set is not
            // modified during the loop. The set is then dropped as a whole with the value rather
            // than emptied key by key.
            foreach (TKey key in keys) {
                m_valuesForKeys.Remove(key);
            }
            m_keysForValues.Remove(value);

            return true;
        }

        /// <summary>
        /// Retrieves the value associated with the the specified key, or returns the default value
        /// if the value is not present.
        /// 
        /// Returns true if the value was present, otherwise false.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value) {
            return m_valuesForKeys.TryGetValue(key, out value);
        }

        /// <summary>
        /// Provides a collection view on the values which are stored in the dictionary.
        /// </summary>
        public ValueCollection Values {
            [DebuggerStepThrough]
            get { return m_valueCollection; }
        }

        ICollection<TValue> IDictionary<TKey, TValue>.Values {
            [DebuggerStepThrough]
            get { return Values; }
        }

        /// <summary>
        /// Accesses the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key used to look up the value.</param>
        /// <returns>The associated value.</returns>
        /// <exception cref="KeyNotFoundException">The key was not found.</exception>
        public TValue this[TKey key] {
            [DebuggerStepThrough]
            get { return m_valuesForKeys[key]; }
            set {
                // Remove then Add rather than a direct overwrite, so the key moves out of the old
                // value's key set and into the new one's. Remove returns false for a new key,
                // which makes the setter act as an insert. If the old value had only this key, it
                // disappears from Values.
                Remove(key);
                Add(key, value);
            }
        }
        #endregion

        #region ICollection<KeyValuePair<TKey,TValue>> Members

        /// <summary>
        /// Implements the adding of a new key value pair to the dictionary.
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item) {
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// Clears all of the key value pairs from the dictionary.
        /// </summary>
        public void Clear() {
            m_valuesForKeys.Clear();
            m_keysForValues.Clear();
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item) {
            // The pair is checked against the forward map, using the default value comparer, so it
            // may disagree with a custom value comparer used by the reverse map.
            return ((ICollection<KeyValuePair<TKey, TValue>>)m_valuesForKeys).Contains(item);
        }

        void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) {
            ((ICollection<KeyValuePair<TKey, TValue>>)m_valuesForKeys).CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Returns the number of key - value pairs currently in the dictionary.
        /// </summary>
        public int Count {
            [DebuggerStepThrough]
            get { return m_valuesForKeys.Count; }
        }

        /// <summary>
        /// Returns true if the dictionary is read only.
        /// </summary>
        public bool IsReadOnly {
            [DebuggerStepThrough]
            get { return false; }
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item) {
            ICollection<TKey> keys;
            // A pair counts as present only if the key is currently mapped to exactly this value.
            // For example, with key 1 mapped to "a", removing pair (1, "b") returns false and
            // leaves key 1 in place.
            if (!m_keysForValues.TryGetValue(item.Value, out keys) ||
                !keys.Contains(item.Key)) {
                return false;
            }

            // At this point the key is known to map to item.Value, so the key-based Remove
            // performs the actual removal and keeps the reverse map in step.
            return this.Remove(item.Key);
        }
        #endregion

        #region IEnumerable<KeyValuePair<TKey,TValue>> Members

        /// <summary>
        /// Enumerates all of the key - value pairs in the dictionary.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() {
            // Enumerates one pair per key; a value shared by three keys appears three times here
            // but once in Values.
            return ((IEnumerable<KeyValuePair<TKey, TValue>>)m_valuesForKeys).GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }

        #endregion

        #region ICollection Members

        /// <summary>
        /// Copies the contents of the dictionary to another array.
        /// </summary>
        public void CopyTo(Array array, int index) {
            ((ICollection)m_valuesForKeys).CopyTo(array, index);
        }

        bool ICollection.IsSynchronized {
            [DebuggerStepThrough]
            get { return false; }
        }

        object ICollection.SyncRoot {
            [DebuggerStepThrough]
            get { return m_syncObject; }
        }

        #endregion
        #region calculated objects

        /// <summary>
        /// Value key collection which provides access to the mapping of a value to multiple keys which map to the value.
        /// </summary>
        public sealed class ValueKeyCollection : IDictionary<TValue, ICollection<TKey>>, ICollection {
            /// <summary>
            /// Read-only view: every mutating member throws NotSupportedException, and changes to
            /// the dictionary show up here immediately.
            /// </summary>
            private ManyToOneDictionary<TKey, TValue> m_owner;

            [DebuggerStepThrough]
            internal ValueKeyCollection(ManyToOneDictionary<TKey, TValue> owner) {
                m_owner = owner;
            }

            void IDictionary<TValue, ICollection<TKey>>.Add(TValue value, ICollection<TKey> keys) {
                throw new NotSupportedException("Collection is read only");
            }

            /// <summary>
            /// Checks to see if the dictionary contains the specified value.
            /// </summary>
            public bool ContainsKey(TValue value) {
                return m_owner.m_keysForValues.ContainsKey(value);
            }

            /// <summary>
            /// Returns a collection providing access to all of the values which are keys in this collection.
            /// </summary>
            public ICollection<TValue> Values {
                get {
                    // In this view the owner's values are the dictionary keys, so this Values
                    // property returns the owner's values, not the key collections.
                    return m_owner.m_keysForValues.Keys;
                }
            }

            ICollection<TValue> IDictionary<TValue, ICollection<TKey>>.Keys {
                get {
                    return m_owner.m_keysForValues.Keys;
                }
            }

            /// <summary>
            /// Not supported; the collection is read only.
            /// </summary>
            public bool Remove(TValue value) {
                throw new NotSupportedException("Collection is read only");
            }

            /// <summary>
            /// Retrieves a collection of all of the keys associated with a specified value.
            /// 
            /// Returns true if the value is found in the dictionary, otherwise returns false.
            ///  </summary>
            public bool TryGetValue(TValue value, out ICollection<TKey> keys) {
                return m_owner.m_keysForValues.TryGetValue(value, out keys);
            }

            ICollection<ICollection<TKey>> IDictionary<TValue, ICollection<TKey>>.Values {
                get { return m_owner.m_keysForValues.Values; }
            }

            /// <summary>
            /// Provides access to a collection view of all of the different collections of keys.
            /// </summary>
            public ICollection<ICollection<TKey>> Keys {
                get {
                    // Keys returns the key collections, mirroring the swapped Values above. Each
                    // collection returned is the live HashSet held by the owner, so editing it
                    // through ICollection<TKey> bypasses the forward map and breaks the two-map
                    // invariant.
                    return m_owner.m_keysForValues.Values;
                }
            }

            /// <summary>
            /// Retrieves the collection of keys which are associated with the specified value.
            /// </summary>
            /// <exception cref="KeyNotFoundException">The provided value is not present.</exception>
            public ICollection<TKey> this[TValue value] {
                // Returns the owner's live key set, not a copy; the note on Keys about editing
                // applies here too.
                get { return m_owner.m_keysForValues[value]; }
            }
            ICollection<TKey> IDictionary<TValue, ICollection<TKey>>.this[TValue val] {
                get {
                    return this[val];
                }
                set {
                    throw new NotSupportedException("Collection is read only");
                }
            }

            void ICollection<KeyValuePair<TValue, ICollection<TKey>>>.Add(KeyValuePair<TValue, ICollection<TKey>> item) {
                throw new NotSupportedException("Collection is read only");
            }

            /// <summary>
            /// Not supported; the collection is read only.
            /// </summary>
            public void Clear() {
                throw new NotSupportedException("Collection is read only");
            }

            /// <summary>
            /// Checks to see if the dictionary contains the specified keys.
            /// </summary>
            public bool Contains(KeyValuePair<TValue, ICollection<TKey>> item) {
                return ((ICollection<KeyValuePair<TValue, ICollection<TKey>>>)m_owner.m_keysForValues).Contains(item);
            }

            /// <summary>
            /// Copies the contents of the dictionary to an array.
            /// </summary>
            public void CopyTo(KeyValuePair<TValue, ICollection<TKey>>[] array, int arrayIndex) {
                ((ICollection<KeyValuePair<TValue, ICollection<TKey>>>)m_owner.m_keysForValues).CopyTo(array, arrayIndex);
            }

            /// <summary>
            /// Returns the number of values in the dictionary.
            /// </summary>
            public int Count {
                [DebuggerStepThrough]
                get { return m_owner.m_keysForValues.Count; }
            }

            /// <summary>
            /// Returns true if the dictionary is set to read only.
            /// </summary>
            public bool IsReadOnly {
                [DebuggerStepThrough]
                get { return true; }
            }

            /// <summary>
            /// Not supported; the collection is read only.
            /// </summary>
            public bool Remove(KeyValuePair<TValue, ICollection<TKey>> item) {
                throw new NotSupportedException("Collection is read only");
            }

            /// <summary>
            /// Returns an enumerator of all values and the collection of keys for the value.
            /// </summary>
            public IEnumerator<KeyValuePair<TValue, ICollection<TKey>>> GetEnumerator() {
                return ((IEnumerable<KeyValuePair<TValue, ICollection<TKey>>>)m_owner.m_keysForValues).GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator() {
                return this.GetEnumerator();
            }

            void ICollection.CopyTo(Array array, int index) {
                ((ICollection)m_owner.m_keysForValues).CopyTo(array, index);
            }

            bool ICollection.IsSynchronized {
                [DebuggerStepThrough]
                get { return false; }
            }

            object ICollection.SyncRoot {
                [DebuggerStepThrough]
                get { return m_owner.m_syncObject; }
            }
        }

        /// <summary>
        /// Value collection which implements the ICollection{TValue} interface.  This provides access
        /// to all of the values in the collection.
        /// </summary>
        [DebuggerTypeProxy(typeof(ManyToOneDictionary<,>.ValueCollection.ValueDebug))]
        [DebuggerDisplay("Count = {Count}")]
        public sealed class ValueCollection : ICollection<TValue>, ICollection {
            private ManyToOneDictionary<TKey, TValue> m_owner;
            private ICollection<TValue> m_collection;

            [DebuggerStepThrough]
            internal ValueCollection(ManyToOneDictionary<TKey, TValue> owner) {
                m_owner = owner;
                // Captures the reverse map's live KeyCollection once. Clear empties that map in
                // place and no code here replaces it, so the captured collection stays in step
                // with the dictionary.
                m_collection = m_owner.m_keysForValues.Keys;
            }

            void ICollection<TValue>.Add(TValue item) {
                throw new NotSupportedException("Collection is read only");
            }

            void ICollection<TValue>.Clear() {
                throw new NotSupportedException("Collection is read only");
            }

            [DebuggerStepThrough]
            public bool Contains(TValue item) {
                // Looks up the value as a key of the reverse map, so it uses the value comparer
                // and takes constant time instead of scanning the forward map.
                return m_collection.Contains(item);
            }

            /// <summary>
            /// Copies the contents of the key collection to a standard array.
            /// </summary>
            public void CopyTo(TValue[] array, int arrayIndex) {
                m_collection.CopyTo(array, arrayIndex);
            }

            /// <summary>
            /// Returns the current number of values in the collection.
            /// </summary>
            public int Count {
                [DebuggerStepThrough]
                get { return m_collection.Count; }
            }

            /// <summary>
            /// Returns if the dictionary is read only.
            /// </summary>
            public bool IsReadOnly {
                [DebuggerStepThrough]
                get { return true; }
            }

            bool ICollection<TValue>.Remove(TValue item) {
                throw new NotSupportedException("Collection is read only");
            }

            /// <summary>
            /// Implements enumerator for the values.
            /// </summary>
            public IEnumerator<TValue> GetEnumerator() {
                return m_collection.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator() {
                return m_collection.GetEnumerator();
            }

            void ICollection.CopyTo(Array array, int index) {
                ((ICollection)m_collection).CopyTo(array, index);
            }

            bool ICollection.IsSynchronized {
                [DebuggerStepThrough]
                get { return false; }
            }

            object ICollection.SyncRoot {
                [DebuggerStepThrough]
                get { return m_owner.m_syncObject; }
            }

            private class ValueDebug {
                private ValueCollection m_toDisplay;

                public ValueDebug(ValueCollection toDisplay) {
                    m_toDisplay = toDisplay;
                }

                public ICollection<TValue> Values {
                    get {
                        // Exposes the live distinct-value collection for the debugger display.
                        return m_toDisplay.m_collection;
                    }
                }
            }
        }

        private class DictionaryDebug {
            private ManyToOneDictionary<TKey, TValue> m_toDisplay;

            public DictionaryDebug(ManyToOneDictionary<TKey, TValue> toDisplay) {
                m_toDisplay = toDisplay;
            }

            public ICollection<KeyValuePair<TKey, TValue>> Collection {
                get {
                    // Shows one pair per key in the debugger; Values below shows each distinct
                    // value once.
                    return m_toDisplay.m_valuesForKeys;
                }
            }

            public ICollection<TValue> Values {
                get {
                    return m_toDisplay.m_keysForValues.Keys;
                }
            }
        }
        #endregion
    }
}
