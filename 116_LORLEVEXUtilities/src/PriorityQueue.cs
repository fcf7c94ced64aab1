using System;
using System.Collections.Generic;
using System.Diagnostics;


namespace LORLEVEX.Utilities
{
    /// <summary>
    /// PriortyQueue, only the items in it with the lowest value will be found.
    /// </summary>
    [DebuggerTypeProxy(typeof(PriorityQueue<,>.QueueDebug))]
    [DebuggerDisplay("Count = {Count}")]
    public class PriorityQueue<TKey, TValue>
    {
        private List<KeyValuePair<TKey, TValue>> m_list;
        private IComparer<TKey> m_keyComparer;

        /// <summary>Create a new PriorityQueue</summary>
        public PriorityQueue()
            : this(16, Comparer<TKey>.Default)
        {

        }

        /// <summary>
        /// Createa a new PriorityQueue
        /// </summary>
        public PriorityQueue(IComparer<TKey> equalityComparer)
            : this(16, equalityComparer)
        {

        }

        /// <summary>
        /// Create a new PriortyQueue with a given starting capacity
        /// </summary>
        public PriorityQueue(int capacity)
            : this(capacity, Comparer<TKey>.Default)
        {

        }

        /// <summary>
        /// Create a new PriortyQueue with a given starting capacity and a custom compare
        /// </summary>
        public PriorityQueue(int capacity, IComparer<TKey> comparer)
        {
            // The extra slot holds the sentinel added below, so the requested capacity still fits
            // without the list growing.
            m_list = new List<KeyValuePair<TKey, TValue>>(capacity + 1);
            //This keeps our 1st item at position 1, so we don't have to deal with +/- 1
            m_list.Add(new KeyValuePair<TKey, TValue>(default(TKey), default(TValue)));
            // The comparer is stored as given. Every ordering decision in this queue goes through
            // it, so a null comparer fails on the first comparison.
            m_keyComparer = comparer;
        }

        /// <summary>
        /// Make sense queue is collection object this mathod provided to make it compatible.
        /// </summary>
        /// <param name="key">Given key</param>
        /// <param name="value">Given value</param>
        public bool Enqueue(TKey key, TValue value)
        {
            KeyValuePair<TKey, TValue> newValue = new KeyValuePair<TKey, TValue>(key, value);
            int position = m_list.Count;
            m_list.Add(newValue);

            // Slot 0 is the sentinel, so a node at position p has its parent at p >> 1 and its
            // children at 2p and 2p + 1. For example, position 5 has parent 2 and children 10 and
            // 11.
            int half = position >> 1;
            //Bubbling up, sorting
            while (position != 1 && m_keyComparer.Compare(m_list[position].Key, m_list[half].Key) < 0)
            {
                // The new entry is swapped with its parent until the parent's key is not larger or
                // the entry reaches the root. Equal keys stop the climb, so an earlier entry with
                // the same key stays above it.
                m_list[position] = m_list[half];
                m_list[half] = newValue;
                position = half;
                half = position >> 1;
            }

            // True only when the new entry became the head, meaning Peek now returns it.
            return position == 1;
        }

        /// <summary>
        /// Get the 1st element of the PriortyQueue
        /// </summary>
        public KeyValuePair<TKey, TValue> Peek()
        {
            // Position 1 is the smallest key. On an empty queue only the sentinel exists, so this
            // index is out of range and the List throws.
            return m_list[1];
        }

        /// <summary>
        /// Get the count of the items in the PriortyQueue.
        /// Implemented to maintain maximum compatability
        /// </summary>
        public int Count
        {
            // Subtracts the sentinel, so an empty queue reports 0.
            get { return m_list.Count - 1; }
        }

        /// <summary>
        /// Finds the index of the first item matching <paramref name="key"/> inside the heap
        /// </summary>
        /// <param name="key">Key to locate</param>
        /// <returns>Index of the first matching item; -1 if not found</returns>
        public int IndexOfKey(TKey key)
        {
            // The scan follows heap order, not priority order. The returned index is shifted down
            // by one so it can be passed straight to RemoveAt, which shifts it back.
            for (int i = 1; i < m_list.Count; i++)
                if (m_keyComparer.Compare(key, m_list[i].Key) == 0)
                    return i - 1;
            return -1;
        }

