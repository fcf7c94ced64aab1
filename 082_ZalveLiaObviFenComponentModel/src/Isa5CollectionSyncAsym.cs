using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.ComponentModel
{
    /// <summary>
    ///     Class wrapping synchronization Tree operations
    ///     such as InsertItems, RemoveItems, MoveItems
    /// </summary>
    public class Isa5CollectionSyncAsym : Isa5CollectionSync
    {
        #region Fields

        /// <summary>
        /// Marker in Indexes for a source item that has no position in the target.
        /// </summary>
        public const int NaI = -1;

        /// <summary>
        /// One entry per source item, holding its target position or NaI; the list must stay the
        /// same length as the source.
        /// </summary>
        private readonly List<int> _indexes = new List<int>();

        /// <summary>
        ///     Condition Check the condition,
        ///     according to that collection and its item which may be inserted
        /// </summary>
        public Func<IAcfCollection, Object, bool> Condition =
            (collection, item) => true;

        #endregion

        #region Constructors

        /// <summary>
        ///     Default Constructor
        /// </summary>
        public Isa5CollectionSyncAsym()
        {
        }

        public Isa5CollectionSyncAsym(IAcfCollection target, INotifyCollectionChanged source)
            : base(target, source)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Checks if the collection to synchronize
        ///     and the null is effective
        ///     If yes affects the value of the corresponding
        ///     index present in another collection
        /// </summary>
        public ReadOnlyCollection<int> Indexes => _indexes.AsReadOnly();

        #endregion

        #region Methods

        public void InitializeIndexes()
        {
            // When the source is itself an asym sync, both sides build their maps against each
            // other's lists.
            var sourceSync = Source as Isa5CollectionSyncAsym;
            if (sourceSync == null)
            {
                var sourceAsList = Source as IList;
                if (sourceAsList != null)
                    InitializeIndexesByRef(sourceAsList);
            }
            else
            {
                if (sourceSync.Target != null) InitializeIndexesByRef(sourceSync.Target.BindingList);
                if (Target.BindingList != null) sourceSync.InitializeIndexesByRef(Target.BindingList);
            }
        }

        #endregion


        /// <summary>
        ///     when new values needs to be inserted into the collection to synchronize
        /// </summary>
        protected override void SyncInsertItems(Object sender, NotifyCollectionChangedEventArgs e)
        {
            var source = sender as Isa5CollectionSyncAsym;

            for (var ind = e.NewStartingIndex; ind < e.NewStartingIndex + e.NewItems.Count; ind++)
            {
                var numItem = ind - e.NewStartingIndex;
                var isDisplayed = Condition(Target, e.NewItems[numItem]);
                var existingIndex = NaI;
                // A hidden item that the target already holds keeps that existing position in the
                // map.
                if (!isDisplayed && Target.BindingList.Contains(e.NewItems[numItem]))
                    existingIndex = Target.BindingList.IndexOf(e.NewItems[numItem]);

                // A visible item goes before the next mapped source item, or at the end when none
                // follows: with map [0,NaI,1] an insert at 1 gets position 1.
                var index = isDisplayed
                    ? ind >= _indexes.Count
                        ? Target.BindingList.Count
                        : NextIndex(ind, Target.BindingList.Count)
                    : NaI;
                // Existing target positions at or after the insert point move up by one before the
                // new entry is added.
                if (isDisplayed) ShiftIndexes(index, 1);
                if (existingIndex != NaI && !isDisplayed) index = existingIndex;
                _indexes.Insert(ind, index);
                // The source sync's map refers to our positions, so it is shifted too.
                if (source != null) source.ShiftIndexes(ind, 1);

                if (isDisplayed)
                {
                    if (source != null) source._indexes.Insert(index, ind);
                    Target.BindingList.Insert(index, Transform(e.NewItems[numItem]));
                }
            }
        }

        /// <summary>
        ///     When some values has been removed from the collection to synchronize
        /// </summary>
        protected override void SyncRemoveItems(Object sender, NotifyCollectionChangedEventArgs e)
        {
            var source = sender as Isa5CollectionSyncAsym;
            var enm = e.OldItems.GetEnumerator();

            while (enm.MoveNext())
            {
                // Read before removal; the start index is reused because entries slide down after
                // each RemoveAt.
                var index = _indexes[e.OldStartingIndex];
                if (source != null) source.ShiftIndexes(e.OldStartingIndex, -1);
                _indexes.RemoveAt(e.OldStartingIndex);

                if (index != NaI) // -1 ie NaI
                {
                    ShiftIndexes(index, -1);

                    // A position past the end of the target is removed from the map only.
                    if (index < Target.BindingList.Count)
                    {
                        if (source != null) source._indexes.RemoveAt(index);
                        Target.BindingList.RemoveAt(index);
                    }
                }
            }
        }

        /// <summary>
        ///     When some values has been replaced in the collection to synchronize
        /// </summary>
        protected override void SyncReplaceItems(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // Replace is handled as removal followed by insertion, so Condition is evaluated again
            // for the new items.
            SyncRemoveItems(sender, e);
            SyncInsertItems(sender, e);
        }

        /// <summary>
        ///     When the collection to synchronize has been resetted
        /// </summary>
        protected override void SyncResetItems(Object source, NotifyCollectionChangedEventArgs e)
        {
            var asymSource = source as Isa5CollectionSyncAsym;

            // The target and both maps are emptied, then rebuilt from the items the source still holds.
            Target.BindingList.Clear();
            if (asymSource != null)
                asymSource._indexes.Clear();
            _indexes.Clear();

            IList items = asymSource != null
                ? (asymSource.Target != null ? asymSource.Target.BindingList : null)
                : Source as IList;
            if (items != null && items.Count > 0)
                SyncInsertItems(source, new NotifyCollectionChangedEventArgs(
                    NotifyCollectionChangedAction.Add, new ArrayList(items), 0));
        }

        /// <summary>
        ///     Key Method that will initialize the array of indexes
        ///     by by-ref comparison from the references of the items
        ///     which composed the collection until it reaches the first crash of object references.
        ///     This is to proceed about collection synchronization.
        ///     From there, two collections are possible to compare.
        /// </summary>
        /// <param name="collectionB">
        ///     List of object to compare with collection to synchronize
        /// </param>
        /// <seealso cref="SyncInsertItems" />
        private void InitializeIndexesByRef(IList collectionB)
        {
            if (collectionB == null || Target == null) return;

            _indexes.Clear();
            // Locks the list's SyncRoot so it does not change while positions are read.
            lock (collectionB.SyncRoot)
            {
                // Walks backwards and inserts at the front, so the map ends in the order of
                // collectionB.
                for (var i = collectionB.Count; i > 0; i--)
                {
                    var index = Target.BindingList.IndexOf(collectionB[i - 1]);
                    if (index == -1) index = -1;
                    _indexes.Insert(0, index);
                }
            }
        }

        /// <summary>
        ///     Function that will shift the array of indexes
        ///     by adding the count parameter value from the index parameter postion.
        /// </summary>
        /// <param name="index">
        ///     Starting position where to shift the values of the array
        /// </param>
        /// <param name="count">
        ///     Countervalue to add or to substract (by using negative value)
        /// </param>
        private void ShiftIndexes(int index, int count)
        {
            // NaI entries are never shifted, so hidden items stay hidden.
            for (var i = 0; i < _indexes.Count; i++)
                if (_indexes[i] != NaI && _indexes[i] >= index)
                    _indexes[i] += count;
        }

        /// <summary>
        ///     Computes the new index
        ///     (which will be used after that to insert a form in tlView
        ///     and in its collection)
        ///     This method returns the index value if the indexed form is visible,
        ///     the NaI value if the indexed form is not visible
        ///     (not intersted in insertion).
        /// </summary>
        private int NextIndex(int index, int defaultIndex)
        {
            // Returns the first mapped target position at or after index, skipping hidden items.
            for (var i = index; i < _indexes.Count; i++)
                if (_indexes[i] != NaI) return _indexes[i];
            return defaultIndex;
        }
    }
}
