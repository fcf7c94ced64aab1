using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.CompilerServices;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Logging;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
    {
    /// <summary>
    /// This class manages the updating of DataManagers.
    /// Each DataManager has an internal queue of items that
    /// need to be updated.DataManagers will inform this class that it needs update,
    /// and this class will spawn threads to update the data as needed.
    /// </summary>
    static class CentralManager
        {
        /// <summary>
        /// Logger shared by every class in the update manager. The debug flag is read once in the
        /// static constructor, so a later change of log level does not change it.
        /// </summary>
        internal static readonly Log s_logger_99r = Log.GetLogger("LORLEVEX.Model.Core.Trending");
        internal static readonly Boolean s_loggerDebug_99r;
        /// <summary>
        /// Starts at zero and is only read through GetID_99, so the first ID handed out is 1.
        /// </summary>
        private static Int32 s_nextUpdateID_99 = 0;

        /// <summary>
        /// Auto-reset, so several Set calls before the thread wakes collapse into one pass. Each
        /// pass drains the whole pending set, so no request is lost.
        /// </summary>
        private static readonly AutoResetEvent s_getUpdatesNow_99r = new AutoResetEvent(false);

#region Sync and Update events
        internal static event EventHandler<UpdatedDataSet> Syncing_AA00;
        internal static event EventHandler<UpdatedDataSet> DataUpdated_AA00;
#endregion

#region Lock Object and public accessors

        // Lock to change the list of active connections
        // All IConnections in this app registered with the static ConnectionManager will be put in this list IFF
        // an object that wants to read from that connection is alive.
        // When the objects are disposed, the entry in this list goes away automatically.
        // A Weak connection matters only to garbage-collection, which is a weak read (won't affect ref-count)
        private static readonly ReaderWriterLockSlim s_M1_connectionInfoLock = new ReaderWriterLockSlim();

        // Lock to change the list of connections waiting for an update
        // When any of the connections below need an update, their ConnectionUpdateInfo will be put in the update list
        // and will be there until the updating thread gets to it.
        private static readonly object s_M2_connectionUpdateLock = new object();


        internal static Int32 GetID_99()
            {
            // Atomic, so callers on any thread get distinct IDs. After Int32.MaxValue it wraps to
            // negative values instead of throwing.
            return Interlocked.Increment(ref s_nextUpdateID_99);            
            }
#endregion

#region Static Constructor Doing a Lot of Important Stuff
        /// <summary>
        /// Entries live only while their IConnection key is reachable, because the table does not
        /// keep keys alive. Guarded by the M1 reader/writer lock.
        /// </summary>
        private static readonly ConditionalWeakTable<IConnection, ConnectionUpdateInfo> s_allConnections_M1 = new ConditionalWeakTable<IConnection, ConnectionUpdateInfo>();
        /// <summary>
        /// Reference equality, so a connection info is queued at most once per pass however often
        /// it signals. Guarded by s_M2_connectionUpdateLock.
        /// </summary>
        private static readonly HashSet<ConnectionUpdateInfo> s_connToUpdate_M2 = new HashSet<ConnectionUpdateInfo>(RefEqualityComparer<ConnectionUpdateInfo>.Instance);

        static CentralManager()
            {
            // Cached here because the static readonly field can only be set in the static
            // constructor.
            s_loggerDebug_99r = s_logger_99r.IsDebugEnabled;

            // Thread should always run. If app shuts down, service shuts down, nothing for us to do.
            var asyncCpuBoundThread = new Thread(UpdatingThread_AA00) { IsBackground = true, Name = "LORLEVEX.UpdateManager" };
            // The thread is STA and background, so it never blocks process exit. Work it runs that
            // needs an STA thread depends on this setting.
            asyncCpuBoundThread.SetApartmentState(ApartmentState.STA);
            asyncCpuBoundThread.Start();
            }
#endregion

#region Adding/Removing the IConnection from Updating

        /// <summary>
        /// Adds to the set under the M2 lock, then signals outside it, so the woken thread never
        /// blocks on a lock held here. Adding an entry that is already queued has no effect.
        /// </summary>
        internal static void ConnectionNeedsUpdated_M2(ConnectionUpdateInfo info)
            {
            lock (s_M2_connectionUpdateLock)
                {
                s_connToUpdate_M2.Add(info);
                }

            s_getUpdatesNow_99r.Set();
            }
#endregion

        /// <summary>
        /// Runs the same sync, refresh and notify steps as a normal update, then discards the
        /// result.
        /// </summary>
        internal static void UpdatedDataSet_Disposing_AA00(UpdatedDataSet dataSet)
            {
            // User wants to dispose it right now. By definition, we are doing so FROM the
            // user callback thread, and so this data is just being dumped. As such, we will
            // fake that we are doing the sync, but throw it away (we could also preserve
            // the state of the flags to see what was updated, but there's not much point.

            UpdateSyncing_AA00(dataSet);
            }

        /// <summary>
        /// Raises only the Syncing event. Handler exceptions are logged at debug level and
        /// swallowed, so one listener cannot stop the others' callers.
        /// </summary>
        internal static void UpdatedDataSet_ReSynchronize_AA00(UpdatedDataSet dataSet)
            {
            try
                {
                Syncing_AA00.RaiseEvent(null, dataSet);
                }
            catch (Exception exceptionFromHandler)
                {
                // Just log the message. We're going to ignore this now and continue
                s_logger_99r.Debug("Exception with syncing data", exceptionFromHandler);
                }
            }

        /// <summary>
        /// The order is fixed: sync listeners first, then node refreshes while updates are locked,
        /// then DataUpdated. Each stage has its own catch, so a failure in one stage does not skip
        /// the later ones.
        /// </summary>
        private static void UpdateSyncing_AA00(UpdatedDataSet dataSet)
            {
            try
                {
                Syncing_AA00.RaiseEvent(null, dataSet);
                }
            catch (Exception exceptionFromHandler)
                {
                // Just log the message. We're going to ignore this now and continue
                s_logger_99r.Debug("Exception with syncing data", exceptionFromHandler);
                }

            // All DataManagers' value dictionaries are locked during this callback.
            dataSet.LockUpdates_99();            

            try
                {                        
                // Marking us for a refresh will prevent the UI from rendering things as active when we don't know the status for sure.
                // This was the source of the Log visited/state not updating issue. Since we got disconnected AFTER we were done
                // processing the packet, we didn't actually know for certain that our states were accurate.
                if(dataSet.RefreshCanWrite)
                    dataSet.Node.RefreshCanWrite();
                // Each flag on the set triggers one independent refresh on the node. An exception
                // here skips the remaining flags in this block but not the DataUpdated event.
                if(dataSet.RefreshValidation)
                    dataSet.Node.RefreshValidation();
                if(dataSet.MakeNodeDirty)
                    dataSet.Node.IsDirty = true;

                }                        
            catch (Exception exceptionFromHandler)
                {                
                s_logger_99r.Debug("Exception with refreshing CanWrite", exceptionFromHandler);
                }

            try
                {                
                DataUpdated_AA00.RaiseEvent(null, dataSet);
                }
            catch (Exception exceptionFromHandler)
                {
                // Just log the message. We're going to ignore this now and continue
                s_logger_99r.Debug("Exception with starting to send data out to clients", exceptionFromHandler);
                }
            }

        internal static void UpdateMoreValues_99()
            {
            // Signal the primary loop to wake-up and check status.
            s_getUpdatesNow_99r.Set();
            }

#region Service Updates

        /// <summary>
        /// Updating thread for connections. This thread will simply look thru the connections for
        /// waiting work and go do it. The work is always: Reading from an offline connection OR
        /// polling an online connection.
        ///
        /// We'll sleep if nothing work to do.
        /// </summary>
        private static void UpdatingThread_AA00()
            {
            
            // Never returns. A failure inside the loop is logged and the thread goes back to
            // waiting, so one bad pass does not stop all updating.
            while (true)
                {
                try
                    {
                    // We should never exit this as the service should ALWAYS be running, until it gets terminated.
                    // No need to support shutdown.
                    s_getUpdatesNow_99r.WaitOne();

                    List<ConnectionUpdateInfo> toUpdate;
                    lock (s_M2_connectionUpdateLock)
                        {
                        // Take a snapshot and clear it under the lock, then work outside it, so
                        // registrations arriving during the reads queue up for the next pass.
                        toUpdate = s_connToUpdate_M2.ToList();
                        s_connToUpdate_M2.Clear();
                        }

                    foreach (var curConn in toUpdate)
                        {
                        // Each connection has its own catch, so an exception from one connection
                        // does not skip the rest of the snapshot.
                        try
                            {
                            // Fragile Assumptions: Our cached updates list is allowed to have things in it that are actually already valid!                            
                            // Doing so will cause duplicated reads, but only if we are also reading from something that needs an update (and shared it).
                            // Since we manage our read dictionary to clean-up any update that no longer needs it, and remove any that have been updated already,
                            // normally we are okay.
                            while (curConn.TryReadNext_AA00())//Returns if not reading something now
                                {
                                // Keep reading until there's nothing left
                                }
                            }
                        catch (Exception execp)
                            {
                            s_logger_99r.Error("Error calling TryReadNext_AA00", execp);
                            }
                        }
                    }
                catch (Exception execp)
                    {
                    s_logger_99r.Error("Error in loop", execp);
                    }
                }
            }
#endregion

        /// <summary>
        /// Pauses all calls to TryReadNext_AA00.
        /// </summary>
        public static IDisposable GetPause(IConnection connection)
            {
            // Creates the connection info if it does not exist yet, so a pause can be taken before
            // any read is registered.
            return GetConnectionInfo_M1(connection).GetPause_99();
            }

        internal static ConnectionUpdateInfo GetConnectionInfo_M1(IConnection connection)
            {
            // The upgradeable lock lets lookups run alongside readers. Only one thread at a time
            // can hold it, so two callers cannot both create an info for the same connection.
            s_M1_connectionInfoLock.EnterUpgradeableReadLock();
            try
                {
                ConnectionUpdateInfo retVal;
                if(!s_allConnections_M1.TryGetValue(connection, out retVal))
                    {
                    retVal = ConnectionUpdateInfo.Create(connection);
                    
                    // Upgrade to write only for the Add. Adding a key that already exists would
                    // throw, which the upgradeable lock prevents.
                    s_M1_connectionInfoLock.EnterWriteLock();
                    try
                        {
                        s_allConnections_M1.Add(connection, retVal);
                        }
                    finally
                        {
                        s_M1_connectionInfoLock.ExitWriteLock();
                        }
                    }
                return retVal;
                }
            finally
                {
                s_M1_connectionInfoLock.ExitUpgradeableReadLock();
                }
            }

        /// <summary>
        /// Lookup only, never creates an entry. Used by listeners that must not register new
        /// connections.
        /// </summary>
        internal static Boolean TryGetExistingConnectionInfo_M1(IConnection connection, out ConnectionUpdateInfo info)
            {
            s_M1_connectionInfoLock.EnterReadLock();
            try
                {
                return s_allConnections_M1.TryGetValue(connection, out info);
                }
            finally
                {
                s_M1_connectionInfoLock.ExitReadLock();
                }
            }
        }
    }
