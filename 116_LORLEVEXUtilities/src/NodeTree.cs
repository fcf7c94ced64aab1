/*
 * Builds a keyed tree in which each node holds a value, a key, links to its parent and root, a
 * depth Level, and a lazily created NodeCollection of children keyed by TKey. Children are added
 * either by value, which wraps the value in a new child node, or by node. Adding by node moves an
 * existing node and its subtree under the owner through SetNewParent, which rejects cycles and
 * recomputes Parent, Root and Level down the subtree. Each structural change calls
 * IncrementModification on the owning node, which raises the counter of that node and of every
 * ancestor up to the root. The depth-first and breadth-first enumerators snapshot that counter on
 * the node they start from and throw if it changes while they run.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;

namespace LORLEVEX.Utilities
{
#pragma warning disable 1591
    /// <summary>
    /// All four fields are serialized. After deserialization, OnPostDeserialize points each child's
    /// Parent back at the node whose collection holds it.
    /// </summary>
    [Serializable]
    public class NodeTree<TKey, TValue> : IEnumerable<TValue>, IEnumerable<NodeTree<TKey, TValue>>
    {
        #region fields

        /// <summary>
        /// Change counter for this node's subtree. IncrementModification raises it for any change
        /// made at or below this node, and enumerators started on this node compare against it.
        /// </summary>
        int m_modificationCount;
        /// <summary>
        /// Cached root. The Root getter recomputes it from Parent whenever it is null.
        /// </summary>
        NodeTree<TKey, TValue> m_root;
        NodeTree<TKey, TValue> m_parent;
        /// <summary>
        /// Children keyed by TKey. It stays null until Nodes is first read, so HasChildNodes and
        /// the enumerators test for null rather than allocating an empty collection.
        /// </summary>
        NodeCollection m_internalNodes;

        #endregion

        #region properties

        /// <summary>
        /// Replacing the payload is not counted as a modification, so enumerators already running
        /// keep going.
        /// </summary>
        public TValue Value { get; set; }

        public NodeTree<TKey, TValue> Root
        {
            get
            {
                // With an empty cache the root is found through Parent.Root. That recursion stores
                // the result on every ancestor whose cache was also empty.
                if (m_root == null)
                {
                    if (Parent == null)
                    {
                        m_root = this;
                    }
                    else
                    {
                        m_root = Parent.Root;
                    }
                }
                return m_root;
            }
            private set
            {
                m_root = value;
            }
        }

        public NodeTree<TKey, TValue> Parent
        {
            get
            {
                return m_parent;
            }
            private set
            {
                m_parent = value;
            }
        }

        /// <summary>
        /// Depth from the root: 0 for a root, otherwise the parent's Level plus 1. SetNewParent
        /// keeps it current when a subtree moves.
        /// </summary>
        public int Level { get; private set; }

        /// <summary>
        /// Key under which this node is stored in its parent's NodeCollection. The node-based Add
        /// methods use it as the dictionary key.
        /// </summary>
        public TKey Key { get; internal set; }

        public bool HasChildNodes
        {
            // Reads the field rather than Nodes, so checking for children never creates an empty
            // collection.
            get { return m_internalNodes != null && m_internalNodes.Count > 0; }
        }

        public NodeCollection Nodes
        {
            get
            {
                if (m_internalNodes == null)
                {
                    m_internalNodes = new NodeCollection(this);
                }
                return m_internalNodes;
            }
        }

        #endregion

        #region construction

        /// <summary>
        /// Creates a standalone root with Level 0, no parent, the default key, and Root pointing at
        /// itself.
        /// </summary>
        public NodeTree()
        {
            Level = 0;
            Key = default(TKey);
            Parent = null;
            Root = this;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the node is already a root before key and
        /// value are assigned.
        /// </summary>
        public NodeTree(TKey key, TValue value)
            : this()
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Builds a child for NodeCollection's value-based Add and indexer. The parent must not be
        /// null because its Root and Level are read. The node is not stored in the parent's
        /// collection here; the caller does that. Example: a parent at Level 2 yields a child at
        /// Level 3 that shares the parent's Root.
        /// </summary>
        internal NodeTree(TValue value, NodeTree<TKey, TValue> parent, TKey key)
        {
            Value = value;
            Parent = parent;
            Root = Parent.Root;
            Level = Parent.Level + 1;
            Key = key;
        }

        [OnDeserialized]
        void OnPostDeserialize(StreamingContext sc)
        {
            if (m_internalNodes == null)
                return;

            // Restores Parent on each direct child. Every deserialized node runs its own handler,
            // so the links are rebuilt throughout the tree.
            foreach (var node in m_internalNodes.InternalValues.Values)
            {
                node.Parent = this;
            }
        }

        #endregion
        #region node modification

        // should never be able to recieve a valid parent argument from the consumer
        internal void SetNewParent(NodeTree<TKey, TValue> parent, NodeTree<TKey, TValue> root)
        {
            // Records whether the node was attached before any link changes, so it can be unlinked
            // from the old parent afterwards.
            var hasParent = Parent != null;
            // The cycle check runs only when the parent actually changes. It walks up from the new
            // parent through Parent links and throws if it meets this node, since that would make
            // the node its own ancestor. Example: with A over B over C, making A a child of C
            // visits C, B, A and throws. The throw happens before any link or collection has
            // changed.
            if (Parent != parent)
            {
                // detect cyclical
                var ancestor = parent;
                while (ancestor != null)
                {
                    if (ancestor == this)
                    {
                        throw new ArgumentException("Cannot add a child that is a parent of the current node");
                    }
                    ancestor = ancestor.Parent;
                }
            }

            if (hasParent && Parent != parent)
            {
                Parent.IncrementModification();
                // On a real move, the old parent counts a modification and drops this node from
                // its children by Key. A call with the same parent removes nothing.
                Parent.m_internalNodes.Remove(Key);
            }

            Parent = parent;
            Root = root;

            // Level follows the new parent. A null parent makes this node a root at Level 0.
            if (Parent != null)
            {
                Level = Parent.Level + 1;
            }
            else
            {
                Level = 0;
            }

            if (m_internalNodes == null)
                return;
            // Pushes the new Root and Level down the subtree. Each child is re-parented to this
            // node, which it already has, so the call skips the cycle check and removal and only
            // refreshes Root and Level. Example: moving a Level 0 node with one child under a
            // Level 2 node gives Levels 3 and 4.
            foreach (var item in m_internalNodes.InternalValues.Values)
            {
                item.SetNewParent(this, Root);
            }
        }

        internal void IncrementModification()
        {
            // Raises this node's counter and then each ancestor's, so an enumeration started on
            // any node above the change detects it. Interlocked makes each single increment
            // atomic.
            Interlocked.Increment(ref m_modificationCount);
            if (Parent != null)
            {
                Parent.IncrementModification();
            }
        }

        #endregion

        #region enumeration

        /// <summary>
        /// Yields the Value of this node and of each descendant in depth-first order, starting with
        /// this node's own value.
        /// </summary>
        public IEnumerator<TValue> GetEnumerator()
        {
            var enumerator = GetDepthFirstEnumerator();
            while (enumerator.MoveNext())
            {
                yield return enumerator.Current.Value;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }



        public IEnumerator<NodeTree<TKey, TValue>> GetDepthFirstEnumerator()
        {
            // This is an iterator, so the counter is read at the first MoveNext, not when the
            // method is called.
            var currentModification = m_modificationCount;
            var remaining = new Stack<NodeTree<TKey, TValue>>();
            remaining.Push(this);
            while (remaining.Count > 0)
            {
                // The check runs before each pop, so a change made while the caller holds a
                // yielded node is reported at the next MoveNext.
                if (currentModification != m_modificationCount)
                {
                    throw new InvalidOperationException("collection was modified during enumeration");
                }

                // Pre-order: a node is yielded after its children are pushed. The stack is last-in
                // first-out, so siblings come out in reverse of the dictionary's enumeration
                // order. Example: children pushed X then Y give this node, then Y with its
                // subtree, then X.
                var next = remaining.Pop();
                if (next.m_internalNodes != null)
                {
                    foreach (var child in next.m_internalNodes.InternalValues.Values)
                    {
                        remaining.Push(child);
                    }
                }
                yield return next;
            }
        }

        /// <summary>
        /// Level order: this node first, then all of its children, then the grandchildren. The
        /// queue is first-in first-out, so siblings keep the dictionary's order. The counter check
        /// works as in the depth-first enumerator.
        /// </summary>
        public IEnumerator<NodeTree<TKey, TValue>> GetBreadthFirstEnumerator()
        {
            var currentModification = m_modificationCount;
            var remaining = new Queue<NodeTree<TKey, TValue>>();
            remaining.Enqueue(this);
            while (remaining.Count > 0)
            {
                if (currentModification != m_modificationCount)
                {
                    throw new InvalidOperationException("collection was modified during enumeration");
                }

                var next = remaining.Dequeue();
                if (next.m_internalNodes != null)
                {
                    foreach (var child in next.m_internalNodes.InternalValues.Values)
                    {
                        remaining.Enqueue(child);
                    }
                }
                yield return next;
            }
        }

        /// <summary>
        /// Enumerating the tree as a sequence of nodes uses depth-first order.
        /// </summary>
        IEnumerator<NodeTree<TKey, TValue>> IEnumerable<NodeTree<TKey, TValue>>.GetEnumerator()
        {
            return GetDepthFirstEnumerator();
        }

        #endregion

        #region NodeCollection

        /// <summary>
        /// Holds the children of one owner node and exposes them two ways. As a dictionary of
        /// values, adding creates a new child node; as a dictionary of nodes, adding attaches an
        /// existing node. Both views share InternalValues, so Count, Keys and removal act on the
        /// same entries.
        /// </summary>
        public class NodeCollection : IDictionary<TKey, TValue>, IDictionary<TKey, NodeTree<TKey, TValue>>
        {
            #region properties and fields

            /// <summary>
            /// Maps each key to its child node. After a successful add, the node's Parent is Owner.
            /// </summary>
            internal Dictionary<TKey, NodeTree<TKey, TValue>> InternalValues { get; private set; }
            /// <summary>
            /// Created once in the constructor and returned by Values on every read.
            /// </summary>
            NodeTreeValues m_valueCollection;

            public NodeTree<TKey, TValue> Owner { get; private set; }
            #endregion
            #region construction
            internal NodeCollection(NodeTree<TKey, TValue> owner)
            {
                InternalValues = new Dictionary<TKey, NodeTree<TKey, TValue>>();
                Owner = owner;
                // Must come after InternalValues is set, because the wrapper captures that
                // dictionary's value collection.
                m_valueCollection = new NodeTreeValues(this);
            }
            #endregion
            #region nodeTreeMethods

            /// <summary>
            /// Read-only view of the child values. It projects each stored node to its Value, so it
            /// follows later adds and removes without being rebuilt. Add, Clear and Remove throw
            /// InvalidOperationException.
            /// </summary>
            public sealed class NodeTreeValues : ICollection<TValue>
            {
                #region construction

                NodeCollection m_nodeCollection;
                /// <summary>
                /// A Dictionary value collection is a live view of the dictionary, not a copy.
                /// </summary>
                Dictionary<TKey, NodeTree<TKey, TValue>>.ValueCollection m_valueCollection;
                internal NodeTreeValues(NodeCollection collection)
                {
                    m_nodeCollection = collection;
                    m_valueCollection = collection.InternalValues.Values;
                }

                #endregion
                #region unsupported methods

                void ICollection<TValue>.Add(TValue item)
                {
                    throw new InvalidOperationException();
                }

                void ICollection<TValue>.Clear()
                {
                    throw new InvalidOperationException();
                }


                #endregion
                #region supported methods

                /// <summary>
                /// Linear scan that compares with object.Equals, so a null item matches a null
                /// value.
                /// </summary>
                public bool Contains(TValue item)
                {
                    foreach (var value in m_valueCollection)
                    {
                        if (object.Equals(item, value.Value))
                        {
                            return true;
                        }
                    }
                    return false;
                }

                /// <summary>
                /// Writes the values in dictionary order starting at arrayIndex. The array needs
                /// room for Count items from that position.
                /// </summary>
                public void CopyTo(TValue[] array, int arrayIndex)
                {
                    foreach (var value in m_valueCollection)
                    {
                        array[arrayIndex++] = value.Value;
                    }
                }

                public int Count
                {
                    get { return m_valueCollection.Count; }
                }

                /// <summary>
                /// Taken from the dictionary's value collection, which reports itself read-only.
                /// </summary>
                bool ICollection<TValue>.IsReadOnly
                {
                    get { return ((ICollection<NodeTree<TKey, TValue>>)m_valueCollection).IsReadOnly; }
                }

                bool ICollection<TValue>.Remove(TValue item)
                {
                    throw new InvalidOperationException();
                }

                #endregion
                #region enumeration

                /// <summary>
                /// Walks the dictionary's enumerator, so changing the children mid-enumeration
                /// surfaces as that enumerator's InvalidOperationException.
                /// </summary>
                public IEnumerator<TValue> GetEnumerator()
                {
                    var enumerator = m_valueCollection.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        yield return enumerator.Current.Value;
                    }
                }

                System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
                {
                    return GetEnumerator();
                }
                #endregion
            }

            #endregion
            #region collection methods

            #region generic IDictionary<TKey,TValue> Members

            /// <summary>
            /// Wraps the value in a new child node at Owner.Level + 1. A duplicate key makes
            /// Dictionary.Add throw ArgumentException.
            /// </summary>
            public void Add(TKey key, TValue value)
            {
                Owner.IncrementModification();
                InternalValues.Add(key, new NodeTree<TKey, TValue>(value, Owner, key));
            }

            public bool ContainsKey(TKey key)
            {
                return InternalValues.ContainsKey(key);
            }

            public ICollection<TKey> Keys
            {
                get { return InternalValues.Keys; }
            }

            /// <summary>
            /// Removing by key drops the entry and detaches the removed node, which becomes its
            /// own root with Level 0.
            /// </summary>
            public bool Remove(TKey key)
            {
                // The modification is counted before the lookup, so a call for a missing key still
                // raises the counters.
                Owner.IncrementModification();
                NodeTree<TKey, TValue> node;
                if (!InternalValues.TryGetValue(key, out node))
                {
                    return false;
                }
                InternalValues.Remove(key);
                // Detaches after the entry is gone. SetNewParent then finds nothing left to remove
                // here, and it makes the removed node the root of its own subtree.
                node.SetNewParent(null, node);
                return true;
            }

            /// <summary>
            /// Value-based lookup. On a miss, value is set to default(TValue).
            /// </summary>
            public bool TryGetValue(TKey key, out TValue value)
            {
                NodeTree<TKey, TValue> node;
                if (InternalValues.TryGetValue(key, out node))
                {
                    value = node.Value;
                    return true;
                }
                value = default(TValue);
                return false;
            }

            /// <summary>
            /// Typed as NodeTreeValues so callers get the concrete view. The explicit IDictionary
            /// member below returns the same object.
            /// </summary>
            public NodeTreeValues Values
            {
                get
                {
                    return m_valueCollection;
                }
            }

            ICollection<TValue> IDictionary<TKey, TValue>.Values
            {
                get
                {
                    return m_valueCollection;
                }
            }

            /// <summary>
            /// The getter throws KeyNotFoundException for a missing key, as Dictionary's indexer
            /// does.
            /// </summary>
            public TValue this[TKey key]
            {
                get
                {
                    return InternalValues[key].Value;
                }
                set
                {
                    Owner.IncrementModification();
                    // An existing key keeps its node and subtree and only swaps the Value. A new
                    // key gets a fresh child node. The counters are raised in both cases.
                    if (InternalValues.ContainsKey(key))
                    {
                        InternalValues[key].Value = value;
                    }
                    else
                    {
                        InternalValues[key] = new NodeTree<TKey, TValue>(value, Owner, key);
                    }
                }
            }
            #endregion

            #region generic ICollection<KeyValuePair<TKey,TValue>> Members

            public void Add(KeyValuePair<TKey, TValue> item)
            {
                Owner.IncrementModification();
                InternalValues.Add(item.Key, new NodeTree<TKey, TValue>(item.Value, Owner, item.Key));
            }

            /// <summary>
            /// Matches only when the key exists and the stored node's Value equals item.Value under
            /// object.Equals.
            /// </summary>
            public bool Contains(KeyValuePair<TKey, TValue> item)
            {
                NodeTree<TKey, TValue> node;
                if (!InternalValues.TryGetValue(item.Key, out node))
                {
                    return false;
                }

                if (!object.Equals(node.Value, item.Value))
                {
                    return false;
                }
                return true;
            }

            public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
            {
                foreach (var node in InternalValues.Values)
                {
                    array[arrayIndex++] = new KeyValuePair<TKey, TValue>(node.Key, node.Value);
                }
            }

            /// <summary>
            /// Removes only when both key and value match. Unlike Remove(key), nothing is counted
            /// when there is no match.
            /// </summary>
            public bool Remove(KeyValuePair<TKey, TValue> item)
            {
                NodeTree<TKey, TValue> node;
                if (!InternalValues.TryGetValue(item.Key, out node))
                {
                    return false;
                }

                if (!object.Equals(node.Value, item.Value))
                {
                    return false;
                }

                Owner.IncrementModification();
                // SetNewParent goes through the old parent link and drops the entry from this same
                // dictionary by Key, so the Remove that follows finds it already gone.
                node.SetNewParent(null, node);
                InternalValues.Remove(item.Key);
                return true;
            }



            /// <summary>
            /// Yields key and node Value pairs straight from the dictionary's enumerator, so
            /// concurrent changes surface as Dictionary's exception.
            /// </summary>
            public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
            {
                var enumerator = InternalValues.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var kvp = new KeyValuePair<TKey, TValue>(enumerator.Current.Key, enumerator.Current.Value.Value);
                    yield return kvp;
                }
            }

            #endregion

            #region generic IDictionary<TKey, ValueTree> Members

            void IDictionary<TKey, NodeTree<TKey, TValue>>.Add(TKey key, NodeTree<TKey, TValue> value)
            {
                // The supplied key must equal the node's own Key; otherwise
                // ArgumentOutOfRangeException is thrown before anything changes.
                if (!object.Equals(key, value.Key))
                {
                    throw new ArgumentOutOfRangeException("value's key must be the same as the provided key");
                }
                Owner.IncrementModification();
                // The node is stored before SetNewParent runs. If the cycle check throws, the
                // entry is taken out again.
                InternalValues.Add(key, value);
                try
                {
                    // SetNewParent detaches the node from any former parent, then sets Parent,
                    // Root and Level for it and its subtree.
                    value.SetNewParent(Owner, Owner.Root);
                }
                catch (ArgumentException)
                {
                    InternalValues.Remove(key);
                    throw;
                }
            }

            /// <summary>
            /// The node's own Key is used, so no key check is needed. A duplicate key throws from
            /// Dictionary.Add before SetNewParent runs, and a cycle is rolled back as in the keyed
            /// Add.
            /// </summary>
            public void Add(NodeTree<TKey, TValue> value)
            {
                Owner.IncrementModification();
                InternalValues.Add(value.Key, value);
                try
                {
                    value.SetNewParent(Owner, Owner.Root);
                }
                catch (ArgumentException)
                {
                    InternalValues.Remove(value.Key);
                    throw;
                }
            }

            /// <summary>
            /// Returns the child node itself rather than its value.
            /// </summary>
            public bool TryGetValue(TKey key, out NodeTree<TKey, TValue> value)
            {
                return InternalValues.TryGetValue(key, out value);
            }

            ICollection<NodeTree<TKey, TValue>> IDictionary<TKey, NodeTree<TKey, TValue>>.Values
            {
                get { return InternalValues.Values; }
            }

            NodeTree<TKey, TValue> IDictionary<TKey, NodeTree<TKey, TValue>>.this[TKey key]
            {
                get
                {
                    return InternalValues[key];
                }
                set
                {
                    if (!object.Equals(key, value.Key))
                    {
                        throw new ArgumentOutOfRangeException("value's key must be the same as the provided key");
                    }

                    Owner.IncrementModification();
                    // A node already stored under this key is detached before it is overwritten
                    // in the dictionary.
                    NodeTree<TKey, TValue> replaced;
                    // Storing the same node again under its key does not detach it. A different
                    // node holding the key is detached through Remove(key), which counts another
                    // modification.
                    if (InternalValues.TryGetValue(key, out replaced) && replaced != value)
                    {
                        Remove(key);
                    }
                    // SetNewParent below moves value away from its former parent, if it has one.
                    InternalValues[key] = value;
                    try
                    {
                        value.SetNewParent(Owner, Owner.Root);
                    }
                    catch (ArgumentException)
                    {
                        InternalValues.Remove(key);
                        throw;
                    }
                }
            }
            #endregion
            #region generic ICollection<KeyValuePair<TKey,ValueTree>> Members

            /// <summary>
            /// Works like the keyed node Add: same key check, same rollback on a cycle.
            /// </summary>
            public void Add(KeyValuePair<TKey, NodeTree<TKey, TValue>> item)
            {
                if (!object.Equals(item.Key, item.Value.Key))
                {
                    throw new ArgumentOutOfRangeException("value's key must be the same as the provided key");
                }
                Owner.IncrementModification();
                InternalValues.Add(item.Key, item.Value);
                try
                {
                    item.Value.SetNewParent(Owner, Owner.Root);
                }
                catch (ArgumentException)
                {
                    InternalValues.Remove(item.Key);
                    throw;
                }
            }

            /// <summary>
            /// Uses Dictionary's pair Contains, which compares the key and then the node with the
            /// default comparer. NodeTree does not override Equals, so this is reference identity.
            /// </summary>
            bool ICollection<KeyValuePair<TKey, NodeTree<TKey, TValue>>>.Contains(KeyValuePair<TKey, NodeTree<TKey, TValue>> item)
            {
                return ((ICollection<KeyValuePair<TKey, NodeTree<TKey, TValue>>>)InternalValues).Contains(item);
            }

            void ICollection<KeyValuePair<TKey, NodeTree<TKey, TValue>>>.CopyTo(KeyValuePair<TKey, NodeTree<TKey, TValue>>[] array, int arrayIndex)
            {
                ((ICollection<KeyValuePair<TKey, NodeTree<TKey, TValue>>>)InternalValues).CopyTo(array, arrayIndex);
            }

            /// <summary>
            /// A removed node is detached and the modification is counted.
            /// </summary>
            bool ICollection<KeyValuePair<TKey, NodeTree<TKey, TValue>>>.Remove(KeyValuePair<TKey, NodeTree<TKey, TValue>> item)
            {
                // Succeeds only when the key maps to that very node. Only then is the modification
                // counted and the node detached as its own root.
                if (!((ICollection<KeyValuePair<TKey, NodeTree<TKey, TValue>>>)InternalValues).Remove(item))
                {
                    return false;
                }
                Owner.IncrementModification();
                item.Value.SetNewParent(null, item.Value);
                return true;
            }

            /// <summary>
            /// Unlike the value-based enumerator, this returns Dictionary's own enumerator of key
            /// and node pairs.
            /// </summary>
            IEnumerator<KeyValuePair<TKey, NodeTree<TKey, TValue>>> IEnumerable<KeyValuePair<TKey, NodeTree<TKey, TValue>>>.GetEnumerator()
            {
                return InternalValues.GetEnumerator();
            }
            #endregion
            #region generic ICollection<ValueTree> Members

            public void Clear()
            {
                Owner.IncrementModification();

                // The children are copied to a list first because SetNewParent removes each
                // detached node from this same dictionary through its old parent link, and
                // changing a Dictionary while enumerating its Values throws. Each former child
                // becomes a Level 0 root with its subtree intact.
                foreach (var value in new List<NodeTree<TKey, TValue>>(InternalValues.Values))
                {
                    value.SetNewParent(null, value);
                }

                InternalValues.Clear();
            }

            #endregion

            #region generic ICollection<object> Members

            public int Count
            {
                get { return InternalValues.Count; }
            }

            /// <summary>
            /// Both pair-based IsReadOnly views report the Dictionary's own setting.
            /// </summary>
            bool ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly
            {
                get { return ((ICollection<KeyValuePair<TKey, NodeTree<TKey, TValue>>>)InternalValues).IsReadOnly; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
            bool ICollection<KeyValuePair<TKey, NodeTree<TKey, TValue>>>.IsReadOnly
            {
                get { return ((ICollection<KeyValuePair<TKey, NodeTree<TKey, TValue>>>)InternalValues).IsReadOnly; }
            }
            #endregion
            #endregion
        }
        #endregion
    }
#pragma warning restore 1591
}
