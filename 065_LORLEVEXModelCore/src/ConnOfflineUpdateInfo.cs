/*
 * Serves offline connections, which are never polled. TryReadNext_AA00 always returns false, so
 * the central updating thread never reads for them, and both register calls are ignored.
 * Unregistering removes an updater ID from a per-item set, guarded by a lock on that dictionary.
 * The static constructor subscribes to CentralManager.DataUpdated_AA00. Each updated data set on
 * an offline connection is then routed to that connection's existing info object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
    {
    class ConnOfflineUpdateInfo : ConnectionUpdateInfo
        {
        private readonly object m_Z1_connectionLock;
        /// <summary>
        /// Maps each changing item, compared by reference, to the updater IDs still interested in
        /// it; an entry is dropped once its last ID is removed.
        /// </summary>
        private readonly Dictionary<IChangingData, HashSet<Int32>> m_toReadOnNextChange_Z1 = new Dictionary<IChangingData, HashSet<Int32>>(RefEqualityComparer<IChangingData>.Instance);

        static ConnOfflineUpdateInfo()
            {
            CentralManager.DataUpdated_AA00 += UpdateManager_DataUpdated_M1;
            }

        public ConnOfflineUpdateInfo(OfflineConnection connection)
            : base(connection)
            {
            // The dictionary itself serves as the lock object, so every access to it must run
            // inside lock(m_Z1_connectionLock).
            m_Z1_connectionLock = m_toReadOnNextChange_Z1;
            }

        private static void UpdateManager_DataUpdated_M1(Object sender, UpdatedDataSet e)
            {
            ConnectionUpdateInfo info;
            // TryGetExistingConnectionInfo_M1 is used so that an update never creates tracking
            // info; the cast holds because ConnectionUpdateInfo.Create builds this type for
            // offline connections.
            if(e.Node.Connection.IsOffline() && CentralManager.TryGetExistingConnectionInfo_M1(e.Node.Connection, out info))
                {
                ((ConnOfflineUpdateInfo)info).ClearUpdatesIfChange_M2(e);
                }
            }
        private void ClearUpdatesIfChange_M2(UpdatedDataSet updates)
            {

            }

        private void ReadItems_AA00(List<IChangingData> toRead)
            {
            var byDevice = toRead.GroupBy(a => a.Manager.Node);
            foreach (var curDev in byDevice)
                {
                using (var taskToken = new TaskToken())
                    {
                    curDev.ReadAllRetry(taskToken);
                    }
                }
            }
        /// <summary>
        /// Returning false ends the inner read loop of the updating thread at once for this
        /// connection.
        /// </summary>
        internal override Boolean TryReadNext_AA00()
            {
            // We don't do anything with offline connections because the DataManagers call for the connection to read when
            // they actually need to
            return false;
            }

        internal override void RegisterItemForRead_M1(MessagePriority priority_99r,
            IChangingData toUpdate_AA00r, IReadable readSrc_AA00r, Int32 updaterID_99r)
            {
            // Wraps the single pair in a one-element list, so both register entry points end in
            // the same body.
            RegisterItemsForRead_M1(priority_99r, new List<Tuple<IChangingData, IReadable>>() { new Tuple<IChangingData, IReadable>(toUpdate_AA00r, readSrc_AA00r) }, updaterID_99r);
            }

        internal override void RegisterItemsForRead_M1(MessagePriority priority_99r,
            IEnumerable<Tuple<IChangingData, IReadable>> toUpdate_AA00r, Int32 updaterID_99r)
            {
            // Since we don't care about periodic offline connection updates, we'll ignore this signal.
            }

        internal override void UnregisterReadRequest_M1(IChangingData toRemove_AA00r, IReadable readSrc_AA00r, Int32 updaterID_99r)
            {
            lock(m_Z1_connectionLock)
                {
                HashSet<Int32> val;
                if(!m_toReadOnNextChange_Z1.TryGetValue(toRemove_AA00r, out val))
                    return;

                // Example: IDs {3, 7}; unregistering 7 leaves {3}, and then unregistering 3
                // empties the set and removes the item. Unknown items and absent IDs change
                // nothing.
                val.Remove(updaterID_99r);
                if(val.Count == 0)
                    m_toReadOnNextChange_Z1.Remove(toRemove_AA00r);
                }
            }
        }
    }
