/*
 * Bridges a COM connection point to managed handlers for the browse-started, browse-ended, found
 * and not-found notifications. The connection point is looked up lazily on the first add. Every
 * handler added gets its own sink helper, its own Advise call and its own cookie, all kept in one
 * shared list. Removing a handler unadvises its sink; once the last sink of any kind is gone, the
 * connection point is released and both fields reset, so a later add starts over through Init.
 * Adds and removes lock on the instance, and Dispose or the finalizer hands what remains to a
 * shared cleanup routine.
 */
namespace TelnoRa
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    internal sealed partial class IOnlineDeviceNotify_EventProvider : TelnoRa.IOnlineDeviceNotify_Event, IDisposable
    {
        /// <summary>
        /// Source object from the constructor; kept so Init can ask it for the connection point
        /// again after a full teardown.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Sink helpers currently advised, across all four event kinds; null before the first add
        /// and again after the last remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means no live connection, and the add methods test it to decide whether Init must
        /// run first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        public IOnlineDeviceNotify_EventProvider(Object container)
        {
            // The cast throws InvalidCastException at once if the object does not implement
            // IConnectionPointContainer, rather than failing at the first add.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }
        private void Init()
        {
            IConnectionPoint rpcn = null;
            // These bytes form the IID that FindConnectionPoint uses to pick the outgoing
            // interface.
            Guid iid = new Guid(
                new byte[]
                    {
                        0x84,0x4c,0xa6,0xee,0xd1,0x18,0xd1,0x11,0xad,0x81,0x00,0xc0,0x4f,0xd9,0x15,0xb9
                    });
            // An error HRESULT here surfaces as an exception before either field is set, so
            // m_ConnectionPoint stays null and the next add tries again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref iid,out rpcn);
            this.m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)rpcn;
            // The list is created together with the connection point, so the add methods can rely
            // on it once Init has run.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        public void add_BrowseStarted(IOnlineDeviceNotify_BrowseStartedEventHandler handler)
        {
            // Locking on the instance serialises every add and remove, so Init runs once and the
            // list and connection point change on one thread at a time.
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // Each handler gets a fresh sink with only this delegate set; the source calls
                // every advised sink, and this sink's other callbacks find null delegates and do
                // nothing.
                IOnlineDeviceNotify_SinkHelper eventSinkHelper = new TelnoRa.IOnlineDeviceNotify_SinkHelper();
                int cookie = 0;
                // Advise runs before the sink is stored: if it throws, the sink never joins the
                // list, and the finally block still releases the lock.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                // The cookie stays on the sink so the matching remove can hand it to Unadvise.
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_BrowseStartedDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        public void remove_BrowseStarted(IOnlineDeviceNotify_BrowseStartedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // A null list means nothing is advised, either never initialised or already torn
                // down, so removing does nothing.
                if (this.m_aEventSinkHelpers != null)
                {
                    // Taken before RemoveAt, so this count includes the sink about to be removed.
                    int _nSinkHelpers = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i< _nSinkHelpers;++i)
                    {
                        IOnlineDeviceNotify_SinkHelper eventSinkHelper = ((TelnoRa.IOnlineDeviceNotify_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Delegate equality means the same method on the same target; only the
                        // first match is removed, so a handler added twice needs two removes.
                        if (eventSinkHelper.m_BrowseStartedDelegate != null && eventSinkHelper.m_BrowseStartedDelegate.Equals(handler))
                        {
                            // RemoveAt shifts later entries down, which is why the loop breaks
                            // right after one removal.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Counts sinks of every kind: with Found and BrowseStarted handlers
                            // added, removing Found sees 2 and keeps the connection, then removing
                            // BrowseStarted sees 1 and releases it.
                            if (_nSinkHelpers <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // Nulling both fields sends the next add back through Init for a
                                // fresh connection point.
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
        public void add_BrowseEnded(IOnlineDeviceNotify_BrowseEndedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IOnlineDeviceNotify_SinkHelper eventSinkHelper = new TelnoRa.IOnlineDeviceNotify_SinkHelper();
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
        /// Matches only the BrowseEnded slot of each sink; the release of the last sink follows the
        /// same count rule.
        /// </summary>
        public void remove_BrowseEnded(IOnlineDeviceNotify_BrowseEndedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int _nSinkHelpers = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i< _nSinkHelpers;++i)
                    {
                        IOnlineDeviceNotify_SinkHelper eventSinkHelper = ((TelnoRa.IOnlineDeviceNotify_SinkHelper)(this.m_aEventSinkHelpers[i]));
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
        /// Same lazy Init and Advise steps; this sink will pass on the key type and key array the
        /// source reports.
        /// </summary>
        public void add_Found(IOnlineDeviceNotify_FoundEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IOnlineDeviceNotify_SinkHelper eventSinkHelper = new TelnoRa.IOnlineDeviceNotify_SinkHelper();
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
        /// Looks only at Found slots, while release still depends on the total count of sinks of
        /// all kinds.
        /// </summary>
        public void remove_Found(IOnlineDeviceNotify_FoundEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int _nSinkHelpers = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i< _nSinkHelpers;++i)
                    {
                        IOnlineDeviceNotify_SinkHelper eventSinkHelper = ((TelnoRa.IOnlineDeviceNotify_SinkHelper)(this.m_aEventSinkHelpers[i]));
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
        /// Each NotFound add costs one more Advise on the shared connection point.
        /// </summary>
        public void add_NotFound(IOnlineDeviceNotify_NotFoundEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IOnlineDeviceNotify_SinkHelper eventSinkHelper = new TelnoRa.IOnlineDeviceNotify_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_NotFoundDelegate = handler;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// If no sink holds this handler in its NotFound slot, the loop ends without any change.
        /// </summary>
        public void remove_NotFound(IOnlineDeviceNotify_NotFoundEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int _nSinkHelpers = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i< _nSinkHelpers;++i)
                    {
                        IOnlineDeviceNotify_SinkHelper eventSinkHelper = ((TelnoRa.IOnlineDeviceNotify_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        if (eventSinkHelper.m_NotFoundDelegate != null && eventSinkHelper.m_NotFoundDelegate.Equals(handler))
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
        /// Cleanup runs first, then finalization is suppressed so Cleanup is not run again from the
        /// finalizer.
        /// </summary>
        public void Dispose()
        {
            this.Cleanup();
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Covers providers that are never disposed, passing whatever connection point and sinks
        /// remain to Cleanup.
        /// </summary>
        ~IOnlineDeviceNotify_EventProvider() { this.Cleanup(); }
        private void Cleanup()
        {
            // The fields go by reference, so any change Release makes lands on this instance; the
            // lambda reads a sink's cookie because the ArrayList holds plain objects.
            EventProviderCleanup.Release(this, ref this.m_ConnectionPoint, ref this.m_aEventSinkHelpers, sink => ((IOnlineDeviceNotify_SinkHelper)sink).m_dwCookie);
        }
    }
}
