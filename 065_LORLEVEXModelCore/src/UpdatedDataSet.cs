using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// A set of values that were all updated at the same time and are 
    /// all associated with the same object.
    /// </summary>
    /// <remarks>
    /// This is basically a thin wrapper around a dictionary.
    /// </remarks>
    public sealed class UpdatedDataSet : IDictionary<IChangingData, UpdateInfo>, IDisposable
    {
        #region Variables
        /// <summary>
        /// Starts at FirstUpdates; Locked forbids additions and allows enumeration; Disposed is set
        /// only while handing off to the central manager.
        /// </summary>
        private enum UpdateState
        {
            FirstUpdates = 0,
            Disposed = 1,
            Locked = 2
        }
        #endregion Variables

        #region Private Fields
        /// <summary>
        /// Reference keys, so only the same data object updates an existing entry.
        /// </summary>
        private readonly Dictionary<IChangingData, UpdateInfo> m_updates_Z1 = new Dictionary<IChangingData, UpdateInfo>(RefEqualityComparer<IChangingData>.Instance);

        /// <summary>
        /// Holds updates since the last ClearNewUpdates_V1, which the sync loop drains each pass;
        /// merged entries appear again.
        /// </summary>
        private readonly List<UpdateInfo> m_newInfo_Z1 = new List<UpdateInfo>();

        private UpdateState m_state_Z1;

        /// <summary>
        /// Stays null until the first write, which is what HasWrite tests.
        /// </summary>
        private HashSet<IChangingData> m_writes_Z1;

        private readonly Object m_Z1_dataSetLock;
        #endregion // Private Fields

        #region Public Properties

        /// <summary>
        /// Determines if this update will refresh validation after it has completed
        /// </summary>
        public Boolean RefreshCanWrite { get; set; }

        /// <summary>
        /// Determines if this update will refresh validation after it has completed
        /// </summary>
        public Boolean RefreshValidation { get; set; }

        /// <summary>
        /// Determines if the top data manager should be marked dirty after this
        /// update occurs
        /// </summary>
        public Boolean MakeNodeDirty { get; set; }

        /// <summary>
        /// Legacy implementation which determines if there were any updates that 
        /// resulted in a write segment being added.
        /// </summary>
        /// <remarks>
        /// This method would return true if only a failure occured also
        /// </remarks>
        public Boolean HasWrite { [System.Diagnostics.DebuggerStepThrough] get { return m_writes_Z1.IsNotNull(); } }

        /// <summary>
        /// Legacy implementation which determines if there were any updates that 
        /// resulted in a write segment being added.
        /// </summary>
        /// <remarks>
        /// This method would return true if only a failure occured also
        /// </remarks>
        internal Boolean HasWrite_99 { [System.Diagnostics.DebuggerStepThrough] get { return m_writes_Z1.IsNotNull(); } }

        /// <summary>
        /// Gets all the updates that had a set operation on them.
        /// </summary>
        /// <remarks>
        /// This does throw an exception if the updates are not yet availavble.
        /// </remarks>
        public IEnumerable<UpdateInfo> Writes { [System.Diagnostics.DebuggerStepThrough] get { return Writes_99; } }


        /// <summary>
        /// Gets all the updates that had a write on them.
        /// </summary>
        /// <remarks>
        /// This does throw an exception if the updates are not yet availavble.
        /// </remarks>
        internal IEnumerable<UpdateInfo> Writes_99
        {
            // this is only legacy so that we can get the exception the same
            get
            {
                lock (m_Z1_dataSetLock)
                {
                    // The check runs on first enumeration, not when the property is read, because
                    // this is an iterator.
                    if (m_state_Z1 != UpdateState.Locked)
                    {
                        throw new InvalidOperationException("Cannot enumerate until changes are locked");
                    }

                    if (m_writes_Z1.IsNull())
                    {
                        yield break;
                    }

                    // The lock is held for the whole enumeration, across each yield.
                    foreach (IChangingData item in m_writes_Z1)
                    {
                        yield return m_updates_Z1[item];
                    }
                }
            }
        }

        /// <summary>
        /// The connection that this data set is tied to.
        /// </summary>
        public INode Node { get; private set; }

        internal INode Node_AA00r { [System.Diagnostics.DebuggerStepThrough] get { return this.Node; } }
        #endregion // Public Properties

        #region Constructors
        /// <summary>
        /// Creates a set of updated values.
        /// </summary>
        public UpdatedDataSet(INode node)
        {
            if (node.IsNull())
            {
                throw new ArgumentNullException("connection");
            }
            this.Node = node;

            // after the readonly fields are set, create the locking object so that this class
            // can be locked down.
            m_Z1_dataSetLock = m_updates_Z1;
        }
        #endregion // Constructors

        /// <summary>
        /// Clear out all the values that have been added as "new" to this 
        /// group of updates.
        /// </summary>
        internal void ClearNewUpdates_V1()
        {
            lock (m_Z1_dataSetLock)
            {
                m_newInfo_Z1.Clear();
            }
        }

        /// <summary>
        /// Gets all the items that in this list of updates that have been updated
        /// since the new updates were last cleared.
        /// </summary>
        internal IEnumerable<UpdateInfo> GetNewItems_V1()
        {
            // Copies the list under the lock; the sync loop reads it and then clears it.
            lock (m_Z1_dataSetLock)
            {
                return new ReadOnlyCollection<UpdateInfo>(m_newInfo_Z1.ToList());
            }
        }
        
        [System.Diagnostics.DebuggerStepThrough]
        internal void LockUpdates_99()
        {
            lock (m_Z1_dataSetLock)
            {
                m_state_Z1 = UpdateState.Locked;
            }
        }

        #region IUpdates
        /// <summary>
        /// Gets the most up to date version of the <paramref name="source"/> device
        /// </summary>
        /// <typeparam name="TData">The type of data stored on the device</typeparam>
        /// <param name="source">The device to look up</param>
        public Datum<TData> FindData<TData>(IChangingData<TData> source)
        {
            lock (m_Z1_dataSetLock)
            {
                UpdateInfo info;
                if (m_updates_Z1.TryGetValue(source, out info))
                {
                    // The cast throws if the stored datum is not the expected type, and a failure
                    // record returns null.
                    return (Datum<TData>)info.Data;
                }
            }
            // Falls back to the value currently on the device.
            return source.Data;
        }

        /// <summary>
        /// Determines if a given data object has a new value different from the current cached value.
        /// </summary>
        /// <param name="source">The device to look for an update</param>
        /// <returns>If the data has changed that returns true, all other cases will return false</returns>
        public Boolean DidValueChange(IChangingData source)
        {
            UpdateInfo update;
            lock (m_Z1_dataSetLock)
            {
                if (!m_updates_Z1.TryGetValue(source, out update))
                {
                    return false;
                }
            }
            // Read outside the lock because the UpdateInfo exposes only getters to outside code.
            return update.IsDataChanged_AA00;
        }

        /// <summary>
        /// Adds an update to the list of processed commands for this segment.
        /// </summary>
        /// <typeparam name="T">The type of data stored in the <see cref="Datum"/></typeparam>
        /// <param name="source">The device that generate the request for data.</param>
        /// <param name="data">The result of running the method.</param>
        /// <param name="previousData">The previous version of the data stored in <see cref="Datum"/> format.</param>
        /// <returns>True if the data has been changed, false if new data has been retrieved</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public Boolean AddUpdate<T>(IChangingData<T> source, Datum<T> data, Datum<T> previousData)
        {
            return AddUpdateInternal(new UpdateInfo(source, data, previousData));
        }

        /// <summary>
        /// Sets the status of the object to a write-type update rather than just getting a data value.
        /// </summary>
        /// <typeparam name="T">The type of data stored on the device</typeparam>
        /// <param name="source">The device that was written</param>
        public void SetAsWrite<T>(IWritableData<T> source)
        {
            UpdateInfo update;
            // A write is recorded only for a source already in the set, so call AddUpdate first.
            if (this.TryGetValue(source, out update))
            {
                lock (m_Z1_dataSetLock)
                {
                    if (m_writes_Z1.IsNull())
                    {
                        m_writes_Z1 = new HashSet<IChangingData>(RefEqualityComparer<IChangingData>.Instance);
                    }
                    m_writes_Z1.Add(source);
                }
            }
        }

        /// <summary>
        /// Adds an failed retrieval of data to the collection of information held in this structure.
        /// </summary>
        /// <param name="source">The device that failed to update</param>
        internal void AddFailure(IChangingData source)
        {
            // in this case we do not need to check the return value
            AddUpdateInternal(new UpdateInfo(source));
        }

        /// <summary>
        /// Adds a known update to the list of commands performed in this segment
        /// </summary>
        /// <param name="update">The UpdateInfo to add to the system.</param>
        /// <returns>Same as <see cref="AddUpdate{T}"/></returns>
        public Boolean AddUpdate(UpdateInfo update)
        {
            return AddUpdateInternal(update);
        }

        private Boolean AddUpdateInternal(UpdateInfo update)
        {
            // Computed before merging; a failure that falls back to the earlier update then
            // reports false.
            Boolean result = update.IsDataChanged_AA00;

            lock (m_Z1_dataSetLock)
            {
                if (m_state_Z1 == UpdateState.Locked)
                {
                    throw new InvalidOperationException("Cannot modify after locking");
                }

                // A set covers one connection; updates from another node are rejected.
                if (update.ChangingData.Manager.Node.RefNotEquals(this.Node))
                {
                    throw new ArgumentException("cannot add update for more than one connection", "update.ChangingData.Owner.Node");
                }


                UpdateInfo previousUpdate;
                if (m_updates_Z1.TryGetValue(update.ChangingData, out previousUpdate))
                {
                    // A failure never replaces real data already recorded.
                    if (!update.UpdateSuccessful_99)
                    {
                        // don't have any new data, keep the old update and report that it didn't change
                        update = previousUpdate;
                        result = false;
                    }
                    else if (previousUpdate.UpdateSuccessful_99)
                    {
                        // make sure that the update reports it is the same value if there is actual
                        // content in the updates
                        update = previousUpdate.UpdateData(update);
                    }
                }

                m_updates_Z1[update.ChangingData] = update;
                // Added even for a failure that kept the old update, so the sync loop still sees
                // this item again.
                m_newInfo_Z1.Add(update);
            }
            return result;
        }
        #endregion // IUpdates

        #region UpdateCount

        /// <summary>
        /// Determines if this set of updates has been updated less times than the given 
        /// connection.
        /// </summary>
        /// <param name="test">The object to test the count against</param>
        /// <param name="source">The "system" to count updates against</param>
        /// <returns>
        /// True if the test has been updated less than the system 
        /// in this collection of updates.
        /// </returns>
        public Boolean HasBeenUpdatedLess(IChangingData test, IChangingData source)
        {
            if (test.IsNull() || source.IsNull())
            {
                return false;
            }

            UpdateInfo testInfo;
            Int32 testCount = 0;
            Int32 sourceCount = 0;

            if (this.TryGetValue(test, out testInfo))
            {
                testCount = testInfo.UpdateCount;
            }

            // With no entry or a failure record for test, the result is true.
            if (testCount == 0)
            {
                // the main device wasn't updated ever, there is no way 
                // that the test device could have been updated more than the main device
                return true;
            }

            if (this.TryGetValue(source, out testInfo))
            {
                sourceCount = testInfo.UpdateCount;
            }

            // e.g. test count 1 and source count 2 gives true; an absent source counts as zero.
            return testCount < sourceCount;
        }

        /// <summary>
        /// Determines if this set of updates has been updated less times than the given 
        /// connection.
        /// </summary>
        /// <param name="test">The object to test the count against</param>
        /// <param name="sources">The "systems" to count updates against</param>
        /// <returns>
        /// True if the test has been updated less than the system 
        /// in this collection of updates.
        /// </returns>
        public Boolean HasBeenUpdatedLess(IChangingData test, IEnumerable<IChangingData> sources)
        {
            if (test.IsNull())
            {
                return false;
            }

            UpdateInfo testInfo;
            Int32 testCount = 0;
            Int32 sourceCount = 0;

            if (this.TryGetValue(test, out testInfo))
            {
                testCount = testInfo.UpdateCount;
            }

            if (testCount == 0)
            {
                // the main device wasn't updated ever, there is no way 
                // that the test device could have been updated more than the main device
                return true;
            }

            foreach (IChangingData source in sources)
            {
                if (!source.IsNull() && this.TryGetValue(source, out testInfo))
                {
                    // Counts from all sources are summed; e.g. test 2 against sources 1 and 2
                    // gives 2 < 3, so true.
                    sourceCount += testInfo.UpdateCount;
                }
            }
            return testCount < sourceCount;
        }
        #endregion // UpdateCount

        #region Resynchronization, Undo, Redo

        public void ResynchronizeModel()
        {
            Boolean sync = false;
            lock (m_Z1_dataSetLock)
            {
                // Only a set still gathering first updates is resynchronized; locked or disposed
                // sets do nothing.
                if (m_state_Z1 == UpdateState.FirstUpdates)
                {
                    m_updates_Z1.Values.ForEach(a => a.ResetUpdateCount());
                    // An empty set is not sent for resynchronization.
                    sync = Count != 0;
                }
            }
            if (sync)
            {
                CentralManager.UpdatedDataSet_ReSynchronize_AA00(this);
            }
        }

        /// <summary>
        /// Forcefully dispose the updated data set.
        /// </summary>
        public void Dispose()
        {
            Boolean sync = false;
            lock (m_Z1_dataSetLock)
            {
                if (m_state_Z1 == UpdateState.FirstUpdates)
                {
                    m_updates_Z1.Values.ForEach(a => a.ResetUpdateCount());
                    // Marked Disposed so no second hand-off occurs; the central manager receives
                    // the non-empty set.
                    m_state_Z1 = UpdateState.Disposed;
                    sync = Count != 0;
                }
            }
            if (sync)
            {
                    CentralManager.UpdatedDataSet_Disposing_AA00(this);
            }
            else
            {
                // An empty or already-finished set is locked here, so a second Dispose does
                // nothing further.
                lock (m_Z1_dataSetLock)
                {
                    m_state_Z1 = UpdateState.Locked;
                }
            }
        }

        /// <summary>
        /// Reverts the update by running the <see cref="UpdateInfo.Undo"/> method
        /// on all the elements contained within this collection.
        /// </summary>
        public void Undo()
        {
            // Read without the lock, unlike the other state checks.
            if (m_state_Z1 != UpdateState.Locked)
            {
                throw new InvalidOperationException("Cannot undo unless finished with all changes");
            }

            // The inner set is disposed at the end of the block, which sends the undo changes to
            // the central manager.
            using (UpdatedDataSet updater = new UpdatedDataSet(this.Node))
            {
                foreach (KeyValuePair<IChangingData, UpdateInfo> item in m_updates_Z1)
                {
                    item.Value.Undo(updater);
                }
            }
        }

        /// <summary>
        /// Repeats the update by running all the <see cref="UpdateInfo.Redo"/> method
        /// on all the elements contained within this collection.
        /// </summary>
        public void Redo()
        {
            if (m_state_Z1 != UpdateState.Locked)
            {
                throw new InvalidOperationException("Cannot undo unless finished with all changes");
            }

            using (UpdatedDataSet updater = new UpdatedDataSet(this.Node))
            {
                foreach (KeyValuePair<IChangingData, UpdateInfo> item in m_updates_Z1)
                {
                    item.Value.Redo(updater);
                }
            }
        }

        #endregion // Resynchronization, Undo, Redo

        #region IDictionary Implementation

        #region IDictionary

        void IDictionary<IChangingData, UpdateInfo>.Add(IChangingData key, UpdateInfo value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Determines if the given data was updated during this collection of updates.
        /// </summary>
        /// <param name="key">The object to lookup the value on.</param>
        /// <returns>True if the value exists in the collection, otherwise returns false.</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public Boolean ContainsKey(IChangingData key)
        {
            if (key.IsNull())
            {
                throw new ArgumentNullException("key");
            }

            lock (m_Z1_dataSetLock)
            {
                return m_updates_Z1.ContainsKey(key);
            }
        }

        /// <summary>
        /// Gets a list of the objects that the values in the collection are returned for.
        /// </summary>
        public ICollection<IChangingData> Keys
        {
            get
            {
                lock (m_Z1_dataSetLock)
                {
                    // Returns the live key collection, not a copy; the set no longer changes once
                    // locked.
                    if (m_state_Z1 != UpdateState.Locked)
                    {
                        throw new InvalidOperationException("Cannot enumerate until changes are locked");
                    }

                    return m_updates_Z1.Keys;
                }
            }
        }

        Boolean IDictionary<IChangingData, UpdateInfo>.Remove(IChangingData key)
        {
            throw new NotSupportedException("Cannot remove changes");
        }

        /// <summary>
        /// Tries to get the <see cref="UpdateInfo"/> for the given device in the current collection.
        /// </summary>
        /// <param name="key">The device to look up</param>
        /// <param name="value">The result to store the output in</param>
        /// <returns>True if the item is inserted into the collection</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public Boolean TryGetValue(IChangingData key, out UpdateInfo value)
        {
            lock (m_Z1_dataSetLock)
            {
                return m_updates_Z1.TryGetValue(key, out value);
            }
        }

        /// <summary>
        /// Tries to get the <see cref="Datum{TData}"/> for a given changing data object.
        /// </summary>
        /// <typeparam name="TData">The type of data that is being returned by the device</typeparam>
        /// <param name="key">The device to look up</param>
        /// <param name="data">The data retrieved for the given device</param>
        /// <returns>True if the data was found, otherwise false.</returns>
        public Boolean TryGetValue<TData>(IChangingData<TData> key, out Datum<TData> data)
        {
            data = null;
            UpdateInfo info;

            Boolean updated;
            lock (m_Z1_dataSetLock)
            {
                updated = m_updates_Z1.TryGetValue(key, out info);
            }

            if (updated)
            {
                // A failure's null data or a datum of another type yields false, so GetNewValue
                // falls back to the device value.
                data = info.Data as Datum<TData>;
                updated = data.IsNotNull();
            }

            return updated;
        }

        /// <summary>
        /// Gets the value on the device as defined by <paramref name="key"/>, 
        /// if it exists in this collection it will return the value in this 
        /// collection, otherwise it will return the value currently stored 
        /// on the device.
        /// </summary>
        /// <typeparam name="TData">the type of device</typeparam>
        /// <param name="key">The device to look up</param>
        /// <returns>Returns the most up to date value for the given device</returns>
        public Datum<TData> GetNewValue<TData>(IChangingData<TData> key)
        {
            Datum<TData> result;
            if (!TryGetValue(key, out result))
            {
                result = key.Data;
            }
            return result;
        }

        /// <summary>
        /// Gets a list of all the updates stored in this collection.
        /// </summary>
        public ICollection<UpdateInfo> Values
        {
            get
            {
                lock (m_Z1_dataSetLock)
                {
                    if (m_state_Z1 != UpdateState.Locked)
                    {
                        throw new InvalidOperationException("Cannot enumerate until changes are locked");
                    }

                    return m_updates_Z1.Values;
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="UpdateInfo"/> for a given device.
        /// </summary>
        /// <param name="key">The device to look up</param>
        /// <exception cref="KeyNotFoundException">The connection does not have update information on this device.</exception>
        /// <returns>The information about an update for a given device if available</returns>
        public UpdateInfo this[IChangingData key]
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                lock (m_Z1_dataSetLock)
                {
                    return m_updates_Z1[key];
                }
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        #endregion // IDictionary

        #region ICollection<KeyValuePair<IChangingData, UpdateInfo>>

        [System.Diagnostics.DebuggerStepThrough]
        void ICollection<KeyValuePair<IChangingData, UpdateInfo>>.Add(KeyValuePair<IChangingData, UpdateInfo> item)
        {
            ((IDictionary<IChangingData, UpdateInfo>)this).Add(item.Key, item.Value);
        }

        void ICollection<KeyValuePair<IChangingData, UpdateInfo>>.Clear()
        {
            throw new NotSupportedException("Cannot remove changes");
        }

        [System.Diagnostics.DebuggerStepThrough]
        Boolean ICollection<KeyValuePair<IChangingData, UpdateInfo>>.Contains(KeyValuePair<IChangingData, UpdateInfo> item)
        {
            lock (m_Z1_dataSetLock)
            {
                return ((ICollection<KeyValuePair<IChangingData, UpdateInfo>>)m_updates_Z1).Contains(item);
            }

        }

        [System.Diagnostics.DebuggerStepThrough]
        void ICollection<KeyValuePair<IChangingData, UpdateInfo>>.CopyTo(KeyValuePair<IChangingData, UpdateInfo>[] array, int arrayIndex)
        {
            lock (m_Z1_dataSetLock)
            {
                ((ICollection<KeyValuePair<IChangingData, UpdateInfo>>)m_updates_Z1).CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// Returns the number of update records including updates that occured to the same device.
        /// </summary>
        public Int32 Count { [System.Diagnostics.DebuggerStepThrough]get { lock (m_Z1_dataSetLock) { return m_updates_Z1.Count; } } }

        /// <summary>
        /// True once the set is locked; before that, updates are still accepted through AddUpdate
        /// even though the dictionary mutators always throw.
        /// </summary>
        public Boolean IsReadOnly { [System.Diagnostics.DebuggerStepThrough] get { lock (m_Z1_dataSetLock) { return m_state_Z1 == UpdateState.Locked; } } }

        Boolean ICollection<KeyValuePair<IChangingData, UpdateInfo>>.Remove(KeyValuePair<IChangingData, UpdateInfo> item)
        {
            throw new NotSupportedException("Cannot remove changes");
        }

        #endregion // ICollection<KeyValuePair<IChangingData, UpdateInfo>>

        #region IEnumerator<KeyValuePair<IChangingData, UpdateInfo>>

        /// <summary>
        /// Gets an enumerator that will yield all the updates found in this collection.
        /// </summary>
        public IEnumerator<KeyValuePair<IChangingData, UpdateInfo>> GetEnumerator()
        {
            lock (m_Z1_dataSetLock)
            {
                if (m_state_Z1 != UpdateState.Locked)
                {
                    throw new InvalidOperationException("Cannot enumerate until changes are locked");
                }

                // Locked sets never change, so the live enumerator is used after the lock is
                // released.
                return m_updates_Z1.GetEnumerator();
            }
        }

        #endregion // IEnumerator<KeyValuePair<IChangingData, UpdateInfo>>

        #region IEnumerable

        [System.Diagnostics.DebuggerStepThrough]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion // IEnumerable

        #endregion // IDictionary Implementation
    }
}
