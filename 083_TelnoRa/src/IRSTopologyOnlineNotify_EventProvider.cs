/*
 * Turns a COM connection point into managed subscriptions for five topology browse notifications:
 * browse started, cycled and ended, a device found, and nothing at an address. The first add asks
 * the container for the connection point and creates the sink list. Each later add advises another
 * sink helper that carries just one delegate and its cookie. A remove unadvises the first sink
 * holding an equal delegate, and if that was the only sink left the connection point is released
 * so the next add re-initialises. Every add and remove holds the instance lock, and Dispose or the
 * finalizer passes the remaining state to a shared cleanup routine.
 */
namespace TelnoRa
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    internal sealed partial class IRSTopologyOnlineNotify_EventProvider : TelnoRa.IRSTopologyOnlineNotify_Event, IDisposable
    {
        /// <summary>
        /// Kept from the constructor for the provider's lifetime, so Init can run again after a
        /// full teardown.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// One entry per successful add of any of the five events; null until Init runs and set
        /// back to null when the last entry goes.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Set by Init and cleared by the remove that takes out the last sink; every add tests it.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        public IRSTopologyOnlineNotify_EventProvider(Object container)
        {
            // A container that does not implement IConnectionPointContainer fails here with
            // InvalidCastException.
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)container);
        }
        private void Init()
        {
            IConnectionPoint rpcn = null;
            // These bytes build the IID passed to FindConnectionPoint to select the outgoing
            // interface this provider handles.
            Guid iid = new Guid(
                new byte[]
                    {
                        0x7c,0x00,0x9a,0xdc,0x7f,0xba,0xd0,0x11,0xad,0x5f,0x00,0xc0,0x4f,0xd9,0x15,0xb9
                    });
            // An error HRESULT surfaces as an exception before either field is assigned, leaving
            // the provider uninitialised for the next attempt.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref iid,out rpcn);
            this.m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)rpcn;
            // A new list each time Init runs, so sinks from before a teardown are never mixed in.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        public void add_BrowseStarted(IRSTopologyOnlineNotify_BrowseStartedEventHandler handler)
        {
            // All accessors lock the same instance, so two threads cannot both see a null
            // connection point and call Init twice.
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // One helper per handler: the source calls each advised sink, and this one reacts
                // only to BrowseStarted.
                IRSTopologyOnlineNotify_SinkHelper eventSinkHelper = new TelnoRa.IRSTopologyOnlineNotify_SinkHelper();
                int cookie = 0;
                // If Advise throws, the exception leaves before the sink joins the list, and
                // finally still releases the lock.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_BrowseStartedDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        public void remove_BrowseStarted(IRSTopologyOnlineNotify_BrowseStartedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // Snapshot of the size before removal; the test below compares it with 1 to
                    // see whether this is the last sink.
                    int _nSinkHelpers = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i< _nSinkHelpers;++i)
                    {
                        IRSTopologyOnlineNotify_SinkHelper eventSinkHelper = ((TelnoRa.IRSTopologyOnlineNotify_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Null slots belong to sinks added for other events and are skipped;
                        // Equals compares delegate target and method.
                        if (eventSinkHelper.m_BrowseStartedDelegate != null && eventSinkHelper.m_BrowseStartedDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise uses the cookie recorded by the add, after the sink is
                            // already out of the list.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // With three sinks the snapshot is 3 and the connection stays; with
                            // one it is 1, so the list is now empty and the connection point is
                            // released.
                            if (_nSinkHelpers <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // Both fields go null together, which sends the next add back
                                // through Init.
                                this.m_aEventSinkHelpers = null;
                            }
                            // Stops after one match, so entries shifted by RemoveAt are never read
                            // and duplicate registrations stay advised.
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Adds a BrowseCycled subscription through the same lazy Init and Advise steps.
        /// </summary>
        public void add_BrowseCycled(IRSTopologyOnlineNotify_BrowseCycledEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IRSTopologyOnlineNotify_SinkHelper eventSinkHelper = new TelnoRa.IRSTopologyOnlineNotify_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_BrowseCycledDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Looks only at BrowseCycled slots; a handler that is not found leaves everything as it
        /// was.
        /// </summary>
        public void remove_BrowseCycled(IRSTopologyOnlineNotify_BrowseCycledEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int _nSinkHelpers = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i< _nSinkHelpers;++i)
                    {
                        IRSTopologyOnlineNotify_SinkHelper eventSinkHelper = ((TelnoRa.IRSTopologyOnlineNotify_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        if (eventSinkHelper.m_BrowseCycledDelegate != null && eventSinkHelper.m_BrowseCycledDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (_nSinkHelpers <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// BrowseEnded subscription, with one new sink and cookie per call.
        /// </summary>
        public void add_BrowseEnded(IRSTopologyOnlineNotify_BrowseEndedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IRSTopologyOnlineNotify_SinkHelper eventSinkHelper = new TelnoRa.IRSTopologyOnlineNotify_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_BrowseEndedDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Connection release here still depends on the count of sinks of all kinds, not just
        /// BrowseEnded ones.
        /// </summary>
        public void remove_BrowseEnded(IRSTopologyOnlineNotify_BrowseEndedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int _nSinkHelpers = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i< _nSinkHelpers;++i)
                    {
                        IRSTopologyOnlineNotify_SinkHelper eventSinkHelper = ((TelnoRa.IRSTopologyOnlineNotify_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        if (eventSinkHelper.m_BrowseEndedDelegate != null && eventSinkHelper.m_BrowseEndedDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (_nSinkHelpers <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// The Found sink forwards key type, key bytes by reference, key size, path info and driver
        /// description to this handler.
        /// </summary>
        public void add_Found(IRSTopologyOnlineNotify_FoundEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IRSTopologyOnlineNotify_SinkHelper eventSinkHelper = new TelnoRa.IRSTopologyOnlineNotify_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_FoundDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes the first sink whose Found delegate equals the handler; other sinks with the
        /// same handler stay advised.
        /// </summary>
        public void remove_Found(IRSTopologyOnlineNotify_FoundEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int _nSinkHelpers = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i< _nSinkHelpers;++i)
                    {
                        IRSTopologyOnlineNotify_SinkHelper eventSinkHelper = ((TelnoRa.IRSTopologyOnlineNotify_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        if (eventSinkHelper.m_FoundDelegate != null && eventSinkHelper.m_FoundDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (_nSinkHelpers <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// NothingAtAddress subscription; its sink passes on the path info object it receives.
        /// </summary>
        public void add_NothingAtAddress(IRSTopologyOnlineNotify_NothingAtAddressEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IRSTopologyOnlineNotify_SinkHelper eventSinkHelper = new TelnoRa.IRSTopologyOnlineNotify_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_NothingAtAddressDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Same removal rules, applied to the NothingAtAddress slot.
        /// </summary>
        public void remove_NothingAtAddress(IRSTopologyOnlineNotify_NothingAtAddressEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int _nSinkHelpers = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i< _nSinkHelpers;++i)
                    {
                        IRSTopologyOnlineNotify_SinkHelper eventSinkHelper = ((TelnoRa.IRSTopologyOnlineNotify_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        if (eventSinkHelper.m_NothingAtAddressDelegate != null && eventSinkHelper.m_NothingAtAddressDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (_nSinkHelpers <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Cleanup first, then finalizer suppression, so the state is handed to cleanup only once
        /// from here.
        /// </summary>
        public void Dispose()
        {
            this.Cleanup();
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Finalizer for providers never disposed; it sends the same fields to Cleanup.
        /// </summary>
        ~IRSTopologyOnlineNotify_EventProvider() { this.Cleanup(); }
        private void Cleanup()
        {
            // Fields pass by reference so Release acts on this instance's own state; the lambda
            // recovers each sink's cookie from the untyped list.
            EventProviderCleanup.Release(this, ref this.m_ConnectionPoint, ref this.m_aEventSinkHelpers, sink => ((IRSTopologyOnlineNotify_SinkHelper)sink).m_dwCookie);
        }
    }
}
