namespace ZalveLia.ObviFen.Aam.Util
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.Linq;
	using System.Windows;
	using ZalveLia.Acf;
	using ZalveLia.Acf.Aam.Util;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Core.Authoring;

	/// <summary>
	/// FilteredSymbolCollectionProvider provides a collection of tagged part (symbols) filtered by tag.
	/// </summary>
	/// <typeparam name="T">Tagged part (symbol)</typeparam>
	public class FilteredSymbolCollectionProvider<T> : IAcfPart, System.IDisposable, IWeakEventListener
		where T : IAcfSymbolicElement
	{
		// Filtered collection
		private TagReadOnlyCollection _filteredCollection;

		// Tag
		private IAcfTag _tag;

		// All tagged part in the tag context (includes all tagged collection)
		private List<IAcfTaggedPart> _allTaggedParts;

		// Grouped tagged part in the tag context
		private List<IAcfTaggedPart> _groupTaggedParts;

		// Tagged part providers which contribute with tagged parts (symbols)
		private List<IAcfCollection<T>> _taggedPartProviders;

		// Collection of pou in other resources
		private IAcfCollection<IAcfPou> _resourcePouCollection;

		/// <summary>
		/// Initializes a new instance of the FilteredSymbolCollectionProvider class.
		/// </summary>
		/// <param name="tag">Tag for filtering symbols</param>
		public FilteredSymbolCollectionProvider(IAcfTag tag)
		{
			// Tag reference
			this._tag = tag;
			
			// ConstructorLogic
			this.ConstructorInitializer();
		}

		/// <summary>
		/// Finalizes an instance of the FilteredSymbolCollectionProvider class
		/// </summary>
		~FilteredSymbolCollectionProvider()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Gets a collection of tagged part (symbol) filtered by tag
		/// </summary>
		public TagReadOnlyCollection FilteredCollection
		{
			// Built lazily on first read; ResetFilteredCollection keeps this same instance so
			// bound consumers keep their reference.
			get { return this._filteredCollection ?? this.InitializeFilteredCollection(); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether object has been disposed.
		/// </summary>
		public bool IsDisposed { get; set; }

		/// <summary>
		/// Gets tag
		/// </summary>
		private IAcfTag Tag
		{
			get { return this._tag; }
		}

		/// <summary>
		/// Gets tag context
		/// </summary>
		private IAcfElement TagContext
		{
			get { return this._tag == null ? null : this._tag.Parent; }
		}

		/// <summary>
		/// Gets all tagged part in the tag context
		/// </summary>
		private List<IAcfTaggedPart> AllTaggedParts
		{
			// Both lists are filled together by one initializer, so reading either one populates
			// the other.
			get { return this._allTaggedParts ?? this.InitializeGroupTaggedParts(); }
		}

		/// <summary>
		/// Gets grouped tagged part in the tag context
		/// </summary>
		private List<IAcfTaggedPart> GroupTaggedParts
		{
			get { return this._groupTaggedParts ?? this.InitializeGroupTaggedParts(); }
		}

		/// <summary>
		/// Gets tagged part providers which contribute with tagged parts (symbols)
		/// </summary>
		private List<IAcfCollection<T>> TaggedPartProviders
		{
			get { return this._taggedPartProviders ?? this.InitializeTaggedPartProviders(); }
		}

		/// <summary>
		/// Gets collection of pou in other resources
		/// </summary>
		private IAcfCollection<IAcfPou> ResourcePouCollection
		{
			get { return this._resourcePouCollection ?? this.InitializeResourcePouCollection(); }
		}

		/// <summary>
		/// Execute ConstructorLogic with reusable code
		/// </summary>
		private void ConstructorInitializer()
		{
			// Initialize variables
			this.IsDisposed = false;

			// Register listeners events
			this.RegisterListenersEvents();
		}

		/// CONSTRUCTOR ================================================ BEGIN ///

		/// <summary>
		/// Initializes the collection filtered by tag
		/// </summary>
		/// <returns>
		/// Collection filtered by tag
		/// </returns> 
		private TagReadOnlyCollection InitializeFilteredCollection()
		{
			// The ObservableCollection is a copy of the group list; later edits go through
			// TagReadOnlyCollection, not through GroupTaggedParts.
			var collection = new ObservableCollection<IAcfTaggedPart>(this.GroupTaggedParts);
			this._filteredCollection = new TagReadOnlyCollection(collection);
			return this._filteredCollection;
		}

		/// <summary>
		/// Initializes all/group tagged parts in the tag context
		/// </summary>
		/// <returns>
		/// All/group tagged parts in the tag context
		/// </returns> 		
		private List<IAcfTaggedPart> InitializeGroupTaggedParts()
		{
			// Initialize all tagged parts in the tag context
			this._allTaggedParts = this.TagContext.GetDistinctDescendentCollectionsItems<T>()
				.OfType<IIsa5Proxy>()
				.Select(proxy => (object)proxy.Remote)
				.OfType<IAcfTaggedPart>()
				.ToList();

			// Initialize Select tagged parts by this tag
			this._groupTaggedParts = this._allTaggedParts.Where(taggedPart => taggedPart.TagReferences.Contains(this.Tag)).ToList();

			// Returns only the group list; AllTaggedParts reads the field set above on its next
			// access.
			return this._groupTaggedParts;
		}

		/// <summary>
		/// Initializes tagged part providers which contribute with tagged parts (symbols)
		/// </summary>
		/// <returns>
		/// Tagged part providers which contribute with tagged parts (symbols)
		/// </returns> 	
		private List<IAcfCollection<T>> InitializeTaggedPartProviders()
		{
			// Tagged collection in tag context
			IEnumerable<IAcfCollection<T>> owedCollections = this.TagContext.GetCollections().OfType<IAcfCollection<T>>();

			// Tagged collection in tag context's descendents
			IEnumerable<IAcfCollection<T>> descendentCollections = this.TagContext
				.GetDistinctDescendentCollectionsItems<IAcfPou>()
				.SelectMany(pou => pou.GetCollections().OfType<IAcfCollection<T>>());

			// Materialized so Contains and Remove in the register helpers work on a stable list.
			this._taggedPartProviders = owedCollections.Concat(descendentCollections).ToList();

			return this._taggedPartProviders;
		}

		/// <summary>
		/// Initializes collection of pou in other resources
		/// </summary>
		/// <returns>
		/// Collection of pou in other resources
		/// </returns> 		
		private IAcfCollection<IAcfPou> InitializeResourcePouCollection()
		{
			// Only the first pou collection of the tag context is tracked; null if there is none.
			this._resourcePouCollection = this.TagContext.GetCollections()
				.OfType<IAcfCollection<IAcfPou>>()
				.FirstOrDefault();

			return this._resourcePouCollection;
		}

		/// CONSTRUCTOR ================================================ END ///

		/// <summary>
		/// Modifies resource pou collection.
		/// </summary>
		/// <param name="args">Collection changed arguments</param>
		private void ModifyResourcePouCollection(NotifyCollectionChangedEventArgs args)
		{
			if (args == null)
			{
				throw new System.ArgumentNullException();
			}

			// A Reset carries no items, so the whole state is rebuilt instead.
			if (args.Action == NotifyCollectionChangedAction.Reset)
			{
				this.ResetFilteredCollection();
				return;
			}

			// Get list of elements to modify
			var elementList = args.NewItems ?? args.OldItems;

			// Modified pou to validate
			IEnumerable<IAcfPou> modifiedPouList = elementList != null
				? elementList.OfType<IAcfPou>().Where(pou => pou.Kind == AcfPouKind.Pou && pou.Category == AcfPouCategory.Program)
				: null;

			// Null only when both NewItems and OldItems are null for Add or Remove.
			if (modifiedPouList == null)
			{
				throw new System.InvalidOperationException();
			}

			foreach (IAcfPou modifiedPou in modifiedPouList)
			{
				if (modifiedPou == null)
				{
					continue;
				}

				// Tagged parts of variables collection in the modified pou
                IEnumerable<IAcfTaggedPart> modifiedTaggedParts = modifiedPou.Variables != null ? modifiedPou.Variables.GetTaggedParts() : null;
				// Tag listeners are updated before the variables collection is registered or
				// unregistered.
				if (modifiedTaggedParts != null)
				{
					// Modify tagged parts, also modify filtered collection automatically
					this.ModifyTaggedParts(modifiedTaggedParts, args.Action);
				}

				// Before register tagged part collection check for action
				switch (args.Action)
				{
					case NotifyCollectionChangedAction.Add:
						{
							// Register variables collection in tagged part providers collection
							this.RegisterTaggedPartProviders(modifiedPou.Variables as IAcfCollection<T>);
							break;
						}
					case NotifyCollectionChangedAction.Remove:
						{
							// UnRegister variables collection in tagged part providers collection
							this.UnRegisterTaggedPartProviders(modifiedPou.Variables as IAcfCollection<T>);
							break;
						}
					case NotifyCollectionChangedAction.Reset:
						{
							// Reset filtered collection
							this.ResetFilteredCollection();
							break;
						}
				}
			}
		}

		/// <summary>
		/// Modifies tagged parts.
		/// </summary>
		/// <param name="args">Collection changed arguments</param>
		private void ModifyTaggedParts(NotifyCollectionChangedEventArgs args)
		{
			if (args == null)
			{
				throw new System.ArgumentNullException();
			}

			// Reset must be handled here because Reset arguments have no item lists for
			// GetTaggedParts.
			if (args.Action == NotifyCollectionChangedAction.Reset)
			{
				this.ResetFilteredCollection();
				return;
			}

			// Get list of elements to modify
			var elementList = args.NewItems ?? args.OldItems;

			// Tagged parts to validate
			IEnumerable<IAcfTaggedPart> modifiedTaggedParts = elementList != null ? elementList.GetTaggedParts() : null;

			// Modify tagged parts, also modify filtered collection automatically
			this.ModifyTaggedParts(modifiedTaggedParts, args.Action);
		}

		/// <summary>
		/// Modifies tagged parts.
		/// </summary>
		/// <param name="modifyingItems">Tagged parts to modify</param>
		/// <param name="action">Collection change action</param>
		private void ModifyTaggedParts(IEnumerable<IAcfTaggedPart> modifyingItems, NotifyCollectionChangedAction action)
		{
			if (modifyingItems == null)
			{
				throw new System.InvalidOperationException();
			}

			foreach (var taggedPart in modifyingItems)
			{
				switch (action)
				{
					// Add starts listening to the part's tags and adds the part to the filtered
					// list if it already references this tag.
					case NotifyCollectionChangedAction.Add:
						{
							// Register tagged part
							this.RegisterTaggedPartEvents(taggedPart.TagReferences);

							// Add tagged part to collection if it already references this tag
							if (taggedPart.TagReferences.Contains(this.Tag) && !this.FilteredCollection.Contains(taggedPart))
							{
								this.ModifyFilteredCollection(taggedPart, NotifyCollectionChangedAction.Add);
							}

							break;
						}
					case NotifyCollectionChangedAction.Remove:
						{
							// UnRegister tagged part
							this.UnRegisterTaggedPartEvents(taggedPart.TagReferences);

							// Remove tagged part from collection if it is on it
							if (this.FilteredCollection.Contains(taggedPart))
							{
								this.ModifyFilteredCollection(taggedPart, NotifyCollectionChangedAction.Remove);
							}

							break;
						}
					case NotifyCollectionChangedAction.Reset:
						{
							// Reset filtered collection
							this.ResetFilteredCollection();
							break;
						}
				}
			}
		}

		/// <summary>
		/// Modify filtered collection.
		/// </summary>
		/// <param name="element">Collection element</param>
		/// <param name="modificationType">Collection modification type</param>
		private void ModifyFilteredCollection(IAcfTaggedPart element, NotifyCollectionChangedAction modificationType)
		{
			switch (modificationType)
			{
				case NotifyCollectionChangedAction.Add:
					{
						this.FilteredCollection.AddItem(element);
						break;
					}
				case NotifyCollectionChangedAction.Remove:
					{
						this.FilteredCollection.RemoveItem(element);
						break;
					}
				case NotifyCollectionChangedAction.Reset:
					{
						this.ResetFilteredCollection();
						break;
					}
				case NotifyCollectionChangedAction.Replace:
				case NotifyCollectionChangedAction.Move:
				default:
					break;
			}
		}

		/// <summary>
		/// Resets filtered collection.
		/// </summary>
		private void ResetFilteredCollection()
		{
			// Listeners are removed before the cached lists are cleared, otherwise the old
			// collections could not be found to unregister.
			this.UnRegisterListenersEvents();
			this._groupTaggedParts = null;
			this._allTaggedParts = null;
			this._taggedPartProviders = null;
			this._resourcePouCollection = null;
			// Clear then raise one Reset so consumers see a single notification; AddRange then
			// raises one Add per item.
			this.FilteredCollection.Reset();
			this.FilteredCollection.AddRange(this.GroupTaggedParts);
			// Reading the properties during re-registration rebuilds the caches from the current
			// tag context.
			this.RegisterListenersEvents();
		}

		/// REGISTER EVENTS ============================================ BEGIN ///

		/// <summary>
		/// Registers listeners of collection changed events
		/// </summary>
		private void RegisterListenersEvents()
		{
			// Register tagged parts
			this.RegisterTaggedPartEvents();

			// Register tagged part providers
			this.RegisterTaggedPartProviders();

			// Register resource pou collection when add procedures are executed
			this.RegisterResourcePouCollection();
		}

		/// <summary>
		/// Registers tagged parts collection change event of the tag provider (symbol).
		/// </summary>
		/// <param name="collection">Tagged element's tags</param>
		private void RegisterTaggedPartEvents(IAcfCollection<IAcfTag> collection = null)
		{
			if (collection != null)
			{
				// Register event
				CollectionChangedEventManager.AddListener(collection, this);

				// Add element if owner is not in the collection 
				if (!this.AllTaggedParts.Contains<IAcfPart>(((IAcfCollection)collection).Aggregator))
				{
					this.AllTaggedParts.Add(((IAcfCollection)collection).Aggregator as IAcfTaggedPart);
				}
			}
			else
			{
				if (this.AllTaggedParts != null)
				{
					// Register events of all tagged parts in tag context
					this.AllTaggedParts.ToList().ForEach(taggedPart =>
					{
						CollectionChangedEventManager.AddListener(taggedPart.TagReferences, this);
					});
				}
			}
		}

		/// <summary>
		/// Registers tagged part providers collection change event of the tag provider (symbol)
		/// </summary>
		/// <param name="collection">Tagged parts (symbol) provider</param>
		private void RegisterTaggedPartProviders(IAcfCollection<T> collection = null)
		{
			if (collection != null)
			{
				// Register event
				CollectionChangedEventManager.AddListener(collection, this);

				// Add element if is not in the collection 
				if (!this.TaggedPartProviders.Contains(collection))
				{
					this.TaggedPartProviders.Add(collection);
				}
			}
			else
			{
				if (this.TaggedPartProviders != null)
				{
					// Register events for all tagged parts providers in tag context
					this.TaggedPartProviders.ToList().ForEach(taggedPartProvider =>
					{
						CollectionChangedEventManager.AddListener(taggedPartProvider, this);
					});
				}
			}
		}

		/// <summary>
		/// Registers resource pou collection change event in the resources executed in a distribution execution mode (property).
		/// </summary>
		/// <param name="collection">Pous defined in resource</param>
		private void RegisterResourcePouCollection(IAcfCollection<IAcfPou> collection = null)
		{
			if (collection != null)
			{
				// Remove previous resource pou collection event
				if (this.ResourcePouCollection != null)
				{
					CollectionChangedEventManager.RemoveListener(this.ResourcePouCollection, this);
				}

				this._resourcePouCollection = collection;
			}

			// Register event
			if (this.ResourcePouCollection != null)
			{
				CollectionChangedEventManager.AddListener(this.ResourcePouCollection, this);
			}
		}

		/// REGISTER EVENTS ============================================== END ///

		/// UNREGISTER EVENTS ========================================== BEGIN ///

		/// <summary>
		/// UnRegisters listeners of collection changed events
		/// </summary>
		private void UnRegisterListenersEvents()
		{
			// UnRegister tagged parts
			this.UnRegisterTaggedPartEvents();

			// UnRegister tagged part providers
			this.UnRegisterTaggedPartProviders();

			// UnRegister resource pou collection when add procedures are executed
			this.UnRegisterResourcePouCollection();
		}

		/// <summary>
		/// UnRegisters tagged parts collection change event of the tag provider (symbol).
		/// </summary>
		/// <param name="collection">Tagged element's tags</param>
		private void UnRegisterTaggedPartEvents(IAcfCollection<IAcfTag> collection = null)
		{
			if (collection != null)
			{
				// UnRegister event
				CollectionChangedEventManager.RemoveListener(collection, this);

				// Remove element if it is in the collection 
				if (this.AllTaggedParts.Contains<IAcfPart>(((IAcfCollection)collection).Aggregator))
				{
					this.AllTaggedParts.Remove(((IAcfCollection)collection).Aggregator as IAcfTaggedPart);
				}
			}
			else
			{
				if (this.AllTaggedParts != null)
				{
					// UnRegister events of all tagged parts in tag context
					this.AllTaggedParts.ToList().ForEach(taggedPart =>
					{
						CollectionChangedEventManager.RemoveListener(taggedPart.TagReferences, this);
					});
				}
			}
		}

		/// <summary>
		/// UnRegisters tagged part providers collection change event of the tag provider (symbol).
		/// </summary>
		/// <param name="collection">Tagged parts (symbol) provider</param>
		private void UnRegisterTaggedPartProviders(IAcfCollection<T> collection = null)
		{
			if (collection != null)
			{
				// UnRegister event
				CollectionChangedEventManager.RemoveListener(collection, this);

				// Remove element if it is in the collection 
				if (this.TaggedPartProviders.Contains(collection))
				{
					this.TaggedPartProviders.Remove(collection);
				}
			}
			else
			{
				if (this.TaggedPartProviders != null)
				{
					// UnRegister events for all tagged parts providers in tag context
					this.TaggedPartProviders.ToList().ForEach(taggedPartProvider =>
					{
						CollectionChangedEventManager.RemoveListener(taggedPartProvider, this);
					});
				}
			}
		}

		/// <summary>
		/// UnRegisters resource pou collection change event in the resources executed in a distribution execution mode (property).
		/// </summary>
		/// <param name="collection">Pous defined in resource</param>
		private void UnRegisterResourcePouCollection(IAcfCollection<IAcfPou> collection = null)
		{
			// UnRegister event
			var pouCollection = collection ?? this.ResourcePouCollection;
			if (pouCollection != null)
			{
				CollectionChangedEventManager.RemoveListener(pouCollection, this);
			}
		}

		/// UNREGISTER EVENTS ============================================ END ///
		
		/// DISPATCH EVENTS ============================================ BEGIN ///

		/// <summary>
		/// Dispatch tagged parts collection change event of the tag provider (symbol).
		/// </summary>
		/// <param name="sender">Changed collection</param>
		/// <param name="e">Collection changed arguments</param>
		private void DispatchCollectionChangedEvent(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Change of collection of tags in a tagged part
			if (this.AllTaggedParts.Any(taggedPart => (object)taggedPart.TagReferences == sender))
			{
				this.TagReferencesCollectionChanged(sender, e);
			}
			else
			{
				// Tagged part provider
				if (this.TaggedPartProviders.Contains<object>(sender))
				{
					this.TaggedPartProviderCollectionChanged(sender, e);

				}
				else
				{
					// Resource pou collection
					if (this.ResourcePouCollection == sender)
					{
						this.ResourcePouCollectionCollectionChanged(sender, e);
					}
				}
			}
		}

		/// <summary>
		/// Dispatch tagged parts collection change event of the tag provider (symbol).
		/// </summary>
		/// <param name="sender">Changed collection of tags</param>
		/// <param name="args">Collection changed arguments</param>
		private void TagReferencesCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
		{
			if (args == null)
			{
				throw new System.ArgumentNullException();
			}

			// Tagged part which has modified reference
			IAcfTaggedPart modifiedTaggedPart = sender is IAcfCollection ? ((IAcfCollection)sender).Aggregator as IAcfTaggedPart : null;

			// A Reset carries no items, so the whole state is rebuilt instead.
			if (args.Action == NotifyCollectionChangedAction.Reset)
			{
				this.ResetFilteredCollection();
				return;
			}

			// Modified tags
			var modifiedTags = args.NewItems ?? args.OldItems;
			if (modifiedTags == null)
			{
				throw new System.InvalidOperationException();
			}

			// Tag reference changed
			if (modifiedTaggedPart != null && modifiedTags.Contains(this.Tag))
			{
				switch (args.Action)
				{
					case NotifyCollectionChangedAction.Add:
					case NotifyCollectionChangedAction.Remove:
					case NotifyCollectionChangedAction.Reset:
						{
							// Add and Remove change the single part; Reset rebuilds everything.
							this.ModifyFilteredCollection(modifiedTaggedPart, args.Action);
							break;
						}
					case NotifyCollectionChangedAction.Replace:
					case NotifyCollectionChangedAction.Move:
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Dispatch tagged parts collection change event of the tag provider (symbol).
		/// </summary>
		/// <param name="sender">Changed tagged part provider</param>
		/// <param name="e">Collection changed arguments</param>
		private void TaggedPartProviderCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
				case NotifyCollectionChangedAction.Remove:
				case NotifyCollectionChangedAction.Reset:
					{
						// Modify tagged parts, also modify filtered collection automatically
						this.ModifyTaggedParts(e);
						break;
					}
				case NotifyCollectionChangedAction.Replace:
				case NotifyCollectionChangedAction.Move:
				default:
					break;
			}
		}

		/// <summary>
		/// Dispatch tagged parts collection change event of the tag provider (symbol).
		/// </summary>
		/// <param name="sender">Changed resource pou collection</param>
		/// <param name="e">Collection changed arguments</param>
		private void ResourcePouCollectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
				case NotifyCollectionChangedAction.Remove:
				case NotifyCollectionChangedAction.Reset:
					{
						// Modify tagged parts, also modify filtered collection automatically
						this.ModifyResourcePouCollection(e);
						break;
					}
				case NotifyCollectionChangedAction.Replace:
				case NotifyCollectionChangedAction.Move:
				default:
					break;
			}
		}

		/// DISPATCH EVENTS ============================================== END ///
		
		#region Implements IAcfPart

		/// <summary>
		/// Disposes the object explicitly
		/// </summary>
		public void Dispose()
		{
			// Collection class cleanup code
			this.Dispose(true);

			// This object will be cleaned up by the Dispose method.
			// Therefore, you should call GC.SupressFinalize to
			// take this object off the finalization queue
			// and prevent finalization code for this object
			// from executing a second time.
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases all resources used by an object.
		/// </summary>
		/// <param name="disposing">Disposed flag.</param>
		public void Dispose(bool disposing)
		{
			// If you need thread safety, use a lock around these  
			// operations, as well as in your methods that use the resource. 
			if (!this.IsDisposed)
			{
				// The finalizer passes false, so listeners are only released on explicit Dispose;
				// weak event registrations do not keep this object alive.
				if (disposing)
				{
					// Release registered events
					this.UnRegisterListenersEvents();

					// Dispose managed resources.
					this._filteredCollection = null;
					this._allTaggedParts = null;
					this._taggedPartProviders = null;
					this._resourcePouCollection = null;
					// _groupTaggedParts is not cleared here.
					this._tag = null;
				}

				// Finalization is now unnecessary
				this.IsDisposed = true;
			}
		}

		/// <summary>
		/// Gets element synchronizing objects.
		/// </summary>
		public object SyncRoot
		{
			// Synchronization is not offered; callers must not rely on SyncRoot.
			get { throw new System.NotSupportedException(); }
		}
		#endregion

		#region Implement IWeakEventListener

		/// <summary>
		/// Receives events from the centralized event manager.
		/// </summary>
		/// <param name="managerType">The type of the WeakEventManager calling this method.</param>
		/// <param name="sender">Object that originated the event.</param>
		/// <param name="e">Event data.</param>
		/// <returns>
		/// true if the listener handled the event; otherwise, false.
		/// </returns>
		public bool ReceiveWeakEvent(System.Type managerType, object sender, System.EventArgs e)
		{
			// Launch DispatchCollectionChangedEvent
			if (managerType == typeof(CollectionChangedEventManager))
			{
				// The cast holds because only collection-changed registrations are made through
				// this manager.
				this.DispatchCollectionChangedEvent(sender, (NotifyCollectionChangedEventArgs)e);
				return true;
			}

			return false;
		}

		#endregion

		/// <summary>
		/// Defines tagged parts collection which cannot be changed by the consumers. 
		/// </summary>
		public class TagReadOnlyCollection : ReadOnlyObservableCollection<IAcfTaggedPart>
		{
			/// <summary>
			/// Initializes a new instance of the TagReadOnlyCollection class 
			/// </summary>
			/// <param name="list">Centralized symbol collection</param>
			public TagReadOnlyCollection(ObservableCollection<IAcfTaggedPart> list)
				: base(list)
			{
			}  
			
			/// <summary>
			/// Adds the specified object to the CentralizedSymbolCollection. 
			/// </summary>
			/// <param name="item">Item to add</param>
			internal void AddItem(IAcfTaggedPart item)
			{
				// Items is the wrapped ObservableCollection, so each change raises its own
				// notification to consumers.
				this.Items.Add(item);
			}

			/// <summary>
			/// Removes the specified object from the CentralizedSymbolCollection. 
			/// </summary>
			/// <param name="item">Item to remove</param>
			internal void RemoveItem(IAcfTaggedPart item)
			{
				this.Items.Remove(item);
			}

			/// <summary>
			/// Clears all the CentralizedSymbolCollection.
			/// </summary>
			internal void Clear()
			{
				this.Items.Clear();
			}  
			
			/// <summary>
			/// Adds or insert a range of items to centralized collection.
			/// </summary>
			/// <param name="newItems">New items to add or insert</param>
			internal void AddRange(IEnumerable<IAcfTaggedPart> newItems)
			{
				// Items already present are skipped, so duplicates in newItems are not added
				// twice.
				foreach (var item in newItems.Where(item => this.Items.Contains(item) == false))
				{
					this.Items.Add(item);
				}
			}

			/// <summary>
			/// Reset data collections.
			/// </summary>
			internal void Reset()
			{
				 this.Clear();
				 // Clear already raised a Reset through the inner list; this raises another from
				 // the read-only wrapper.
				 this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			}  
		}
	}
}
