// Stand-in for the Smart Thread Pool library (namespace Amib.Threading), which no package registry
// serves. Work items run on the framework's thread pool; each pool thread runs the
// OnThreadInitialization handlers once before its first work item, a work item that has not
// started can be cancelled, and Cancel on the pool cancels every item still waiting.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Amib.Threading
{
    /// <summary>A work item without arguments.</summary>
    public delegate void Action();

    /// <summary>Runs on a pool thread before it runs its first work item.</summary>
    public delegate void ThreadInitializationHandler();

    /// <summary>The state of a queued work item.</summary>
    public interface IWorkItemResult
    {
        bool IsCompleted { get; }

        bool IsCanceled { get; }

        /// <summary>Cancels the item if it has not started; true when it will not run.</summary>
        bool Cancel();
    }

    /// <summary>A pool of threads that runs queued work items.</summary>
    public class SmartThreadPool
    {
        [ThreadStatic]
        private static List<SmartThreadPool> initializedPools;

        private readonly List<WorkItem> waiting = new List<WorkItem>();

        public event ThreadInitializationHandler OnThreadInitialization;

        public IWorkItemResult QueueWorkItem(Action callback)
        {
            return Queue(() => callback());
        }

        public IWorkItemResult QueueWorkItem<T>(Action<T> callback, T arg)
        {
            return Queue(() => callback(arg));
        }

        /// <summary>Cancels every work item that has not started.</summary>
        public void Cancel()
        {
            WorkItem[] items;
            lock (waiting)
            {
                items = waiting.ToArray();
                waiting.Clear();
            }
            foreach (WorkItem item in items)
            {
                item.Cancel();
            }
        }

        private IWorkItemResult Queue(System.Action work)
        {
            var item = new WorkItem(work);
            lock (waiting)
            {
                waiting.Add(item);
            }
            ThreadPool.QueueUserWorkItem(_ => Run(item));
            return item;
        }

        private void Run(WorkItem item)
        {
            lock (waiting)
            {
                waiting.Remove(item);
            }
            if (!item.Start())
            {
                return;
            }
            try
            {
                if (initializedPools == null)
                {
                    initializedPools = new List<SmartThreadPool>();
                }
                if (!initializedPools.Contains(this))
                {
                    initializedPools.Add(this);
                    ThreadInitializationHandler handler = OnThreadInitialization;
                    if (handler != null)
                    {
                        handler();
                    }
                }
                item.Work();
            }
            finally
            {
                item.Complete();
            }
        }

        private sealed class WorkItem : IWorkItemResult
        {
            private const int Waiting = 0, Running = 1, Completed = 2, Canceled = 3;
            private int state;

            public WorkItem(System.Action work)
            {
                Work = work;
            }

            public System.Action Work { get; private set; }

            public bool IsCompleted
            {
                get { return state == Completed || state == Canceled; }
            }

            public bool IsCanceled
            {
                get { return state == Canceled; }
            }

            public bool Cancel()
            {
                int was = Interlocked.CompareExchange(ref state, Canceled, Waiting);
                return was == Waiting || was == Canceled;
            }

            public bool Start()
            {
                return Interlocked.CompareExchange(ref state, Running, Waiting) == Waiting;
            }

            public void Complete()
            {
                state = Completed;
            }
        }
    }
}
