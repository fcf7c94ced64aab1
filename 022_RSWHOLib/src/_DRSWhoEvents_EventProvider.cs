/*
 * Lets managed code subscribe to the COM control's events with ordinary delegates. The provider
 * wraps the control's IConnectionPointContainer, and the first add looks up the connection point.
 * Every add creates a fresh _DRSWhoEvents_SinkHelper holding one delegate, advises it to the
 * connection point and keeps it, with its cookie, in a list. When the control raises an event it
 * calls every advised sink, and each sink forwards the call only if the delegate for that event is
 * set. A remove unadvises the first sink holding an equal delegate, and removing the last sink
 * releases the connection point, so a later add starts over with Init.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace RSWHOLib
{
    /// <summary>
    /// Parameters mirror _DRSWhoEvents, so a handler receives the IDispatch object the control
    /// passed.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DRSWhoEvents_SelChangedEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Selection);

    [ComVisible(false)]
    public delegate void _DRSWhoEvents_EnterEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Selection);

    [ComVisible(false)]
    public delegate void _DRSWhoEvents_DoubleClickEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Selection);

    /// <summary>
    /// Receives both objects of the RightClick call, in the same order.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DRSWhoEvents_RightClickEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Path, [In][MarshalAs(UnmanagedType.IDispatch)] object ClientMenu);

    [ComVisible(false)]
    public delegate void _DRSWhoEvents_ClientMenuItemSelectedEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Path, [In] short MenuID);

    /// <summary>
    /// Implements the event interface so the connection point can call it; each add in the provider
    /// creates one instance and sets just one of its delegate fields.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DRSWhoEvents_SinkHelper : _DRSWhoEvents
    {
        /// <summary>
        /// Public so the provider can fill it in after Advise; while it is null, the matching event
        /// method does nothing for this sink.
        /// </summary>
        public _DRSWhoEvents_SelChangedEventHandler m_SelChangedDelegate;
        public _DRSWhoEvents_EnterEventHandler m_EnterDelegate;
        public _DRSWhoEvents_DoubleClickEventHandler m_DoubleClickDelegate;
        public _DRSWhoEvents_RightClickEventHandler m_RightClickDelegate;
        public _DRSWhoEvents_ClientMenuItemSelectedEventHandler m_ClientMenuItemSelectedDelegate;
        /// <summary>
        /// Stays 0 until the provider stores the cookie Advise returned; Unadvise needs exactly
        /// this value to detach the sink.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The null check lets a sink added for another event ignore this call, since the control
        /// calls every advised sink for each event.
        /// </summary>
        public void SelChanged(object a)
        {
            if (m_SelChangedDelegate != null)
            {
                m_SelChangedDelegate(a);
                return;
            }
        }

        public void Enter(object a)
        {
            if (m_EnterDelegate != null)
            {
                m_EnterDelegate(a);
                return;
            }
        }

        public void DoubleClick(object a)
        {
            if (m_DoubleClickDelegate != null)
            {
                m_DoubleClickDelegate(a);
                return;
            }
        }

        /// <summary>
        /// Passes both arguments on in order; a and b are the Path and ClientMenu objects of
        /// _DRSWhoEvents.RightClick.
        /// </summary>
        public void RightClick(object a, object b)
        {
            if (m_RightClickDelegate != null)
            {
                m_RightClickDelegate(a, b);
                return;
            }
        }

        public void ClientMenuItemSelected(object a, short b)
        {
            if (m_ClientMenuItemSelectedDelegate != null)
            {
                m_ClientMenuItemSelectedDelegate(a, b);
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly creates sinks; every delegate starts null and
        /// the cookie starts at 0.
        /// </summary>
        internal _DRSWhoEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_SelChangedDelegate = (_DRSWhoEvents_SelChangedEventHandler)null;
            m_EnterDelegate = (_DRSWhoEvents_EnterEventHandler)null;
            m_DoubleClickDelegate = (_DRSWhoEvents_DoubleClickEventHandler)null;
            m_RightClickDelegate = (_DRSWhoEvents_RightClickEventHandler)null;
            m_ClientMenuItemSelectedDelegate = (_DRSWhoEvents_ClientMenuItemSelectedEventHandler)null;
        }
    }

    internal sealed partial class _DRSWhoEvents_EventProvider : _DRSWhoEvents_Event, IDisposable
    {
        /// <summary>
        /// Set by the constructor; Init asks it for the connection point each time one is needed.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sinks in the order they were added; null before the first add and after the last remove,
        /// and remove treats null as nothing to do.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null until the first add and again after the last sink is removed; each add accessor
        /// treats null as the signal to run Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point and starts an empty sink list; only the add accessors call
        /// it, while holding the lock and when no connection point is held.
        /// </summary>
        private void Init()
        {
            IConnectionPoint ppCP = (IConnectionPoint)null;
            // Interface ID handed to FindConnectionPoint, built from a 16-byte array in Guid's
            // byte order.
            Guid riid = new Guid(new byte[] { 62, 130, 44, 23, 36, 118, 208, 17, 161, 191, 0, 96, 176, 26, 102, 28 });
            // The point comes back through ppCP and is kept in m_ConnectionPoint for all later
            // adds and removes.
            m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
            m_ConnectionPoint = (IConnectionPoint)ppCP;
            m_aEventSinkHelpers = new ArrayList();
        }

        public event _DRSWhoEvents_SelChangedEventHandler SelChanged
        {
            add
            {
                // Locks on the provider itself, so adds and removes for all five events run one at
                // a time; the finally block releases the lock even if Init or Advise throws.
                Monitor.Enter(this);
                try
                {
                    // Null both before the first subscription and after the last removal, so Init
                    // runs again to reconnect.
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    // A new sink is made on every add, even for a handler already added, so adding
                    // one delegate twice gives two sinks and two cookies, and the handler then
                    // runs twice per event.
                    _DRSWhoEvents_SinkHelper drsWhoEventsSinkHelper = new _DRSWhoEvents_SinkHelper();
                    int pdwCookie = 0;
                    // Advise hands the sink to the control and returns its cookie; if Advise
                    // throws, the sink never reaches the list.
                    m_ConnectionPoint.Advise((object)drsWhoEventsSinkHelper, out pdwCookie);
                    drsWhoEventsSinkHelper.m_dwCookie = pdwCookie;
                    // Only this field is set, so the sink's other event methods stay no-ops.
                    drsWhoEventsSinkHelper.m_SelChangedDelegate = value;
                    m_aEventSinkHelpers.Add((object)drsWhoEventsSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    // Null when nothing was ever added or the last sink is already gone; remove
                    // then does nothing.
                    if (m_aEventSinkHelpers != null)
                    {
                        // Count is read before any removal, and the loop breaks right after
                        // RemoveAt, so the shifted indexes are never read.
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; ++index)
                        {
                            _DRSWhoEvents_SinkHelper drsWhoEventsSinkHelper = (_DRSWhoEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Delegate equality compares target and method, so a new delegate made
                            // from the same method and object still matches; only the first
                            // matching sink is removed.
                            if (drsWhoEventsSinkHelper.m_SelChangedDelegate != null && drsWhoEventsSinkHelper.m_SelChangedDelegate.Equals((object)value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                // The sink leaves the list before Unadvise, so if Unadvise throws,
                                // the list no longer holds it.
                                m_ConnectionPoint.Unadvise(drsWhoEventsSinkHelper.m_dwCookie);
                                // count is the size before removal, so 1 means the list is now
                                // empty; with 3 sinks, count is 3 and the connection point is
                                // kept.
                                if (count == 1)
                                {
                                    // Releases the runtime wrapper for the connection point;
                                    // nulling both fields makes the next add call Init to get a
                                    // fresh one.
                                    Marshal.ReleaseComObject((object)m_ConnectionPoint);
                                    m_ConnectionPoint = (IConnectionPoint)null;
                                    m_aEventSinkHelpers = (ArrayList)null;
                                    break;
                                }
                                else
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
        }

        public event _DRSWhoEvents_EnterEventHandler Enter
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _DRSWhoEvents_SinkHelper drsWhoEventsSinkHelper = new _DRSWhoEvents_SinkHelper();
                    int pdwCookie = 0;
                    m_ConnectionPoint.Advise((object)drsWhoEventsSinkHelper, out pdwCookie);
                    drsWhoEventsSinkHelper.m_dwCookie = pdwCookie;
                    // Same pattern as SelChanged; this sink forwards only Enter.
                    drsWhoEventsSinkHelper.m_EnterDelegate = value;
                    m_aEventSinkHelpers.Add((object)drsWhoEventsSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; ++index)
                        {
                            _DRSWhoEvents_SinkHelper drsWhoEventsSinkHelper = (_DRSWhoEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Matches only on m_EnterDelegate, so sinks added for other events are
                            // skipped.
                            if (drsWhoEventsSinkHelper.m_EnterDelegate != null && drsWhoEventsSinkHelper.m_EnterDelegate.Equals((object)value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(drsWhoEventsSinkHelper.m_dwCookie);
                                // The list holds sinks for all five events, so the connection
                                // point is released only when no subscription of any kind is left.
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject((object)m_ConnectionPoint);
                                    m_ConnectionPoint = (IConnectionPoint)null;
                                    m_aEventSinkHelpers = (ArrayList)null;
                                    break;
                                }
                                else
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
        }

        public event _DRSWhoEvents_DoubleClickEventHandler DoubleClick
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _DRSWhoEvents_SinkHelper drsWhoEventsSinkHelper = new _DRSWhoEvents_SinkHelper();
                    int pdwCookie = 0;
                    m_ConnectionPoint.Advise((object)drsWhoEventsSinkHelper, out pdwCookie);
                    drsWhoEventsSinkHelper.m_dwCookie = pdwCookie;
                    // This sink forwards only DoubleClick; its other methods stay no-ops.
                    drsWhoEventsSinkHelper.m_DoubleClickDelegate = value;
                    m_aEventSinkHelpers.Add((object)drsWhoEventsSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; ++index)
                        {
                            _DRSWhoEvents_SinkHelper drsWhoEventsSinkHelper = (_DRSWhoEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Only sinks whose DoubleClick delegate equals value can match; a
                            // handler never added leaves the list unchanged.
                            if (drsWhoEventsSinkHelper.m_DoubleClickDelegate != null && drsWhoEventsSinkHelper.m_DoubleClickDelegate.Equals((object)value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(drsWhoEventsSinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject((object)m_ConnectionPoint);
                                    m_ConnectionPoint = (IConnectionPoint)null;
                                    m_aEventSinkHelpers = (ArrayList)null;
                                    break;
                                }
                                else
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
        }

        public event _DRSWhoEvents_RightClickEventHandler RightClick
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _DRSWhoEvents_SinkHelper drsWhoEventsSinkHelper = new _DRSWhoEvents_SinkHelper();
                    int pdwCookie = 0;
                    m_ConnectionPoint.Advise((object)drsWhoEventsSinkHelper, out pdwCookie);
                    drsWhoEventsSinkHelper.m_dwCookie = pdwCookie;
                    // The sink passes both Path and ClientMenu on to this delegate.
                    drsWhoEventsSinkHelper.m_RightClickDelegate = value;
                    m_aEventSinkHelpers.Add((object)drsWhoEventsSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; ++index)
                        {
                            _DRSWhoEvents_SinkHelper drsWhoEventsSinkHelper = (_DRSWhoEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Matches only on m_RightClickDelegate; the first equal sink is the
                            // one detached.
                            if (drsWhoEventsSinkHelper.m_RightClickDelegate != null && drsWhoEventsSinkHelper.m_RightClickDelegate.Equals((object)value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(drsWhoEventsSinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject((object)m_ConnectionPoint);
                                    m_ConnectionPoint = (IConnectionPoint)null;
                                    m_aEventSinkHelpers = (ArrayList)null;
                                    break;
                                }
                                else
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
        }

        public event _DRSWhoEvents_ClientMenuItemSelectedEventHandler ClientMenuItemSelected
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _DRSWhoEvents_SinkHelper drsWhoEventsSinkHelper = new _DRSWhoEvents_SinkHelper();
                    int pdwCookie = 0;
                    m_ConnectionPoint.Advise((object)drsWhoEventsSinkHelper, out pdwCookie);
                    drsWhoEventsSinkHelper.m_dwCookie = pdwCookie;
                    // The handler later receives the Path object and the short MenuID the control
                    // passes.
                    drsWhoEventsSinkHelper.m_ClientMenuItemSelectedDelegate = value;
                    m_aEventSinkHelpers.Add((object)drsWhoEventsSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; ++index)
                        {
                            _DRSWhoEvents_SinkHelper drsWhoEventsSinkHelper = (_DRSWhoEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // A handler added twice needs two removes, since each remove detaches
                            // one sink.
                            if (drsWhoEventsSinkHelper.m_ClientMenuItemSelectedDelegate != null && drsWhoEventsSinkHelper.m_ClientMenuItemSelectedDelegate.Equals((object)value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(drsWhoEventsSinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject((object)m_ConnectionPoint);
                                    m_ConnectionPoint = (IConnectionPoint)null;
                                    m_aEventSinkHelpers = (ArrayList)null;
                                    break;
                                }
                                else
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
        }

        /// <summary>
        /// The cast throws InvalidCastException if the object does not implement
        /// IConnectionPointContainer; no connection point is looked up until the first add.
        /// </summary>
        public _DRSWhoEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            // Finds a non-public instance method named Finalize by reflection and runs it; the
            // next line then keeps the garbage collector from calling the finalizer later.
            GetType().GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize((object)this);
        }
    }
}
