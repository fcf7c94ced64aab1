/*
 * Wraps an IList<T> in a data-binding list that sends every change to one set of ListChanged
 * subscribers. Most edits go through an inner BindingList<T> over the same list, whose ListChanged
 * events are relayed. Around each such edit the handler on the nested list's CollectionChanged is
 * detached, so the change is not reported twice. Changes made to the nested list directly, when it
 * raises CollectionChanged, are translated into ListChanged events. When the nested list is an
 * IAcfPart it supplies the sync root, and when it is also an IAcfPartFactory it creates new items.
 */
namespace ZalveLia.Acf
{
	using System;

	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;

	[Serializable()]
	public class AcfBindingList<T> : IList<T>,
								  IBindingList,
								  IList,
								  ICancelAddNew,
								  IRaiseItemChangedEvents,
								  ITypedList
	{
		/// <summary>
		/// The only serialized state. The inner binding list wraps this same list rather than
		/// copying it, so both see the same items.
		/// </summary>
		private readonly IList<T> _nestedList;

		/// <summary>
		/// Receives every notification this class publishes, whether it came from the binding list,
		/// the nested list or MoveItem.
		/// </summary>
		[NonSerialized]
		private SubscriberManager _subscribers;
		[NonSerialized]
		private INotifyCollectionChanged _notifyCollectionChanged;
		[NonSerialized]
		private BindingList<T> _bindingList;
		/// <summary>
		/// Set only when the nested list is itself an IAcfPart.
		/// </summary>
		[NonSerialized]
		private IAcfPart _part;
		[NonSerialized]
		private PropertyDescriptorCollection _properties;

		#region [ EventSubscribers ]

		[NonSerialized]
		private NotifyCollectionChangedEventHandler _nestedCollectionChangedHandler;

		private NotifyCollectionChangedEventHandler InitializeNestedCollectionChangedHandler()
		{
			_nestedCollectionChangedHandler = OnNestedCollectionChanged;
			return _nestedCollectionChangedHandler;
		}

		/// <summary>
		/// Creates the delegate once and reuses it, so the same instance is added and removed. It
		/// is recreated when the field is null after deserialization; the two handler properties
		/// below work the same way.
		/// </summary>
		private NotifyCollectionChangedEventHandler NestedCollectionChangedHandler
		{
			get { return _nestedCollectionChangedHandler ?? InitializeNestedCollectionChangedHandler(); }
		}

		[NonSerialized]
		private AddingNewEventHandler _addingNewHandler;

		private AddingNewEventHandler InitializeAddingNewHandler()
		{
			_addingNewHandler = OnAddingNew;
			return _addingNewHandler;
		}

		private AddingNewEventHandler AddingNewHandler
		{
			get { return _addingNewHandler ?? InitializeAddingNewHandler(); }
		}

		[NonSerialized]
		private ListChangedEventHandler _listChangedHandler;

		private ListChangedEventHandler InitializeListChangedHandler()
		{
			_listChangedHandler = OnListChanged;
			return _listChangedHandler;
		}

		private ListChangedEventHandler ListChangedHandler
		{
			get { return _listChangedHandler ?? InitializeListChangedHandler(); }
		}

		#endregion [ EventSubscribers ]

		#region [ Constructor + Destructor ]

		public AcfBindingList()
		{
			_nestedList = new List<T>();
			Initialize();
		}

		public AcfBindingList(IList<T> list)
		{
			_nestedList = list;
			Initialize();
		}

		/// <summary>
		/// Detaches the handlers from the binding list and the nested list's CollectionChanged,
		/// then drops those references.
		/// </summary>
		~AcfBindingList()
		{
			_bindingList.AddingNew -= AddingNewHandler;
			_bindingList.ListChanged -= ListChangedHandler;
			_bindingList = null;

			UnhookNestedCollectionChanged();
			_notifyCollectionChanged = null;
			_part = null;
		}

		#endregion [ Constructor + Destructor ]

		#region [ Initialize ]

		/// <summary>
		/// NonSerialized fields come back null, so Initialize rebuilds the subscriber manager, the
		/// binding list and the hooks. Subscribers from before serialization are not restored.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			Initialize();
		}

		private void HookNestedCollectionChanged()
		{
			if (_notifyCollectionChanged != null)
			{ _notifyCollectionChanged.CollectionChanged += NestedCollectionChangedHandler; }
		}

		private void UnhookNestedCollectionChanged()
		{
			if (_notifyCollectionChanged != null)
			{ _notifyCollectionChanged.CollectionChanged -= NestedCollectionChangedHandler; }
		}

