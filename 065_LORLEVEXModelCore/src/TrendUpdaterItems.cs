/*
 * Keeps the ordered list of trend items watched by one TrendUpdater and keeps their read
 * registrations in step with it. Each list change edits the OrderedDictionary under the updater's
 * shared m_D1_lock. It then passes the removed or added ItemInfo entries to ThreadInvoker, which
 * updates UpdateManager's listeners and the connection read requests. CollectionChanged and Count
 * are raised last, outside the lock. RegisterAllItems_AA00 and UnregisterAllItems_AA00 turn all
 * read requests on or off depending on IsUpdating, and HandleDataUpdate_D1 filters incoming
 * updates down to those for listed items.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Model.Core {
	public sealed class TrendUpdaterItems : NotifyPropertyChanged, IList<ITrendData>, INotifyCollectionChanged {
		readonly TrendUpdater m_timedUpdate;
		/// <summary>
		/// Keys are the items in list order, and an item can appear only once. Each value holds the
		/// node and connection captured when the item was added, so unregistering later uses the
		/// same ones.
		/// </summary>
		readonly OrderedDictionary<ITrendData, ItemInfo> m_items = new OrderedDictionary<ITrendData, ItemInfo>();

		WeakEvent<NotifyCollectionChangedEventArgs> m_collectionChanged = new WeakEvent<NotifyCollectionChangedEventArgs>();
		public event NotifyCollectionChangedEventHandler CollectionChanged { add { m_collectionChanged.Add(new EventHandler<NotifyCollectionChangedEventArgs>(value.Invoke)); } remove { m_collectionChanged.Remove(new EventHandler<NotifyCollectionChangedEventArgs>(value.Invoke)); } }

		public TrendUpdaterItems(TrendUpdater trendUpdater) {
			this.m_timedUpdate = trendUpdater;
		}

		/// <summary>
		/// Undoes the registration of removed entries: it drops the updater from UpdateManager's
		/// listeners, then cancels the read request on the entry's connection. An entry whose item
		/// is back in the list by the time the work runs is skipped. So a remove followed by a
		/// re-add, or a replace with the same item, keeps its registration.
		/// </summary>
		private void OnItemsRemoved_99(IEnumerable<ItemInfo> removed) {
			ThreadInvoker.BeginInvoke((IEnumerable<ItemInfo> r) => {
				foreach (ItemInfo info in r) {
					IReadable source = info.UpdateValue_AA00r.ReadSource;

					lock (m_timedUpdate.m_D1_lock) {
						if (m_items.ContainsKey(info.UpdateValue_AA00r))
							continue;

						UpdateManager.ItemRemoved_99(m_timedUpdate, info.UpdateValue_AA00r, info.Node_AA00r);

						ConnectionUpdateInfo connectionInfo;
						if (!CentralManager.TryGetExistingConnectionInfo_M1(info.Connection_AA00r, out connectionInfo))
							continue;

						connectionInfo.UnregisterReadRequest_M1(info.UpdateValue_AA00r, source, m_timedUpdate.m_updaterID_99r);
					}
				}
			}, removed);
		}

		/// <summary>
		/// Registers added entries with UpdateManager so this updater receives their data. Entries
		/// whose item has left the list again before the work runs are not registered. Throws
		/// ObjectDisposedException if the updater was disposed in between.
		/// </summary>
		private void OnItemsAdded_99(IEnumerable<ItemInfo> added) {
			ThreadInvoker.BeginInvoke((IEnumerable<ItemInfo> a) => {
				lock (m_timedUpdate.m_D1_lock) {
					if (m_timedUpdate.m_isDisposed_D1)
						throw new ObjectDisposedException("Trend Updater");

					foreach (ItemInfo info in a) {
						if (m_items.ContainsKey(info.UpdateValue_AA00r)) {
							UpdateManager.ItemAdded_99(m_timedUpdate, info.UpdateValue_AA00r, info.Node_AA00r);
						}
					}
				}
			}, added);
		}

		#region IList/ICollection methods

		public int Count { [DebuggerStepThrough] get { return m_items.Count; } }

		public bool IsReadOnly { [DebuggerStepThrough] get {
			lock (m_timedUpdate.m_D1_lock)
				return m_timedUpdate.m_isDisposed_D1;
		} }

		public int IndexOf(ITrendData item) {
			lock (m_timedUpdate.m_D1_lock)
				return m_items.IndexOf(item);
		}

		public ITrendData this[int index] {
			get {
				lock (m_timedUpdate.m_D1_lock)
					return m_items.Keys[index];
			}
			// Replaces the item at index: the old entry is unregistered, a fresh ItemInfo for
			// value is registered, then a Replace event is raised. Writing item X back to the
			// index that already holds X passes the duplicate check. The removal step then sees X
			// still listed and skips it, while the add step registers it again. Any other item
			// already in the list throws.
			set {
				Guard.ArgumentNotNull(value, "value");

				NotifyCollectionChangedEventArgs collectionChanged;
				ItemInfo oldInfo;
				ItemInfo newInfo = ItemInfo.Create_AA00(value);
				lock (m_timedUpdate.m_D1_lock) {
					if (m_timedUpdate.m_isDisposed_D1)
						throw new ObjectDisposedException("Trend Updater");

					oldInfo = m_items.Values[index];
					if (m_items.ContainsKey(value) && oldInfo.UpdateValue_AA00r.RefNotEquals(value))
						throw new InvalidOperationException("Cannot add item twice");

					m_items[index] = new KeyValuePair<ITrendData, ItemInfo>(value, newInfo);
					collectionChanged = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, oldInfo.UpdateValue_AA00r, index);
				}

				// Removal is queued before addition, both after the lock is released; the event
				// comes last, so handlers run without the shared lock held.
				OnItemsRemoved_99(oldInfo.ToEnumerable());
				OnItemsAdded_99(newInfo.ToEnumerable());

				m_collectionChanged.Invoke(this, collectionChanged);
			}
		}

		public void Add(ITrendData item) {
			Guard.ArgumentNotNull(item, "item");

			NotifyCollectionChangedEventArgs collectionChanged;
			ItemInfo newInfo = ItemInfo.Create_AA00(item);
			lock (m_timedUpdate.m_D1_lock) {
				if (m_timedUpdate.m_isDisposed_D1)
					throw new ObjectDisposedException("Trend Updater");

				if (m_items.ContainsKey(item)) throw new InvalidOperationException("Cannot add item twice");
				// The new index is the count before adding, e.g. with 3 items the new one lands at
				// index 3.
				collectionChanged = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, m_items.Count);
				m_items.Add(item, newInfo);
			}

			OnItemsAdded_99(newInfo.ToEnumerable());

			m_collectionChanged.Invoke(this, collectionChanged);
			RaisePropertyChanged("Count");
		}

		public void Insert(int index, ITrendData item) {
			Guard.ArgumentNotNull(item, "item");

			NotifyCollectionChangedEventArgs collectionChanged = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index);
			ItemInfo newInfo = ItemInfo.Create_AA00(item);
			lock (m_timedUpdate.m_D1_lock) {
				if (m_timedUpdate.m_isDisposed_D1)
					throw new ObjectDisposedException("Trend Updater");

				if (m_items.ContainsKey(item)) throw new InvalidOperationException("Cannot add item twice");
				m_items.Insert(index, new KeyValuePair<ITrendData, ItemInfo>(item, newInfo));
			}

			OnItemsAdded_99(newInfo.ToEnumerable());

			m_collectionChanged.Invoke(this, collectionChanged);
			RaisePropertyChanged("Count");
		}

		public void RemoveAt(int index) {
			NotifyCollectionChangedEventArgs collectionChanged;
			ItemInfo oldInfo;
			lock (m_timedUpdate.m_D1_lock) {
				oldInfo = m_items.Values[index];
				collectionChanged = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, oldInfo.UpdateValue_AA00r, index);

				m_items.RemoveAt(index);
			}

			OnItemsRemoved_99(oldInfo.ToEnumerable());

			m_collectionChanged.Invoke(this, collectionChanged);
			RaisePropertyChanged("Count");
		}

		public bool Contains(ITrendData item) {
			return m_items.ContainsKey(item);
		}

		public void CopyTo(ITrendData[] array, int arrayIndex) {
			m_items.Keys.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Enumerates a copy of the keys taken under the lock, so later list changes don't affect a
		/// running loop.
		/// </summary>
		public IEnumerator<ITrendData> GetEnumerator() {
			lock (m_timedUpdate.m_D1_lock)
				return m_items.Keys.ToList().GetEnumerator();
		}

		/// <summary>
		/// Returns false without any event when the item isn't listed; otherwise the event reports
		/// the index found under the lock.
		/// </summary>
		public bool Remove(ITrendData item) {
			Guard.ArgumentNotNull(item, "item");

			ItemInfo oldInfo;
			int index;
			lock (m_timedUpdate.m_D1_lock) {
				if (m_timedUpdate.m_isDisposed_D1)
					throw new ObjectDisposedException("Trend Updater");

				index = m_items.IndexOf(item);
				if (index < 0) return false;

				oldInfo = m_items.Values[index];
				m_items.RemoveAt(index);
			}

			OnItemsRemoved_99(oldInfo.ToEnumerable());

			m_collectionChanged.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
			RaisePropertyChanged("Count");

			return true;
		}

		public void Clear() {
			List<ItemInfo> oldItems;
			lock (m_timedUpdate.m_D1_lock) {
				oldItems = new List<ItemInfo>(m_items.Values);
				m_items.Clear();
			}

			OnItemsRemoved_99(oldItems);

			m_collectionChanged.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			RaisePropertyChanged("Count");
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		#endregion

		#region Item registering

		/// <summary>
		/// Cancels every listed item's read request, but only if the updater is not updating once
		/// the lock is taken again. Items and read sources are snapshot first, and readSources[i]
		/// matches infos[i].
		/// </summary>
		internal void UnregisterAllItems_AA00() {
			List<ItemInfo> infos;
			lock (m_timedUpdate.m_D1_lock)
				infos = new List<ItemInfo>(m_items.Values);

			List<IReadable> readSources = infos.Select(a => a.UpdateValue_AA00r.ReadSource).ToList();
			lock (m_timedUpdate.m_D1_lock) {
				if (m_timedUpdate.IsUpdating)
					return;

				for (int i = 0; i < infos.Count; i++) {
					ItemInfo info = infos[i];

					ConnectionUpdateInfo connectionInfo;
					if (!CentralManager.TryGetExistingConnectionInfo_M1(info.Connection_AA00r, out connectionInfo))
						continue;

					connectionInfo.UnregisterReadRequest_M1(info.UpdateValue_AA00r, readSources[i], m_timedUpdate.m_updaterID_99r);
				}
			}
		}

		/// <summary>
		/// Counterpart of UnregisterAllItems_AA00: it acts only while IsUpdating is true,
		/// registering each item for reading with the updater's message priority and ID.
		/// </summary>
		internal void RegisterAllItems_AA00() {
			List<ItemInfo> items;
			lock (m_timedUpdate.m_D1_lock)
				items = new List<ItemInfo>(m_items.Values);

			List<IReadable> readSources = items.Select(a => a.UpdateValue_AA00r.ReadSource).ToList();
			lock (m_timedUpdate.m_D1_lock) {
				if (!m_timedUpdate.IsUpdating)
					return;

				for (int i = 0; i < items.Count; i++) {
					ItemInfo info = items[i];
					// Cleared so HandleDataUpdate_D1 lets the next update for this item through;
					// entries start with the flag set, so nothing is reported before this runs.
					info.IsUpdated_D1 = false;

					CentralManager.GetConnectionInfo_M1(info.Connection_AA00r).RegisterItemForRead_M1(m_timedUpdate.m_messagePriority_99, info.UpdateValue_AA00r, readSources[i], m_timedUpdate.m_updaterID_99r);
				}
			}
		}
		#endregion

		/// <summary>
		/// Selects the updates this list should report. It drops pending-edit updates, data that
		/// isn't a listed ITrendData, and MinValue timestamps. An item passes once per registration
		/// because the first match sets its flag. For example, two updates for item A after
		/// RegisterAllItems_AA00 yield only the first, and later batches yield none until A is
		/// registered again.
		/// </summary>
		internal List<UpdateInfo> HandleDataUpdate_D1(List<UpdateInfo> updates) {
			List<UpdateInfo> included = new List<UpdateInfo>();

			lock (m_timedUpdate.m_D1_lock) {
				foreach (UpdateInfo info in updates) {
					if (info is PendingEditUpdateInfo)
						continue;

					ITrendData item = info.ChangingData as ITrendData;
					if (item.IsNull() || info.Data.UtcTimeStamp == DateTime.MinValue)
						continue;

					ItemInfo value;
					if (m_items.TryGetValue(item, out value)) {
						if (!value.IsUpdated_D1) {
							value.IsUpdated_D1 = true;
							included.Add(info);
						}
					}
				}
			}
			return included;
		}
		/// <summary>
		/// Per-item record: the item, the node and connection of its manager read once at creation,
		/// and the flag used by HandleDataUpdate_D1.
		/// </summary>
		class ItemInfo {
			internal bool IsUpdated_D1;

			internal readonly IConnection Connection_AA00r;
			internal readonly ITrendData UpdateValue_AA00r;
			internal readonly INode Node_AA00r;

			private ItemInfo(ITrendData trendItem) {
				IsUpdated_D1 = true;
				UpdateValue_AA00r = trendItem;

				Node_AA00r = trendItem.Manager.Node;
				Connection_AA00r = trendItem.Manager.Connection;
			}
			internal static ItemInfo Create_AA00(ITrendData updateData) {
				return new ItemInfo(updateData);
			}
		}
	}
}
