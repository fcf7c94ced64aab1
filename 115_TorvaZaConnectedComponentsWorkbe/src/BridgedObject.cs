using log4net;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Threading;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWSingletons
{
    /// <summary>
    /// Bridged object.
    /// </summary>
    public abstract class BridgedObject : IBridgedObjectServer, IBridgedObject, IDisposable
    {
        /// <summary>
        /// Notify client changed.
        /// </summary>
        public event Action<object> NotifyClientChanged;

        /// <summary>
        /// Notify Server committed.
        /// </summary>
        public event Action<object> NotifyServerCommit;

        /// <summary>
        /// Lock.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:Do not declare read only mutable reference types", Justification = "Field type is immutable.")]
        protected readonly ReaderWriterLockSlim lock_ = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected BridgedObject() { }

        /// <summary>
        /// Add event to backing store.
        /// </summary>
        /// <param name="other">Other.</param>
        public void AddEvents(BridgedObject other)
        {
            // This checks the write lock on this object, not on the other object.
            if (!lock_.IsWriteLockHeld)
            {
                throw new Exception("Write lock must be held when calling AddEvents()");
            }
            // With no client handlers on the other object, there is nothing to copy.
            if (other.NotifyClientChanged == null)
            {
                return;
            }
            // Handlers are copied one by one, in invocation order, and are added to any handlers
            // already here.
            foreach (Action<object> item in other.NotifyClientChanged.GetInvocationList())
            {
                NotifyClientChanged += item;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">Value.</param>
        public BridgedObject(object value)
        {
            // Calling the virtual setter here runs a subclass override before the subclass
            // constructor body has run.
            this.Object = value;
        }

        /// <summary>
        /// Update client with latest value from backing store.
        /// </summary>
        public void Update()
        {
            FireNotifyClientChanged(Object);
        }

        /// <summary>
        /// Notify client change.
        /// </summary>
        /// <param name="value">Value.</param>
        protected void FireNotifyClientChanged(object value)
        {
            // The logged value is the context ID, not the managed thread ID.
            logger_.InfoFormat(string.Format("{0}-ThreadID: 0x{1:X8}", GetType().ToString(), Thread.CurrentContext.ContextID));
            Action<object> action = null;
            // A snapshot is taken so that a concurrent unsubscribe cannot null the delegate
            // between the check and the invoke.
            Interlocked.Exchange(ref action, NotifyClientChanged);

            if (action != null)
            {
                // Handlers run synchronously on the caller's thread. If one throws, the remaining
                // handlers are skipped.
                action.Invoke(value);
            }
        }

        /// <summary>
        /// Trigger server commit.
        /// </summary>
        /// <param name="value">Value.</param>
        public void Commit(object value)
        {
            FireNotifyServerCommit(value);
        }

        /// <summary>
        /// Notify server commmit.
        /// </summary>
        /// <param name="value">Value.</param>
        protected void FireNotifyServerCommit(object value)
        {
            logger_.InfoFormat(string.Format("{0}-ThreadID: 0x{1:X8}", GetType().ToString(), Thread.CurrentContext.ContextID));
            Action<object> action = null;
            Interlocked.Exchange(ref action, NotifyServerCommit);

            if (action != null)
            {
                action.Invoke(value);
            }
        }

        /// <summary>
        /// Object.
        /// </summary>
        public virtual object Object { get; set; }

        #region IDisposable

        /// <summary>
        /// Dispose bridged object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this); // Only remove this object from finalization. 
        }

        /// <summary>
        /// Dispose of resources.
        /// </summary>
        /// <remarks>Both Non-static Sealed Method and Protected Virtual Method are acceptable ways to implement the Dispose Pattern
        /// in practice there is only one virtual or non-sealed type per .NET type hierarchy. Protected Virtual Methods should not be used 
        /// in non-virtual types, because derived types have to create hides or new functions.</remarks>
        /// <param name="disposing">DisposingFlag.</param>
        private void Dispose(bool disposing)
        {
            if (disposing) //only dispose managed resources when the disposing flag is raised.
            {
                // After disposal, any property access that takes this lock throws
                // ObjectDisposedException.
                lock_.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// One logger is shared by every subclass and is named after BridgedObject.
        /// </summary>
        private static ILog logger_ = log4net.LogManager.GetLogger(
                           System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    }
    /// <summary>
    /// Bridged object.
    /// </summary>
    public class BridgedObjectCached : BridgedObject
    {
        private object value_;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">Value.</param>
        public BridgedObjectCached(object value)
            : base(value) { }

        /// <summary>
        /// Object.
        /// </summary>
        public override object Object
        {
            get
            {
                // The lock is non-recursive, so a handler that reads Object again while the setter
                // holds the write lock would throw. Here, notification happens after release.
                lock_.EnterReadLock();
                object value = value_;
                lock_.ExitReadLock();

                return value;
            }
            set
            {
                lock_.EnterWriteLock();
                // The value is stored before notification, so handlers that read Object see the
                // new value.
                value_ = value;
                lock_.ExitWriteLock();

                // Every set notifies, even when the value has not changed.
                FireNotifyClientChanged(value);
            }
        }
    }

    /// <summary>
    /// Bridged object via delegate.
    /// </summary>
    public class BridgedObjectViaDelegate : BridgedObject
    {
        private Func<object> getValue_;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="getValue">Get value.</param>
        public BridgedObjectViaDelegate(Func<object> getValue)
        {
            this.getValue_ = getValue;
        }

        /// <summary>
        /// Object.
        /// </summary>
        public override object Object
        {
            get
            {
                lock_.EnterReadLock();
                object value;
                try
                {
                    // The getter runs on each read, under the read lock. A null getter gives null.
                    value = getValue_ == null ? null : getValue_();
                }
                finally
                {
                    lock_.ExitReadLock();
                }

                return value;
            }
            set
            {
                // Values here can only be read. SetValue on a key bound to this object throws.
                throw new NotSupportedException("Set not supported");
            }
        }
    }
}