		protected virtual Type GetItemsTypeCore()
		{
			return typeof(T);
		}

		/// <summary>
		/// Must run before any other member is used, since every list operation reads _bindingList
		/// or _subscribers. The nested list is hooked first, so direct changes to it are relayed
		/// from the start.
		/// </summary>
		private void Initialize()
		{
			_subscribers = new SubscriberManager();
			_notifyCollectionChanged = _nestedList as INotifyCollectionChanged;
			_part = _nestedList as IAcfPart;

			HookNestedCollectionChanged();

			_bindingList =
				new BindingList<T>(_nestedList)
				{ AllowEdit = true, AllowNew = true, AllowRemove = true, RaiseListChangedEvents = true };
			_bindingList.AddingNew += AddingNewHandler;
			_bindingList.ListChanged += ListChangedHandler;
		}

		protected virtual IAcfPartFactory FactoryCore
		{
			get { return _part as IAcfPartFactory; }
		}

		/// <summary>
		/// Returns only properties marked Browsable(true) on the item type. Properties caches the
		/// result on first use.
		/// </summary>
		protected virtual PropertyDescriptorCollection CreateProperties()
		{
			return TypeDescriptor.GetProperties(GetItemsTypeCore(), new Attribute[] { new BrowsableAttribute(true) });
		}

		private PropertyDescriptorCollection InitializeProperties()
		{
			_properties = CreateProperties();
			return _properties;
		}

		private PropertyDescriptorCollection Properties
		{
			 get { return _properties ?? InitializeProperties(); }
		}

		protected virtual string ListName
		{
			get { return string.Empty; }
		}

		#endregion [ Initialize ]

		#region [ EventHandlers ]

		private bool VerifyCreateItemType(IAcfPartFactory factory)
		{
			return factory != null && factory.IsAllowCreatePart(GetItemsTypeCore());
		}

		/// <summary>
		/// Raised by the binding list's AddNew. When the part factory accepts the item type, it
		/// creates the new object; otherwise NewObject stays unset and the binding list constructs
		/// the item itself.
		/// </summary>
		private void OnAddingNew(object sender, AddingNewEventArgs e)
		{
			IAcfPartFactory factory = FactoryCore;

			if (VerifyCreateItemType(factory))
			{ e.NewObject = factory.CreatePart(GetItemsTypeCore()); }
		}

