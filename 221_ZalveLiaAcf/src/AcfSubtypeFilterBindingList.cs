using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace ZalveLia.Acf
{
    /// <summary>
    /// Implementes current level acf binding list based on specified source list.
    /// The current level list is resulted from fitering base type list element by its subtype.
    /// </summary>
    /// <typeparam name="T">Type of the base list's elements.</typeparam>
    /// <typeparam name="TF">Type of the sub-list's elements filtered by subtype.</typeparam>
    /// <remarks>
    /// Collection modified operations are reflected back to the source list.
    /// </remarks>
    [Serializable]
    public class AcfSubtypeFilterBindingList<T, TF> : AcfBindingList<TF> where TF : T
    {
        /// <summary>
        /// Source list.
        /// </summary>
        private readonly IList<T> _fullList;

        /// <summary>
        /// Synchronization object taken from the source list.
        /// </summary>
        [NonSerialized]
        private object _syncRoot;

        /// <summary>
        /// Part factory taken from the source list.
        /// </summary>
        [NonSerialized]
        private IAcfPartFactory _factory;

        /// <summary>
        /// Change notification interface of the source list.
        /// </summary>
        [NonSerialized]
        private INotifyCollectionChanged _notifyCollectionChanged;

        /// <summary>
        /// Index in the source list of the item being added, or -1.
        /// </summary>
        [NonSerialized]
        private int _newItemIndex;

        /// <summary>
        /// Handler attached to the source list's change notification.
        /// </summary>
        [NonSerialized]
        private NotifyCollectionChangedEventHandler _fullListCollectionChangedHandler;

        /// <summary>
        /// Creates a filtered binding list based on specified source list.
        /// </summary>
        /// <param name="list">Source list.</param>
        public AcfSubtypeFilterBindingList(IList<T> list)
            : base(CreateFilteredList(list))
        {
            // The source list is kept so later edits to this view can be written back to it, and
            // so deserialization can rebuild the links from it.
            _fullList = list;
            // Initialize also runs after deserialization, because the non-serialized links to the
            // source list must be rebuilt both times.
            Initialize(list);
        }

        /// <summary>
        /// Detaches from the source list.
        /// </summary>
        ~AcfSubtypeFilterBindingList()
        {
            // Detaches the handler so the source list stops calling into this list once it is
            // finalized.
            UnhookNestedCollectionChanged();
            _notifyCollectionChanged = null;
            _factory = null;
            _syncRoot = null;
        }

        /// <summary>
        /// Gets the handler attached to the source list's change notification.
        /// </summary>
        private NotifyCollectionChangedEventHandler FullListCollectionChangedHandler
        {
            get
            {
                // Created once and reused, so the same delegate instance is added and removed; a
                // new delegate each time would not match on removal.
                return _fullListCollectionChangedHandler ?? InitializeFullListCollectionChangedHandler();
            }
        }

        /// <summary>
        /// Creates the handler attached to the source list's change notification.
        /// </summary>
        /// <returns>Created handler.</returns>
        private NotifyCollectionChangedEventHandler InitializeFullListCollectionChangedHandler()
        {
            _fullListCollectionChangedHandler = new NotifyCollectionChangedEventHandler(OnFullListCollectionChanged);
            return _fullListCollectionChangedHandler;
        }

        /// <summary>
        /// Creates a filtered list based on specified collection definition.
        /// This allows further extension of passed collection.
        /// </summary>
        /// <param name="collection">Source list.</param>
        /// <returns>Filtered list.</returns>
        private static IList<TF> CreateFilteredList(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                // A null source gives a null inner list to the base constructor.
                return null;
            }

            // Copies only items of subtype TF, keeping their source order. For a source of A1, B1,
            // A2 where only A is TF, the view holds A1, A2.
            return new List<TF>(collection.Where(item => item is TF).Select(item => (TF)item));
        }

        /// <summary>
        /// Initializes the instance that is being constructed, either by the constructor or when it is deserialized.
        /// </summary>
        /// <param name="list">Source list.</param>
        private void Initialize(IList<T> list)
        {
            // Additional initialization that must be proceed after construction or
            // after deserialization.

            IAcfPart part;

            part = list as IAcfPart;
            if (part != null)
            {
                // Shares the source's lock so both lists lock on one object; if the source is not
                // an IAcfPart, the base lock is used.
                _syncRoot = part.SyncRoot;
            }

            _factory = list as IAcfPartFactory;
            _notifyCollectionChanged = _fullList as INotifyCollectionChanged;
            // -1 means no new item from AddNewItem is pending in the source list.
            _newItemIndex = -1;
            // Hooking here, not in field initializers, lets the deserialized instance listen again
            // as well.
            HookNestedCollectionChanged();
        }

        /// <summary>
        /// Invoked when deserialization process ends.
        /// </summary>
        /// <param name="context">Serialization context.</param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            Initialize(this._fullList);
        }

        /// <summary>
        /// Starts listening to the source list's changes.
        /// </summary>
        private void HookNestedCollectionChanged()
        {
            if (_notifyCollectionChanged != null)
            {
                _notifyCollectionChanged.CollectionChanged += FullListCollectionChangedHandler;
            }
        }

        /// <summary>
        /// Stops listening to the source list's changes.
        /// </summary>
        private void UnhookNestedCollectionChanged()
        {
            if (_notifyCollectionChanged != null)
            {
                _notifyCollectionChanged.CollectionChanged -= FullListCollectionChangedHandler;
            }
        }

        /// <summary>
        /// Gets the source list's synchronization object if available.
        /// </summary>
        protected override object SyncRootCore
        {
            get
            {
                return _syncRoot ?? base.SyncRootCore;
            }
        }

        /// <summary>
        /// Gets the source list's part factory if available.
        /// </summary>
        protected override IAcfPartFactory FactoryCore
        {
            get
            {
                return _factory ?? base.FactoryCore;
            }
        }

        /// <summary>
        /// Gets the source list's typed list interface.
        /// </summary>
        protected override ITypedList TypedListCore
        {
            get
            {
                return _fullList as ITypedList;
            }
        }

        /// <summary>
        /// Background handling of the <see cref="NotifyCollectionChangedAction.Add"/>.
        /// </summary>
        /// <param name="args">Collection change event arguments.</param>
        private void BackgroundAdd(NotifyCollectionChangedEventArgs args)
        {
            foreach (T item in args.NewItems)
            {
                // Items of other subtypes in the source are ignored. New matching items always go
                // to the end of this view, whatever their position in the source.
                if (item is TF)
                {
                    // base.InsertItem is called, not the override, so the change is not written
                    // back to the source it came from.
                    base.InsertItem(Items.Count, (TF)item);
                }
            }
        }

        /// <summary>
        /// Background handling of the <see cref="NotifyCollectionChangedAction.Remove"/>.
        /// </summary>
        /// <param name="args">Collection change event arguments.</param>
        private void BackgroundRemove(NotifyCollectionChangedEventArgs args)
        {
            int index;
            foreach (T item in args.OldItems)
            {
                if (item is TF)
                {
                    // The item may be missing from the view, for example after a reset, so a
                    // negative index is skipped.
                    index = Items.IndexOf((TF)item);
                    if (index >= 0)
                    {
                        base.RemoveItem(index);
                    }
                }
            }
        }

        /// <summary>
        /// Background handling of the <see cref="NotifyCollectionChangedAction.Replace"/>.
        /// </summary>
        /// <param name="args">Collection change event arguments.</param>
        private void BackgroundReplace(NotifyCollectionChangedEventArgs args)
        {
            int count = args.OldItems.Count;

            // Old and new items are paired by position; a replace is assumed to carry the same
            // number of each.
            for (int i = 0; i < count; ++i)
            {
                T old = (T)args.OldItems[i];
                T updated = (T)args.NewItems[i];
                int filteredIndex = -1;

                if (old is TF)
                {
                    filteredIndex = Items.IndexOf((TF)old);
                }

                if (updated is TF)
                {
                    // The old item was not in the view or not a TF, so the new one is appended
                    // instead of set in place.
                    if (filteredIndex < 0)
                    {
                        base.InsertItem(Items.Count, (TF)updated);
                    }
                    else
                    {
                        base.SetItem(filteredIndex, (TF)updated);
                    }
                }
                else if (filteredIndex >= 0)
                {
                    // The new item is not a TF, so the old entry leaves the view.
                    base.RemoveItem(filteredIndex);
                }
            }
        }

        /// <summary>
        /// Background handling of the <see cref="NotifyCollectionChangedAction.Reset"/>.
        /// </summary>
        /// <param name="args">Collection change event arguments.</param>
        private void BackgroundReset(NotifyCollectionChangedEventArgs args)
        {
            // Clear runs the ClearItems override, which also removes this view's items from the
            // source list.
            Clear();
        }

        /// <summary>
        /// Handles <see cref="INotifyCollectionChanged.CollectionChanged"/> event 
        /// when the source list is modified.
        /// </summary>
        /// <param name="sender">Event sender object.</param>
        /// <param name="e">Collection change event arguments.</param>
        private void OnFullListCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    BackgroundAdd(e);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    BackgroundRemove(e);
                    break;

                case NotifyCollectionChangedAction.Replace:
                    BackgroundReplace(e);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    BackgroundReset(e);
                    break;

                case NotifyCollectionChangedAction.Move:
                // This action should not happen in our case
                default:
                    break;
            }
        }

        /// <summary>
        /// Moves an item and reflects the move to the source list.
        /// </summary>
        /// <param name="item">Item being moved.</param>
        /// <param name="newIndex">New index of the item.</param>
        /// <param name="oldIndex">Old index of the item.</param>
        protected override void MoveItem(TF item, int newIndex, int oldIndex)
        {
            try
            {
                // Unhooking stops this list's own writes to the source from coming back as change
                // events and being applied twice. Each write-back method follows the same unhook,
                // change, rehook pattern.
                UnhookNestedCollectionChanged();

                int fullOldIndex = _fullList.IndexOf(item);
                int fullNewIndex = -1;
                bool isFirst = newIndex == 0;
                bool isLast = newIndex == Items.Count;

                if (isFirst)
                {
                    // Moving to the front places the item just before the current first view item
                    // in the source, clamped at 0.
                    fullNewIndex = Math.Max(0, _fullList.IndexOf(Items[0]) - 1);
                }
                else if (isLast)
                {
                    // Moving to the end places the item just after the current last view item in
                    // the source, capped at the source count.
                    fullNewIndex = Math.Min(_fullList.Count, _fullList.IndexOf(Items.Last()) + 1);
                }
                else
                {
                    fullNewIndex = _fullList.IndexOf(Items[newIndex]);
                }

                // The order of Insert and RemoveAt matters: removing first shifts every later
                // index down by one.
                if (fullNewIndex > fullOldIndex)
                {
                    _fullList.Insert(fullNewIndex, item);
                    _fullList.RemoveAt(fullOldIndex);
                }
                else
                {
                    _fullList.RemoveAt(fullOldIndex);
                    _fullList.Insert(fullNewIndex, item);
                }

                base.MoveItem(item, newIndex, oldIndex);
            }
            finally
            {
                // Rehooking sits in finally so an exception cannot leave the view deaf to source
                // changes.
                HookNestedCollectionChanged();
            }
        }

        /// <summary>
        /// Clears the list and removes the cleared items from the source list.
        /// </summary>
        protected override void ClearItems()
        {
            try
            {
                UnhookNestedCollectionChanged();

                // The items are copied before clearing so it is still known which ones to remove
                // from the source.
                List<T> removedItems = new List<T>(Items.Cast<T>());
                base.ClearItems();

                foreach (T item in removedItems)
                {
                    // Only this view's items leave the source; items of other subtypes stay.
                    _fullList.Remove(item);
                }
            }
            finally
            {
                HookNestedCollectionChanged();
            }
        }

        /// <summary>
        /// Adds a new item and appends it to the source list.
        /// </summary>
        /// <returns>The new item.</returns>
        protected override TF AddNewItem()
        {
            try
            {
                UnhookNestedCollectionChanged();

                TF item = base.AddNewItem();
                try
                {
                    // Remembers the source position so CancelNewItem can remove exactly this item.
                    _newItemIndex = _fullList.Count;
                    _fullList.Add(item);
                }
                catch (Exception)
                {
                    _newItemIndex = -1;
                    // If adding to the source fails, the new item is also withdrawn from this
                    // view, so the two lists stay in step before the exception is rethrown.
                    base.CancelNewItem(IndexOf(item));
                    throw;
                }

                return item;
            }
            finally
            {
                HookNestedCollectionChanged();
            }
        }

        /// <summary>
        /// Inserts an item and reflects the insertion to the source list.
        /// </summary>
        /// <param name="index">Index at which the item is inserted.</param>
        /// <param name="item">Item being inserted.</param>
        protected override void InsertItem(int index, TF item)
        {
            try
            {
                UnhookNestedCollectionChanged();

                bool isFirst = index == 0;
                // Read before the base insert changes Items.Count.
                bool isLast = index == Items.Count;

                base.InsertItem(index, item);

                if (isFirst)
                {
                    // Inserting at the front of the view inserts at the front of the source, ahead
                    // of items of other subtypes.
                    _fullList.Insert(0, item);
                }
                else if (isLast)
                {
                    _fullList.Add(item);
                }
                else
                {
                    // A middle insert goes right after the previous view item's source position.
                    // If that item is not in the source, nothing is inserted there.
                    int previousIndex = _fullList.IndexOf(Items[index - 1]);
                    if (previousIndex >= 0)
                    {
                        _fullList.Insert(previousIndex + 1, item);
                    }
                }
            }
            finally
            {
                HookNestedCollectionChanged();
            }
        }

        /// <summary>
        /// Removes an item and reflects the removal to the source list.
        /// </summary>
        /// <param name="index">Index of the item being removed.</param>
        protected override void RemoveItem(int index)
        {
            try
            {
                UnhookNestedCollectionChanged();

                // The item is taken before removal, because afterward the index points to another
                // item.
                TF item = Items[index];
                base.RemoveItem(index);

                try
                {
                    int fullIndex = _fullList.IndexOf(item);
                    _fullList.RemoveAt(fullIndex);
                }
                catch (Exception)
                {
                    // If the source removal fails, the view is rebuilt from the source's TF items
                    // so the two match again.
                    ResetNestedCollection(_fullList.OfType<TF>());
                    throw;
                }
            }
            finally
            {
                HookNestedCollectionChanged();
            }
        }

        /// <summary>
        /// Replaces an item and reflects the replacement to the source list.
        /// </summary>
        /// <param name="index">Index of the item being replaced.</param>
        /// <param name="item">New item.</param>
        protected override void SetItem(int index, TF item)
        {
            try
            {
                UnhookNestedCollectionChanged();

                // The old item is read first because its source position is found by identity
                // after the base set.
                TF old = Items[index];
                base.SetItem(index, item);

                int fullIndex = _fullList.IndexOf(old);
                _fullList[fullIndex] = item;
            }
            finally
            {
                HookNestedCollectionChanged();
            }
        }

        /// <summary>
        /// Cancels the pending new item and removes it from the source list.
        /// </summary>
        /// <param name="itemIndex">Index of the new item.</param>
        protected override void CancelNewItem(int itemIndex)
        {
            try
            {
                UnhookNestedCollectionChanged();

                base.CancelNewItem(itemIndex);

                // Only a pending item added through AddNewItem is removed from the source.
                if (_newItemIndex >= 0)
                {
                    _fullList.RemoveAt(_newItemIndex);
                    _newItemIndex = -1;
                }
            }
            finally
            {
                HookNestedCollectionChanged();
            }
        }

        /// <summary>
        /// Commits the pending new item.
        /// </summary>
        /// <param name="itemIndex">Index of the new item.</param>
        protected override void EndNewItem(int itemIndex)
        {
            try
            {
                UnhookNestedCollectionChanged();

                base.EndNewItem(itemIndex);
                // After the commit the item stays in the source, and the pending index is cleared.
                _newItemIndex = -1;
            }
            finally
            {
                HookNestedCollectionChanged();
            }
        }
    }
}
