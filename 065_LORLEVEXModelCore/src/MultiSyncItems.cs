using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// A collection of items that belong to the <see cref="MultiSync"/>
    /// </summary>
    internal class MultiSyncItems : ICollection<IChangingData>
    {
        #region Variables
        /// <summary>
        /// The owner's node is the only connection whose items may be added; every added item is
        /// registered with the sync manager under that node.
        /// </summary>
        private readonly MultiSync m_owner_99r;
        /// <summary>
        /// Reference equality, so two items that compare equal by value are still tracked
        /// separately.
        /// </summary>
        private readonly HashSet<IChangingData> m_items_A1 = new HashSet<IChangingData>(RefEqualityComparer<IChangingData>.Instance);
        private readonly Object m_A1_itemsLock;
        #endregion // Variables

        #region Constructors

        internal MultiSyncItems(MultiSync owner)
        {
            // The set doubles as the lock object; it is readonly, so the lock never changes
            // identity.
            m_A1_itemsLock = m_items_A1;
            m_owner_99r = owner;
        }

        #endregion // Constructors

        #region Add

        /// <summary>
        /// Adds a trend device to the collection.
        /// </summary>
        /// <param name="item">Trend device to add.</param>
        /// <exception cref="System.InvalidOperationException"><paramref name="item"/> is not from the underlying <see cref="MultiSync.Node"/></exception>
        public void Add(IChangingData item)
        {
            // Reading the node dereferences item, so a null item fails here before any locking.
            INode node = item.Manager.Node;
            if (node.RefNotEquals(m_owner_99r.Node))
            {
                throw new InvalidOperationException("Cannot add item for a different connection");
            }

            lock (m_A1_itemsLock)
            {
                // HashSet.Add returns false for a duplicate, so an item already present is not
                // registered a second time.
                if (m_items_A1.Add(item))
                {
                    SyncManager.ItemAdded_99(m_owner_99r, item, node);
                }
            }
        }

        #endregion // Add

        #region Clear

        /// <summary>
        /// Clears all items from the <see cref="MultiSync"/>
        /// </summary>
        public void Clear()
        {
            // Each item is unregistered before the set is emptied, under the same lock, so no item
            // stays registered after Clear; an empty set notifies nothing.
            lock (m_A1_itemsLock)
            {
                foreach (IChangingData item in m_items_A1)
                {
                    SyncManager.ItemRemoved_99(m_owner_99r, item, m_owner_99r.Node);
                }
                m_items_A1.Clear();
            }
        }

        #endregion // Clear

        #region Contains

        /// <summary>
        /// Determines whether the <see cref="MultiSync"/> contains a specific trend device.
        /// </summary>
        /// <param name="item">Trend device to look for.</param>
        /// <returns>
        ///   <see langword="true"/> if trend device is <see cref="MultiSync"/> 
        ///   <see langword="false"/> otherwise.
        /// </returns>
        public Boolean Contains(IChangingData item)
        {
            lock (m_A1_itemsLock)
            {
                return m_items_A1.Contains(item);
            }
        }

        #endregion // Contains

        #region CopyTo

        /// <summary>
        /// Copies the contents of this <see cref="MultiSync"/> 
        /// to an array starting at the specified index.
        /// </summary>
        /// <param name="array">
        ///   The destination array. 
        ///   The array must be large enough to hold the items to be moved 
        ///   starting at the <paramref name="arrayIndex"/>.
        /// </param>
        /// <param name="arrayIndex">Index to start copying items at.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="array"/> is <see langword="null"/>.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than 0.</exception>
        /// <exception cref="System.ArgumentException">The destination array is multi-dimensional -or- the target index is greater than the length of the destination array.</exception>
        public void CopyTo(IChangingData[] array, Int32 arrayIndex)
        {
            lock (m_A1_itemsLock)
            {
                m_items_A1.CopyTo(array, arrayIndex);
            }
        }

        #endregion // CopyTo

        #region Count

        /// <summary>
        /// Trend device count.
        /// </summary>
        public Int32 Count
        {
            get
            {
                lock (m_A1_itemsLock)
                {
                    return m_items_A1.Count;
                }
            }
        }

        #endregion // Count

        #region IsReadOnly

        /// <summary>
        /// Always <see langword="false"/>.
        /// </summary>
        public Boolean IsReadOnly { [System.Diagnostics.DebuggerStepThrough] get { return false; } }

        #endregion // ReadOnly

        #region Remove

        /// <summary>
        /// Removes a trend device from the <see cref="MultiSync"/>.
        /// </summary>
        /// <param name="item">Trend device to remove.</param>
        /// <returns>
        ///   <see langword="false"/> if reference wasn't installed; 
        ///   otherwise, <see langword="true"/>.
        /// </returns>
        public Boolean Remove(IChangingData item)
        {

            lock (m_A1_itemsLock)
            {
                Boolean result = m_items_A1.Remove(item);
                if (result)
                {
                    // The item is unregistered only when it was actually present, so removing an
                    // absent item leaves the sync manager untouched.
                    SyncManager.ItemRemoved_99(m_owner_99r, item, m_owner_99r.m_topDataManager_AA00r);
                }
                return result;
            }
        }

        #endregion // Remove

        #region GetEnumerator

        /// <summary>
        /// Gets an enumerator over a snapshot of the trend devices.
        /// </summary>
        public IEnumerator<IChangingData> GetEnumerator()
        {
            lock (m_A1_itemsLock)
            {
                // The copy is taken under the lock, so later Add or Remove calls cannot invalidate
                // an enumeration already in progress.
                return new List<IChangingData>(m_items_A1).GetEnumerator();
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion // GetEnumerator
    }
}
