using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Represents a lock that can be async waited for.
    /// </summary>
    public class AsyncLock
    {
        /// <summary>
        /// The currently running task.
        /// </summary>
        private Task<IDisposable> m_current;

        /// <summary>
        /// The entire idea is to lend the current task
        /// to the caller, while storing continually build
        /// waiting clients.
        /// </summary>
        private Queue<TaskCompletionSource<IDisposable>> m_waitingClients = new Queue<TaskCompletionSource<IDisposable>>();

        /// <summary>
        /// Create a new async lock
        /// </summary>
        public AsyncLock()
        {
        }

        /// <summary>
        /// The lock
        /// </summary>
        public Task<IDisposable> Lock()
        {
            TaskCompletionSource<IDisposable> next = new TaskCompletionSource<IDisposable>();

            lock(m_waitingClients)
            {
                // A null m_current means the lock is free. The first caller gets an already
                // completed task, and next.Task only marks the lock as held.
                if(m_current.IsNull())
                {
                    m_current = next.Task;
                    return Task.FromResult<IDisposable>(new Unlocker(this));
                }

                // Later callers wait in first-in, first-out order. Each one gets its Unlocker when
                // the holder before it disposes.
                m_waitingClients.Enqueue(next);

                return next.Task;
            }
        }

        /// <summary>
        /// Unlocks the semaphore for the lock.
        /// </summary>
        private class Unlocker : IDisposable
        {
            /// <summary>
            /// The owner of the disposable pattern
            /// </summary>
            private AsyncLock m_owner;

            /// <summary>
            /// Create a new unlocker
            /// </summary>
            public Unlocker(AsyncLock owner)
            {
                m_owner = owner;
            }

            /// <summary>
            /// Unlock at most once when disposed.
            /// </summary>
            public void Dispose()
            {
                // The exchange makes a second Dispose a no-op, so one holder can release the lock
                // only once.
                AsyncLock current = Interlocked.Exchange(ref m_owner, null);

                if(current.IsNull())
                {
                    return;
                }

                lock(current.m_waitingClients)
                {
                    current.m_current = null;

                    // If the queue is empty return
                    if(current.m_waitingClients.Count == 0)
                    {
                        return;
                    }

                    // Ownership passes straight to the next waiter inside the same lock, so no
                    // Lock call can see the lock as free in between.
                    var waiter = current.m_waitingClients.Dequeue();

                    current.m_current = waiter.Task;

                    // Unlock the appropriate waiter.
                    waiter.SetResult(new Unlocker(current));
                }
            }
        }
    }
}
