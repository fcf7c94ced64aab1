/*
 * Keeps one weak collection of SingleMgrWritesUpdater objects for each node. It passes every
 * update set that carries writes to all updaters registered for that set's node. Updaters are
 * added by their constructor and taken off by their Close. The static constructor subscribes to
 * CentralManager.DataUpdated_AA00, so forwarding starts the first time this class is used.
 */
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LORLEVEX.Model.Core
{
    internal static class WritesManager
    {
        #region Private Fields
        private static readonly ConditionalWeakTable<INode, WeakCollection<SingleMgrWritesUpdater>> s_listeners_99 =
                    new ConditionalWeakTable<INode, WeakCollection<SingleMgrWritesUpdater>>();
        #endregion // Private Fields


        #region ctor

        static WritesManager()
        {
            CentralManager.DataUpdated_AA00 += WritesManager_DataUpdated_99;
        }

        #endregion Constructors

        #region Methods
        internal static void UpdaterAdded_99(SingleMgrWritesUpdater updater, INode topDataManager)
        {
            // GetValue creates the node's collection on the first registration, and later calls
            // for the same node reuse it.
            WeakCollection<SingleMgrWritesUpdater> managedUpater
                = s_listeners_99.GetValue(topDataManager,
                    (k) => new WeakCollection<SingleMgrWritesUpdater>());

            managedUpater.Add(updater);
        }

        internal static void UpdaterRemoved_99(SingleMgrWritesUpdater updater, INode topDataManager)
        {
            WeakCollection<SingleMgrWritesUpdater> managedUpater;
            if (!s_listeners_99.TryGetValue(topDataManager, out managedUpater))
            {
                return;
            }

            Boolean removed;
            managedUpater.Remove(updater, out removed);
            // When Remove sets its out flag, the node's whole entry is dropped, and the next
            // registration for that node starts a new collection.
            if (removed)
            {
                s_listeners_99.Remove(topDataManager);
            }
        }

        private static void WritesManager_DataUpdated_99(Object sender, UpdatedDataSet e)
        {
            // HasWrite_99 is true only after SetAsWrite has recorded at least one write, so sets
            // that only read values are ignored here.
            if (!e.HasWrite_99)
            {
                return;
            }
            WeakCollection<SingleMgrWritesUpdater> listeners;
            if (!s_listeners_99.TryGetValue(e.Node_AA00r, out listeners))
            {
                return;
            }

            // Each live updater for the node gets the same UpdatedDataSet instance, in the order
            // GetAllItems returns them.
            foreach (SingleMgrWritesUpdater updater in listeners.GetAllItems())
            {
                updater.OnWriteDone_99(e);
            }
        }
        #endregion Methods
    }
}
