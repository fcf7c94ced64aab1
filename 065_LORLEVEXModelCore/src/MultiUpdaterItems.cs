using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LORLEVEX.Utilities;



namespace LORLEVEX.Model.Core
{
    public sealed class MultiUpdaterItems : IList<IChangingData>
    {
        private readonly MultiUpdater m_timedUpdate_99r;
        /// <summary>
        /// Keys are compared by reference, so two distinct items that are equal by value can both
        /// be held. The order of insertion is kept for index access.
        /// </summary>
        private readonly OrderedDictionary<IChangingData, ItemInfo> m_updateList_C1 = new OrderedDictionary<IChangingData, ItemInfo>(RefEqualityComparer<IChangingData>.Instance);

        /// <summary>
        /// The values are used as indexes into m_updateCountInState_C1, so they must stay 0 to 2
        /// and match that array's length.
        /// </summary>
        private enum UpdateState : byte
        {
            ReadyToInvalidate,
            WaitingOnRead,
            UpdatedInInterval
        }

        // Number of items currently in each update state
        private int[] m_updateCountInState_C1 = new int[3];

        #region Item class

        /// <summary>
        /// Each record is created for exactly one insertion. Re-adding the same data makes a new
        /// record, which lets background work spot records that are stale.
        /// </summary>
        private class ItemInfo
        {
            internal readonly IChangingData UpdateValue_AA00r;
            internal UpdateState UpdateState_C1;

            private ItemInfo(IChangingData updateData)
            {
                UpdateValue_AA00r = updateData;
                UpdateState_C1 = UpdateState.ReadyToInvalidate;
            }

            internal static ItemInfo Create_99(IChangingData updateData)
            {
                return new ItemInfo(updateData);
            }
        }

        #endregion

        #region Constructor/Destructor

        [System.Diagnostics.DebuggerStepThrough]
        internal MultiUpdaterItems(MultiUpdater update)
        {
            m_timedUpdate_99r = update;
        }

        #endregion

        #region IList<IOutput> members
        #region Index

        public int IndexOf(IChangingData item)
        {
            if (item.IsNull())
                return -1;

            lock (m_timedUpdate_99r.m_C1_lock)
            {
                return m_updateList_C1.Keys.IndexOf(item);
            }
        }

        /// <summary>
        /// Insert an item into the updater.
        /// </summary>
        /// <param name="index">Index to place item (does not matter, order has no affect)</param>
        /// <param name="item">The item to add.</param>
        /// <exception cref="InvalidOperationException">Item added is not a child of the node.</exception>
        /// <exception cref="ArgumentNullException">Item added is null.</exception>
        /// <exception cref="InvalidOperationException">Target item already exists in collection.</exception>
        public void Insert(int index, IChangingData item)
        {
            if (item == null)
                throw new ArgumentNullException("item", "Cannot add null to collection");

            // Only items whose manager belongs to this updater's Node are accepted. The same check
            // is made in every add path.
            if (!item.Manager.Node.RefEquals(m_timedUpdate_99r.Node))
                throw new InvalidOperationException("Item is not a child of correct Node.");

            // IsSupported is read before the lock is taken, so the property is not evaluated while
            // the shared lock is held.
            bool isSupported = item.IsSupported;

            lock (m_timedUpdate_99r.m_C1_lock)
            {
                // Unlike Add, which returns false for a duplicate, Insert throws.
                if (m_updateList_C1.ContainsKey(item))
                    throw new InvalidOperationException("Cannot insert an item that already exists in the collection");

                ItemInfo info = ItemInfo.Create_99(item);
                m_updateList_C1.Insert(index, new KeyValuePair<IChangingData, ItemInfo>(item, info));
                OnItemsAdded_C1Unlocked(new List<Tuple<ItemInfo, bool>>() { new Tuple<ItemInfo, bool>(info, isSupported) });
            }
        }

        /// <summary>
        /// Removes the item at the specified index
        /// </summary>
        /// <param name="index">The index of the item to remove</param>
        /// <exception cref=" ArgumentOutOfRangeException">Index is outside the range of the collection.</exception>
        public void RemoveAt(int index)
        {
            lock (m_timedUpdate_99r.m_C1_lock)
            {
                ItemInfo item = m_updateList_C1.Values[index];
                m_updateList_C1.RemoveAt(index);
                OnItemsRemoved_C1Unlocked(new List<ItemInfo>() { item });
            }
        }

