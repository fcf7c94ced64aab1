/*
 * A list that can be read from any thread, while every change is passed to the synchronization
 * context that was current when the instance was built. Reads take a private monitor lock and read
 * the inner List<T>. Writes wrap their arguments in a small args object and go through
 * MarshalToSyncContext, which blocks the caller until the matching SyncContext callback has run.
 * Each callback takes the same lock, checks reentrancy, changes the list, and then raises
 * PropertyChanged for "Count" and/or "Item[]" plus one CollectionChanged event, all while still
 * holding the lock. Two suspend flags drop notifications, and enumeration works on a snapshot
 * array.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.ComponentModel;
using TorvaZa.Logging;

namespace TorvaZa.Client.Services.Query.Common
{
    public class TSObservableCollection<T> : IObservableCollection<T>
    {
        /// <summary>
        /// Holds the number of CollectionChanged subscribers while an event is being raised, and 0
        /// otherwise. CheckReentrancy reads it to refuse changes made from inside a handler when
        /// more than one handler is listening.
        /// </summary>
        private int _collectionChangeNotificationCount;
        /// <summary>
        /// Monitor target shared by every read and every SyncContext callback. Because Monitor is
        /// reentrant, a handler running on the same thread during an event can still read or change
        /// the list.
        /// </summary>
        private readonly object _lockObj;
        private List<T> _collection;
        private NotifyCollectionChangedEventHandler _collectionChanged;
        private PropertyChangedEventHandler _propertyChanged;
        private const string PropertyStringCount = "Count";
        private const string PropertyStringIndexer = "Item[]";  // This is what .NET uses.
        /// <summary>
        /// Captured once when the field initializer runs, so the thread that constructs the
        /// collection decides where changes run. A null context makes changes run directly on the
        /// caller's thread.
        /// </summary>
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        /// <summary>
        /// Custom accessors keep the handler in the private _collectionChanged field, so
        /// OnCollectionChanged can read it and count its invocation list.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                NotifyCollectionChangedEventHandler handler2;
                NotifyCollectionChangedEventHandler handler = _collectionChanged;
                // Lock-free update. The value value is combined with the last seen delegate, and
                // the result is swapped in only if the field still holds that delegate. If another
                // thread changed it in between, CompareExchange returns the newer value and the
                // loop retries with it, so no subscription is lost.
                do
                {
                    handler2 = handler;
                    var handler3 = (NotifyCollectionChangedEventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange(ref _collectionChanged, handler3, handler2);
                }
                while ((object)handler != handler2);
            }

            remove
            {
                NotifyCollectionChangedEventHandler handler2;
                NotifyCollectionChangedEventHandler handler = _collectionChanged;
                // Same retry loop as add. Removing a handler that is not subscribed leaves the
                // delegate unchanged, so the swap succeeds and the loop ends after one pass.
                do
                {
                    handler2 = handler;
                    var handler3 = (NotifyCollectionChangedEventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange(ref _collectionChanged, handler3, handler2);
                }
                while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// Same lock-free pattern as CollectionChanged, stored in _propertyChanged for
        /// OnPropertyChanged to read.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler handler = this._propertyChanged;
                do
                {
                    handler2 = handler;
                    var handler3 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange(ref this._propertyChanged, handler3, handler2);
                }
                while ((object)handler != handler2);
            }

            remove
            {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler handler = this._propertyChanged;
                do
                {
                    handler2 = handler;
                    var handler3 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange(ref this._propertyChanged, handler3, handler2);
                }
                while ((object)handler != handler2);
            }
        }

        public TSObservableCollection()
            :
            this(null)
        {
        }


        /// <summary>
        /// Copies the given items into a new private list, so later changes to the source sequence
        /// are not seen here. A null argument gives an empty collection.
        /// </summary>
        public TSObservableCollection(IEnumerable<T> items)
        {
            this._lockObj = new object();
            if (items == null)
            {
                _collection = new List<T>();
            }
            else
            {
                _collection = new List<T>(items);
            }
        }


        #region Notification suspend related properities


        //Suspend add and remove notifications
        public bool SuspendAddRemoveNotifications
        {
            // When true, OnCollectionChanged returns before invoking anyone. Dropped events are
            // not queued or replayed, so nothing reports the changes made while the flag was set.
            get;
            set;
        }

        //Suspend property notifications
        public bool SuspendPropertyNotifications
        {
            // When true, the "Count" and "Item[]" PropertyChanged notifications are dropped the
            // same way, with nothing replayed later.
            get;
            set;
        }

        #endregion

        // IList<T> and IObservableCollection<T> methods and property implementations.
        // These operate on the underlying _collection object.  The collection changed events should
        // be raise from the calling code to this collection while other changes are performed in code.
        #region List related methods

        public int Count
        {
            get
            {
                // Reads only take the lock and never marshal, so they run on the calling thread.
                // They wait while a write callback holds the lock, including while that callback's
                // events are being raised.
                LockRequest lockRequest = new LockRequest();

                //try to obtain the lock
                try
                {
                    RequestLock(lockRequest);
                    return _collection.Count;
                }
                finally
                {
                    //release the lock if aquired
                    ReleaseLock(lockRequest);
                }

            }
        }

        public T this[int index]
        {
            get
            {
                LockRequest lockRequest = new LockRequest();

                //try to obtain the lock
                try
                {
                    RequestLock(lockRequest);
                    return _collection[index];
                }
                finally
                {
                    //release the lock if aquired
                    ReleaseLock(lockRequest);
                }

            }
            set
            {
                // The replacement runs in SyncContextIndexerSet, where an out-of-range index
                // throws before anything changes.
                MarshalToSyncContext(SyncContextIndexerSet, new SyncContextIndexItemArgs { _index = index, _item = value });


            }
        }

        public void Add(T item)
        {
            // Send, or the direct call, finishes before this returns, so the item is already in
            // the list when Add returns.
            MarshalToSyncContext(SyncContextAdd, new SyncContextIndexItemArgs { _item = item });

        }

        public void Clear()
        {
            // Clear raises a single Reset event rather than one Remove per item.
            MarshalToSyncContext(SyncContextClear, null);
        }

        //No change notification is used.
        public bool Contains(T item)
        {
            LockRequest lockRequest = new LockRequest();
            try
            {
                RequestLock(lockRequest);
                return _collection.Contains(item);
            }
            finally
            {
                ReleaseLock(lockRequest);
            }
        }

        public void CopyTo(T[] array, int index)
        {
            LockRequest lockRequest = new LockRequest();
            try
            {
                RequestLock(lockRequest);
                _collection.CopyTo(array, index);
            }
            finally
            {
                ReleaseLock(lockRequest);
            }
        }

        /// <summary>
        /// List&lt;T&gt;.Equals is the reference comparison inherited from object. This is
        /// therefore true only when both wrappers hold the same inner list instance, not when their
        /// contents match.
        /// </summary>
        public override bool Equals(object obj)
        {
            LockRequest lockRequest = new LockRequest();
            try
            {
                RequestLock(lockRequest);
                var other = obj as TSObservableCollection<T>;
                return other != null && _collection.Equals(other._collection);
            }
            finally
            {
                ReleaseLock(lockRequest);
            }
        }

        /// <summary>
        /// Likewise hashes the inner list's identity, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            LockRequest lockRequest = new LockRequest();
            try
            {
                RequestLock(lockRequest);
                return _collection.GetHashCode();
            }
            finally
            {
                ReleaseLock(lockRequest);
            }
        }

        /// <summary>
        /// Copies the list to an array under the lock and hands out that array's enumerator. The
        /// lock is released before enumeration begins, and later changes never disturb a running
        /// foreach, at the cost of one copy per enumeration.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            LockRequest lockRequest = new LockRequest();
            try
            {
                RequestLock(lockRequest);
                T[] copy = _collection.ToArray();
                //We need to explicitly get the Enumerator from the IEnumerable or a recursive loop occurs (By design of the compiler)
                IEnumerable<T> enumerable = copy;
                return enumerable.GetEnumerator();
            }
            finally
            {
                ReleaseLock(lockRequest);
            }
        }

       

        /// <summary>
        /// The non-generic path also enumerates a fresh snapshot array.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            LockRequest lockRequest = new LockRequest();
            try
            {
                RequestLock(lockRequest);
                T[] copy = _collection.ToArray();
                return copy.GetEnumerator();
            }
            finally
            {
                ReleaseLock(lockRequest);
            }
        }

        bool ICollection<T>.IsReadOnly
        {
            // This means that the underlying collection can be modified.
            // For example, calling List<string>.Add(item) directly, even
            // though the underlying member _collection is read only.
            get
            {
                return IsReadOnly;
            }
        }

        protected bool IsReadOnly
        {
            // This means that the underlying collection can be modified.
            // For example, calling List<string>.Add(item) directly, even
            // though the underlying member _collection is read only.
            get
            {
                return false;
            }
        }

        public int IndexOf(T item)
        {
            LockRequest lockRequest = new LockRequest();
            try
            {
                RequestLock(lockRequest);
                return _collection.IndexOf(item);
            }
            finally
            {
                ReleaseLock(lockRequest);
            }
        }

        public void Insert(int index, T item)
        {
            MarshalToSyncContext(SyncContextInsert, new SyncContextIndexItemArgs { _index = index, _item = item });

        }

        /// <summary>
        /// Equal indices return before any validation or marshaling, so even out-of-range equal
        /// indices do nothing and raise no event.
        /// </summary>
        public void Move(int oldIndex, int newIndex)
        {
            //Nothing to do
            if (oldIndex == newIndex)
                return;

            MarshalToSyncContext(SyncContextMove, new SyncContextMoveArgs { _oldIndex = oldIndex, _newIndex = newIndex});

        }


        /// <summary>
        /// The callback writes its outcome into args. Because MarshalToSyncContext returns only
        /// after the callback has finished, _result is already set when it is read here.
        /// </summary>
        public bool Remove(T item)
        {
            var args = new SyncContextRemoveArgs { _item = item };

            MarshalToSyncContext(SyncContextRemove, args);

            return args._result;
        }

        public void RemoveAt(int index)
        {
            // SyncContextRemoveAt uses only _index; it reads the item from the list itself.
            MarshalToSyncContext(SyncContextRemoveAt, new SyncContextRemoveArgs{_index = index});

        }

        /// <summary>
        /// List&lt;T&gt; does not override ToString, so this returns the inner list's type name,
        /// not its items.
        /// </summary>
        public override string ToString()
        {
            LockRequest lockRequest = new LockRequest();

            //try to obtain the lock
            try
            {
                RequestLock(lockRequest);
                return _collection.ToString();
            }
            finally
            {
                //release the lock if aquired
                ReleaseLock(lockRequest);
            }
        }

        #endregion

        /// <summary>
        /// The sequence is passed as is and enumerated inside the callback, on the context thread
        /// and under the lock.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            MarshalToSyncContext(SyncContextAddRange, new SyncContextAddRangeArgs { _items = items });


        }

        #region Callbacks use with synchronization context

        //callbacks that run in the synchronization context
        private void SyncContextIndexerSet(object passedArgs)
        {

            // Every write callback follows this pattern. RequestLock runs inside try so the
            // finally always runs, and ReleaseLock only exits the monitor when LockTaken shows the
            // enter succeeded.
            LockRequest lockRequest = new LockRequest();

            //try to obtain the lock
            try
            {
                RequestLock(lockRequest);
                // Refuses the change if it happens inside a CollectionChanged raise that has
                // several subscribers.
                CheckReentrancy();

                var args = (SyncContextIndexItemArgs)(passedArgs);
                // Reading the old item first supplies it to the Replace event, and a bad index
                // throws before the list is touched.
                var oldItem = _collection[args._index];

                _collection[args._index] = args._item;

                // No "Count" notification is raised, because a replacement leaves the size
                // unchanged.
                OnPropertyChanged(PropertyStringIndexer);
                OnCollectionChanged(NotifyCollectionChangedAction.Replace, oldItem, args._item, args._index);
            }
            finally
            {
                //release the lock if aquired
                ReleaseLock(lockRequest);
            }

        }


        private void SyncContextAdd(object passedArgs)
        {
            LockRequest lockRequest = new LockRequest();

            //try to obtain the lock
            try
            {
                RequestLock(lockRequest);
                CheckReentrancy();

                var args = (SyncContextIndexItemArgs)(passedArgs);
                // The new item lands at the old count. For example, with 3 items the Add event
                // reports index 3.
                int oldCount = _collection.Count;
                _collection.Add(args._item);

                OnPropertyChanged(PropertyStringCount);
                OnPropertyChanged(PropertyStringIndexer);
                OnCollectionChanged(NotifyCollectionChangedAction.Add, args._item, oldCount);

            }
            finally
            {
                //release the lock if aquired
                ReleaseLock(lockRequest);
            }

        }

        private void SyncContextClear(object passedArgs)
        {
            LockRequest lockRequest = new LockRequest();

            //try to obtain the lock
            try
            {
                RequestLock(lockRequest);
                CheckReentrancy();

                _collection.Clear();

                OnPropertyChanged(PropertyStringCount);
                OnPropertyChanged(PropertyStringIndexer);
                // A Reset event carries no items, so listeners have to re-read the whole list.
                OnCollectionReset();

            }
            finally
            {
                //release the lock if aquired
                ReleaseLock(lockRequest);
            }
        }

        private void SyncContextInsert(object passedArgs)
        {
            LockRequest lockRequest = new LockRequest();

            //try to obtain the lock
            try
            {
                RequestLock(lockRequest);
                CheckReentrancy();

                var args = (SyncContextIndexItemArgs)(passedArgs);

                // The index may equal Count, which appends. A larger or negative index throws from
                // List<T>.Insert before any event is raised.
                _collection.Insert(args._index, args._item);

                OnPropertyChanged(PropertyStringCount);
                OnPropertyChanged(PropertyStringIndexer);
                OnCollectionChanged(NotifyCollectionChangedAction.Add, args._item, args._index);
            }
            finally
            {
                //release the lock if aquired
                ReleaseLock(lockRequest);
            }

        }

        private void SyncContextMove(object passedArgs)
        {
            LockRequest lockRequest = new LockRequest();

            //try to obtain the lock
            try
            {
                RequestLock(lockRequest);
                CheckReentrancy();

                var args = (SyncContextMoveArgs)(passedArgs);
                // Both indices are checked against the count before removal, and newIndex is then
                // used as a position in the list after the item is taken out. For [a, b, c],
                // Move(0, 2) removes a to get [b, c], then inserts it at 2 to give [b, c, a]. This
                // is reported as a Move of a from 0 to 2.
                int count = _collection.Count;

                if (args._oldIndex < 0 || args._oldIndex >= count)
                {
                    string message = "Invalid oldIndex: " + args._oldIndex;
                    LogWrapper.DibGeneralLog.Debug("TSObservableCollection.Move " + message);
                    throw new ArgumentOutOfRangeException(message);
                }

                if (args._newIndex < 0 || args._newIndex >= count)
                {
                    string message = "Invalid newIndex: " + args._newIndex;
                    LogWrapper.DibGeneralLog.Debug("TSObservableCollection.Move " + message);
                    throw new ArgumentOutOfRangeException(message);
                }

                var item = _collection[args._oldIndex];

                _collection.RemoveAt(args._oldIndex);
                _collection.Insert(args._newIndex, item);

                // No "Count" notification is raised, since a move keeps the size.
                OnPropertyChanged(PropertyStringIndexer);
                OnCollectionChanged(NotifyCollectionChangedAction.Move, item, args._newIndex, args._oldIndex);
            }
            finally
            {
                //release the lock if aquired
                ReleaseLock(lockRequest);
            }

        }


        private void SyncContextRemove(object passedArgs)
        {
            LockRequest lockRequest = new LockRequest();

            //try to obtain the lock
            try
            {
                RequestLock(lockRequest);
                CheckReentrancy();

                var args = (SyncContextRemoveArgs)(passedArgs);
                // Uses the list's default equality, so only the first matching item is removed. A
                // missing item leaves _result false and raises no events.
                int index = _collection.IndexOf(args._item);

                if (index == -1)
                {
                    args._result = false;
                    return;
                }

                RemoveItem(args._item, index);
                args._result = true;
            }
            finally
            {
                //release the lock if aquired
                ReleaseLock(lockRequest);
            }
        }

        private void SyncContextRemoveAt(object passedArgs)
        {
            LockRequest lockRequest = new LockRequest();

            //try to obtain the lock
            try
            {
                RequestLock(lockRequest);
                CheckReentrancy();

                var args = (SyncContextRemoveArgs)(passedArgs);

                // Fetching the item first means a bad index throws before removal, and it gives
                // the Remove event its item.
                T item = _collection[args._index];

                RemoveItem(item, args._index);

            }
            finally
            {
                //release the lock if aquired
                ReleaseLock(lockRequest);
            }
        }

        /// <summary>
        /// Shared tail of Remove and RemoveAt. The caller must already hold the lock and have
        /// passed CheckReentrancy.
        /// </summary>
        private void RemoveItem(T item, int index)
        {
            _collection.RemoveAt(index);
            OnPropertyChanged(PropertyStringCount);
            OnPropertyChanged(PropertyStringIndexer);
            OnCollectionChanged(NotifyCollectionChangedAction.Remove, item, index);
        }

        private void SyncContextAddRange(object passedArgs)
        {
            LockRequest lockRequest = new LockRequest();

            //try to obtain the lock
            try
            {
                RequestLock(lockRequest);
                CheckReentrancy();
                // The whole batch is reported as one Add starting at the old count. For example, 3
                // existing items plus 2 added give one event carrying two items at index 3.
                int oldCount = _collection.Count;

                var args = (SyncContextAddRangeArgs)(passedArgs);

                // A null _items makes this List constructor throw ArgumentNullException before any
                // change. An empty sequence still raises both property notifications and an Add
                // event with an empty list.
                List<T> newItems = new List<T>(args._items);
                foreach (T item in newItems)
                    _collection.Add(item);

                OnPropertyChanged(PropertyStringCount);
                OnPropertyChanged(PropertyStringIndexer);
                // The sequence is enumerated once, so the event reports exactly the items added.
                OnCollectionChanged(NotifyCollectionChangedAction.Add, newItems, oldCount);

            }
            finally
            {
                //release the lock if aquired
                ReleaseLock(lockRequest);
            }

        }

        #endregion

        #region Private Change notification routines

        /// <summary>
        /// These overloads only pick the matching NotifyCollectionChangedEventArgs constructor for
        /// each kind of change.
        /// </summary>
        private void OnCollectionChanged(NotifyCollectionChangedAction action, object item, int index)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index));
        }


        private void OnCollectionChanged(NotifyCollectionChangedAction action, object item, int index, int oldIndex)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index, oldIndex));
        }

        /// <summary>
        /// The parameters arrive as old then new, but the Replace constructor takes the new item
        /// before the old one, hence the swapped order in the call.
        /// </summary>
        private void OnCollectionChanged(NotifyCollectionChangedAction action, object oldItem, object newItem, int index)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, newItem, oldItem, index));
        }


        private void OnCollectionChanged(NotifyCollectionChangedAction action, System.Collections.IList items, int index)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, items, index));
        }

        private void OnCollectionReset()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }



        /// <summary>
        /// Runs synchronously on the thread executing the write callback, while that callback still
        /// holds the lock.
        /// </summary>
        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {

            //May want to suspend as overall perf is a problem
            if (SuspendAddRemoveNotifications)
                return;


            // Copied to a local so that a handler removed on another thread during the raise
            // cannot turn the field null between the check and the call.
            NotifyCollectionChangedEventHandler collectionChangedHandler = this._collectionChanged;
            if (collectionChangedHandler == null)
                return;


            //We use this to get a count of subscribers.
            try
            {
                // The subscriber count is recorded for the length of the raise, so CheckReentrancy
                // can see it if a handler changes the collection. The finally resets it to 0 even
                // when a handler throws, and the handler's exception still propagates to the
                // caller.
                _collectionChangeNotificationCount = collectionChangedHandler.GetInvocationList().Length;
                collectionChangedHandler(this, e);


            }
            finally
            {
                _collectionChangeNotificationCount = 0;
            }

        }


        private void OnPropertyChanged(string propertyName)
        {

            //May want to suspend as overall perf is a problem
            if (SuspendPropertyNotifications)
                return;

            PropertyChangedEventHandler propertyChangedHandler = this._propertyChanged;
            if (propertyChangedHandler == null)
                return;

            // Every exception from a handler is logged. Only the sort error recognized by
            // isXceedSortError is swallowed; every other exception is rethrown unchanged.
            try
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                propertyChangedHandler(this, e);
            }
            catch (Exception err)
            {
                //Busy exception could be thrown if we are re-entrant which should 
                //not happen if we are doing things from the UI thread synchronously.
                LogWrapper.LogException(MethodBase.GetCurrentMethod().ToString(), err);
                if (!isXceedSortError(err))
                    throw;
            }

        }


        #endregion

        #region Private Helper routines

        /// <summary>
        /// Chooses where a write callback runs: directly when no context was captured, otherwise
        /// through Send, which blocks until the callback completes on the context. Either way, the
        /// caller continues only after the change and its events are done.
        /// </summary>
        private void MarshalToSyncContext(SendOrPostCallback callBack, object args)
        {


            //We are not using a synchronization context - run directly
            if (_synchronizationContext == null)
            {
                callBack(args);
                return;
            }

            //Note:could use post and not block the calling thread although it must
            //be run in the synchronization context prior to the next set
            _synchronizationContext.Send(callBack, args);
        }

        private void RequestLock(LockRequest request)
        {
            request.LockTaken = false;

            // Monitor.Enter with a ref flag sets LockTaken to true only once the lock is owned. If
            // entry fails, the flag stays false and ReleaseLock skips Exit.
            Monitor.Enter(this._lockObj, ref request.LockTaken);

        }

        private void ReleaseLock(LockRequest request)
        {
            if (!request.LockTaken)
                return;

            Monitor.Exit(this._lockObj);

        }

        /// <summary>
        /// Example: two handlers are subscribed, and while they are being invoked one of them calls
        /// Add. SyncContextAdd then sees a count of 2, and this throws InvalidOperationException
        /// before the list changes. With a single subscriber the count is 1 and the change is
        /// allowed.
        /// </summary>
        private void CheckReentrancy()
        {
            if (_collectionChangeNotificationCount > 1)
            {
                string message = string.Format(
                   "Attempt to modify collection with multiple collection listeners. Change Notification Count: {0}",
                   _collectionChangeNotificationCount);

                LogWrapper.DibGeneralLog.Debug("TSObservableCollection.CheckReentrancy " + message);

                throw new InvalidOperationException("ObservableCollectionReentrancyNotAllowed");
            }
        }

        //This is currently a catch for the default comparer when the summary column is added to the UI.
        //The exception comes from Xceed when the update is sorted; it is logged and swallowed.
        private bool isXceedSortError(Exception exceptionToEvaluate)
        {
            // Matches only the exact InvalidOperationException type, not its subclasses, and
            // requires both the source prefix and the message prefix, each compared
            // case-insensitively.
            if ((exceptionToEvaluate.GetType() == typeof (InvalidOperationException)) &&
                (exceptionToEvaluate.Source.StartsWith("Xceed.Wpf.DataGrid", StringComparison.InvariantCultureIgnoreCase)) &&
                (exceptionToEvaluate.Message.StartsWith("IComparer has failed to compare the values.", StringComparison.InvariantCultureIgnoreCase)))
            {
                string message = "Identified known exception thrown from Xceed Grid (IComparer has failed to compare the values.)";
                LogWrapper.DibGeneralLog.Debug("TSObservableCollection.isXceedSortError " + message);
                return true;
            }
            return false;
        }


        #endregion

        #region Private support classes

        /// <summary>
        /// These are argument bags passed as the object state of SendOrPostCallback.
        /// SyncContextRemoveArgs also carries the result back to Remove.
        /// </summary>
        private class SyncContextIndexItemArgs
        {
            public int _index;
            public T _item;
        }

        private class SyncContextMoveArgs
        {
            public int _oldIndex;
            public int _newIndex;
        }

        private class SyncContextRemoveArgs
        {
            public int _index;
            public T _item;
            public bool _result;
        }

        private class SyncContextAddRangeArgs
        {
            public IEnumerable<T> _items;
        }

        /// <summary>
        /// A class rather than a bool local, so RequestLock can record through a shared reference
        /// whether the lock was taken, for the matching ReleaseLock in finally.
        /// </summary>
        private class LockRequest
        {
            public bool LockTaken;
        }

        #endregion
    }


}
