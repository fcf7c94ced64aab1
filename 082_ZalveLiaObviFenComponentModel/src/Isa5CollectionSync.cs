/*
 * Mirrors the changes of a source INotifyCollectionChanged onto the BindingList of an
 * IAcfCollection target, and re-publishes the target's own changes through its CollectionChanged
 * event. Both objects are watched through CollectionChangedEventManager weak listeners, and
 * ReceiveWeakEvent tells them apart by sender. SyncChanges hands each source change to one Sync*
 * method per action while the target listener is detached, so edits made to the target are not
 * echoed back out. If the source is itself an Isa5CollectionSync, its own source listener is
 * detached as well. If the replay throws and the target is marked master, the inverse of the
 * source change is raised before the exception propagates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.ComponentModel
{
    /// <summary>
    ///     Class wrapping synchronization Tree operations
    ///     such as InsertItems, RemoveItems, MoveItems
    /// </summary>
    public class Isa5CollectionSync : INotifyCollectionChanged, System.Windows.IWeakEventListener, IEnumerable
    {
        #region Fields

        /// <summary>
        /// Set only by the three-argument constructor and read only when replaying a source change
        /// fails; when true, the failure raises an inverse change on CollectionChanged.
        /// </summary>
        private readonly bool _targetIsTheMasterCollection;
        private IAcfCollection _target;
        private INotifyCollectionChanged _source;

        #endregion

        #region Constructors

        /// <summary>
        ///     Default constructor
        /// </summary>
        public Isa5CollectionSync()
        {
        }

        /// <summary>
        ///     Constructor linking source and target and triggering the operations
        /// </summary>
        public Isa5CollectionSync(IAcfCollection target, INotifyCollectionChanged source)
        {
            // The target is wired before the source; each setter detaches any previous listener
            // and attaches this object as a weak listener to the new value.
            SetTarget(target);
            SetSource(source);
        }

        public Isa5CollectionSync(IAcfCollection target, INotifyCollectionChanged source, bool targetIsTheMasterCollection) : this(target, source)
        {
            // Runs after the chained constructor, so the listeners already exist when the flag is
            // set.
            _targetIsTheMasterCollection = targetIsTheMasterCollection;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only detaches listeners, and _target and _source keep their references. The setters
        /// ignore an identical value, so reassigning the same objects afterwards does not reattach;
        /// assign null or another value first.
        /// </summary>
        public void UnsubscribeAllEvents()
        {
            UnsubscribeFromTargetEvents();
            UnsubscribeFromSourceEvents();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Source that changed
        /// </summary>
        public INotifyCollectionChanged Source
        {
            get => _source;
            // Assigning null just detaches from the old source, and later source changes are then
            // ignored.
            set => SetSource(value);
        }


        /// <summary>
        ///     Target to sync with the source
        /// </summary>
        public IAcfCollection Target
        {
            get => _target;
            // With a null target, source changes are ignored and enumeration fails.
            set => SetTarget(value);
        }

        #endregion

        #region Event handling

        /// <summary>
        ///     When the collection to synchronize has been resetted
        /// </summary>
        protected virtual void SyncResetItems(Object source, NotifyCollectionChangedEventArgs e)
        {
            // The items are read from the sender argument, not from the event args, so a sender
            // that is not IEnumerable leaves the target empty. Each copied item passes through
            // Transform.
            _target.BindingList.Clear();
            var toCopyCollection = source as IEnumerable;
            if (toCopyCollection == null) return;
            foreach (var item in toCopyCollection)
                _target.BindingList.Add(Transform(item));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Identity by default; overrides convert a source item into the object stored in the
        /// target. Insert, replace, reset and the insert half of a move go through it, while
        /// removal works by position alone.
        /// </summary>
        protected virtual object Transform(object sourceObjectToTransform)
        {
            return sourceObjectToTransform;
        }

        private void SetSource(INotifyCollectionChanged source)
        {
            // Assigning the same instance is a no-op, so no duplicate listener is added.
            if (_source == source) return;

            UnsubscribeFromSourceEvents();
            _source = source;
            SubscribeToSourceEvents();
        }

        private void SetTarget(IAcfCollection target)
        {
            if (_target == target) return;

            UnsubscribeFromTargetEvents();
            _target = target;
            SubscribeToTargetEvents();
        }

        private void SubscribeToTargetEvents()
        {
            if (_target != null) CollectionChangedEventManager.AddListener(_target, this);
        }

        private void UnsubscribeFromTargetEvents()
        {
            if (_target != null) CollectionChangedEventManager.RemoveListener(_target, this);
        }

        private void SubscribeToSourceEvents()
        {
            if (_source != null) CollectionChangedEventManager.AddListener(_source, this);
        }

        private void UnsubscribeFromSourceEvents()
        {
            if (_source != null) CollectionChangedEventManager.RemoveListener(_source, this);
        }

        /// <summary>
        /// The sender sync stops listening to its own source for the length of the replay, and the
        /// finally block resubscribes it even when the replay throws.
        /// </summary>
        private void UnsubscribeFromSourceAndTargetAndSyncChanges(Isa5CollectionSync sourceCollectionSync,
            NotifyCollectionChangedEventArgs changesToSync)
        {
            sourceCollectionSync.UnsubscribeFromSourceEvents();

            try
            {
                UnsubscribeFromTargetAndSyncChanges(sourceCollectionSync, changesToSync);
            }
            finally
            {
                sourceCollectionSync.SubscribeToSourceEvents();
            }
        }

        private void UnsubscribeFromTargetAndSyncChanges(object sourceCollection,
            NotifyCollectionChangedEventArgs changesToSync)
        {
            // Detaching first means the target notifications raised by the replay never reach
            // ReceiveWeakEvent, so they are not forwarded as CollectionChanged; the finally block
            // reattaches even on failure.
            UnsubscribeFromTargetEvents();

            try
            {
                SyncChanges(sourceCollection, changesToSync);
            }
            finally
            {
                SubscribeToTargetEvents();
            }
        }

        private void SyncChanges(object source, NotifyCollectionChangedEventArgs changesToSync)
        {
            switch (changesToSync.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    SyncInsertItems(source, changesToSync);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    SyncRemoveItems(source, changesToSync);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    SyncReplaceItems(source, changesToSync);
                    break;
                case NotifyCollectionChangedAction.Move:
                    SyncMoveItems(source, changesToSync);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    SyncResetItems(source, changesToSync);
                    break;
            }
        }

        /// <summary>
        ///     when new values needs to be inserted into the collection to synchronize
        /// </summary>
        protected virtual void SyncInsertItems(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // Iterating backwards and always inserting at NewStartingIndex keeps the original
            // order: NewItems [a, b] at index 3 inserts b at 3, then a at 3, leaving a at 3 and b
            // at 4.
            for (int c = e.NewItems.Count - 1; c >= 0; c--)
                _target.BindingList.Insert(e.NewStartingIndex, Transform(e.NewItems[c]));
        }

        /// <summary>
        ///     When some values has been removed from the collection to synchronize
        /// </summary>
        protected virtual void SyncRemoveItems(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removal is by position only: each old item removes whatever sits at
            // OldStartingIndex, because the previous removal shifted the next entry into that
            // slot. Two old items at index 1 remove the former entries 1 and 2, and the item
            // values are never compared.
            var enm = e.OldItems.GetEnumerator();

            while (enm.MoveNext())
            {
                _target.BindingList.RemoveAt(e.OldStartingIndex);
            }
        }

        /// <summary>
        ///     When some values has been replaced in the collection to synchronize
        /// </summary>
        protected virtual void SyncReplaceItems(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // Overwrites in place from OldStartingIndex, one slot per new item, so the target
            // count does not change; the replaced range must already exist in the target.
            var index = e.OldStartingIndex;
            foreach (var name in e.NewItems)
                _target.BindingList[index++] = Transform(name);
        }

        /// <summary>
        ///     When some values has been moved into the collection to synchronize
        /// </summary>
        protected virtual void SyncMoveItems(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // A move is replayed as a removal at the old index followed by an insertion at the new
            // one, so the moved items go through Transform again.
            SyncRemoveItems(sender,
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, e.OldItems,
                    e.OldStartingIndex));
            SyncInsertItems(sender,
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, e.NewItems, e.NewStartingIndex));
        }

        #endregion

        #region INotifyCollectionChanged Members

        /// <summary>
        /// Raised for target changes not made by this sync's own replay, and for the inverse
        /// changes built after a failed replay on a master target.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void RaiseTargetCollectionChangedEvent(NotifyCollectionChangedEventArgs changes)
        {
            // When the target and the source are the same object, nothing is re-raised.
            if (_target == _source) return;

            CollectionChanged?.Invoke(this, changes);
        }

        protected void ProcessSourceCollectionChangedEvent(object source,
            NotifyCollectionChangedEventArgs changesToSync)
        {
            // There is nothing to sync into when the target is missing or is the source itself. An
            // Isa5CollectionSync source is tested first, since it is also an
            // INotifyCollectionChanged.
            if (_target == _source || _target == null) return;

            if (source is Isa5CollectionSync)
                UnsubscribeFromSourceAndTargetAndSyncChanges((Isa5CollectionSync) source, changesToSync);
            else if (source is INotifyCollectionChanged)
                UnsubscribeFromTargetAndSyncChanges(source, changesToSync);
        }

        /// <summary>
        /// Builds the inverse of a source change and raises it as this object's CollectionChanged.
        /// Add becomes Remove of the same items, Remove becomes Add, Replace swaps old and new
        /// items, Move swaps the two indexes, and Reset is re-raised unchanged.
        /// </summary>
        private void UnProcessTargetCollectionChangedEvent(NotifyCollectionChangedEventArgs changesToUnProcess)
        {
            if (_target == _source) return;

            switch (changesToUnProcess.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    UndoInsertItems(changesToUnProcess);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    UndoRemoveItems(changesToUnProcess);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    UndoReplaceItems(changesToUnProcess);
                    break;
                case NotifyCollectionChangedAction.Move:
                    UndoMoveItems(changesToUnProcess);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    UndoResetItems(changesToUnProcess);
                    break;
            }
        }

        private void UndoInsertItems(NotifyCollectionChangedEventArgs changesToUnProcess)
        {
            RaiseTargetCollectionChangedEvent(new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Remove, changesToUnProcess.NewItems, changesToUnProcess.NewStartingIndex));
        }

        private void UndoRemoveItems(NotifyCollectionChangedEventArgs changesToUnProcess)
        {
            RaiseTargetCollectionChangedEvent(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                changesToUnProcess.OldItems, changesToUnProcess.OldStartingIndex));
        }

        private void UndoReplaceItems(NotifyCollectionChangedEventArgs changesToUnProcess)
        {
            // The Replace constructor takes new items before old ones, so passing OldItems first
            // raises the swap.
            RaiseTargetCollectionChangedEvent(new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Replace, changesToUnProcess.OldItems, changesToUnProcess.NewItems,
                changesToUnProcess.NewStartingIndex));
        }

        private void UndoMoveItems(NotifyCollectionChangedEventArgs changesToUnProcess)
        {
            // The Move constructor takes the new index before the old one; passing
            // OldStartingIndex as the new index and NewStartingIndex as the old one moves the
            // items back.
            RaiseTargetCollectionChangedEvent(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move,
                changesToUnProcess.OldItems, changesToUnProcess.OldStartingIndex, changesToUnProcess.NewStartingIndex));
        }

        private void UndoResetItems(NotifyCollectionChangedEventArgs changesToUnProcess)
        {
            RaiseTargetCollectionChangedEvent(changesToUnProcess);
        }

        public virtual bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType != typeof(CollectionChangedEventManager)) return false; // unrecognized event
            // The target is checked first. When target and source are the same object, the target
            // branch wins and RaiseTargetCollectionChangedEvent then suppresses the event.
            if (sender == _target)
            {
                RaiseTargetCollectionChangedEvent((NotifyCollectionChangedEventArgs) e);
            }
            else if (sender == _source)
            {
                try
                {
                    ProcessSourceCollectionChangedEvent(sender, (NotifyCollectionChangedEventArgs) e);
                }
                catch (Exception)
                {
                    // By the time this runs, the finally blocks have already reattached the
                    // listeners. The inverse change is raised only for a master target, and the
                    // original exception is always rethrown.
                    if (_targetIsTheMasterCollection)
                        UnProcessTargetCollectionChangedEvent((NotifyCollectionChangedEventArgs) e);
                    throw;
                }
            }

            return true;
        }

        #endregion

        public IEnumerator GetEnumerator()
        {
            // Enumerates the target's BindingList, so a target must be set.
            return _target.BindingList.GetEnumerator();
        }
    }
}