        /// <summary>
        /// Access item by index.
        /// </summary>
        /// <param name="index">The index of item to get.</param>
        /// <returns>Item at that index.</returns>
        /// <exception cref=" ArgumentOutOfRangeException">Index is outside the range of the collection.</exception>
        /// <remarks>
        /// This method will do a simple replace.  A NULL value is not allowed.  If you need your values to be preserved
        /// use ResetCollection when replacing an item.  Also note, this will not detect any duplicate IDs.
        /// </remarks>
        /// <exception cref="InvalidOperationException">Cannot set an item twice in collection</exception>
        /// <exception cref="ArgumentNullException">Item being set is null.</exception>
        public IChangingData this[int index]
        {
            get
            {
                lock (m_timedUpdate_99r.m_C1_lock)
                {
                    return m_updateList_C1.Keys[index];
                }
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("item", "Cannot add null to collection");

                bool isSupported = value.IsSupported;

                lock (m_timedUpdate_99r.m_C1_lock)
                {
                    // IndexOf takes the same lock again, which works because C# lock is re-entrant
                    // on the same thread. Setting an item at the index it already holds is
                    // allowed; it replaces its record and resets its state.
                    int existingIndex = IndexOf(value);
                    if (existingIndex != -1 && existingIndex != index)
                        throw new InvalidOperationException("Cannot set item twice in collection");

                    ItemInfo oldItem = m_updateList_C1.Values[index];
                    ItemInfo newItem = ItemInfo.Create_99(value);

                    m_updateList_C1[index] = new KeyValuePair<IChangingData, ItemInfo>(value, newItem);
                    // Removal is reported before addition, so the counters take the old state away
                    // before the new item is counted as ReadyToInvalidate.
                    OnItemsRemoved_C1Unlocked(new List<ItemInfo>() { oldItem });
                    OnItemsAdded_C1Unlocked(new List<Tuple<ItemInfo, bool>>() { new Tuple<ItemInfo, bool>(newItem, isSupported) });
                }
            }
        }
        #endregion

        #region ICollection Members

        void ICollection<IChangingData>.Add(IChangingData item)
        {
            Add(item);
        }

        /// <summary>
        /// Clears all current links in that collection and replaces it with the parameter
        /// </summary>
        public void Clear()
        {
            lock (m_timedUpdate_99r.m_C1_lock)
            {
                // The values are copied before clearing, so the removal notice still sees every
                // record and its state.
                var items = m_updateList_C1.Values.ToList();
                m_updateList_C1.Clear();
                OnItemsRemoved_C1Unlocked(items);
            }
        }

        /// <summary>
        /// Checks if a specified element is contained in the collection
        /// </summary>
        /// <param name="item">The item to check</param>
        /// <returns>True if the item is in the collection, otherwise false</returns>
        public bool Contains(IChangingData item)
        {
            if (item.IsNull())
                return false;

            lock (m_timedUpdate_99r.m_C1_lock)
            {
                return m_updateList_C1.ContainsKey(item);
            }
        }

        /// <summary>
        /// Copies the collection to an array.  This assumes the array is big enough.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        /// <remarks>This assumes that the passed in array is at least the same size as this collection.</remarks>
        public void CopyTo(IChangingData[] array, int arrayIndex)
        {
            lock (m_timedUpdate_99r.m_C1_lock)
            {
                m_updateList_C1.Keys.CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// Gets the number of items in the collection
        /// </summary>
        public int Count
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                lock (m_timedUpdate_99r.m_C1_lock)
                {
                    return m_updateList_C1.Count;
                }
            }
        }

