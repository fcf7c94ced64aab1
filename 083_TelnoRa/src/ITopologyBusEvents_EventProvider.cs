/*
 * Exposes a COM topology-bus connection point as nine .NET events. The first subscription to any
 * event finds the connection point through the container given to the constructor. Every
 * subscription then gets its own ITopologyBusEvents_SinkHelper, which is advised separately, keeps
 * its cookie, carries only that one handler and is kept in a shared list. Unsubscribing finds the
 * first sink holding an equal handler for the same event and unadvises it; when that was the last
 * sink, the connection point is released so a later subscription starts over. Add and remove lock
 * on the provider, and Dispose or the finalizer hand the connection point and list to
 * EventProviderCleanup.Release.
 */
namespace TelnoRa
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    internal sealed partial class ITopologyBusEvents_EventProvider : ITopologyBusEvents_Event, IDisposable
    {
        /// <summary>
        /// Cast from the constructor argument; only Init reads it, to look up the connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink per live subscription in the order they were added; it is null before the
        /// first add and after the last remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null before the first subscription and again after the last one is removed; each add
        /// checks this null to decide whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Runs from an add when no connection point is held. It asks the container for the
        /// connection point of the event interface named by riid, then starts an empty sink list.
        /// If FindConnectionPoint throws, m_ConnectionPoint stays null and the next add tries
        /// again.
        /// </summary>
        private void Init()
        {
            // The event interface's id, built from its 16 raw bytes.
            Guid riid = new Guid(new byte[] 
            { 0x80, 0xbf, 0xf2, 0xaf, 0x86, 0x8d, 0xd0, 0x11, 0xb7, 0x7f, 0xf8, 0x72, 0x5, 0xc1, 0, 0 });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out this.m_ConnectionPoint);
            // Replaces any earlier list; remove nulls this list together with the connection
            // point, so no live sinks are lost here.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public event ITopologyBusEvents_OnPortConnectEventHandler OnPortConnect
        {
            add
            {
                // The lock serialises concurrent add and remove on one provider, so the lazy Init,
                // the Advise and the list update happen as one step.
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    // A new sink for every add, even for the same handler: adding it twice gives
                    // two sinks and two cookies, and the COM source calls both.
                    ITopologyBusEvents_SinkHelper item = new ITopologyBusEvents_SinkHelper();
                    // Advise runs before the delegate is stored, so a callback that arrives in
                    // between reaches a sink whose field is still null, and the sink's null check
                    // drops it.
                    this.m_ConnectionPoint.Advise(item, out item.m_dwCookie);
                    item.m_OnPortConnectDelegate = value;
                    // The sink is listed only after Advise returns, so every listed sink has a
                    // cookie that remove can unadvise.
                    this.m_aEventSinkHelpers.Add(item);
                }
            }
            remove
            {
                lock (this)
                {
                    // Null when nothing is subscribed. Removing then does nothing, and removing a
                    // handler that was never added also leaves everything as it was.
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // The count is taken before RemoveAt, so it includes the sink that is
                        // about to go.
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            ITopologyBusEvents_SinkHelper helper = (ITopologyBusEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // Each sink carries one event's handler, so sinks with a null field
                            // here are skipped. Delegate Equals matches the same target and
                            // method, so a handler newly built from the same method still matches.
                            if ((helper.m_OnPortConnectDelegate != null) && helper.m_OnPortConnectDelegate.Equals(value))
                            {
                                // Only the first match is removed, so a handler added twice needs
                                // two removes.
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                // The cookie saved by the matching add tells the connection point
                                // which sink to drop.
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: with one OnPortConnect sink and one OnBrowseEnded sink
                                // listed, count is 2 and the connection point stays. Removing the
                                // other sink later gives count 1, so the connection point is
                                // released and both fields go back to null, which the next add
                                // reads as needing Init.
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Leaving at once matters because after RemoveAt the index and the
                                // saved count no longer match the shortened list.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same add and remove scheme as OnPortConnect. The release check counts sinks of
        /// all nine events, so the connection point stays while any event still has a subscriber.
        /// </summary>
        public event ITopologyBusEvents_OnPortDisconnectEventHandler OnPortDisconnect
        {
            add
            {
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    ITopologyBusEvents_SinkHelper item = new ITopologyBusEvents_SinkHelper();
                    // The sink receives all nine callbacks, but only m_OnPortDisconnectDelegate is
                    // set on it, so its null checks ignore the other eight.
                    this.m_ConnectionPoint.Advise(item, out item.m_dwCookie);
                    item.m_OnPortDisconnectDelegate = value;
                    this.m_aEventSinkHelpers.Add(item);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            ITopologyBusEvents_SinkHelper helper = (ITopologyBusEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // A sink listed for another event has a null field here, so it is
                            // skipped without calling Equals.
                            if ((helper.m_OnPortDisconnectDelegate != null) && helper.m_OnPortDisconnectDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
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
            }
        }

        /// <summary>
        /// Follows the same scheme; it hands each handler a port's old and new address through the
        /// sink.
        /// </summary>
        public event ITopologyBusEvents_OnPortChangeAddressEventHandler OnPortChangeAddress
        {
            add
            {
                lock (this)
                {
                    // Also reached after the last handler of any event was removed, because remove
                    // nulls the connection point; Init then looks it up again from the container
                    // that is still held.
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    // Every event uses the same sink type, and only the field set after Advise
                    // decides which handler a sink carries.
                    ITopologyBusEvents_SinkHelper item = new ITopologyBusEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(item, out item.m_dwCookie);
                    item.m_OnPortChangeAddressDelegate = value;
                    this.m_aEventSinkHelpers.Add(item);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            ITopologyBusEvents_SinkHelper helper = (ITopologyBusEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            if ((helper.m_OnPortChangeAddressDelegate != null) && helper.m_OnPortChangeAddressDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // Drops this wrapper's hold on the connection point, while
                                    // m_ConnectionPointContainer stays held for a later Init.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        public event ITopologyBusEvents_OnPortChangeStateEventHandler OnPortChangeState
        {
            add
            {
                // This is the same lock the other eight events use, so subscriptions to different
                // events are serialised against each other too.
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    ITopologyBusEvents_SinkHelper item = new ITopologyBusEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(item, out item.m_dwCookie);
                    item.m_OnPortChangeStateDelegate = value;
                    // The list grows by one on each add; remove searches it in this same order.
                    this.m_aEventSinkHelpers.Add(item);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            ITopologyBusEvents_SinkHelper helper = (ITopologyBusEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // When two equal handlers were added, this matches the one added
                            // earlier first.
                            if ((helper.m_OnPortChangeStateDelegate != null) && helper.m_OnPortChangeStateDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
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
            }
        }

        /// <summary>
        /// Browse events follow the same scheme; a handler here gets the bus whose browse has
        /// begun.
        /// </summary>
        public event ITopologyBusEvents_OnBrowseStartedEventHandler OnBrowseStarted
        {
            add
            {
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    ITopologyBusEvents_SinkHelper item = new ITopologyBusEvents_SinkHelper();
                    // If Advise throws, the new item is discarded; a connection point that Init
                    // found during this call stays set, with an empty list.
                    this.m_ConnectionPoint.Advise(item, out item.m_dwCookie);
                    item.m_OnBrowseStartedDelegate = value;
                    this.m_aEventSinkHelpers.Add(item);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            ITopologyBusEvents_SinkHelper helper = (ITopologyBusEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            if ((helper.m_OnBrowseStartedDelegate != null) && helper.m_OnBrowseStartedDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // Nulling the list as well makes later removes stop at the
                                    // null check until an add runs Init again.
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme; each of its sinks forwards only the browse-cycled callback.
        /// </summary>
        public event ITopologyBusEvents_OnBrowseCycledEventHandler OnBrowseCycled
        {
            add
            {
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    ITopologyBusEvents_SinkHelper item = new ITopologyBusEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(item, out item.m_dwCookie);
                    item.m_OnBrowseCycledDelegate = value;
                    this.m_aEventSinkHelpers.Add(item);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // Taken inside the lock, so the count cannot change from another thread
                        // between here and the release check.
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            ITopologyBusEvents_SinkHelper helper = (ITopologyBusEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            if ((helper.m_OnBrowseCycledDelegate != null) && helper.m_OnBrowseCycledDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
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
            }
        }

        /// <summary>
        /// Same scheme; its handlers get the bus whose browse has finished.
        /// </summary>
        public event ITopologyBusEvents_OnBrowseEndedEventHandler OnBrowseEnded
        {
            add
            {
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    ITopologyBusEvents_SinkHelper item = new ITopologyBusEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(item, out item.m_dwCookie);
                    item.m_OnBrowseEndedDelegate = value;
                    this.m_aEventSinkHelpers.Add(item);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            ITopologyBusEvents_SinkHelper helper = (ITopologyBusEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            if ((helper.m_OnBrowseEndedDelegate != null) && helper.m_OnBrowseEndedDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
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
            }
        }

        /// <summary>
        /// Same scheme; the sink passes the found address through to the handler as an object,
        /// unchanged.
        /// </summary>
        public event ITopologyBusEvents_OnBrowseAddressFoundEventHandler OnBrowseAddressFound
        {
            add
            {
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    ITopologyBusEvents_SinkHelper item = new ITopologyBusEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(item, out item.m_dwCookie);
                    // Only this field is set, so the sink forwards address-found callbacks and
                    // ignores the rest.
                    item.m_OnBrowseAddressFoundDelegate = value;
                    this.m_aEventSinkHelpers.Add(item);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            ITopologyBusEvents_SinkHelper helper = (ITopologyBusEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            if ((helper.m_OnBrowseAddressFoundDelegate != null) && helper.m_OnBrowseAddressFoundDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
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
            }
        }

        /// <summary>
        /// The last of the nine events; like the others it keeps its own sink per handler in the
        /// shared list.
        /// </summary>
        public event ITopologyBusEvents_OnBrowseAddressNotFoundEventHandler OnBrowseAddressNotFound
        {
            add
            {
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    ITopologyBusEvents_SinkHelper item = new ITopologyBusEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(item, out item.m_dwCookie);
                    item.m_OnBrowseAddressNotFoundDelegate = value;
                    this.m_aEventSinkHelpers.Add(item);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            ITopologyBusEvents_SinkHelper helper = (ITopologyBusEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // Sinks for the other eight events fail the null test here and are
                            // passed over.
                            if ((helper.m_OnBrowseAddressNotFoundDelegate != null) && helper.m_OnBrowseAddressNotFoundDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Because count was read before removal, 1 means this sink was the
                                // only one left across all nine events.
                                if (count <= 1)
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
            }
        }

        /// <summary>
        /// Only keeps the container and makes no COM call until the first subscription. The
        /// explicit cast throws InvalidCastException if the object is not an
        /// IConnectionPointContainer.
        /// </summary>
        public ITopologyBusEvents_EventProvider(object ConnectionPointContainer)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) ConnectionPointContainer;
        }

        /// <summary>
        /// Cleans up now and suppresses the finalizer, so Cleanup does not run a second time from
        /// the finalizer thread.
        /// </summary>
        public void Dispose()
        {
            this.Cleanup();
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Fallback for a provider that was never disposed; it runs the same Cleanup.
        /// </summary>
        ~ITopologyBusEvents_EventProvider() { this.Cleanup(); }
        /// <summary>
        /// Passes the connection point and sink list by reference, so Release can update the
        /// provider's own fields, along with a selector that reads each sink's cookie from the
        /// untyped list entries.
        /// </summary>
        private void Cleanup()
        {
            EventProviderCleanup.Release(this, ref this.m_ConnectionPoint, ref this.m_aEventSinkHelpers, sink => ((ITopologyBusEvents_SinkHelper)sink).m_dwCookie);
        }
    }
}
