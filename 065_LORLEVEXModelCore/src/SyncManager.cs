using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// The trend sync Manager keeps track of all the synchronization updaters that are 
    /// installed in the system.
    /// 
    /// This class uses only weak reference in its implementation to prevent a memory leak
    /// if a sync handler is left open and abandoned
    /// </summary>
    internal static class SyncManager
    {
        #region Variables
        /// <summary>
        /// Both levels are weakly keyed, so a node or data item that is no longer referenced
        /// elsewhere drops its listeners automatically.
        /// </summary>
        private static readonly ConditionalWeakTable<INode, ConditionalWeakTable<IChangingData, WeakCollection<ISyncUpdater>>> s_Listeners_99 =
            new ConditionalWeakTable<INode, ConditionalWeakTable<IChangingData, WeakCollection<ISyncUpdater>>>();
        #endregion // Variables

        #region Constructors

        static SyncManager()
        {
            // Subscribing in the static constructor means the handler is attached on first use of
            // this class.
            CentralManager.Syncing_AA00 += UpdateManager_Syncing_AA00;
        }
        #endregion Constructors

        #region Methods
        private static void UpdateManager_Syncing_AA00(object sender, UpdatedDataSet e)
        {
            Int32 currentCount;
            HashSet<ISyncUpdater> itemsToUpdate = new HashSet<ISyncUpdater>();
            ConditionalWeakTable<IChangingData, WeakCollection<ISyncUpdater>> perConnectionListeners;
            // Nodes that never had a listener return here without touching the set's new-item
            // list.
            if (!s_Listeners_99.TryGetValue(e.Node, out perConnectionListeners))
            {
                // there are no listeners for the the connection.
                return;
            }
            // keep syncing until it doesn't update anything.
            do
            {
                // Updaters may add more updates to the same set while syncing; the loop repeats
                // until a pass adds nothing new, measured by the set's count.
                currentCount = e.Count;
                // clear out the items to be updated.
                itemsToUpdate.Clear();

                // collect all the updaters that need an update.
                foreach (var v in e.GetNewItems_V1())
                {
                    WeakCollection<ISyncUpdater> updaters;
                    if (perConnectionListeners.TryGetValue(v.ChangingData, out updaters))
                    {
                        // Collected updaters may be gone; an item with none left is pruned from
                        // the table.
                        List<ISyncUpdater> updatersList = updaters.GetAllItems();
                        // remove the device from the list if there are no updaterts in the collection
                        if (updatersList.Count == 0)
                        {
                            perConnectionListeners.Remove(v.ChangingData);
                        }
                        else
                        {
                            // A hash set, so an updater watching several changed items is synced
                            // only once per pass.
                            itemsToUpdate.UnionWith(updatersList);
                        }
                    }
                }
                // remove all the new items that are tied to the entire connection
                e.ClearNewUpdates_V1();

                if (itemsToUpdate.Count == 0)
                {
                    // Returning here, after the new items are cleared, ends the loop early when
                    // nothing is listening to the latest changes.
                    return;
                }

                // now you can start raising these events.
                foreach (ISyncUpdater oneToUpdate in itemsToUpdate)
                {
                    oneToUpdate.PerformSync_AA00(e);
                }

            } while (currentCount != e.Count);

        }
        #endregion Methods

        #region Add
        internal static void ItemAdded_99(ISyncUpdater updater, IChangingData item, INode topDataManager)
        {
            ConditionalWeakTable<IChangingData, WeakCollection<ISyncUpdater>> perDataListener;

            // Creates the per-node and per-item tables on first registration.
            perDataListener = s_Listeners_99.GetValue(topDataManager, (k) => new ConditionalWeakTable<IChangingData, WeakCollection<ISyncUpdater>>());

            WeakCollection<ISyncUpdater> updaters = perDataListener.GetValue(item, (k) => new WeakCollection<ISyncUpdater>());

            updaters.Add(updater);
        }
        #endregion Add

        #region Remove
        internal static void ItemRemoved_99(ISyncUpdater updater, IChangingData item, INode topDataManager)
        {
            ConditionalWeakTable<IChangingData, WeakCollection<ISyncUpdater>> perConnectionListeners;
            // Looks up by the item's own node; the node argument is not used here.
            if (!s_Listeners_99.TryGetValue(item.Manager.Node, out perConnectionListeners))
            {
                // there are no listeners for the the connection.
                return;
            }

            WeakCollection<ISyncUpdater> dataSpecificListeners;
            if (!perConnectionListeners.TryGetValue(item, out dataSpecificListeners))
            {
                // there are no listeners for the the connection.
                return;
            }

            Boolean collectionRemoved;
            // The flag reports that the collection became empty, so the item entry is removed with
            // it.
            dataSpecificListeners.Remove(updater, out collectionRemoved);

            if (collectionRemoved)
            {
                // we remove the connection because there was nothing else in it
                perConnectionListeners.Remove(item);
            }
        }

        #endregion // Remove
    }
}