        /// <summary>
        /// True if IsReadOnly, otherwise false
        /// </summary>
        public bool IsReadOnly
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return false; }
        }

        /// <summary>
        /// Removes an item from the collection
        /// </summary>
        /// <param name="item">The item to remove</param>
        /// <returns>True if removed, false if not found.</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public bool Remove(IChangingData item)
        {
            if (item.IsNull())
                return false;

            lock (m_timedUpdate_99r.m_C1_lock)
            {
                ItemInfo info;
                if (m_updateList_C1.TryGetValue(item, out info))
                {
                    m_updateList_C1.Remove(item);
                    OnItemsRemoved_C1Unlocked(new List<ItemInfo>() { info });

                    return true;
                }

                return false;
            }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Enumerates all the items in the collection.
        /// </summary>
        /// <remarks>This operation has the possibility to throw a IndexOutOfRange (or similiar) exception since
        /// it isn't a shapshot of the collection</remarks>
        /// <returns>An enumerator to enumerate over the collection</returns>
        public IEnumerator<IChangingData> GetEnumerator()
        {
            lock (m_timedUpdate_99r.m_C1_lock)
            {
                // A copy is enumerated, so changes made to the list later do not affect an
                // enumeration already in progress.
                return m_updateList_C1.Keys.ToList().GetEnumerator();
            }
        }

        internal List<IChangingData> GetSnapshot_C1()
        {
            lock (m_timedUpdate_99r.m_C1_lock)
            {
                return m_updateList_C1.Keys.ToList();
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds an item to be updated
        /// </summary>
        /// <param name="item">The item to updatedated</param>
        /// <returns>True if the item qualified for updating (was supported), otherwise false</returns>
        public bool Add(IChangingData item)
        {
            return Add_AA00(item);
        }

        /// <summary>
        /// Adds an IEnumerable of ISupportsUpdate to be updated
        /// </summary>
        /// <param name="items">The items to add</param>
        public void AddRange(IEnumerable<IChangingData> items)
        {
            AddRange_AA00(items);
        }

        /// <summary>
        /// Add a range of items at once.
        /// </summary>
        /// <param name="items">Items to add</param>
        /// <exception cref="InvalidOperationException">Item added is not a child of the node.</exception>
        public void AddRange(params IChangingData[] items)
        {
            AddRange_AA00(items);
        }

        /// <summary>
        /// Will remove all items that match the condition.
        /// </summary>
        /// <param name="condition">This function will be passed each item having their Update data passed (This value can be null and still removed from collection).</param>
        /// <returns>Returns the number of items removed from the pool.</returns>
        public int RemoveWhere(Predicate<IChangingData> condition)
        {
            return RemoveWhere_C1(condition);
        }

        /// <summary>
        /// Reset the updatable collection to a new set
        /// </summary>
        /// <param name="newValues">The new collection to update.</param>
        /// <remarks>
        /// The method will calculate the difference from old and new collection and just add/remove the differences 
        /// between them.  If a particular item is found in both the old and the new collection, no operation will
        /// be attempted on that item (that means a AddWrite won't re-add it nor will the masters value be retained 
        /// in that case).
        /// </remarks>
        /// <exception cref="InvalidOperationException">Item added is not a child of the node.</exception>
        /// <exception cref="ArgumentNullException">Item added is null.</exception>
        public void ResetCollectionTo(IEnumerable<IChangingData> newValues)
        {
            // Duplicates are taken out using the items' own equality, and nulls are dropped.
            // IsSupported is read here, outside the lock.
            var newOutputs = (from a in new HashSet<IChangingData>(newValues.Where(a => a.IsNotNull()))
                              select new Tuple<IChangingData, bool>(a, a.IsSupported)).ToList();

            ResetCollectionTo_C1(newOutputs);
        }

        #endregion

        #region Internal Helpers

        internal bool Add_AA00(IChangingData item_AA00r)
        {
            // A null item is quietly refused and returns false, while Insert throws for null.
            if (item_AA00r == null)
                return false;

            if (!item_AA00r.Manager.Node.RefEquals(m_timedUpdate_99r.Node))
                throw new InvalidOperationException("Item is not a child of correct Node.");

            bool isSupported = item_AA00r.IsSupported;

            lock (m_timedUpdate_99r.m_C1_lock)
            {
                if (m_updateList_C1.ContainsKey(item_AA00r))
                    return false;

                ItemInfo info = ItemInfo.Create_99(item_AA00r);
                m_updateList_C1.Add(item_AA00r, info);

                OnItemsAdded_C1Unlocked(new List<Tuple<ItemInfo, bool>> { new Tuple<ItemInfo, bool>(info, isSupported) });
                return true;
            }
        }

        private void AddRange_AA00(IEnumerable<IChangingData> items)
        {
            if (items.IsNull())
                return;

            // The Node check runs over all items before any is added, so a bad item means no items
            // are added at all.
            if (items.Any(ichDt_AA00r => ichDt_AA00r != null && !ichDt_AA00r.Manager.Node.RefEquals(m_timedUpdate_99r.Node)))
                throw new InvalidOperationException("Item must be a child of correct Node.");

            var list = (from a in items.Where(a => a.IsNotNull())
                        select new Tuple<IChangingData, bool>(a, a.IsSupported)).ToList();

            lock (m_timedUpdate_99r.m_C1_lock)
            {
                List<Tuple<ItemInfo, bool>> added = new List<Tuple<ItemInfo, bool>>();
                foreach (Tuple<IChangingData, bool> item in list)
                {
                    // Items already present, and repeats inside the same batch, are skipped
                    // without an error.
                    if (!m_updateList_C1.ContainsKey(item.Item1))
                    {
                        ItemInfo info = ItemInfo.Create_99(item.Item1);
                        added.Add(new Tuple<ItemInfo, bool>(info, item.Item2));
                        m_updateList_C1.Add(item.Item1, info);
                    }
                }

                // Listeners are only called when at least one item is new.
                if (added.Count > 0)
                    OnItemsAdded_C1Unlocked(added);
            }
        }

        internal int RemoveWhere_C1(Predicate<IChangingData> condition)
        {
            lock (m_timedUpdate_99r.m_C1_lock)
            {
                List<Tuple<int, ItemInfo>> removed = new List<Tuple<int, ItemInfo>>();
                for (int i = 0; i < m_updateList_C1.Count; i++)
                {
                    // Indexes are gathered in ascending order during one pass; nothing is removed
                    // yet, so the indexes stay valid while scanning.
                    if (condition(m_updateList_C1[i].Value.UpdateValue_AA00r))
                        removed.Add(new Tuple<int, ItemInfo>(i, m_updateList_C1[i].Value));
                }

                // Remove from the bottom up.
                for (int i = removed.Count - 1; i >= 0; i--)
                {
                    m_updateList_C1.RemoveAt(removed[i].Item1);
                }

                // The listeners and the counters are notified even when nothing matched; an empty
                // sequence just schedules an empty background unregister.
                OnItemsRemoved_C1Unlocked(removed.Select(i => i.Item2));
                return removed.Count;
            }
        }

        internal void ResetCollectionTo_C1(IEnumerable<Tuple<IChangingData, bool>> newValues)
        {
            lock (m_timedUpdate_99r.m_C1_lock)
            {
                if (CentralManager.s_loggerDebug_99r)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Reset Collection to: ");
                    foreach (var item in newValues)
                    {
                        sb.AppendLine(item.Item1.ToString());
                    }
                    CentralManager.s_logger_99r.Debug(sb.ToString());
                }
                Dictionary<IChangingData, ItemInfo> removedObjects = new Dictionary<IChangingData, ItemInfo>(RefEqualityComparer<IChangingData>.Instance);
                foreach (var item in m_updateList_C1.Values)
                {
                    removedObjects.Add(item.UpdateValue_AA00r, item);
                }

                // Add new items
                List<Tuple<ItemInfo, bool>> newItems = new List<Tuple<ItemInfo, bool>>();
                // Every item is checked before the list is cleared, so a bad item leaves it whole.
                foreach (var item in newValues)
                {
                    if (item == null)
                        throw new ArgumentNullException("item", "Cannot add null to collection");
                    if (!item.Item1.Manager.Node.RefEquals(m_timedUpdate_99r.Node))
                        throw new InvalidOperationException("Item is not a child of correct Node.");
                }

                // The list is rebuilt in the order of newValues. Records for items that are kept
                // are reused, so their update state and counter entries carry over unchanged.
                m_updateList_C1.Clear();

                foreach (var item in newValues)
                {
                    // We didn't remove it, thus it should go to new set
                    ItemInfo info;
                    if (removedObjects.TryGetValue(item.Item1, out info))
                        removedObjects.Remove(item.Item1);
                    else
                    {
                        info = ItemInfo.Create_99(item.Item1);
                        // We didn't remove it but this is the first time it has been added.
                        newItems.Add(new Tuple<ItemInfo, bool>(info, item.Item2));
                    }

                    m_updateList_C1.Add(info.UpdateValue_AA00r, info);
                }

                if (CentralManager.s_loggerDebug_99r)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Reset Collection to (ADDED): ");
                    foreach (var item in newItems)
                    {
                        sb.AppendLine(item.Item1.UpdateValue_AA00r.ToString());
                    }
                    CentralManager.s_logger_99r.Debug(sb.ToString());
                    sb.Length = 0;
                    sb.AppendLine("Reset Collection to (REMOVED): ");
                    foreach (var item in removedObjects.Values)
                    {
                        sb.AppendLine(item.UpdateValue_AA00r.ToString());
                    }
                    CentralManager.s_logger_99r.Debug(sb.ToString());
                }

                // Added items are reported before removed ones. Because the removal unregister is
                // delayed, it will still see any item that stays in the list.
                OnItemsAdded_C1Unlocked(newItems);
                OnItemsRemoved_C1Unlocked(removedObjects.Values);
            }
        }

        private void OnItemsRemoved_C1Unlocked(IEnumerable<ItemInfo> removed)
        {
            foreach (var item in removed)
            {
                // Every removal decrements the counter for the state the item was in, so the three
                // counts stay equal in sum to the list size. An item removed twice would drive a
                // count below zero, which is why callers take it out of the list first.
                m_updateCountInState_C1[(byte)item.UpdateState_C1]--;
                UpdateManager.ItemRemoved_99(m_timedUpdate_99r, item.UpdateValue_AA00r, m_timedUpdate_99r.Node);
            }

            // The deregister can be delayed (it ensures there isn't already a request on this interface pending)
            // However, do not bother if caller put it right back
            ThreadInvoker.BeginInvoke<IEnumerable<ItemInfo>>(r => {
                ConnectionUpdateInfo updateInfo;
                // If the connection info no longer exists there is nothing to unregister, so the
                // whole batch is dropped silently.
                if (!CentralManager.TryGetExistingConnectionInfo_M1(m_timedUpdate_99r.m_connection_AA00r, out updateInfo))
                    return;

                foreach (var item in r)
                {
                    var readable = item.UpdateValue_AA00r.ReadSource;
                    lock (m_timedUpdate_99r.m_C1_lock)
                    {
                        if (m_updateList_C1.ContainsKey(item.UpdateValue_AA00r))
                            continue;

                        updateInfo.UnregisterReadRequest_M1(item.UpdateValue_AA00r, readable, m_timedUpdate_99r.m_updaterID_99r);
                    }
                }
            }, removed);
        }

        private void OnItemsAdded_C1Unlocked(ICollection<Tuple<ItemInfo, bool>> added)
        {
            // New items always start in ReadyToInvalidate, so the whole batch is added to that
            // counter in one step before any listener runs.
            m_updateCountInState_C1[(byte)UpdateState.ReadyToInvalidate] += added.Count;
            foreach (var item in added)
            {
                UpdateManager.ItemAdded_99(m_timedUpdate_99r, item.Item1.UpdateValue_AA00r, m_timedUpdate_99r.Node);
            }

            // Only items that reported IsSupported at add time raise an initial update event,
            // using the current Data as both old and new value. Unsupported items are still
            // scheduled for reading below.
            var updates = (from a in added.Where(a => a.Item2) select new UpdateInfo(a.Item1.UpdateValue_AA00r, a.Item1.UpdateValue_AA00r.Data, a.Item1.UpdateValue_AA00r.Data)).ToList();

            if (updates.Count > 0)
            {
                m_timedUpdate_99r.BeginUpdateEvent(updates);
            }

            // We don't care about previous "Update" condition, we just want to schedule the read
            ThreadInvoker.BeginInvoke<IEnumerable<ItemInfo>>(InvalidateItemsThread_AA00, added.Select(a => a.Item1));
        }

        internal void UpdateItemData_C1(List<UpdateInfo> set)
        {
            lock (m_timedUpdate_99r.m_C1_lock)
            {
                ItemInfo info;
                foreach (var update in set)
                {
                    // Updates for items no longer in the list are ignored. An item that is already
                    // UpdatedInInterval is decremented and then incremented on the same counter,
                    // so the net change is zero.
                    if (m_updateList_C1.TryGetValue(update.ChangingData, out info))
                    {
                        m_updateCountInState_C1[(byte)info.UpdateState_C1]--;
                        info.UpdateState_C1 = UpdateState.UpdatedInInterval;
                        m_updateCountInState_C1[(byte)UpdateState.UpdatedInInterval]++;
                    }
                }
            }
        }

        #endregion

        #region ReadData Support

        internal void InvalidateAllItems_C1()
        {
            List<ItemInfo> items;
            lock (m_timedUpdate_99r.m_C1_lock)
            {
                items = m_updateList_C1.Values.ToList();
            }
                

            // Ensure this isn't blocking the internvals (and outside the normal lock)
            ThreadInvoker.BeginInvoke<List<ItemInfo>>(InvalidateItemsThread_AA00, items);
        }

        private void InvalidateItemsThread_AA00(IEnumerable<ItemInfo> items)
        {
            // A negative update interval turns off all scheduling of reads.
            if (m_timedUpdate_99r.UpdateInterval < TimeSpan.Zero)
                return;

            ConnectionUpdateInfo updateInfo = CentralManager.GetConnectionInfo_M1(m_timedUpdate_99r.m_connection_AA00r);
            // Only looking for ones that are in current state

            ItemInfo item;
            List<Tuple<IChangingData, IReadable>> toUpdate = new List<Tuple<IChangingData, IReadable>>();
            foreach (var a in items)
            {
                // ReadSource is fetched before the lock is taken, so it is not evaluated while the
                // lock is held.
                var readable = a.UpdateValue_AA00r.ReadSource;
                lock (m_timedUpdate_99r.m_C1_lock)
                {
                    // We can only invalidate items that are still IN the collection
                    if (m_updateList_C1.TryGetValue(a.UpdateValue_AA00r, out item) &&
                        a.RefEquals(item))
                    {
                        // Items already waiting on a read or updated in this cycle are skipped, so
                        // a single cycle never registers two reads for one item.
                        if (a.UpdateState_C1 != UpdateState.ReadyToInvalidate)
                            continue;

                        toUpdate.Add(new Tuple<IChangingData, IReadable>(a.UpdateValue_AA00r, readable));
                        m_updateCountInState_C1[(byte)a.UpdateState_C1]--;
                        a.UpdateState_C1 = UpdateState.WaitingOnRead;
                        m_updateCountInState_C1[(byte)UpdateState.WaitingOnRead]++;
                    }
                }
            }
            // Registration happens outside the lock and once for the whole batch. It is still
            // called when toUpdate is empty.
            updateInfo.RegisterItemsForRead_M1(m_timedUpdate_99r.m_messagePriority_99, toUpdate, m_timedUpdate_99r.m_updaterID_99r);
        }

        /// <summary>
        /// Tells you if all items in this updater have been update since last cycle.
        /// </summary>
        internal bool AllItemsUpdated_C1
        {
            get
            {
                lock (m_timedUpdate_99r.m_C1_lock)
                {
                    // This compares against the live Count, taken under the same lock. An empty
                    // updater therefore reports true, since 0 == 0.
                    return m_updateCountInState_C1[(byte)UpdateState.UpdatedInInterval] == Count;
                }
            }
        }

        /// <summary>
        /// Resets all items to new Update Cycle.
        /// </summary>
        internal void ResetAllItemsForInterval_C1()
        {
            lock (m_timedUpdate_99r.m_C1_lock)
            {
                foreach (var item in m_updateList_C1.Values)
                {
                    item.UpdateState_C1 = UpdateState.ReadyToInvalidate;
                }

                // This presetting is to handle the case where connection is down (and no sync occurs)
                // So as not to get multiple invalidations while down.
                m_updateCountInState_C1[(byte)UpdateState.ReadyToInvalidate] = Count;
                m_updateCountInState_C1[(byte)UpdateState.UpdatedInInterval] = 0;
                m_updateCountInState_C1[(byte)UpdateState.WaitingOnRead] = 0;
            }
        }

        #endregion
    }
}
