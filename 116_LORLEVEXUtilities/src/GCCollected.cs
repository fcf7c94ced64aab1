using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Represents an event that allows client objects to detect when a GC
    /// collection has occurred regardless of the number of threads they
    /// are working in.
    /// </summary>
    public static class GCCollected
    {
        /// <summary>
        /// The private weak event that the family of all threads
        /// can tap into.
        /// </summary>
        private static WeakEvent<EventArgs> m_collectEvent;

        /// <summary>
        /// Detects when a GC occurs.
        /// </summary>
        private class CollectNotify : CriticalFinalizerObject
        {
            /// <summary>
            /// Called when gc occurs.  Asynchronously calls the event
            /// handlers and starts a new critical finalizer.
            /// 
            /// It is important not to do any long computational tasks
            /// when in a critical finalizer.  If you must do such
            /// tasks, then it is important to create a separate thread
            /// and return quickly.
            /// </summary>
            ~CollectNotify()
            {
                // During shutdown no new notifier is created, which ends the chain.
                if (System.Environment.HasShutdownStarted)
                {
                    // Let the AppDomain cleanup notification thread handle
                    // things when the process is closing down.
                    return;
                }

                // Handlers are posted through ThreadInvoker rather than run on the finalizer
                // thread, which keeps the finalizer short.
                ThreadInvoker.BeginInvoke(() =>
                {
                    try
                    {
                        m_collectEvent.Invoke(null, EventArgs.Empty);
                    }
                    finally
                    {
                        // A new unreachable notifier sets up the next notice. Using finally keeps
                        // the chain going when a handler throws.
                        new CollectNotify();
                    }
                });
            }
        }

        /// <summary>
        /// Invoked when a GC collection occurs on any thread
        /// </summary>
        public static event EventHandler<EventArgs> Collected
        {
            add
            {
                m_collectEvent.Add(value);
            }
            remove
            {
                m_collectEvent.Remove(value);
            }
        }

        /// <summary>
        /// A static initializer to create the initial 
        /// gc listener.
        /// </summary>
        static GCCollected()
        {
            m_collectEvent = new WeakEvent<EventArgs>();
            // Created and dropped at once, so the first collection can finalize it.
            new CollectNotify();
        }
    }
}
