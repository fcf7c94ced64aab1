/*
 * Routes data updates from CentralManager to the updaters that registered for each changed item.
 * Listeners are kept per node and per item in weak tables, which ItemAdded_99 fills and
 * ItemRemoved_99 empties. The first registration on a node also subscribes to its
 * attached-property changes. Pending edits are then turned into a pending-edit update set and sent
 * through the same dispatch as regular updates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core {
	static class UpdateManager {
		/// <summary>
		/// Maps node, then item, then updaters; the outer tables are ConditionalWeakTables, which
		/// don't keep their keys alive.
		/// </summary>
		static readonly ConditionalWeakTable<INode, ConditionalWeakTable<IChangingData, WeakCollection<IDataUpdater>>> s_Listeners_Z1 = new ConditionalWeakTable<INode, ConditionalWeakTable<IChangingData, WeakCollection<IDataUpdater>>>();
		static object s_Z1_lock = new object();

		static UpdateManager() {
			CentralManager.DataUpdated_AA00 += new EventHandler<UpdatedDataSet>(CentralManager_DataUpdated_AA00);
		}

		/// <summary>
		/// Groups the set's updates by updater, then calls PerformUpdate_AA00 once per updater with
		/// its list and the whole set. An updater listening to two changed items gets one call with
		/// two entries. Nodes without listeners, or already disposed, are ignored.
		/// </summary>
		static void CentralManager_DataUpdated_AA00(object sender, UpdatedDataSet e) {
			ConditionalWeakTable<IChangingData, WeakCollection<IDataUpdater>> listener;
			if (!s_Listeners_Z1.TryGetValue(e.Node, out listener)) return;
			if (e.Node.IsDisposed) return;

			Dictionary<IDataUpdater, List<UpdateInfo>> updaterInfos = new Dictionary<IDataUpdater, List<UpdateInfo>>();
			foreach (KeyValuePair<IChangingData, UpdateInfo> kvPair in e) {
				WeakCollection<IDataUpdater> updaters;
				if (listener.TryGetValue(kvPair.Key, out updaters)) {
					foreach (IDataUpdater updater in updaters.GetAllItems()) {
						List<UpdateInfo> updatedItems;
						if (!updaterInfos.TryGetValue(updater, out updatedItems)) {
							updatedItems = new List<UpdateInfo>();
							updaterInfos.Add(updater, updatedItems);
						}

						updatedItems.Add(kvPair.Value);
					}
				}
			}

			foreach (KeyValuePair<IDataUpdater, List<UpdateInfo>> kvPair in updaterInfos) {
				kvPair.Key.PerformUpdate_AA00(kvPair.Value, e);
			}
		}

		/// <summary>
		/// The dynamic call binds T of ReportPendingInformation_AA00 from the runtime type of
		/// source. Sources implementing no IChangingData&lt;T&gt;, and any error raised while
		/// reporting, are swallowed.
		/// </summary>
		static void AttachedNodeProperties_PropertyUpdated_AA00(object sender, AttachedPropertyUpdatedEventArgs<object, object> e) {
			IChangingData source = e.Source as IChangingData;
			if (source.IsNull()) return;

			// Use dynamics to also refresh on a typed value property
			try { ReportPendingInformation_AA00((dynamic)source, e); } catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) { } catch { }
		}

		/// <summary>
		/// Acts only on the two pending-commit keys. The reported datum is the pending text with a
		/// default value, otherwise the pending value, otherwise the current data.
		/// </summary>
		static void ReportPendingInformation_AA00<T>(IChangingData<T> changingData, AttachedPropertyUpdatedEventArgs<object, object> e) {
			UpdatedDataSet updatedValues = new UpdatedDataSet(changingData.Manager.Node);
			if (e.PropertyKey != "PendingCommitText" && e.PropertyKey != "PendingCommitValue") return;

			string pendingCommitText;
			T pendingCommitValue;

			if (changingData.TryGetPendingCommitText(out pendingCommitText)) {
				Datum<T> newUpdateData = new Datum<T>(default(T), pendingCommitText, DateTime.UtcNow);
				updatedValues.AddUpdate(new PendingEditUpdateInfo(changingData, newUpdateData));
			}
			else if (changingData.TryGetPendingCommitValue(out pendingCommitValue)) {
				Datum<T> newUpdateData = changingData.GetData(pendingCommitValue, DateTime.UtcNow);
				updatedValues.AddUpdate(new PendingEditUpdateInfo(changingData, newUpdateData));
			}
			else {
				Datum updateData = changingData.Data;
				updatedValues.AddUpdate(new PendingEditUpdateInfo(changingData, updateData));
			}

			updatedValues.LockUpdates_99();
			CentralManager_DataUpdated_AA00(null, updatedValues);
		}

		/// <summary>
		/// The factory runs only when the node has no table yet, so the PropertyUpdated handler is
		/// attached once per node entry.
		/// </summary>
		internal static void ItemAdded_99(IDataUpdater updater, IChangingData item_AA00r, INode node_AA00r) {
			lock (s_Z1_lock) {
				s_Listeners_Z1.GetValue(node_AA00r, (INode k) => {
					k.AttachedNodeProperties.PropertyUpdated += new EventHandler<AttachedPropertyUpdatedEventArgs<object, object>>(AttachedNodeProperties_PropertyUpdated_AA00);
					return new ConditionalWeakTable<IChangingData, WeakCollection<IDataUpdater>>();
				}).GetValue(item_AA00r, (IChangingData k) => new WeakCollection<IDataUpdater>()).Add(updater);
			}
		}
		internal static void ItemRemoved_99(IDataUpdater updater, IChangingData item, INode topDataManager) {
			ConditionalWeakTable<IChangingData, WeakCollection<IDataUpdater>> listener;
			if (!s_Listeners_Z1.TryGetValue(topDataManager, out listener)) return;

			WeakCollection<IDataUpdater> updaters;
			if (!listener.TryGetValue(item, out updaters)) return;

			lock (s_Z1_lock) {
				bool weakCollectionEmpty;
				// An item whose updater collection becomes empty is removed; the node's table and
				// its handler stay.
				updaters.Remove(updater, out weakCollectionEmpty);

				if (weakCollectionEmpty)
					listener.Remove(item);
			}
		}
	}
}