		/// <summary>
		/// Relays the binding list's own notifications unchanged, with this list as the sender.
		/// </summary>
		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			_subscribers.Notify(this, e);
		}

		/// <summary>
		/// Raises one ItemAdded per new item at consecutive indexes. NewStartingIndex 4 with two
		/// items gives 4 and 5.
		/// </summary>
		private void BackgroundAdd(NotifyCollectionChangedEventArgs args)
		{
			int index = args.NewStartingIndex;
			int count = 0;
			foreach (T t in args.NewItems)
			{
				this._subscribers.Notify(this, new ListChangedEventArgs(ListChangedType.ItemAdded, index + count));
				++count;
			}
		}

		/// <summary>
		/// Raises one ItemDeleted per removed item from OldStartingIndex upward. Index 2 with three
		/// items gives 2, 3 and 4.
		/// </summary>
		private void BackgroundRemove(NotifyCollectionChangedEventArgs args)
		{
			int index = args.OldStartingIndex;
			int count = 0;
			foreach (T t in args.OldItems)
			{
				this._subscribers.Notify(this, new ListChangedEventArgs(ListChangedType.ItemDeleted, index + count));
				++count;
			}
		}

		private void BackgroundReplace(NotifyCollectionChangedEventArgs args)
		{
			int index = args.OldStartingIndex;
			int count = 0;
			foreach (T t in args.OldItems)
			{
				this._subscribers.Notify(this, new ListChangedEventArgs(ListChangedType.ItemChanged, index + count));
				count = count + 1;
			}
		}

		/// <summary>
		/// Pairs new and old indexes item by item. Moving two items from 1 to 5 gives ItemMoved (5,
		/// 1), then (6, 2).
		/// </summary>
		private void BackgroundMove(NotifyCollectionChangedEventArgs args)
		{
			int newIndex = args.NewStartingIndex;
			int iOldIndex = args.OldStartingIndex;
			int count = 0;
			foreach (T t in args.OldItems)
			{
				this._subscribers.Notify(this, new ListChangedEventArgs(ListChangedType.ItemMoved, newIndex + count, iOldIndex + count));
				count = count + 1;
			}
		}

		/// <summary>
		/// A reset carries no positions, so a single Reset with index -1 is raised.
		/// </summary>
		private void BackgroundReset(NotifyCollectionChangedEventArgs args)
		{
			this._subscribers.Notify(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		/// <summary>
		/// Only reached for changes made to the nested list while the handler is hooked.
		/// </summary>
		private void OnNestedCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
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

				case NotifyCollectionChangedAction.Move:
					BackgroundMove(e);
					break;

				case NotifyCollectionChangedAction.Reset:
					BackgroundReset(e);
					break;
			}
		}

		#endregion [ EventHandlers ]

		#region [ Move ]

		protected IList<T> Items
		{ get { return _nestedList; } }

		private bool AllowMoveItem
		{ get { return !_nestedList.IsReadOnly; } }

		/// <summary>
		/// Edits the nested list directly rather than through the binding list, so the binding list
		/// raises nothing. A single ItemMoved is then sent to subscribers.
		/// </summary>
		protected virtual void MoveItem(T item, int newIndex, int oldIndex)
		{
			if (!AllowMoveItem)
			{ throw new NotSupportedException(Acf.Globalization.Acf.InvalidMoveItemOperation); }

			try
			{
				// Detached so the insert and remove below are not also reported as an add and a
				// delete. The finally block reattaches even if an edit throws.
				UnhookNestedCollectionChanged();

				// Inserting first and then removing the earlier slot shifts the item left by one.
				// Moving b from 1 to 3 in [a,b,c,d]: the insert gives [a,b,c,b,d], and removing at
				// 1 gives [a,c,b,d], so b ends at 2, the index reported.
				if (newIndex > oldIndex)
				{ Items.Insert(newIndex, item);
					Items.RemoveAt(oldIndex);
					newIndex--;
				}
				else
				{ Items.RemoveAt(oldIndex);
				  // When moving to a lower index, removing first leaves the positions below
				  // oldIndex unchanged, so the item lands exactly at newIndex.
				  Items.Insert(newIndex, item);
				}

				_subscribers.Notify(this, new ListChangedEventArgs(ListChangedType.ItemMoved, newIndex, oldIndex));
			}
			finally
			{ HookNestedCollectionChanged(); }
		}

		/// <summary>
		/// newIndex is clamped to the range 0 to Count before the move; equal indexes do nothing.
		/// </summary>
		public void Move(int newIndex, int oldIndex)
		{
			if (newIndex == oldIndex)
			{ return; }

			// oldIndex is not clamped, so an out-of-range value throws from the indexer. With
			// Count 4, Move(9, 1) clamps 9 to 4; MoveItem then inserts at the end, removes index 1
			// and reports the item at 3.
			MoveItem(Items[oldIndex], Math.Min(Math.Max(0, newIndex), Items.Count), oldIndex);
		}

		#endregion [ Move ]

		#region [ ClearItems ]

		private bool AllowClearItem
		{ get { return !_nestedList.IsReadOnly; } }

		/// <summary>
		/// The binding list's Reset is the only notification subscribers get, because the nested
		/// handler is detached meanwhile. Insert, remove, replace and the add-new methods below
		/// follow the same detach, edit, reattach pattern.
		/// </summary>
		protected virtual void ClearItems()
		{
			if (!AllowClearItem)
			{ throw new NotSupportedException(Acf.Globalization.Acf.InvalidClearItemOperation); }

			try
			{ UnhookNestedCollectionChanged();

				_bindingList.Clear();
			}
			finally
			{ HookNestedCollectionChanged(); }
		}

		#endregion [ ClearItems ]

		#region [ AddNewItem ]

		/// <summary>
		/// True only when the binding list flag is set, the nested list is writable and a part
		/// factory accepts the item type. The setter changes only the first of these.
		/// </summary>
		public bool AllowNewItem
		{ get { return _bindingList.AllowNew && AllowInsertItem && VerifyCreateItemType(FactoryCore); }
			set { _bindingList.AllowNew = value; }
		}

		/// <summary>
		/// The binding list's AddNew raises AddingNew, where OnAddingNew has the factory create the
		/// part; the part is then appended and returned. It stays pending until EndNewItem or
		/// CancelNewItem is called for its index.
		/// </summary>
		protected virtual T AddNewItem()
		{
			if (!AllowNewItem)
			{ throw new NotSupportedException(Acf.Globalization.Acf.InvalidAddNewItemOperation); }

			try
			{ UnhookNestedCollectionChanged();

				return (T)_bindingList.AddNew();
			}
			finally
			{ HookNestedCollectionChanged(); }
		}

		#endregion [ AddNewItem ]

		#region [ InsertItem ]
		private bool AllowInsertItem
		{ get { return !_nestedList.IsReadOnly; } }

		protected virtual void InsertItem(int index, T item)
		{
			if (!AllowInsertItem)
			{ throw new NotSupportedException(ZalveLia.Acf.Globalization.Acf.InvalidInsertItemOperation); }

			try
			{ UnhookNestedCollectionChanged();

				_bindingList.Insert(index, item);
			}
			finally
			{ HookNestedCollectionChanged(); }
		}

		#endregion [ InsertItem ]

		#region [ RemoveItem ]

		public bool AllowRemoveItem
		{ get { return _bindingList.AllowRemove && !_nestedList.IsReadOnly; }
			set { _bindingList.AllowRemove = value; }
		}

		protected virtual void RemoveItem(int index)
		{
			if (!AllowRemoveItem)
			{ throw new NotSupportedException(Acf.Globalization.Acf.InvalidRemoveItemOperation); }

			try
			{ UnhookNestedCollectionChanged();

				_bindingList.RemoveAt(index);
			}
			finally
			{ HookNestedCollectionChanged(); }
		}

		#endregion [ RemoveItem ]

		#region [	SetItem ]

		private bool AllowReplaceItem
		{ get { return !_nestedList.IsReadOnly; } }

		protected virtual void SetItem(int index, T item)
		{
			if (!AllowReplaceItem)
			{ throw new NotSupportedException(Acf.Globalization.Acf.InvalidReplaceItemOperation); }

			try
			{ UnhookNestedCollectionChanged();

				_bindingList[index] = item;
			}
			finally
			{ HookNestedCollectionChanged(); }
		}

		#endregion [	SetItem ]

		#region [ EditItem ]

		public bool AllowEditItem
		{ get { return _bindingList.AllowEdit; }
		  set { _bindingList.AllowEdit = value; }
		}

		#endregion [ EditItem ]

		#region [ Cancel/EndEdit ]

		/// <summary>
		/// The binding list removes the item only when itemIndex matches the one it is still
		/// tracking from its last AddNew.
		/// </summary>
		protected virtual void CancelNewItem(int itemIndex)
		{
			try
			{ UnhookNestedCollectionChanged();
				((ICancelAddNew)_bindingList).CancelNew(itemIndex);
			}
			finally
			{ HookNestedCollectionChanged(); }
		}

		protected virtual void EndNewItem(int itemIndex)
		{
			try
			{ UnhookNestedCollectionChanged();
				((ICancelAddNew)_bindingList).EndNew(itemIndex);
			}
			finally
			{ HookNestedCollectionChanged(); }
		}

		#endregion [ Cancel/EndEdit ]

		#region [ Utilities ]

		/// <summary>
		/// Appends by inserting at the current count, so Add gets the same read-only check and
		/// notifications as Insert.
		/// </summary>
		private void AddCore(T item)
		{
			int index = _bindingList.Count;
			InsertItem(index, item);
		}

		/// <summary>
		/// Returns false without raising anything when the item is absent. Otherwise only the first
		/// match found by IndexOf is removed.
		/// </summary>
		private bool RemoveCore(T item)
		{
			int index = _bindingList.IndexOf(item);
			if (index < 0)
			{ return false; }

			RemoveItem(index);
			return true;
		}

		/// <summary>
		/// null passes unchecked. Any other object that is not a T raises an ArgumentException
		/// naming the expected and actual types.
		/// </summary>
		private void VerifyItemDataType(object item, string paramName)
		{
			if (item == null)
			{ return; }

			if (item is T)
			{ return; }

			string message = string.Format(CultureInfo.CurrentCulture, Acf.Globalization.Acf.UnexpectedListItemType, GetItemsTypeCore(), item.GetType());
			throw new ArgumentException(message, paramName);
		}

		#endregion [ Utilities ]

		#region [ IList<T> ]

		public int IndexOf(T item)
		{ return _bindingList.IndexOf(item); }

		public void Insert(int index, T item)
		{ InsertItem(index, item); }

		public void RemoveAt(int index)
		{ RemoveItem(index); }

		public T this[int index]
		{ get { return _bindingList[index]; }
		  set { SetItem(index, value); }
		}

		#endregion [ IList<T> ]

		#region [ ICollection<T> ]

		public void Add(T item)
		{ AddCore(item); }

		public void Clear()
		{ ClearItems(); }

		public bool Contains(T item)
		{
			return _bindingList.Contains(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			_bindingList.CopyTo(array, arrayIndex);
		}

		public int Count
		{ get { return _bindingList.Count; } }

		public bool IsReadOnly
		{ get { return _nestedList.IsReadOnly; } }

		public bool Remove(T item)
		{ return RemoveCore(item); }

		#endregion [ ICollection<T> ]

		#region [ IEnumerable<T> ]

		public IEnumerator<T> GetEnumerator()
		{
			return _bindingList.GetEnumerator();
		}

		#endregion [ IEnumerable<T> ]

		#region [ IEnumerable ]

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _bindingList.GetEnumerator();
		}

		#endregion [ IEnumerable ]

		#region [ IBindingList ]

		/// <summary>
		/// Holds this list's ListChanged subscribers. Adding, removing and snapshotting them share
		/// one lock.
		/// </summary>
		public class SubscriberManager
		{
			private event ListChangedEventHandler _listChanged;

			public event ListChangedEventHandler ListChanged
			{ add    { lock (_syncRoot)
							 { _listChanged += value; }
						}
				remove { lock (_syncRoot)
							 { _listChanged -= value; }
						}
			}

			public void Notify(IBindingList sender, ListChangedEventArgs args)
			{ List<ListChangedEventHandler> handlers;

				lock (_syncRoot)
				{ if (_listChanged == null)
					{ return; }

					// Copies the invocation list under the lock and calls the handlers after
					// releasing it. A handler can therefore subscribe or unsubscribe during the
					// call without changing the set being notified.
					handlers = _listChanged.GetInvocationList().Cast<ListChangedEventHandler>().ToList();
				}

				foreach (ListChangedEventHandler handler in handlers)
				{
					// A handler whose target is an ISynchronizeInvoke that requires invoking, such
					// as a control owned by another thread, runs through Invoke, which waits for
					// it to finish. Other handlers run on the calling thread.
					ISynchronizeInvoke invoker = handler.Target as ISynchronizeInvoke;
					if (invoker != null && invoker.InvokeRequired)
					{ invoker.Invoke(handler, new object[] { sender, args }); }
					else
					{ handler(sender, args); }
				}
			}

			private readonly object _syncRoot = new object();
		}

		/// <summary>
		/// Indexing, sorting and searching are not supported, and SupportsSorting and
		/// SupportsSearching below return false.
		/// </summary>
		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		object IBindingList.AddNew()
		{
			return AddNewItem();
		}

		bool IBindingList.AllowEdit
		{
			get { return AllowEditItem; }
		}

		bool IBindingList.AllowNew
		{
			get { return AllowNewItem; }
		}

		bool IBindingList.AllowRemove
		{
			get { return AllowRemoveItem; }
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}

		bool IBindingList.IsSorted
		{
			get { return false; }
		}

		/// <summary>
		/// Subscribers attach to the manager, not to the binding list, so they receive relayed
		/// binding-list events, translated nested-list events and MoveItem's ItemMoved alike.
		/// </summary>
		event ListChangedEventHandler IBindingList.ListChanged
		{
			add    { _subscribers.ListChanged += value; }
			remove { _subscribers.ListChanged -= value; }
		}

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveSort()
		{
			throw new NotSupportedException();
		}

		ListSortDirection IBindingList.SortDirection
		{
			get { return ListSortDirection.Ascending; }
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get { return null; }
		}

		bool IBindingList.SupportsChangeNotification
		{
			get { return true; }
		}

		bool IBindingList.SupportsSearching
		{
			get { return false; }
		}

		bool IBindingList.SupportsSorting
		{
			get { return false; }
		}

		#endregion [ IBindingList ]

		#region [ IList ]

		/// <summary>
		/// Returns the count before appending, which is the new item's index: with three items, the
		/// new one lands at 3 and 3 is returned.
		/// </summary>
		int IList.Add(object item)
		{
			VerifyItemDataType(item, "item");

			int index = _bindingList.Count;
			AddCore((T)item);
			return index;
		}

		void IList.Clear()
		{
			ClearItems();
		}

		bool IList.Contains(object item)
		{
			// An argument that is not a T answers false before the cast is reached.
			return (item == null || item is T) && _bindingList.Contains((T)item);
		}

		int IList.IndexOf(object item)
		{
			// Items of the wrong type are reported as absent rather than throwing.
			if (item != null && !(item is T))
			{ return -1; }

			return _bindingList.IndexOf((T)item);
		}

		void IList.Insert(int index, object item)
		{
			VerifyItemDataType(item, "item");
			InsertItem(index, (T)item);
		}

		bool IList.IsFixedSize
		{
			// Requires the nested list to also implement the non-generic IList; the cast throws
			// otherwise.
			get { return ((IList)_nestedList).IsFixedSize; }
		}

		bool IList.IsReadOnly
		{
			get { return _nestedList.IsReadOnly; }
		}

		void IList.Remove(object item)
		{
			// Unlike IndexOf and Contains, an item of the wrong type throws here. An absent item
			// is ignored.
			VerifyItemDataType(item, "item");
			RemoveCore((T)item);
		}

		void IList.RemoveAt(int index)
		{
			RemoveItem(index);
		}

		object IList.this[int index]
		{ get { return _bindingList[index]; }
		  set { VerifyItemDataType(value, "value");
				  SetItem(index, (T)value);
				}
		}

		#endregion [ IList ]

		#region [ ICollection ]

		void ICollection.CopyTo(Array array, int index)
		{
			((ICollection)_bindingList).CopyTo(array, index);
		}

		int ICollection.Count
		{
			get { return _bindingList.Count; }
		}

		/// <summary>
		/// True only when the nested list is an IAcfPart with a non-null SyncRoot.
		/// </summary>
		protected virtual bool IsSynchronizedCore
		{
			get
			{ if (_part == null)
				{ return false; }

				return _part.SyncRoot != null;
			}
		}

		bool ICollection.IsSynchronized
		{
			get { return IsSynchronizedCore; }
		}

		/// <summary>
		/// Falls back to the typeof(IAcfPart) object, which every instance without a part sync root
		/// shares.
		/// </summary>
		protected virtual object SyncRootCore
		{
			get
			{ if (_part == null)
				{ return typeof(IAcfPart); }

				return _part.SyncRoot ?? typeof(IAcfPart);
			}
		}

		object ICollection.SyncRoot
		{
			get { return SyncRootCore; }
		}

		#endregion [ ICollection ]

		#region [ ICancelAddNew ]

		void ICancelAddNew.CancelNew(int itemIndex)
		{
			CancelNewItem(itemIndex);
		}

		void ICancelAddNew.EndNew(int itemIndex)
		{
			EndNewItem(itemIndex);
		}

		#endregion [ ICancelAddNew ]

		#region [ IRaiseItemChangedEvents ]

		/// <summary>
		/// Answered by the binding list, which raises item changes when T implements
		/// INotifyPropertyChanged.
		/// </summary>
		bool IRaiseItemChangedEvents.RaisesItemChangedEvents
		{
			get { return ((IRaiseItemChangedEvents)_bindingList).RaisesItemChangedEvents; }
		}

		#endregion [ IRaiseItemChangedEvents ]

		#region [ ITypedList ]

		protected virtual ITypedList TypedListCore
		{
			get { return _nestedList as ITypedList; }
		}

		/// <summary>
		/// A nested ITypedList answers for itself. Otherwise the cached browsable properties of the
		/// item type are returned and listAccessors is ignored.
		/// </summary>
		PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			ITypedList list = TypedListCore;

			if (list != null)
			{ return list.GetItemProperties(listAccessors); }

			return Properties;
		}

		/// <summary>
		/// The first non-empty name wins: the ListName override, then the nested ITypedList's name,
		/// then the item type's name. An AcfBindingList&lt;string&gt; over a plain list therefore
		/// returns "String".
		/// </summary>
		string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
		{
			string name = ListName;

			if (!string.IsNullOrEmpty(name))
			{ return name; }

			ITypedList list = this.TypedListCore;

			if (list != null)
			{ name = list.GetListName(listAccessors); }

			if (string.IsNullOrEmpty(name))
			{ return GetItemsTypeCore().Name; }
			else
			{ return name; }
		}

		#endregion [ ITypedList ]

		/// <summary>
		/// Replaces the contents for subclasses. The binding list's Clear raises Reset and each
		/// append raises ItemAdded, while the nested list's own events are not relayed.
		/// </summary>
		protected void ResetNestedCollection(IEnumerable<T> itemsToAdd)
		{
			try
			{ UnhookNestedCollectionChanged();

				_bindingList.Clear();

				foreach (T item in itemsToAdd)
				{ _bindingList.Insert(_bindingList.Count, item); }
			}
			finally
			{ HookNestedCollectionChanged(); }
		}
	}
}
