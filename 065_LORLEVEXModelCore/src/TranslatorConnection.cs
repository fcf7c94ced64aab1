/*
 * Tracks, per online connection, whether the translator behind it may be sent messages, and
 * exposes that state through extension methods on IConnection. RegisterConnection attaches a
 * ConnectionInfo to a connection in a weakly keyed table. Later checks and error or viable
 * notifications look it up under a lock on that table, while offline connections bypass the table
 * entirely. ConnectionInfo moves between Closed and Open, closing whenever the connection's own
 * status leaves Up, and raises TranslatorStatusChanged asynchronously on each real change. Pauses
 * from GetConnectionPause hold status changes back until every pause is disposed, then apply the
 * last one requested.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using LORLEVEX.Model.Core.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
{
    public static class TranslatorConnection
    {
        private static WeakEvent<TranslatorStatusEventArgs> s_commStatusChanged = new WeakEvent<TranslatorStatusEventArgs>(); 
        /// <summary>
        /// Entries are keyed weakly by connection, and ConnectionInfo keeps only a WeakReference
        /// back, so registering does not keep a connection alive. The table object is also the lock
        /// guarding every lookup.
        /// </summary>
        private static ConditionalWeakTable<IConnection, ConnectionInfo> s_connectionInfo = new ConditionalWeakTable<IConnection, ConnectionInfo>(); 
        
        /// <summary>
        /// Handlers are stored in the WeakEvent; it is raised through ThreadInvoker with a null
        /// sender and the connection in the arguments.
        /// </summary>
        public static event EventHandler<TranslatorStatusEventArgs> TranslatorStatusChanged
        {
            add
            {
                s_commStatusChanged.Add(value);
            }
            remove
            {
                s_commStatusChanged.Remove(value);
            }
        }

        /// <summary>
        /// Offline and unregistered connections count as valid; a registered one is valid only
        /// while its translator status is Open.
        /// </summary>
        public static Result IsValid(this IConnection connection)
        {
            if(connection.IsOffline())
                return Result.GetSuccessResult();
            lock(s_connectionInfo)
            {
                ConnectionInfo info = null;
                if(!s_connectionInfo.TryGetValue(connection, out info))
                    return Result.GetSuccessResult();
                return info.IsValid();
            }
           
        }

        public static Boolean IsValidConnection(this IConnection connection)
        {
            return IsValid(connection).IsSuccess();
        }

        /// <summary>
        /// Registering twice keeps the first ConnectionInfo, so status already recorded is not
        /// reset.
        /// </summary>
        public static void RegisterConnection(IConnection connection)
        {
            if(connection.IsOffline())
                return;
            ConnectionInfo info = null;
            lock(s_connectionInfo)
            {
                if(!s_connectionInfo.TryGetValue(connection, out info))
                {
                    info = new ConnectionInfo(connection);
                    s_connectionInfo.Add(connection, info);
                }
            }
        }

        /// <summary>
        /// Unlike IsValid, an online connection that was never registered reports Closed here.
        /// </summary>
        public static TranslatorStatus GetTranslatorStatus(this IConnection connection)
        {
            Guard.ArgumentNotNull(connection, "connection");
            if (connection.IsOffline())
                return TranslatorStatus.Open;
            lock (s_connectionInfo)
            {
                ConnectionInfo info = null;
                if (!s_connectionInfo.TryGetValue(connection, out info))
                    return TranslatorStatus.Closed;
                return info.TranslatorStatus;
            }
        }

        public static void SetTranslatorError(this IConnection connection)
        {
            Guard.ArgumentNotNull(connection, "connection");
            if (connection.IsOffline())
                return;
            lock (s_connectionInfo)
            {
                ConnectionInfo info = null;
                if (!s_connectionInfo.TryGetValue(connection, out info))
                    return;
                info.SetTranslatorError();
            }
        }

        public static void SetTranslatorViable(this IConnection connection)
        {
            Guard.ArgumentNotNull(connection, "connection");
            if (connection.IsOffline())
                return;
            lock (s_connectionInfo)
            {
                ConnectionInfo info = null;
                if (!s_connectionInfo.TryGetValue(connection, out info))
                    return;
                info.SetTranslatorViable();
            }
        }

        /// <summary>
        /// Polls waitFunction on the thread pool until one run returns success, the connection goes
        /// Down, the token ends, or maxWaitTime passes. A new run starts only when no 4-second
        /// delay is pending, so failing runs are retried at most every 4 seconds. Slow runs stay in
        /// the set and can still succeed later. Returns true on success and false on timeout or
        /// Down.
        /// </summary>
        public static Boolean WaitForConnection(TaskToken token, IConnection connection, Func<Result> waitFunction, TimeSpan maxWaitTime)
        {
            Guard.ArgumentNotNull(connection, "connection");
            Guard.ArgumentNotNull(waitFunction, "waitFunction");

            DateTime endWaitTime = DateTime.UtcNow + maxWaitTime;
            // InfiniteTimeSpan is -1 ms, so the sum above lands just before now; replacing it with
            // MaxValue makes the loop wait without limit.
            if(maxWaitTime == Timeout.InfiniteTimeSpan)
                endWaitTime = DateTime.MaxValue;
            var runningTasks = new HashSet<Task>();
            Task delayTask = null;
            while(endWaitTime > DateTime.UtcNow)
            {
                // A Down connection also marks its translator Closed before giving up.
                if(connection.Status == StatusConnection.Down)
                {
                    lock(s_connectionInfo)
                    {
                        ConnectionInfo info;
                        if(s_connectionInfo.TryGetValue(connection, out info))
                            info.SetTranslatorError();
                    }
                    return false;
                }
                token.ThrowIfEnding();
                // delayTask starts null and is not in the set, so the first pass always starts a
                // run; later passes start one only after the previous delay has completed and been
                // removed.
                if(!runningTasks.Contains(delayTask))
                {
                    Task<Result> task = Task.Run(waitFunction);
                    runningTasks.Add(task);
                    delayTask = Task.Delay(TimeSpan.FromSeconds((4)), token.CancellationToken);
                    runningTasks.Add(delayTask);
                }

                // Blocks until a run or the delay finishes. Example: a run fails after 1 s and is
                // removed; the delay is still pending, so the next pass waits until it ends at 4 s
                // before starting another run.
                Task.WhenAny(runningTasks).Wait();
                if(runningTasks.Where(t => t.IsCompleted).OfType<Task<Result>>().Any(t => t.Result.IsSuccess()))
                    return true;
                // Finished tasks are dropped so the next WhenAny waits only on pending ones, and a
                // finished delay lets a new run start.
                runningTasks.RemoveWhere(t => t.IsCanceled || t.IsCompleted || t.IsFaulted);
            }
            return false;
        }
        /// <summary>
        /// Offline or unregistered connections get a fresh TaskToken as the disposable instead of a
        /// real pause. The lookup happens under the lock, but creating the pause does not.
        /// </summary>
        public static IDisposable GetConnectionPause(IConnection connection)
        {
            Guard.ArgumentNotNull(connection, "connection");
            if (connection.IsOffline())
                return new TaskToken();
            ConnectionInfo info = null;
            lock (s_connectionInfo)
            {
                if (!s_connectionInfo.TryGetValue(connection, out info))
                    return new TaskToken();
            }
            return info.GetConnectionPause();
        }

        /// <summary>
        /// Per-connection translator state: m_disableConnectionCount counts active pauses, and
        /// m_statusDuringDisable holds the last status requested while paused.
        /// </summary>
        private class ConnectionInfo
        {
            private readonly WeakReference<IConnection> m_connection;
            private Int32 m_disableConnectionCount;
            private TranslatorStatus? m_statusDuringDisable;
            public TranslatorStatus TranslatorStatus { get; private set; }

            protected Boolean IsDisabled
            {
                get { return m_disableConnectionCount != 0; }
            }

            /// <summary>
            /// Subscribes first and then feeds the current status through the handler, so a
            /// connection that is not Up starts Closed; an Up connection leaves the status at its
            /// default until SetTranslatorViable opens it.
            /// </summary>
            public ConnectionInfo(IConnection connection)
            {
                m_connection = new WeakReference<IConnection>(connection);
                connection.StatusChanged += Connection_StatusChanged;
                Connection_StatusChanged(null, new EventArgs<StatusConnection>(connection.Status));
            }

            /// <summary>
            /// Only leaving Up matters here; returning to Up does not reopen the translator, which
            /// takes an explicit SetTranslatorViable.
            /// </summary>
            private void Connection_StatusChanged(Object sender, EventArgs<StatusConnection> e)
            {
                if(e.Value == StatusConnection.Up)
                    return;
                lock (this)
                {
                    SetTranslatorStatus(TranslatorStatus.Closed);
                }
            }

            /// <summary>
            /// A collected connection yields a failure Result; a non-Open status yields one marked
            /// unrecoverable whose message names the connection path.
            /// </summary>
            public Result IsValid()
            {
                IConnection connection;
                if(!m_connection.TryGetTarget(out connection))
                    return new Result("connection is gone - can't send message", String.Empty, String.Empty);
                lock(this)
                {
                    if(TranslatorStatus == TranslatorStatus.Open)
                        return Result.GetSuccessResult();
                    Result retVal = new Result("connection is down - can't send message", String.Empty, string.Format(CultureInfo.CurrentCulture, Resources.CommNeedVerify, connection.ConnectionPath));
                    retVal.IsUnrecoverable(true);
                    return retVal;
                }
            }
            public Boolean IsValidConnection()
            {
                return IsValid().IsSuccess();
            }

            public void SetTranslatorError()
            {
                SetTranslatorStatus(TranslatorStatus.Closed);
            }

            /// <summary>
            /// Opens only if the connection still exists and its status is Up at this moment.
            /// </summary>
            public void SetTranslatorViable()
            {
                IConnection connection;
                if(!m_connection.TryGetTarget(out connection))
                    return;

                if(connection.Status != StatusConnection.Up)
                    return;

                SetTranslatorStatus(TranslatorStatus.Open);
            }

            public IDisposable GetConnectionPause()
            {
                return new ConnectionPause(this);
            }

            /// <summary>
            /// Runs after the last pause is released: it clears the stored status and applies it,
            /// so only the last change requested during the pause takes effect.
            /// </summary>
            private void WakeUp()
            {
                IConnection connection;
                if(!m_connection.TryGetTarget(out connection))
                    return;

                lock(this)
                {
                    TranslatorStatus? statDuring = m_statusDuringDisable;
                    m_statusDuringDisable = null;
                    if(statDuring.HasValue)
                        SetTranslatorStatus(statDuring.Value);
                }
            }

            /// <summary>
            /// Monitor locks are reentrant, so callers already holding this lock can call in. While
            /// paused, the request is stored rather than applied. Otherwise an unchanged status is
            /// ignored, and a change raises the event through ThreadInvoker without waiting for
            /// handlers.
            /// </summary>
            private void SetTranslatorStatus(TranslatorStatus status)
            {
                IConnection connection;
                if(!m_connection.TryGetTarget(out connection))
                    return;
                lock(this)
                {
                    if(m_disableConnectionCount != 0)
                    {
                        m_statusDuringDisable = status;
                        return;
                    }

                    if(TranslatorStatus == status)
                        return;

                    TranslatorStatus = status;

                    ThreadInvoker.BeginInvoke<TranslatorStatusEventArgs>(s_commStatusChanged.Invoke, null, new TranslatorStatusEventArgs(connection));
                }
            }

            /// <summary>
            /// Each instance increments the owner's pause count on creation and decrements it once
            /// on dispose or finalization. Example: two overlapping pauses take the count to 2;
            /// disposing one leaves 1 and nothing happens, and disposing the other reaches 0 and
            /// schedules WakeUp.
            /// </summary>
            private class ConnectionPause : IDisposable
            {
                private readonly ConnectionInfo m_owner;
                private readonly IDisposable m_updaterPause;
                private Int32 m_isDisposed;

                public ConnectionPause(ConnectionInfo owner)
                {
                    m_owner = owner;
                    Interlocked.Increment(ref m_owner.m_disableConnectionCount);
                    IConnection connection;
                    if(!owner.m_connection.TryGetTarget(out connection))
                        return;
                    // Also takes a pause from CentralManager for the same connection, which is
                    // released on explicit dispose.
                    m_updaterPause = CentralManager.GetPause(connection);
                }

                public void Dispose()
                {
                    Dispose(true);
                    GC.SuppressFinalize(this);
                }

                ~ConnectionPause()
                {
                    Dispose(false);
                }

                private void Dispose(Boolean disposing)
                {
                    // The exchange makes repeated disposal do nothing, so the count is decremented
                    // only once per pause.
                    if(Interlocked.Exchange(ref m_isDisposed, 1) == 1)
                        return;
                    // The CentralManager pause is released only on explicit dispose, not from the
                    // finalizer.
                    if(disposing)
                    {
                        m_updaterPause?.Dispose();
                    }
                    if(Interlocked.Decrement(ref m_owner.m_disableConnectionCount) == 0)
                        ThreadInvoker.BeginInvoke(m_owner.WakeUp);
                }
            }
        }
    }
}
