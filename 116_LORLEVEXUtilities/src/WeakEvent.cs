using System.Collections.Generic;
using System;
using System.Runtime.ConstrainedExecution;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// WeakEvent<T> class
    /// This is the basis for all weak events.  It differs from WeakMulticastDelegate
    /// in a couple of aspects.  First, if there is not a null delegate OR a null listener,
    /// it will call the delegate with (sender, e).  Second, it has a Close() method to prevent
    /// the event from being accidentally called after the parent class or other non-GC owner
    /// no longer wishes to receive the event.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [DebuggerStepThrough]
    public sealed class WeakEvent<T>
    {
        [DebuggerStepThrough]
        class DelegateInfo
        {
            /// <summary>
            /// Weak so the listener can be collected while subscribed; null for a static handler,
            /// which is why StaticTarget is kept separately.
            /// </summary>
            public WeakReference WeakListener;
            public bool StaticTarget;
            /// <summary>
            /// Weak on purpose; only the resurrecting reference set in Add keeps the DelegateInfo2
            /// reachable past its finalizer.
            /// </summary>
            public WeakReference WeakDelInfo;
            public WeakEvent<T> Owner;

            public object GetListener()
            {
                try
                {
                    return WeakListener.Target;
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
            public bool GetListenerIsAlive()
            {
                try
                {
                    return WeakListener.IsAlive;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }
            public override bool Equals(object obj)
            {
                return this.RefEquals(obj);
            }
            /// <summary>
            /// A constant hash with reference equality makes lookups by instance correct, if
            /// linear.
            /// </summary>
            public override int GetHashCode() { return 1; }
        }

        [DebuggerStepThrough]
        class DelegateInfo2 : CriticalFinalizerObject
        {
            public EventHandler<T> DelegateToListener;
            public DelegateInfo Owner;

            ~DelegateInfo2()
            {
                // During shutdown other objects may already be finalized, so no cleanup is
                // attempted.
                if (Environment.HasShutdownStarted)
                {
                    // We don't need to do any cleanup here when the process is shutting down
                    // because we're already going to be deallocating all of the memory anyway
                    return;
                }
                if (Owner == null)
                {
                    return;
                }
                lock (Owner.Owner.m_delegateInfoList)
                {
                    // If the owning event is itself being collected, all entries are dropped at
                    // once instead of one removal per finalizer.
                    if (!Owner.Owner.GetSelfIsAlive())
                    {
                        // If the WeakEvent is about to be deallocated, just deallocate
                        // the DelegateInfo objects instead of removing them from the
                        // list one by one.  This prevents an O(N^2) loop when the
                        // WeakEvent is being deallocated.
                        Owner.Owner.Clear();
                        return;
                    }
                    if (Owner.StaticTarget || Owner.GetListenerIsAlive())
                    {
                        // Listener still alive, so it must be checked again at the next
                        // collection.
                        GC.ReRegisterForFinalize(this);
                    }
                    else
                    {
                        // This is expensive, O(N), but not a huge deal, because it
                        // only runs a limited number of times during the lifetime of
                        // the program.
                        lock (Owner.Owner.m_delegateInfoList)
                        {
                            Owner.Owner.m_delegateInfoList.Remove(Owner);
                        }
                    }
                }
            }
        }

        #region Constructor/Destructor/Fields

        public WeakEvent()
        {
            // Tracked weakly so a finalizer can tell whether this event itself is dying.
            m_selfReference = new WeakReference(this);
        }

        WeakReference m_selfReference;
        List<DelegateInfo> m_delegateInfoList = new List<DelegateInfo>();

        bool GetSelfIsAlive()
        {
            try
            {
                return m_selfReference.IsAlive;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        #endregion


        /// <summary>
        /// Invoke:
        ///  This method iterates over all registered delegates and calls them.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Invoke(object sender, T e)
        {
            int i;
            DelegateInfo2 delInfo;
            List<DelegateInfo> delInfoList;
            lock (m_delegateInfoList)
            {
                // Listeners run on a copy outside the lock, so a handler may Add or Remove on this
                // event without deadlock or list changes mid-loop.
                delInfoList = new List<DelegateInfo>(m_delegateInfoList);
            }
            // Walked from the end, so listeners run in reverse order of subscription.
            for (i = delInfoList.Count - 1; i >= 0; i--)
            {
                // If the delegate hasn't been finalized yet (this is only the 2nd layer finalizer)
                // but the listener has been deleted, clean up the delegate since we are going to be assigning
                // to it's method and we don't want to resurrect the delegate
                if (delInfoList[i].GetListener() == null
                    && !delInfoList[i].StaticTarget)
                {
                    // Dead listeners are pruned lazily here, besides by the finalizer path.
                    Remove(delInfoList[i]);
                    continue;
                }

                delInfo = delInfoList[i].WeakDelInfo.Target as DelegateInfo2;

                if (delInfo == null)
                {
                    if (Logger.Instance.IsErrorEnabled)
                    {
                        Logger.Instance.Error("Listener exists, but Delegate is gone");
                    }
                    Remove(delInfoList[i]);
                    continue;
                }

                // The delegate is called while holding a strong reference, so its target stays
                // alive for the call.
                delInfo.DelegateToListener(sender, e);
            }

            return;
        }

        private void Remove(DelegateInfo delInfo)
        {
            lock (m_delegateInfoList)
            {
                int i = m_delegateInfoList.IndexOf(delInfo);
                // A missing entry gives index -1, which Remove_Unlocked ignores.
                Remove_Unlocked(i);
            }
        }

        private void Remove_Unlocked(int index)
        {
            if (index < 0)
            {
                return;
            }
            DelegateInfo2 delInfo = m_delegateInfoList[index].WeakDelInfo.Target as DelegateInfo2;
            if (delInfo != null)
            {
                // Once removed, its finalizer must not run and touch the list again.
                GC.SuppressFinalize(delInfo);
            }
            m_delegateInfoList.RemoveAt(index);
        }

        private void Clear()
        {
            lock (m_delegateInfoList)
            {
                foreach (DelegateInfo del in m_delegateInfoList)
                {
                    DelegateInfo2 delInfo = del.WeakDelInfo.Target as DelegateInfo2;
                    if (delInfo != null)
                    {
                        GC.SuppressFinalize(delInfo);
                    }
                }
                m_delegateInfoList.Clear();
            }
        }

        /// <summary>
        /// DelegateCount
        /// This property returns the current number of listeners registered
        /// on the current event.   This is useful only for ASSERTS or
        /// debugging, when trying to track down leaks.   This value
        /// should trend upwards and then down, there shouldn't be 10,000
        /// registered listeners after the first 100 events have been fired.
        /// </summary>
        public int DelegateCount
        {
            get
            {
                int count;
                lock (m_delegateInfoList)
                {
                    count = m_delegateInfoList.Count;
                }
                return count;
            }
        }

        /// <summary>
        /// GetFinalTarget:
        ///  This method is needed because sometimes, a static listener
        ///  is wrapped by delegate wrapper objects.   By unwrapping the
        ///  wrappers, we can get the REAL target of the delegate,
        ///  so that we can compare the target of the weak delegate
        ///  with the event handler we are trying to attach.
        ///  
        ///  This is important to prevent people from double-adding... which
        ///  can actually CAUSE a leak in a weak event.
        ///  
        ///  For Instance:
        ///  
        ///  object foo = new object();
        ///  object foo2 = foo;
        ///  hookDelegate(foo2.Equals());	// This delegate is actually
        ///                              // DelegateWrapper->DelegateWrapper->Object.Equals
        ///                              // not just Object.Equals
        ///  hookDelegate(foo.Equals()); //This delegate is DelegateWrapper->Object.Equals
        ///  
        ///  assert.IsTrue(weakEvent.DelegateCount == 1);
        /// </summary>
        /// <param name="del">The delegate you want to unwrap to the real target.</param>
        /// <returns>the real target</returns>
        private object GetFinalTarget(Delegate del)
        {
            /// Get the target object of the delegate.
            /// If the target happens to be a delegate, keep going
            object ret = del.Target;
            // Unwraps delegates whose target is another delegate, so the same listener compares
            // equal however it was wrapped.
            while (ret is Delegate)
            {
                ret = ((Delegate)(ret)).Target;
            }
            return ret;
        }

        /// <summary>
        /// Add:
        ///  This adds an event delegate to the weak multicast event.
        /// </summary>
        /// <param name="handler"></param>
        public void Add(EventHandler<T> handler)
        {
            if (handler == null)
            {
                return;
            }

            lock (m_delegateInfoList)
            {
                DelegateInfo delInfo;
                DelegateInfo2 delInfo2;

                // This fetches a list of all delegates attached to this event
                // (even though this method is taking only a single delegate)
                // to keep to polite event handling semantics.
                Delegate[] delList = handler.GetInvocationList();
                if (delList == null || delList.Length == 0)
                {
                    return;
                }

                foreach (Delegate del in delList)
                {
                    // Allocating these WeakReferences doesn't take a huge amount
                    // of additional memory, and it allows us to get to the delegate
                    // target and method without keeping the delegate alive.
                    delInfo = new DelegateInfo();
                    object finalTarget = GetFinalTarget(del);
                    // A null final target means a static method, which is never treated as dead.
                    delInfo.StaticTarget = (finalTarget == null);

                    // A weak reference here helps ensure that the delegate which
                    // is stored doesn't keep the listener alive if the listener
                    // has died.
                    delInfo.WeakListener = new WeakReference(finalTarget, false);
                    delInfo.Owner = this;

                    delInfo2 = new DelegateInfo2();
                    // Entries that are not EventHandler<T> get a null delegate here, which Invoke
                    // would then call.
                    delInfo2.DelegateToListener = del as EventHandler<T>;
                    delInfo2.Owner = delInfo;
                    /// This allows the second-level finalizer to see if the delegate is still
                    /// referenced and if not, rebuild us.   This ALSO means that
                    /// the weak event cannot be collected until all of its listeners
                    /// are collected, which is silly.
                    delInfo.WeakDelInfo = new WeakReference(delInfo2, true);

                    // Duplicates are not detected here; adding the same handler twice makes it
                    // fire twice.
                    m_delegateInfoList.Add(delInfo);
                }
            }
        }

        public void Remove(EventHandler<T> handler)
        {
            if (handler == null)
            {
                return;
            }

            lock (m_delegateInfoList)
            {
                Delegate[] delList = handler.GetInvocationList();
                if (delList == null || delList.Length == 0)
                {
                    return;
                }

                foreach (Delegate del in delList)
                {
                    object inputTarget = GetFinalTarget(del);
                    // Matches by method and by reference equality of the unwrapped target; only
                    // the first match per delegate is removed.
                    int i = m_delegateInfoList.FindIndex(di =>
                    {
                        object wdTarget = di.GetListener();
                        if (!di.StaticTarget && wdTarget == null)
                        {
                            return false;
                        }

                        DelegateInfo2 delInfo = di.WeakDelInfo.Target as DelegateInfo2;
                        if (delInfo == null)
                        {
                            // Delegate is gone, don't bother checking it, it'll get finalized eventually
                            return false;
                        }

                        if (delInfo.DelegateToListener.Method.Equals(del.Method)
                            && GetFinalTarget(delInfo.DelegateToListener).RefEquals(inputTarget))
                        {
                            return true;
                        }

                        return false;
                    });
                    Remove_Unlocked(i);
                }
            }
        }

        public void Close()
        {
            // Drops all listeners; handlers added afterwards are accepted and fire again.
            Clear();
        }
    }
}
