using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A queue that also allows access to its items by index
    /// </summary>
    public partial class RandomAccessQueue<T> : IList<T>, IList
    {
        /// <summary>
        /// The array has one more slot than Capacity. m_startIndex is the array slot of public
        /// index 0. m_wrapIndex is always m_array.Length - m_startIndex, the number of public
        /// indexes that fit before the array end.
        /// </summary>
        T[] m_array;
        int m_startIndex;
        int m_count;
        int m_wrapIndex;
        /// <summary>
        /// Every mutation bumps this counter, so an enumerator already running can detect a change
        /// and throw.
        /// </summary>
        int m_modifyIndex;
        object m_lockObject = new object();

        /// <summary>
        /// Create a new RAQueue
        /// </summary>
        [DebuggerStepThrough]
        public RandomAccessQueue() : this(16) { }

        /// <summary>
        /// Create a new RAQueue with an initial capacity
        /// </summary>
        [DebuggerStepThrough]
        public RandomAccessQueue(int capacity)
        {
            m_array = new T[capacity + 1];
            // With a start of 0, no public index wraps until the array end.
            m_wrapIndex = m_array.Length;
        }

        /// <summary>
        /// Create a RAQueue from a colection
        /// </summary>
        public RandomAccessQueue(IEnumerable<T> collection) : this()
        {
            foreach (T item in collection)
            {
                Enqueue(item);
            }
        }

        /// <summary>
        /// Check or set the capacity of the RAQueue
        /// </summary>
        public int Capacity
        {
            [DebuggerStepThrough]
            get
            {
                // The size of the internal array is 1 larger than the real
                // capacity ... it's how the queue is implemented, and we don't
                // want to confuse someone as to why the capacity is 99 when they
                // set the capacity to 100 ... so return the real capacity
                return m_array.Length - 1;
            }
            set
            {
                // Capacy cannot be less than zero
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", "value < 0");
                // This queue technically supports 2 ^ 32 - 2 entries
                if (value >= int.MaxValue - 2)
                    throw new ArgumentOutOfRangeException("value", "value is beyond the max capacity");
                lock (m_lockObject)
                {
                    // Since the size of the internal array is the real Capacity + 1,
                    // we only need to do a re-allocation if the value is different from
                    // the current array size - 1 (we are doing a < check because we know
                    // that value won't be the same as the real capacity, the array length
                    // here includes the empty slot for differentiating between empty and
                    // full queues
                    if (m_array.Length == value + 1)
                        return;
                    // Shrinking below the current count would lose entries, so it is refused.
                    if (m_count > value)
                        throw new ArgumentOutOfRangeException("value",
                            "Capacity was less than the current size.");

                    // CopyTo writes entries in queue order. The new array is therefore linear from
                    // slot 0, which is why start and wrap can be reset.
                    m_modifyIndex++;
                    // Create the new array
                    var newArray = new T[value + 1];
                    // Need to move to the wrapped portion of the data onto the
                    // newly adjusted array
                    CopyTo(newArray, 0);

                    // Reset the start and wrap
                    m_startIndex = 0;

                    // Even though there may be more room in the array now, the start
                    // index is 0, so the wrap index needs to be set to the new array
                    // length
                    m_wrapIndex = newArray.Length;

                    m_array = newArray;
                }
            }
        }

        /// <summary>
        /// Take an item off the start of the queue
        /// </summary>
        /// <returns>The old starting item</returns>
        public T Dequeue()
        {
            lock (m_lockObject)
            {
                if (m_count == 0)
                    throw new InvalidOperationException("Queue empty.");
                m_modifyIndex++;
                T item = m_array[m_startIndex];

                // Increment the start index and decrement the number of entries
                m_startIndex++;
                // Keeps m_wrapIndex equal to Length - m_startIndex. When it hits 0, the start has
                // run off the array end and continues at slot 0.
                m_wrapIndex--;
                if (m_wrapIndex == 0)
                {
                    m_startIndex = 0;
                    // This can be found in the AdjustCapacityForAdd_Unlocked
                    // method also
                    m_wrapIndex = m_array.Length;
                }
                m_count--;
                return item;
            }
        }

        /// <summary>
        /// Add a new element to the end of the queue
        /// </summary>
        /// <param name="item">The new element</param>
        public void Enqueue(T item)
        {
            lock (m_lockObject)
            {
                // The growth happens before the slot is computed, because resizing moves every
                // entry and resets m_startIndex.
                AdjustCapacityForAdd_Unlocked();
                m_modifyIndex++;
                // Index m_count is one past the last entry. The unchecked mapping is used because
                // the checked one rejects index == Count.
                m_array[GetArrayIndexForPublicIndex_Unlocked_Unchecked(m_count)] = item;
                m_count++;
            }
        }

        /// <summary>
        /// Returns the item at the start of the queue.
        /// </summary>
        public T Peek()
        {
            lock (m_lockObject)
            {
                if (m_count == 0)
                {
                    throw new InvalidOperationException("Queue empty.");
                }
                return m_array[m_startIndex];
            }
        }

        void AdjustCapacityForAdd_Unlocked()
        {
            // This limit keeps m_count and the doubled capacity within int range.
            if (m_count == int.MaxValue - 1)
                throw new InvalidOperationException("Queue has the maximum possible entries");
            m_modifyIndex++;
            // Setting Capacity re-enters m_lockObject on the same thread, which Monitor allows.
            // Doubling stops at int.MaxValue - 1 to avoid overflow. For example, a count of 16
            // grows the capacity to 32.
            if (m_count == Capacity)
            {
                // Max capacity is the max possible value minus 1 ...the minus one
                // is there to handle empty and full different ... this means that
                // if count is this value, then we are full
                if (m_count >= (int.MaxValue - 1) / 2)
                    Capacity = int.MaxValue - 1;
                else
                    Capacity = Math.Max(1, Capacity * 2);
            }
        }

        /// <summary>
        /// Valid public indexes are 0 to Count - 1. The mapping relies on that range.
        /// </summary>
        int GetArrayIndexForPublicIndex_Unlocked(int index)
        {
            if (index >= m_count)
                throw new ArgumentOutOfRangeException("index", "index >= Count");
            if (index < 0)
                throw new ArgumentOutOfRangeException("index", "index < 0");
            return GetArrayIndexForPublicIndex_Unlocked_Unchecked(index);
        }

        /// <summary>
        /// Public indexes at or past the wrap point live at the front of the array. For example,
        /// with Length 17 and start 15 (wrap 2), public index 3 maps to 3 - 17 + 15 = 1.
        /// </summary>
        int GetArrayIndexForPublicIndex_Unlocked_Unchecked(int index)
        {
            // Index of the "wrapped" area
            if (index >= m_wrapIndex)
                index -= m_array.Length;
            // Adjust the index to compensate for queue start
            return index + m_startIndex;
        }

        int GetPublicIndexForArrayIndex_Unlocked(int index)
        {
            // This is the inverse of the mapping above. For example, with Length 17 and start 15,
            // array slot 1 gives 1 - 15 + 17 = 3.
            index -= m_startIndex;
            if (index < 0)
                index += m_array.Length;
            return index;
        }

        /// <summary>
        /// Add an element at the given index
        /// </summary>
        /// <param name="index">Where to add</param>
        /// <param name="item">What to add</param>
        public void Insert(int index, T item)
        {
            lock (m_lockObject)
            {
                AdjustCapacityForAdd_Unlocked();
                // The checked mapping requires index < Count, so index == Count (append at the
                // end) uses the unchecked mapping.
                int internalIndex = index == m_count
                    ? GetArrayIndexForPublicIndex_Unlocked_Unchecked(index)
                    : GetArrayIndexForPublicIndex_Unlocked(index);
                int stopIndex = GetArrayIndexForPublicIndex_Unlocked_Unchecked(m_count);
                int curIndex = stopIndex;
                m_modifyIndex++;
                while (curIndex != internalIndex)
                {
                    // Entries from the target slot to the end are shifted one slot toward the
                    // back, walking backward and wrapping from slot 0 to the last array slot. The
                    // free slot comes from the capacity check above.
                    int prevIndex = curIndex - 1;
                    if (prevIndex < 0)
                        prevIndex = m_array.Length - 1;
                    m_array[curIndex] = m_array[prevIndex];
                    curIndex = prevIndex;
                }
                m_array[internalIndex] = item;
                m_count++;
            }
        }

        /// <summary>
        /// Remove an item at a given index
        /// </summary>
        public void RemoveAt(int index)
        {
            lock (m_lockObject)
            {
                int internalIndex = GetArrayIndexForPublicIndex_Unlocked(index);
                int curIndex = internalIndex;
                // Entries after the removed slot are pulled one slot forward, wrapping at the
                // array end. The last slot is then left holding a stale copy.
                int stopIndex = GetArrayIndexForPublicIndex_Unlocked_Unchecked(m_count - 1);
                m_modifyIndex++;
                while (curIndex != stopIndex)
                {
                    int nextIndex = curIndex + 1;
                    if (nextIndex == m_array.Length)
                        nextIndex = 0;
                    m_array[curIndex] = m_array[nextIndex];
                    curIndex = nextIndex;
                }
                m_count--;
            }
        }

        /// <summary>
        /// Get or set an item by index
        /// </summary>
        public T this[int index]
        {
            get
            {
                // The indexer takes m_lockObject so its bounds check and mapping read the
                // shared fields consistently.
                lock (m_lockObject)
                {
                    return m_array[GetArrayIndexForPublicIndex_Unlocked(index)];
                }
            }
            set
            {
                lock (m_lockObject)
                {
                    m_array[GetArrayIndexForPublicIndex_Unlocked(index)] = value;
                }
            }
        }

        #region ICollection<T> Members
        /// <summary>
        /// Adds an item to the end of the IList<T>.
        /// </summary>
        /// <param name="item">The object to add to the end of the IList<T>. The value can be null for reference types.</param>
        public void Add(T item)
        {
            Enqueue(item);
        }

        /// <summary>
        /// Reset the queue to empty
        /// </summary>
        public void Clear()
        {
            lock (m_lockObject)
            {
                m_modifyIndex++;
                // Entries stay in the array. They are only marked unused and get overwritten by
                // later adds.
                m_startIndex = 0;
                m_count = 0;
                m_wrapIndex = m_array.Length;
            }
        }

        /// <summary>
        /// Determins if a given item exist in the IList
        /// </summary>
        /// <param name="item">The object to locate in the IList<T></param>
        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        /// <summary>
        /// Copies the entire IList<T> to a one-dimensional Array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">Target array</param>
        /// <param name="arrayIndex">Where to start copying</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (m_lockObject)
            {
                // This block copies up to the wrap index
                int copyTo = Math.Min(m_count, m_wrapIndex);
                // The first part runs from m_startIndex up to the array end or the last entry. Any
                // remainder sits at the array front. The target array must hold m_count items from
                // arrayIndex.
                Array.Copy(m_array, m_startIndex, array, arrayIndex, copyTo);

                // If there is more data available, copy it now
                if (m_count > copyTo)
                    Array.Copy(m_array, 0, array, copyTo + arrayIndex, m_count - copyTo);
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the IList<T>.
        /// </summary>
        public int Count
        {
            get { return m_count; }
        }

        /// <summary>
        /// Gets a value indicating whether the IList<T> is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the IList<T>.
        /// </summary>
        /// <param name="item">The object to remove from the IList<T>. The value can be null for reference types.</param>
        public bool Remove(T item)
        {
            lock (m_lockObject)
            {
                // IndexOf and RemoveAt take the same lock again. Holding it across both keeps the
                // found index valid until the removal.
                int index = IndexOf(item);
                if (index < 0)
                    return false;
                RemoveAt(index);
                return true;
            }
        }
        #endregion

        #region IEnumerable<T> Members

        /// <summary>
        /// Returns an enumerator that iterates through the IList<T>.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            // IEnumerable<T> is more like a snapshot, so we don't have to worry about
            // other threads accessing the data and "changing" the order ... that is
            // because there isn't any change, we are just making a copy from the state
            // when we started enumeration
            int startModify = m_modifyIndex;
            // The end slot and m_startIndex are read outside the lock. Each element read is locked
            // and checked against startModify, so any mutation after the first read stops the
            // enumeration with an exception.
            int end = GetArrayIndexForPublicIndex_Unlocked_Unchecked(m_count);
            for (
                // Start at the beginning of the used items
                // Note this is an index into the ~ARRAY~.
                // So, if the queue has 2 elements, the first
                // at [15] and the next at [0] the given index
                // will be 15
                int index = m_startIndex;
                // Loop through the end (do not include end)
                // Note that if the array wraps around, it is
                // possible for end to be less than index, so
                // we check that index != end, and not
                // index < end
                index != end;
                // Move index forward for the next iteration,
                // wrapping to index 0 of the array when the
                // end of the array is passed
                index = index + 1 == m_array.Length ? 0 : index + 1)
            {
                // Lock the private inernal state while doing the
                // data copy
                T curElement;
                lock (m_lockObject)
                {
                    if (startModify != m_modifyIndex)
                        throw new InvalidOperationException("Collection modified");
                    curElement = m_array[index];
                }
                yield return curElement;
            }
        }
        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region IList<T> Members

        bool System.Collections.IList.IsFixedSize
        {
            get { return false; }
        }

        object System.Collections.IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                // The type test rejects null even when T is a reference type, so null cannot be
                // stored through the non-generic interface.
                if (value is T == false) throw new ArgumentException("value is not " + typeof(T).Name, "value");
                this[index] = (T)value;
            }
        }
        #endregion

        #region ICollection Members

        void System.Collections.ICollection.CopyTo(Array array, int index)
        {
            // The array must be exactly typed as T[]. Other element types are refused, not
            // converted.
            if (!(array is T[])) throw new ArgumentException("array is not a collection of " + typeof(T).Name, "array");
            CopyTo((T[])array, index);
        }

        public bool IsSynchronized
        {
            // Reports true because the mutating members lock m_lockObject internally. The same
            // object is exposed as SyncRoot for callers that need several calls kept together.
            get { return true; }
        }

        public object SyncRoot
        {
            get { return m_lockObject; }
        }
        #endregion

        #region IList Members

        int System.Collections.IList.Add(object value)
        {
            if (value is T == false) throw new ArgumentException("value is not " + typeof(T).Name, "value");
            // The lock keeps m_count - 1 equal to the slot just added, even if other threads add
            // concurrently.
            lock (m_lockObject)
            {
                Add((T)value);
                return m_count - 1;
            }
        }

        bool System.Collections.IList.Contains(object value)
        {
            if (value is T == false) throw new ArgumentException("value is not " + typeof(T).Name, "value");
            return Contains((T)value);
        }

        int System.Collections.IList.IndexOf(object value)
        {
            if (value is T == false) throw new ArgumentException("value is not " + typeof(T).Name, "value");
            return IndexOf((T)value);
        }

        void System.Collections.IList.Insert(int index, object value)
        {
            if (value is T == false) throw new ArgumentException("value is not " + typeof(T).Name, "value");
            Insert(index, (T)value);
        }

        void System.Collections.IList.Remove(object value)
        {
            if (value is T == false) throw new ArgumentException("value is not " + typeof(T).Name, "value");
            Remove((T)value);
        }
        #endregion
    }
}
