namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

	/// <summary>
	/// Collection of ControllerTDBEntry instances with supporting dictionaries.
	/// </summary>
	internal class ControllerTDBEntryList : IList<ControllerTDBEntry>
	{
		/// <summary>
		/// Gets the TDBEntryItem at the given Unique Key
		/// </summary>
		public ControllerTDBEntry this[string uniqueKey]
		{
			get
			{
				// Returns null for an unknown key instead of throwing; a null key still throws
				// from the dictionary.
				if (!this.lookupByUniqueKey.ContainsKey(uniqueKey))
				{
					return null;
				}

				return this.lookupByUniqueKey[uniqueKey];
			}
		}

		/// <summary>
		/// Determines whether the collection contains an entry for a given
		/// unique key (which is commonly a catalog ID).
		/// </summary>
		public bool ContainsKey(string uniqueKey)
		{
			if (uniqueKey == null)
			{
				return false;
			}

			return this.lookupByUniqueKey.ContainsKey(uniqueKey);
		}

		/// <summary>
		/// Determines whether the collection contains an entry that corresponds
		/// to a given product ID.
		/// </summary>
		public bool ContainsKey(CIPProductID productID)
		{
			if (productID == null)
			{
				return false;
			}

			return this.lookupByProductID.ContainsKey(productID);
		}

		/// <summary>
		/// Adds a range of items.
		/// </summary>
		public void AddRange(IEnumerable<ControllerTDBEntry> items)
		{
			foreach (ControllerTDBEntry ctdb in items)
			{
				this.Add(ctdb);
			}
		}

		/// <summary>
		/// Gets or sets the ControllerTDBEntry at the specified index.
		/// </summary>
		public ControllerTDBEntry this[int index]
		{
			get
			{
				return this.itemList[index];
			}
			set
			{
				// Uses reference comparison; replacing with an entry whose ProductID already
				// exists elsewhere removes the old item and silently inserts nothing, shrinking
				// the list.
				if (value != this[index])
				{
					this.RemoveAt(index);
					this.Insert(index, value);
				}
			}
		}

		/// <summary>
		/// Gets the index of the specified item.
		/// </summary>
		public int IndexOf(ControllerTDBEntry item)
		{
			return this.itemList.IndexOf(item);
		}

		/// <summary>
		/// Inserts an item at a given index.
		/// </summary>
		public void Insert(int index, ControllerTDBEntry item)
		{
			// Duplicates by ProductID are ignored; an entry with a new ProductID but an existing
			// UniqueKey makes AddToLookups throw after the list insert, leaving the list and
			// lookups out of step.
			if (item != null && !this.ContainsKey(item.ProductID)) // ignore duplicates
			{
				this.itemList.Insert(index, item);
				this.AddToLookups(item);
			}
		}

		/// <summary>
		/// Removes the item at a given index.
		/// </summary>
		public void RemoveAt(int index)
		{
			// Reads the entry before removal so its keys can be dropped from both lookups.
			ControllerTDBEntry entry = this[index];
			this.itemList.RemoveAt(index);
			this.RemoveFromLookups(entry);
		}

		/// <summary>
		/// Gets the number of items in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return this.itemList.Count;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read only.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				// Reports the inner list's flag, which is false, so callers may mutate freely.
				return ((ICollection<ControllerTDBEntry>)this.itemList).IsReadOnly;
			}
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		public void Add(ControllerTDBEntry item)
		{
			// Same duplicate rule as Insert: matching ProductIDs are dropped without error.
			if (item != null && !this.ContainsKey(item.ProductID)) // ignore duplicates
			{
				this.itemList.Add(item);
				this.AddToLookups(item);
			}
		}

		/// <summary>
		/// Clears the collection and its dictionary caches.
		/// </summary>
		public void Clear()
		{
			this.itemList.Clear();
			this.lookupByUniqueKey.Clear();
			this.lookupByProductID.Clear();
		}

		/// <summary>
		/// Determines whether the collection contains an item with the
		/// same product ID as that of another item.  The given item and
		/// the items in the collection are not required to have
		/// the same name (controller instances that match the criteria but that have a different name, can still occur.)
		/// </summary>
		public bool Contains(ControllerTDBEntry item)
		{
			return item != null && this.ContainsKey(item.ProductID);
		}

		/// <summary>
		/// Copies items in the collection to an array.
		/// </summary>
		public void CopyTo(ControllerTDBEntry[] array, int arrayIndex)
		{
			this.itemList.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Removes the ControllerTDBEntry that corresponds with the given
		/// TDB catalog ID.  Returns true if the entry was removed, false otherwise.
		/// </summary>
		public bool Remove(ControllerTDBEntry item)
		{
			bool removed = false;
			// The list removal uses ProductID equality, so a different instance with the same
			// ProductID removes the stored one.
			if (item != null && this.ContainsKey(item.ProductID))
			{
				removed = this.itemList.Remove(item);
				this.RemoveFromLookups(item);
			}
			return removed;
		}

		/// <summary>
		/// Gets an enumerator that enumerates the items in the collection.
		/// </summary>
		public IEnumerator<ControllerTDBEntry> GetEnumerator()
		{
			return this.itemList.GetEnumerator();
		}

		/// <summary>
		/// Gets an enumerator that enumerates the items in the collection.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.itemList.GetEnumerator();
		}

		/// <summary>
		/// Adds a TDB entry to the dictionary caches.
		/// </summary>
		private void AddToLookups(ControllerTDBEntry entry)
		{
			// Both lookups must stay in step with itemList; every mutator updates all three
			// together.
			this.lookupByUniqueKey.Add(entry.UniqueKey, entry);
			this.lookupByProductID.Add(entry.ProductID, entry);
		}

		/// <summary>
		/// Removes a TDB entry from the dictionary caches.
		/// </summary>
		private void RemoveFromLookups(ControllerTDBEntry entry)
		{
			this.lookupByUniqueKey.Remove(entry.UniqueKey);
			this.lookupByProductID.Remove(entry.ProductID);
		}

		/// <summary>
		/// List of controller items.
		/// </summary>
		private List<ControllerTDBEntry> itemList = new List<ControllerTDBEntry>();
		private Dictionary<string, ControllerTDBEntry> lookupByUniqueKey = new Dictionary<string, ControllerTDBEntry>();
		private Dictionary<CIPProductID, ControllerTDBEntry> lookupByProductID = new Dictionary<CIPProductID, ControllerTDBEntry>();
	}
}