        /// <summary>
        /// Finds the index of the first occurence item matching <paramref name="value"/> inside the heap
        /// </summary>
        /// <param name="value">Value to locate</param>
        /// <returns>Index of the first matching item; -1 if not found</returns>
        public int IndexOfValue(TValue value)
        {
            for (int i = 1; i < this.m_list.Count; i++)
                if (Object.Equals(value, m_list[i].Value))
                    return i - 1;
            return -1;
        }

        /// <summary>
        /// Finds the index of the first occurence item matching <paramref name="value"/> inside the heap, using a custom equality comparer
        /// </summary>
        /// <param name="value">Value to locate</param>
        /// <param name="comparer">Comparer to use</param>
        /// <returns>Index of the first matching item; -1 if not found</returns>
        public int IndexOfValue(TValue value, IEqualityComparer<TValue> comparer)
        {
            for (int i = 1; i < this.m_list.Count; i++)
                if (comparer.Equals(value, m_list[i].Value))
                    return i - 1;
            return -1;
        }

        /// <summary>
        /// Remove a object from the PriortyQueue at a certain position.
        /// Implemetned to maintain compatablity to List interface
        /// </summary>
        /// <param name="index">Postition of the item</param>
        public void RemoveAt(int index)
        {
            // Callers pass zero-based indexes as returned by IndexOfKey and IndexOfValue. The
            // shift maps them onto heap positions, which start at 1.
            index++;
            if (index <= 0 || index >= m_list.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The last entry fills the hole so the tree stays complete. After the removal, size
            // equals the new List count, so valid positions are 1 to size - 1.
            int size = m_list.Count - 1;
            KeyValuePair<TKey, TValue> save = m_list[size];
            m_list.RemoveAt(size);

            // When the removed entry was the last one, there is no hole to fill and no order to
            // restore.
            if (size == index)
            {
                return;
            }

            // The moved entry first climbs while its key is smaller than its parent's, then sifts
            // downward from where it stops.
            m_list[index] = save;
            int half = index >> 1;
            while (index != 1 && m_keyComparer.Compare(save.Key, m_list[half].Key) < 0)
            {
                m_list[index] = m_list[half];
                m_list[half] = save;
                index = half;
                half = index >> 1;
            }

            //A human comes up with a description, then some clever mathematician creates a formule out of the description
            int successorOrSelf;
            int successor = index;
            while (true)
            {
                successorOrSelf = successor;
                int doubleSuccessor = successorOrSelf * 2;

                // With both children present, the smaller one is picked. Each comparison uses the
                // current winner, so the entry moves only under a child with a strictly smaller
                // key.
                if (doubleSuccessor + 1 < size)
                {
                    if (m_keyComparer.Compare(m_list[successor].Key, m_list[doubleSuccessor].Key) > 0)
                    {
                        successor = doubleSuccessor;
                    }

                    if (m_keyComparer.Compare(m_list[successor].Key, m_list[doubleSuccessor + 1].Key) > 0)
                    {
                        successor = doubleSuccessor + 1;
                    }
                }
                else if (doubleSuccessor < size)
                {
                    if (m_keyComparer.Compare(m_list[successor].Key, m_list[doubleSuccessor].Key) > 0)
                    {
                        successor = doubleSuccessor;
                    }
                }

                // When neither child is smaller, the heap order below index holds again.
                if (successorOrSelf == successor)
                {
                    break;
                }
                else
                {
                    m_list[successorOrSelf] = m_list[successor];
                    m_list[successor] = save;
                }
            }
        }

        /// <summary>
        /// Get the next item out of the queue, and remove it.
        /// </summary>
        public KeyValuePair<TKey, TValue> Dequeue()
        {
            // Read before removal, because RemoveAt overwrites position 1 with the last entry. An
            // empty queue throws here.
            KeyValuePair<TKey, TValue> result = m_list[1];
            this.RemoveAt(0);
            return result;
        }

        /// <summary>
        /// A debug proxy for the PriorityQueue
        /// </summary>
        private class QueueDebug
        {
            private PriorityQueue<TKey, TValue> m_toDisplay;
            /// <summary>
            /// Create a new PriortyQueue to check
            /// </summary>
            public QueueDebug(PriorityQueue<TKey, TValue> toDisplay)
            {
                m_toDisplay = toDisplay;
            }

            /// <summary>
            /// Return all of the items in the PriortyQueue
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public ICollection<KeyValuePair<TKey, TValue>> Collection
            {
                // The displayed list includes the sentinel at index 0.
                get { return m_toDisplay.m_list; }
            }
        }
    }
}
