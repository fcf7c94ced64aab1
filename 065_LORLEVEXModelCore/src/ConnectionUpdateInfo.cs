/*
 * Base for per-connection read scheduling. It holds its connection only weakly, so tracking a
 * connection does not keep it alive. Create picks the online or offline subclass. GetPause_99
 * hands out disposable pauses that share one counter, and IsPaused stays true while any pause is
 * live. When the last pause is released, the counter reaches zero and a wake-up is queued. That
 * wake-up re-registers this object with CentralManager, so reads deferred during the pause are
 * processed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
    {
    abstract class ConnectionUpdateInfo
        {
        /// <summary>
        /// Subclasses must call TryGetTarget and handle a connection that has already been
        /// collected.
        /// </summary>
        protected readonly WeakReference<IConnection> m_connection_AA00r;
        /// <summary>
        /// Number of live pauses; it is changed only through Interlocked calls.
        /// </summary>
        private Int32 m_updatePauseCount_99;

#region Abstract Calls
        internal abstract Boolean TryReadNext_AA00();


        /// <summary>
        /// Register all the given requests to have the timestamp updated.
        /// </summary>
        internal abstract void RegisterItemForRead_M1(MessagePriority priority_99r,
            IChangingData toUpdate_AA00r, IReadable readSrc_AA00r, Int32 updaterID_99r);

        internal abstract void RegisterItemsForRead_M1(MessagePriority priority_99r,
            IEnumerable<Tuple<IChangingData, IReadable>> toUpdate_AA00r, Int32 updaterID_99r);

        /// <summary>
        /// This is called when someone wants us to remove our registration.
        /// This essentially allows us to stop sending updates about this item.
        /// </summary>
        internal abstract void UnregisterReadRequest_M1(IChangingData toRemove_AA00r, IReadable readSrc_AA00r,
            Int32 updaterID_99r);
        #endregion

        protected Boolean IsPaused
            {
            get
                {
                // Example: with two pauses open the count is 2, and disposing one leaves 1, so the
                // connection is still paused until the second is disposed.
                return m_updatePauseCount_99 != 0;
                }
            }

        /// <summary>
        /// Factory for settings
        /// </summary>
        internal static ConnectionUpdateInfo Create(IConnection connection)
            {
            // Offline connections must be OfflineConnection instances, or the cast throws.
            if(connection.IsOffline())
                return new ConnOfflineUpdateInfo((OfflineConnection)connection);
            return new ConnOnlineUpdateInfo(connection);
            }

        protected ConnectionUpdateInfo(IConnection connection)
            {
            m_connection_AA00r = new WeakReference<IConnection>(connection);
            }

        /// <summary>
        /// Used by the static accessor for IConnections to meter updates
        /// </summary>
        public IDisposable GetPause_99()
            {
            return new ConnectionPause_99(this);
            }

        private void WakeUp_M2()
            {
            // Adds this object to the central update set and signals the updating thread.
            CentralManager.ConnectionNeedsUpdated_M2(this);
            }

        private class ConnectionPause_99 : IDisposable
            {
            private readonly ConnectionUpdateInfo m_owner_99r;
            private Int32 m_isDisposed_99;

            public ConnectionPause_99(ConnectionUpdateInfo owner)
                {
                m_owner_99r = owner;
                // The count is incremented in the constructor, so the pause takes effect as soon
                // as the object exists.
                Interlocked.Increment(ref m_owner_99r.m_updatePauseCount_99);
                }

            /// <summary>
            /// The Interlocked.Exchange flag makes the decrement run exactly once, even if Dispose
            /// is called twice or races with the finalizer.
            /// </summary>
            private void Dispose_99(Boolean disposing)
                {
                // Re-entrancy due to multi-thread and finalizers.
                if(Interlocked.Exchange(ref m_isDisposed_99, 1) == 1)
                    return;

                // A false value means the finalizer reached this pause, so it was never disposed;
                // it is logged but still released.
                if(!disposing)
                    {
                    CentralManager.s_logger_99r.Error("Central Pause requested, but never released!");
                    }

                if(Interlocked.Decrement(ref m_owner_99r.m_updatePauseCount_99) == 0)
                    {
                    // Only the release that brings the count to zero queues a wake-up, and it runs
                    // asynchronously through ThreadInvoker.
                    ThreadInvoker.BeginInvoke(m_owner_99r.WakeUp_M2);
                    }
                }

            #region IDisposable Members

            public void Dispose()
                {
                Dispose_99(true);
                // Suppressing finalization keeps a pause that was properly disposed from being
                // logged as unreleased.
                GC.SuppressFinalize(this);
                }

            #endregion

            ~ConnectionPause_99()
                {
                Dispose_99(false);
                }
            }
        }
    }
