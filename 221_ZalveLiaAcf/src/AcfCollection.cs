/*
 * Keeps a list of elements and guards every change to it: each insert, replace, move, removal or
 * clear first asks the owning element (the aggregator in _collectionProvider) to allow a feature,
 * then changes the items, then raises ListChanged and CollectionChanged through two notification
 * managers. Items that enter the list get their PropertyChanging, PropertyChanged and ListChanged
 * handlers attached and, when the aggregator owns them, their Parent set; leaving items are
 * detached the same way. Data binding is served through IBindingList, ICancelAddNew and
 * ITypedList, with sorting, searching and indexing handed to a lazily built BindingList over the
 * same items. Most operations take the private _sync lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf
{
    public partial class AcfCollection<T> : Collection<T>, IAcfCollection<T>, IBindingList, ICancelAddNew, ITypedList, IDisposable, IRaiseItemChangedEvents
                                    where T : class, IAcfElement
    {
        /// <summary>
        /// Smallest starting capacity given to a list built by ConstructList.
        /// </summary>
        private const int MIN_COUNT = 50;
        /// <summary>
        /// Signature of the aggregator's IsOwnsComponent check, stored so ownership can be asked
        /// for any child.
        /// </summary>
        private delegate bool AggregatorOwnershipFunction(IAcfElement child);
        /// <summary>
        /// Carries CollectionChanged to handlers attached through the CollectionChanged event.
        /// </summary>
        protected readonly AcfNotifyCollectionChangeManager _notifyCollectionChangeManager;
        /// <summary>
        /// Carries ListChanged, PropertyChanging and PropertyChanged to outside handlers, both for
        /// this list's own changes and for events relayed from items.
        /// </summary>
        protected readonly AcfNotifyChangeManager _notifyChangeManager;
        /// <summary>
        /// Set only on instances built by the static AsReadOnly; every mutating override then
        /// throws NotSupportedException and the Allow* properties report false.
        /// </summary>
        protected bool isReadOnlyAcfCollection;
        /// <summary>
        /// Lock object shared by the mutating methods and handed out through SyncRoot.
        /// </summary>
        private object _sync;
        /// <summary>
        /// The aggregator: its Status decides AllowEdit/AllowNew/AllowRemove, it receives feature
        /// demands, and owned items get it as Parent.
        /// </summary>
        protected IAcfElement _collectionProvider;
        protected IAcfPartFactory _factory;
        /// <summary>
        /// Feature ids demanded before adding and removing. CommonConstruct resets both to
        /// Guid.Empty and the three-argument constructor sets them afterwards.
        /// </summary>
        private Guid _addFeature;
        private Guid _removeFeature;
        private BindingList<T> _nestedBindingList;
        private bool _raiseListChangedEvents;
        private bool _raiseItemChangedEvents;
        private bool _raiseRelayedEvents;
        /// <summary>
        /// Index of the item that last raised a converted ItemChanged, tried first so repeated
        /// changes on one item skip the IndexOf scan; -1 means no cached index.
        /// </summary>
        private int _lastChangeIndex;
        private bool _isDisposed;
        /// <summary>
        /// Null when there is no aggregator or it does not implement IAcfAggregatorOwnership.
        /// </summary>
        private AggregatorOwnershipFunction _aggregatorOwnershipFunction;

        /// <summary>
        /// When true, InsertItem runs ValidateItemInsertionCore and rejects an item on its first
        /// error.
        /// </summary>
        public bool PerformItemValidation { get; set; }

        /// <summary>
        /// The BindingList wraps Items itself rather than a copy, so sort, search and index calls
        /// work on the live items; its RaiseListChangedEvents is off because this class raises its
        /// own notifications.
        /// </summary>
        private BindingList<T> InitializeNestedBindingList()
        {
            _nestedBindingList = new BindingList<T>(Items)
            {
                AllowRemove = true,
                AllowNew = true,
                AllowEdit = true,
                RaiseListChangedEvents = false
            };
            return _nestedBindingList;
        }

        private BindingList<T> NestedBindingList
        {
            get { return _nestedBindingList ?? InitializeNestedBindingList(); }
        }

        /// <summary>
        /// Wraps the given list directly, creates the two notification managers, then applies the
        /// defaults in CommonConstruct. Every other constructor ends up here.
        /// </summary>
        public AcfCollection(IList<T> list)
            : base(list)
        {
            _notifyCollectionChangeManager = new AcfNotifyCollectionChangeManager();
            _notifyChangeManager = new AcfNotifyChangeManager();

            CommonConstruct();
        }

        public AcfCollection(Guid addFeature, Guid removeFeature)
            : this(addFeature, removeFeature, null)
        {
        }

        /// <summary>
        /// The chained constructor runs CommonConstruct first, so the feature ids assigned in this
        /// body are not overwritten by its Guid.Empty reset.
        /// </summary>
        public AcfCollection(Guid addFeature, Guid removeFeature, IEnumerable<T> enumeration)
            : this(ConstructList(enumeration))
        {
            _addFeature = addFeature;
            _removeFeature = removeFeature;
        }

        public AcfCollection(IEnumerable<T> enumeration)
            : this(ConstructList(enumeration))
        {
        }

        public AcfCollection()
            : this(ConstructList(null))
        {
        }

        /// <summary>
        /// Dispose(false) returns at once, so finalization releases nothing; only Dispose() does
        /// the work.
        /// </summary>
        ~AcfCollection()
        {
            Dispose(false);
        }

        /// <summary>
        /// The new instance wraps this collection as its list, so it sees the same items, but it
        /// has its own notification managers and no aggregator or factory.
        /// </summary>
        private static AcfCollection<T> AsReadOnly(IAcfCollection<T> original)
        {
            return new AcfCollection<T>((IList<T>)original) { isReadOnlyAcfCollection = true };
        }

        /// <summary>
        /// Null gives an empty list of capacity MIN_COUNT. Otherwise the capacity is twice the
        /// count with MIN_COUNT as a floor: 30 items give 60, 10 items give max(20, 50) = 50. The
        /// enumeration is walked once to count and again by AddRange.
        /// </summary>
        private static IList<T> ConstructList(IEnumerable<T> enumeration)
        {
            if (enumeration == null)
                return new List<T>(MIN_COUNT);

            int count = enumeration.Count();
            int capacity = System.Math.Max(count * 2, MIN_COUNT);
            var list = new List<T>(capacity);
            list.AddRange(enumeration);
            return list;
        }

        /// <summary>
        /// Defaults: list and relayed events on, item-changed conversion off, no cached change
        /// index.
        /// </summary>
        private void CommonConstruct()
        {
            _sync = new object();
            _addFeature = Guid.Empty;
            _removeFeature = Guid.Empty;
            _raiseListChangedEvents = true;
            _raiseItemChangedEvents = false;
            _raiseRelayedEvents = true;
            _lastChangeIndex = -1;
        }

        protected IAcfElement GetAggregator()
        {
            return _collectionProvider;
        }

        /// <summary>
        /// Also caches the aggregator's ownership check, or clears it, so IsAggregatorOwnsItem
        /// follows whichever aggregator was set last.
        /// </summary>
        protected void SetAggregator(IAcfElement aggregator)
        {
            _collectionProvider = aggregator;
            var aggregatorOwnership = _collectionProvider as IAcfAggregatorOwnership;

            if (aggregatorOwnership == null)
                _aggregatorOwnershipFunction = null;
            else
            {
                _aggregatorOwnershipFunction = new AggregatorOwnershipFunction(aggregatorOwnership.IsOwnsComponent);
            }
        }

        public AcfCollection<T> AsReadOnly()
        {
            lock (_sync)
            {
                return AsReadOnly(this);
            }
        }

        /// <summary>
        /// Detaches this collection's handlers from every item and clears Parent on items the
        /// aggregator owns. Newly created delegates still remove the attached ones because delegate
        /// removal matches target and method.
        /// </summary>
        private void ResetCollection()
        {
            var onPropertyChanging = new PropertyChangingEventHandler(OnPropertyChanging);
            var onPropertyChanged = new PropertyChangedEventHandler(OnPropertyChanged);
            var onListChanged = new ListChangedEventHandler(OnListChanged);

            foreach (T item in this)
            {
                ((INotifyPropertyChanging)item).PropertyChanging -= onPropertyChanging;
                ((INotifyPropertyChanged)item).PropertyChanged -= onPropertyChanged;
                ((IAcfNotifyChange)item).ListChanged -= onListChanged;

                if (IsAggregatorOwnsItem(item))
                    item.Parent = null;
            }
        }

        /// <summary>
        /// The remove feature is demanded only when there is something to clear, but the Reset
        /// notifications are raised even for an empty list.
        /// </summary>
        protected sealed override void ClearItems()
        {
            lock (_sync)
            {
                if (isReadOnlyAcfCollection)
                    throw new NotSupportedException("ClearItems");

                if (Count > 0)
                {
                    DemandFeature("ClearItems", _removeFeature, new AcfCollectionFeatureArgs(this));
                    ClearItemsCore();
                }

                if (_raiseListChangedEvents)
                    NotifyListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));

                _notifyCollectionChangeManager.NotifyCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Items must be detached before base.ClearItems empties the list, since afterwards they
        /// can no longer be enumerated.
        /// </summary>
        protected virtual void ClearItemsCore()
        {
            ResetCollection();
            base.ClearItems();
        }

        /// <summary>
        /// Order is validation, then the add-feature demand, then the insert, then events; a
        /// failure in an earlier step leaves the list unchanged and raises nothing.
        /// </summary>
        protected sealed override void InsertItem(int index, T item)
        {
            if (isReadOnlyAcfCollection)
                throw new NotSupportedException("InsertItem");

            if (PerformItemValidation)
            {
                // Only the first validation result is used; its message becomes the
                // ArgumentException text.
                ICollection<IAcfValidationResult> validationErrors = ValidateItemInsertionCore(index, item);
                IAcfValidationResult error = validationErrors.FirstOrDefault();
                if (error != null)
                    throw new ArgumentException(error.Message);
            }

            DemandFeature("InsertItem", _addFeature, new AcfCollectionFeatureArgs(this, item));
            try
            {
                InsertItemCore(index, item);
                if (_raiseListChangedEvents)
                    NotifyListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));

                _notifyCollectionChangeManager.NotifyCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
            }
            catch (ArgumentException)
            {
                throw;
            }
        }

        /// <summary>
        /// Items that are not IAcfVerifiablePart pass with an empty result collection.
        /// </summary>
        protected virtual ICollection<IAcfValidationResult> ValidateItemInsertionCore(int index, T item)
        {
            var errors = new AcfValidationResultCollection();
            var verifiablePart = item as IAcfVerifiablePart;
            
            if(verifiablePart != null)
                errors.AddRange(ValidateVerifiablePart(verifiablePart));

            return errors;
        }

        /// <summary>
        /// Runs the part's own validator against the aggregator. With no aggregator that is an
        /// IAcfElement, or no validator, no errors are reported.
        /// </summary>
        protected ICollection<IAcfValidationResult> ValidateVerifiablePart(IAcfVerifiablePart verifiablePart)
        {
            var errors = new AcfValidationResultCollection();
            var aggregator = Aggregator as IAcfElement;
            var element = verifiablePart as IAcfElement;

            if (verifiablePart != null && aggregator != null && element != null)
            {
                IAcfValidator validator = verifiablePart.Validator;
                if (validator != null)
                    errors.AddRange(validator.Validate(element, aggregator));
            }

            return errors;
        }

        /// <summary>
        /// Subscribing after the base insert means the item gets Parent and handlers only once it
        /// is actually in the list.
        /// </summary>
        protected virtual void InsertItemCore(int index, T item)
        {
            lock (_sync)
            {
                base.InsertItem(index, item);
                SubscribeToComponent(item);
            }
        }

        /// <summary>
        /// The item is read before removal so the feature demand and the Remove notification can
        /// name it.
        /// </summary>
        protected sealed override void RemoveItem(int index)
        {
            lock (_sync)
            {
                if (isReadOnlyAcfCollection)
                    throw new NotSupportedException("RemoveItem");

                T item = this[index];
                T itemFromList = Items[index];
                DemandFeature("RemoveItem", _removeFeature, new AcfCollectionFeatureArgs(this, item));
                RemoveItemCore(index);
                if (_raiseListChangedEvents)
                    NotifyListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));

                _notifyCollectionChangeManager.NotifyCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, itemFromList, index));
            }
        }

        /// <summary>
        /// The item is captured before base.RemoveItem so it can still be unsubscribed once gone
        /// from the list.
        /// </summary>
        protected virtual void RemoveItemCore(int index)
        {
            T v = this[index];
            base.RemoveItem(index);
            UnsubscribeFromComponent(v);
        }

        /// <summary>
        /// Putting the same reference back at its index returns early: no feature demands and no
        /// events.
        /// </summary>
        protected sealed override void SetItem(int index, T item)
        {
            lock (_sync)
            {
                if (isReadOnlyAcfCollection)
                    throw new NotSupportedException("SetItem");

                // itemv stays null when index is not below Count, so the remove-feature demand
                // then names no item.
                T itemv = null;
                if (index < Count)
                {
                    itemv = this[index];

                    // Same item, and it's already set, do nothing
                    if (object.ReferenceEquals(item, itemv))
                        return;
                }

                // A replacement counts as a removal of the old item plus an addition of the new
                // one, so both features are demanded.
                DemandFeature("SetItem", _removeFeature, new AcfCollectionFeatureArgs(this, itemv));
                DemandFeature("SetItem", _addFeature, new AcfCollectionFeatureArgs(this, item));

                SetItemCore(index, item);
                if (_raiseListChangedEvents)
                    NotifyListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));

                _notifyCollectionChangeManager.NotifyCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, itemv, index));
            }
        }

        /// <summary>
        /// The old item is unsubscribed after the base replace and the new one subscribed; null
        /// slots are skipped on either side.
        /// </summary>
        protected virtual void SetItemCore(int index, T item)
        {
            T v = null;
            if (index < Count)
            {
                v = this[index];
            }

            base.SetItem(index, item);

            if (v != null)
            {
                UnsubscribeFromComponent(v);
            }

            if (item != null)
            {
                SubscribeToComponent(item);
            }
        }

        /// <summary>
        /// Calls the base Collection&lt;T&gt; remove and insert rather than this class's overrides,
        /// so the moved item keeps its Parent and handlers and no per-step events or feature
        /// demands occur.
        /// </summary>
        protected virtual void MoveItemCore(int oldIndex, int newIndex)
        {
            T item = this[oldIndex];

            // newIndex is the item's final position. For example, oldIndex 1 and newIndex 4
            // insert at 4 after removing index 1, so the item ends at index 4.
            int okNewIndex = newIndex;

            base.RemoveItem(oldIndex);

            lock (_sync)
            {
                base.InsertItem(okNewIndex, item);
            }
        }

        protected virtual Type GetItemsTypeCore()
        {
            return typeof(T);
        }

        protected virtual string GetItemsDescriptionCore()
        {
            return string.Empty;
        }

        /// <summary>
        /// A service is looked up only when the aggregator is an IAcfServiceProviderElement;
        /// otherwise the result is null.
        /// </summary>
        private object GetServiceFromCollectionProvider(Type serviceType)
        {
            if (_collectionProvider != null && _collectionProvider is IAcfServiceProviderElement)
                return ((IServiceProvider)_collectionProvider).GetService(serviceType);

            return null;
        }

        /// <summary>
        /// Editing needs a writable collection, an aggregator and every bit of the Modifiable flag
        /// in its Status.
        /// </summary>
        private bool IsAllowEdit()
        {
            if (isReadOnlyAcfCollection)
                return false;

            if (_collectionProvider == null)
                return false;

            // Edits, adds and removals are allowed only while the provider's status has the Modifiable
            // flag.
            if ((_collectionProvider.Status & AcfElementStatus.Modifiable) != AcfElementStatus.Modifiable)
            {
                // Collection is locked
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same checks as editing, plus a factory that can create parts of type T.
        /// </summary>
        private bool IsAllowNew()
        {
            if (isReadOnlyAcfCollection)
                return false;

            if (_collectionProvider == null)
                return false;

            if (_factory == null)
                return false;

            if ((_collectionProvider.Status & AcfElementStatus.Modifiable) != AcfElementStatus.Modifiable)
            {
                // Collection is locked
                return false;
            }

            return _factory.IsAllowCreatePart(typeof (T));
        }

        private bool IsAllowRemove()
        {
            if (isReadOnlyAcfCollection)
                return false;

            if (_collectionProvider == null)
                return false;

            if ((_collectionProvider.Status & AcfElementStatus.Modifiable) != AcfElementStatus.Modifiable)
            {
                // Collection is locked
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hook for CancelNew; returning false keeps the cancelled item in the list. The base
        /// version always agrees to remove it.
        /// </summary>
        protected virtual bool DestroyComponentCore(int itemIndex, bool isPermanent)
        {
            return true;
        }

        /// <summary>
        /// Descriptors are built from the item type reported by GetItemsTypeCore, so overriding
        /// that also changes the bound columns.
        /// </summary>
        protected virtual PropertyDescriptorCollection InitializeItemProperties()
        {
            return ListBindingHelper.GetListItemProperties(GetItemsTypeCore());
        }

        public bool RaiseListChangedEvents
        {
            get { return _raiseListChangedEvents; }
            set { _raiseListChangedEvents = value; }
        }

        public bool RaiseItemChangedEvents
        {
            get { return _raiseItemChangedEvents; }
            set { _raiseItemChangedEvents = value; }
        }

        public bool RaiseRelayedEvents
        {
            get { return _raiseRelayedEvents; }
            set { _raiseRelayedEvents = value; }
        }

        /// <summary>
        /// No aggregator means nothing is owned; an aggregator without an ownership check owns
        /// every item; otherwise its IsOwnsComponent decides per item.
        /// </summary>
        protected virtual bool IsAggregatorOwnsItem(T item)
        {
            if (_collectionProvider == null)
                return false;

            if (_aggregatorOwnershipFunction == null)
                return true;

            return _aggregatorOwnershipFunction(item);
        }

        protected void NotifyListChanged(ListChangedEventArgs args)
        {
            NotifyListChangedCore(this, args);
        }

        /// <summary>
        /// The sender argument is not passed on; the managers always receive this collection as
        /// sender.
        /// </summary>
        protected virtual void NotifyListChangedCore(object sender, ListChangedEventArgs args)
        {
            _notifyChangeManager.NotifyListChanged(this, args);
        }

        /// <summary>
        /// Runs once and only when called through Dispose(): it disposes both managers, then either
        /// the underlying list if it is disposable or else only the items the aggregator owns.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing || _isDisposed)
                return;

            List<IDisposable> disposableItems = null;

            lock (_sync)
            {
                _notifyChangeManager.Dispose();
                _notifyCollectionChangeManager.Dispose();

                if (Items is IDisposable)
                    (Items as IDisposable).Dispose();
                else
                    disposableItems = Items.Where(IsAggregatorOwnsItem).OfType<IDisposable>().ToList();
            }

            // Owned items are disposed after the lock is released, so their Dispose code runs
            // without holding _sync.
            if (disposableItems != null)
                disposableItems.ForEach(item => item.Dispose());

            _isDisposed = true;
        }
        
        #region Events

        #region Item change subscription

        /// <summary>
        /// Items must implement INotifyPropertyChanging, INotifyPropertyChanged and
        /// IAcfNotifyChange, or these casts throw. Parent is only set for items the aggregator
        /// owns.
        /// </summary>
        protected void SubscribeToComponent(IAcfElement child)
        {
            if (child == null)
                return;

            if (IsAggregatorOwnsItem((T)child))
                child.Parent = _collectionProvider;
            
            ((INotifyPropertyChanging)child).PropertyChanging += OnPropertyChanging;
            ((INotifyPropertyChanged)child).PropertyChanged += OnPropertyChanged;
            ((IAcfNotifyChange)child).ListChanged += OnListChanged;
        }

        /// <summary>
        /// Mirror of SubscribeToComponent; Parent is cleared only when the aggregator owns the
        /// item.
        /// </summary>
        protected void UnsubscribeFromComponent(IAcfElement child)
        {
            if (child == null)
                return;

            if (IsAggregatorOwnsItem((T)child))
                child.Parent = null;

            ((INotifyPropertyChanging)child).PropertyChanging -= OnPropertyChanging;
            ((INotifyPropertyChanged)child).PropertyChanged -= OnPropertyChanged;
            ((IAcfNotifyChange)child).ListChanged -= OnListChanged;
        }

        #endregion

        #region Item change handling

        /// <summary>
        /// Item property-changing events are forwarded to outside handlers only while relaying is
        /// on.
        /// </summary>
        protected void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (_raiseRelayedEvents)
            {
                _notifyChangeManager.NotifyPropertyChanging(sender, e);
            }
        }

        private PropertyDescriptorCollection ItemProperties
        {
            get { return InitializeItemProperties(); }
        }

        /// <summary>
        /// With both list and item-changed events on, a change on an item whose Parent is the
        /// aggregator becomes a ListChanged ItemChanged carrying the item's index and the property
        /// descriptor; changes on other senders are then dropped. Otherwise the raw event is
        /// relayed when relaying is on.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            T sendingObject = sender as T;

            if (_raiseListChangedEvents && _raiseItemChangedEvents)
            {
                if (sendingObject != null && object.ReferenceEquals(_collectionProvider, sendingObject.Parent))
                {
                    int listItemPos = _lastChangeIndex;

                    // Example: an item at index 3 changes; the cache is -1, so IndexOf finds 3 and
                    // caches it. Its next change finds Items[3] equal to the sender and skips the
                    // scan.
                    if (listItemPos < 0 || listItemPos >= Items.Count || !Items[listItemPos].Equals(sendingObject))
                        listItemPos = Items.IndexOf(sendingObject);

                    if (listItemPos != -1)
                    {
                        _lastChangeIndex = listItemPos;
                        PropertyDescriptor propDesc = ItemProperties[e.PropertyName];

                        NotifyListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, listItemPos, propDesc));
                    }
                }
            }
            else if (_raiseRelayedEvents)
            {
                _notifyChangeManager.NotifyPropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Item list changes are relayed as they are, keeping the item as sender.
        /// </summary>
        protected void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (_raiseRelayedEvents)
            {
                _notifyChangeManager.NotifyListChanged(sender, e);
            }
        }

        #endregion

        #endregion

        #region Features

        /// <summary>
        /// Feature checks reach the aggregator only when it is an AcfElement; any other aggregator,
        /// or none, lets every change through.
        /// </summary>
        protected virtual void DemandFeature(string callerMethodName, Guid feature, IAcfFeatureArgs args)
        {
            if (_collectionProvider is AcfElement)
                ((AcfElement)_collectionProvider).PublicDemandFeature(callerMethodName, feature, args);
        }

        #endregion

        #region IServiceProvider interface implementation

        public object GetService(Type serviceType)
        {
            lock (_sync)
            {
                return GetServiceFromCollectionProvider(serviceType);
            }
        }

        #endregion

        #region INotifyChange interface implementation

        /// <summary>
        /// Handlers are stored in the notification manager, not in this object.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add { _notifyChangeManager.PropertyChanging += value; }
            remove { _notifyChangeManager.PropertyChanging -= value; }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _notifyChangeManager.PropertyChanged += value; }
            remove { _notifyChangeManager.PropertyChanged -= value; }
        }

        /// <summary>
        /// Unlike the property events, ListChanged handlers are added and removed under _sync.
        /// </summary>
        public virtual event ListChangedEventHandler ListChanged
        {
            add { lock (_sync) { _notifyChangeManager.ListChanged += value; } }
            remove { lock (_sync) { _notifyChangeManager.ListChanged -= value; } }
        }

        #endregion

        #region IBindingList interface implementation

        /// <summary>
        /// Index, sort and search members go to the nested BindingList, which works on the same
        /// Items.
        /// </summary>
        public void AddIndex(PropertyDescriptor property)
        {
            ((IBindingList)NestedBindingList).AddIndex(property);
        }

        /// <summary>
        /// Requires a factory; the created part goes through Add, so it passes InsertItem's
        /// validation, feature demand and notifications like any other item.
        /// </summary>
        protected virtual object AddNewCore()
        {
            T item = (T)_factory.CreatePart(typeof(T));
            Add(item);
            return item;
        }

        public object AddNew()
        {
            lock (_sync)
            {
                return AddNewCore();
            }
        }

        public bool AllowEdit
        {
            get
            {
                lock (_sync)
                {
                    return IsAllowEdit();
                }
            }
        }

        public bool AllowNew
        {
            get
            {
                lock (_sync)
                {
                    return IsAllowNew();
                }
            }
        }

        public bool AllowRemove
        {
            get
            {
                lock (_sync)
                {
                    return IsAllowRemove();
                }
            }
        }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            ((IBindingList)NestedBindingList).ApplySort(property, direction);
        }

        public int Find(PropertyDescriptor property, object key)
        {
            return ((IBindingList)NestedBindingList).Find(property, key);
        }

        public bool IsSorted
        {
            get { return ((IBindingList)NestedBindingList).IsSorted; }
        }

        public void RemoveIndex(PropertyDescriptor property)
        {
            ((IBindingList)NestedBindingList).RemoveIndex(property);
        }

        public void RemoveSort()
        {
            ((IBindingList)NestedBindingList).RemoveSort();
        }

        public ListSortDirection SortDirection
        {
            get { return ((IBindingList)NestedBindingList).SortDirection; }
        }

        public PropertyDescriptor SortProperty
        {
            get { return ((IBindingList)NestedBindingList).SortProperty; }
        }

        /// <summary>
        /// Change notification is reported as available exactly while ListChanged events are
        /// raised.
        /// </summary>
        bool IBindingList.SupportsChangeNotification
        {
            get { return _raiseListChangedEvents; }
        }

        public bool SupportsSearching
        {
            get { return ((IBindingList)NestedBindingList).SupportsSearching; }
        }

        public bool SupportsSorting
        {
            get { return ((IBindingList)NestedBindingList).SupportsSorting; }
        }

        #endregion

        #region ICancelAddNew interface implementation

        /// <summary>
        /// After the nested list is told, the item is removed through RemoveAt when
        /// DestroyComponentCore allows it, which runs the normal RemoveItem path with its feature
        /// demand and events.
        /// </summary>
        public void CancelNew(int itemIndex)
        {
            NestedBindingList.CancelNew(itemIndex);

            lock (_sync)
            {
                if (DestroyComponentCore(itemIndex, true))
                    RemoveAt(itemIndex);
            }
        }

        public void EndNew(int itemIndex)
        {
            NestedBindingList.EndNew(itemIndex);
        }

        #endregion

        #region ITypedList interface implementation

        /// <summary>
        /// Without accessors the item-type descriptors are returned. With accessors only the first
        /// is used: its property type, or that type's first generic argument when it is generic,
        /// supplies the properties.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            lock (_sync)
            {
                if (listAccessors == null)
                    return ItemProperties;

                var type = listAccessors[0].PropertyType;
                if (type.IsGenericType)
                    type = type.GetGenericArguments()[0];

                return TypeDescriptor.GetProperties(type);
            }
        }

        /// <summary>
        /// With accessors the name gets this instance's hash code as a prefix, which tells nested
        /// lists apart from the top-level list.
        /// </summary>
        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            var result = GetItemsTypeCore().FullName;
            if (listAccessors == null)
                return result;
            else
                return this.GetHashCode().ToString() + result;
        }

        #endregion

        #region IAcfPart interface implementation

        /// <summary>
        /// Returns the same lock object the collection uses internally, so outside code can lock
        /// together with its mutations.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                lock (_sync)
                {
                    return _sync;
                }
            }
        }

        public void PostInitialize(IAcfElement owner,
                                   PropertyChangingEventHandler onPropertyChanging,
                                   PropertyChangedEventHandler onPropertyChanged,
                                   ListChangedEventHandler onListChanged)
        {
            PostInitializeCore(owner, onPropertyChanging, onPropertyChanged, onListChanged);
        }

        /// <summary>
        /// The factory is read under the lock but used outside it. Without a factory an
        /// InvalidOperationException with the localized message is thrown.
        /// </summary>
        public IAcfPart CreatePart(Type objectType)
        {
            IAcfPartFactory factory;
            lock (SyncRoot)
            {
                factory = _factory;
            }

            if (factory == null)
            {
                string message = Globalization.Acf.AcfCollectionMissingFactory;
                throw new InvalidOperationException(message);
            }

            return factory.CreatePart(objectType);
        }

        /// <summary>
        /// Missing factory means creation is reported as not allowed instead of throwing.
        /// </summary>
        public bool IsAllowCreatePart(Type objectType)
        {
            IAcfPartFactory factory;
            lock (SyncRoot)
            {
                factory = _factory;
            }

            if (factory == null)
                return false;

            return factory.IsAllowCreatePart(objectType);
        }

        public IAcfPart Aggregator
        {
            get { return GetAggregator(); }
        }

        #endregion

        #region IAcfCollection<T> interface implementation

        public Type ItemsType
        {
            get { return GetItemsTypeCore(); }
        }

        public string ItemsDescription
        {
            get { lock (_sync) { return GetItemsDescriptionCore(); } }
        }

        /// <summary>
        /// The collection itself serves as the binding list.
        /// </summary>
        public System.ComponentModel.IBindingList BindingList
        {
            get { return this; }
        }

        #endregion

        /// <summary>
        /// A move demands both the remove and the add feature for the item, then raises ItemMoved
        /// with the new index first and the old index second.
        /// </summary>
        public void Move(int oldIndex, int newIndex)
        {
            lock (_sync)
            {
                if (isReadOnlyAcfCollection)
                    throw new NotSupportedException("MoveItemCore");

                T item = this[oldIndex];
                DemandFeature("RemoveItem", _removeFeature, new AcfCollectionFeatureArgs(this, item));
                DemandFeature("InsertItem", _addFeature, new AcfCollectionFeatureArgs(this, item));
                MoveItemCore(oldIndex, newIndex);
                if (_raiseListChangedEvents)
                    NotifyListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, newIndex, oldIndex));

                _notifyCollectionChangeManager.NotifyCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, item, newIndex, oldIndex));
            }
        }

        /// <summary>
        /// The add feature is demanded once for the whole batch, and only when an add feature id is
        /// set.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            lock (_sync)
            {
                if (isReadOnlyAcfCollection)
                    throw new NotSupportedException("AddRange");

                if (_addFeature != Guid.Empty)
                    DemandFeature("AddRange", _addFeature, new AcfCollectionFeatureArgs(this, collection.Cast<IAcfElement>().ToArray()));

                // Count before adding is the start index of the new items in the CollectionChanged
                // Add event; binding clients get one Reset instead of per-item ItemAdded events.
                int index = Items.Count;
                AddRangecore(collection);
                if (_raiseListChangedEvents)
                    NotifyListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));

                _notifyCollectionChangeManager.NotifyCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new List<T>(collection), index));
            }
        }

        /// <summary>
        /// Items are appended straight to the inner list, bypassing InsertItem, so no per-item
        /// validation or feature demand runs, and items are subscribed only when an aggregator is
        /// set.
        /// </summary>
        protected virtual void AddRangecore(IEnumerable<T> collection)
        {
            var itemsList = Items;

            foreach (var item in collection)
            {
                itemsList.Add(item);

                if (_collectionProvider != null)
                    SubscribeToComponent(item);
            }
        }

        /// <summary>
        /// Handlers are kept by the collection-change manager.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { _notifyCollectionChangeManager.CollectionChanged += value; }
            remove { _notifyCollectionChangeManager.CollectionChanged -= value; }
        }

        #region IDisposable implementation
        /// <summary>
        /// Suppressing finalization is safe because the finalizer's Dispose(false) does nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Reports the RaiseItemChangedEvents setting, which is false unless turned on.
        /// </summary>
        public bool RaisesItemChangedEvents
        {
            get { return RaiseItemChangedEvents; }
        }
    }
}
