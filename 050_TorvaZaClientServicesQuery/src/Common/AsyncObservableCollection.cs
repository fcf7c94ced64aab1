using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Reflection;
using System.Threading;
using System.Collections.ObjectModel;
using TorvaZa.Logging;

namespace TorvaZa.Client.Services.Query.Common
{
    /// <summary>
    /// Raises CollectionChanged and PropertyChanged on the creating thread's synchronization
    /// context, with optional suspension of each kind of notice.
    /// </summary>
    public class AsyncObservableCollection<T> : ObservableCollection<T>
    {
        #region -- Public Properties and Manual Event Suspension --

        /// <summary>
        /// While true, CollectionChanged notices are dropped, not queued; listeners must be
        /// refreshed some other way after resuming.
        /// </summary>
        public bool ShouldSuspendAddRemoveNotifications { get; set; }
        public bool ShouldSuspendPropertyNotifications { get; set; }

        #endregion

        /// <summary>
        /// Captured at construction, so notices go to the creating thread; built on a thread with
        /// no context this is null and notices raised from other threads are dropped.
        /// </summary>
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        public AsyncObservableCollection()
        {
            ShouldSuspendAddRemoveNotifications = false;
            ShouldSuspendPropertyNotifications = false;
        }
        public AsyncObservableCollection(IEnumerable<T> list)
            : base(list)
        {
            ShouldSuspendAddRemoveNotifications = false;
            ShouldSuspendPropertyNotifications = false;
        }

        public void AddRange(IEnumerable<T> items)
        {
            // Throws if a CollectionChanged handler is still running, so the collection is not
            // changed from inside its own notice.
            CheckReentrancy();
            bool shouldSuspendAddRemoveNotificationsOld = ShouldSuspendAddRemoveNotifications;
            bool shouldSuspendPropertyNotificationsOld = ShouldSuspendPropertyNotifications; ;
            ShouldSuspendAddRemoveNotifications = true;
            ShouldSuspendPropertyNotifications = true;

            int startingIndex = this.Count;

            List<T> itemsAdded = new List<T>(items);
            foreach (T item in itemsAdded)
            {
                Items.Add(item);
            }

            // Suspension is lifted before raising the batch notices, since the overrides return
            // early while either flag is true; the caller's flags are restored only afterwards.
            ShouldSuspendAddRemoveNotifications = false;
            ShouldSuspendPropertyNotifications = false;
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            // items was enumerated once into itemsAdded above, so the added items match exactly.

            // One Reset notice replaces one notice per item; listeners that only accept
            // single-item changes still accept this notice.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

            ShouldSuspendAddRemoveNotifications = shouldSuspendAddRemoveNotificationsOld;
            ShouldSuspendPropertyNotifications = shouldSuspendPropertyNotificationsOld; ;

        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (ShouldSuspendAddRemoveNotifications)
                return;

            // Posting is asynchronous: the notice reaches listeners after the change returns, and
            // later changes may already have happened.
            if (SynchronizationContext.Current == _synchronizationContext)
            {
                // Execute the CollectionChanged event on the current thread

                RaiseCollectionChanged(e);
            }
            else
            {
                // Post the CollectionChanged event on the creator thread

                if (_synchronizationContext != null)
                {
                    _synchronizationContext.Post(RaiseCollectionChanged, e);
                }
            }
        }

        private void RaiseCollectionChanged(object param)
        {
            // Checked again when the posted call runs, so suspension set after posting still drops
            // the notice.
            if (ShouldSuspendAddRemoveNotifications)
                return;
            try
            {
                base.OnCollectionChanged((NotifyCollectionChangedEventArgs)param);
            }
            catch (Exception ex)
            {
                LogWrapper.LogException(MethodBase.GetCurrentMethod().ToString(), ex);

                //This particular error is only observed in certain situations with limited available data.
                //It appears when a collection ajust an internal sort, the internal representation of that could be confused at the same time as
                //and event is fired off for accessing the collection to sort it.
                //With the error getting thrown so low in a framework method (not user methods), there is nothing like we can do with it.
                //We are catching this and eating it after logging if it is observed. Hopefully this exception type with a specific source and specific message will only be the error scenario we are aware of.
                //Also hopefully eating this exception is acceptable since this error itself is the access exception and the collection fires its event again when sorted.
                if (!isXceedSortError(ex))
                {
                    // Any exception other than the recognised sort error is rethrown after
                    // logging, keeping its stack trace.
                    throw;
                }
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (ShouldSuspendPropertyNotifications)
            {
                return;
            }
            if (SynchronizationContext.Current == _synchronizationContext)
            {
                // Execute the PropertyChanged event on the current thread
                RaisePropertyChanged(e);
            }
            else
            {
                // Post the PropertyChanged event on the creator thread
                if (_synchronizationContext != null)
                {
                    _synchronizationContext.Post(RaisePropertyChanged, e);
                }
            }
        }

        private void RaisePropertyChanged(object param)
        {
            // Checked again when the posted call runs, so suspension set after posting still drops
            // the notice.
            if (ShouldSuspendPropertyNotifications)
                return;
            try
            {
                base.OnPropertyChanged((PropertyChangedEventArgs)param);
            }
            catch (Exception ex)
            {
                LogWrapper.LogException(MethodBase.GetCurrentMethod().ToString(), ex);

                //This particular error is only observed in certain situations with limited available data.
                //It appears when a collection ajust an internal sort, the internal representation of that could be confused at the same time as
                //and event is fired off for accessing the collection to sort it.
                //With the error getting thrown so low in a framework method (not user methods), there is nothing like we can do with it.
                //We are catching this and eating it after logging if it is observed. Hopefully this exception type with a specific source and specific message will only be the error scenario we are aware of.
                //Also hopefully eating this exception is acceptable since this error itself is the access exception and the collection fires its event again when sorted.
                if (!isXceedSortError(ex))
                {
                    throw;
                }
            }
        }

        //This particular error is only observed in certain situations with limited available data.
        //It appears when a collection ajust an internal sort, the internal representation of that could be confused at the same time as
        //and event is fired off for accessing the collection to sort it.
        //With the error getting thrown so low in a framework method (not user methods), there is nothing like we can do with it.
        //Hopefully this exception type with a specific source and specific message will only be the error scenario we are aware of.
        private bool isXceedSortError(Exception exceptionToEvaluate)
        {
            // An exact type match, so exceptions derived from InvalidOperationException are not
            // treated as the sort error.
            if (exceptionToEvaluate.GetType() == typeof(InvalidOperationException))
            {
                // Source and Message are compared by prefix, ignoring case; all three checks must
                // pass to swallow the exception.
                if (exceptionToEvaluate.Source.StartsWith("Xceed.Wpf.DataGrid", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (exceptionToEvaluate.Message.StartsWith("IComparer has failed to compare the values.", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
