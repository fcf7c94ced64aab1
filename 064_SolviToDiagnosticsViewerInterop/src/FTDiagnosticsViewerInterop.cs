/*
 * Declares the managed side of a COM viewer component: imported coclasses whose extern members the
 * runtime forwards to the COM object, plus event plumbing for its two outgoing event interfaces.
 * For each event interface, an event provider wraps the object's IConnectionPointContainer, and
 * each handler that is added gets its own sink helper registered with Advise. When the COM object
 * raises an event, it calls the sink helper, which invokes the stored delegate. The provider
 * lazily finds the connection point on the first add, keeps every live sink in one list, and
 * releases the connection point when the last sink is removed or the provider is disposed or
 * finalized.
 */
namespace SolviTo.DiagnosticsViewer.Interop
{
    /// <summary>
    /// FHidden hides this type from type-library browsers, and ClassInterfaceType.None means COM
    /// sees only the event interface methods that the class implements, not a generated class
    /// interface.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IFTDiagnosticsViewerEvents_SinkHelper : SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents
    {
        /// <summary>
        /// Set by the provider's add_EventClick; stays null on sinks created for double-click
        /// handlers, which is how remove_EventClick skips them.
        /// </summary>
        public SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_EventClickEventHandler m_EventClickDelegate;
        /// <summary>
        /// Set only by add_EventDblClick; a given sink carries a delegate in at most one of these
        /// two fields.
        /// </summary>
        public SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_EventDblClickEventHandler m_EventDblClickDelegate;
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this sink; the provider passes it back to
        /// Unadvise to disconnect exactly this sink.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Called by the COM source through the event interface; the null check turns the call into
        /// a no-op for sinks subscribed only to double clicks.
        /// </summary>
        public void EventClick(SolviTo.DiagnosticsViewer.Interop.EventItem A_1)
        {
            if ((this.m_EventClickDelegate != null))
            {
                this.m_EventClickDelegate(A_1);
            }
        }
        /// <summary>
        /// Same forwarding as EventClick, so a click-only sink silently ignores double clicks.
        /// </summary>
        public void EventDblClick(SolviTo.DiagnosticsViewer.Interop.EventItem A_1)
        {
            if ((this.m_EventDblClickDelegate != null))
            {
                this.m_EventDblClickDelegate(A_1);
            }
        }
        /// <summary>
        /// Internal, so only code in this assembly such as the provider creates sinks; all fields
        /// start empty until Advise succeeds.
        /// </summary>
        internal _IFTDiagnosticsViewerEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_EventClickDelegate = null;
            this.m_EventDblClickDelegate = null;
        }
    }
    internal sealed partial class _IFTDiagnosticsViewerEvents_EventProvider : SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_Event, global::System.IDisposable
    {
        /// <summary>
        /// Set once in the constructor and used only by Init to look up the connection point again
        /// after a full release.
        /// </summary>
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds every sink currently advised, for both click and double-click handlers; it is null
        /// before the first add and again after the last remove.
        /// </summary>
        private global::System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Non-null exactly while at least one sink is registered, except after a failed Advise;
        /// the add methods use null here as the signal to call Init.
        /// </summary>
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Creates the connection and the sink list together, so that after Init succeeds both
        /// fields are non-null; callers hold the provider lock.
        /// </summary>
        private void Init()
        {
            global::System.Runtime.InteropServices.ComTypes.IConnectionPoint t_ConnectionPoint = default(global::System.Runtime.InteropServices.ComTypes.IConnectionPoint);
            // Interface ID of the outgoing event interface, given as the 16 bytes that the
            // Guid(byte[]) constructor expects; FindConnectionPoint needs it passed by ref.
            global::System.Guid v_IID_ConnectionPoint = new global::System.Guid(new byte[] {
                        248,
                        191,
                        211,
                        181,
                        83,
                        237,
                        23,
                        72,
                        140,
                        139,
                        68,
                        57,
                        220,
                        124,
                        12,
                        135});
            // If the container has no connection point for this ID, the call fails with an
            // exception before either field is assigned, so the next add tries Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref v_IID_ConnectionPoint, out t_ConnectionPoint);
            this.m_ConnectionPoint = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPoint)(t_ConnectionPoint));
            // A new list is created on every Init, so sinks from before a full release are never
            // carried over.
            this.m_aEventSinkHelpers = new global::System.Collections.ArrayList();
        }
        /// <summary>
        /// Each call creates a separate sink and a separate Advise, so adding the same handler
        /// twice registers two sinks and the handler runs twice per event.
        /// </summary>
        public void add_EventClick(SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_EventClickEventHandler A_1)
        {
            // Locks on the provider instance so that concurrent adds and removes cannot interleave
            // the null checks, Init, and list updates.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // True on the first subscription and again after the last handler was removed,
                // because removal nulls the connection point.
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_SinkHelper v_SinkHelper = new SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_SinkHelper();
                int v_dwCookie = 0;
                // Advise hands the sink object itself to the COM source; if it throws, the sink is
                // never added to the list, so the list holds only advised sinks.
                this.m_ConnectionPoint.Advise(v_SinkHelper, out v_dwCookie);
                // Stored before the sink goes into the list, so any later remove or cleanup finds
                // the right cookie.
                v_SinkHelper.m_dwCookie = v_dwCookie;
                v_SinkHelper.m_EventClickDelegate = A_1;
                this.m_aEventSinkHelpers.Add(v_SinkHelper);
            }
            finally
            {
                // Runs even when Init or Advise throws, so a failed subscription never leaves the
                // provider locked.
                global::System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes only the first sink whose click delegate equals the handler; delegate equality
        /// compares target and method, so a different but equivalent instance still matches.
        /// </summary>
        public void remove_EventClick(SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_EventClickEventHandler A_1)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means nothing is subscribed (never added, or fully released), so
                // removing an unknown handler is a silent no-op.
                if ((m_aEventSinkHelpers != null))
                {
                    // Count before removal; the break after RemoveAt keeps the loop from using
                    // this stale bound on the shortened list.
                    int v_Count = m_aEventSinkHelpers.Count;
                    int v_Index = 0;
                    for (; (v_Index < v_Count); v_Index = (v_Index + 1))
                    {
                        SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_SinkHelper v_SinkHelper = ((SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_SinkHelper)(m_aEventSinkHelpers[v_Index]));
                        // The null test skips sinks that carry only a double-click delegate, since
                        // both kinds share this list.
                        if (((v_SinkHelper.m_EventClickDelegate != null)
                                    && (v_SinkHelper.m_EventClickDelegate.Equals(A_1) == true)))
                        {
                            // Taken out of the list before Unadvise, so if Unadvise throws the
                            // sink is already forgotten by the provider.
                            m_aEventSinkHelpers.RemoveAt(v_Index);
                            m_ConnectionPoint.Unadvise(v_SinkHelper.m_dwCookie);
                            // Example: with sinks [A, B] and B removed, the count was 2 so the
                            // connection stays; then removing A sees a count of 1, and the
                            // connection point and list are dropped. A later add goes through Init
                            // again.
                            if ((v_Count == 1))
                            {
                                // Drops this wrapper's reference on the COM connection point,
                                // since no sink needs it any more.
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // Nulling both fields restores the state before the first add,
                                // which the add methods detect through the null connection point.
                                m_aEventSinkHelpers = null;
                            }
                            // Stops after one match, so one remove undoes exactly one add even
                            // when the same handler was added several times.
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Same sequence as add_EventClick, but the delegate goes into the double-click slot; both
        /// kinds of sink share one connection point and list.
        /// </summary>
        public void add_EventDblClick(SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_EventDblClickEventHandler A_1)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_SinkHelper v_SinkHelper = new SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_SinkHelper();
                int v_dwCookie = 0;
                this.m_ConnectionPoint.Advise(v_SinkHelper, out v_dwCookie);
                v_SinkHelper.m_dwCookie = v_dwCookie;
                v_SinkHelper.m_EventDblClickDelegate = A_1;
                this.m_aEventSinkHelpers.Add(v_SinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Mirrors remove_EventClick for double-click delegates; removing the last double click
        /// while click sinks remain leaves the connection open because the count is above 1.
        /// </summary>
        public void remove_EventDblClick(SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_EventDblClickEventHandler A_1)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int v_Count = m_aEventSinkHelpers.Count;
                    int v_Index = 0;
                    for (; (v_Index < v_Count); v_Index = (v_Index + 1))
                    {
                        SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_SinkHelper v_SinkHelper = ((SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_SinkHelper)(m_aEventSinkHelpers[v_Index]));
                        if (((v_SinkHelper.m_EventDblClickDelegate != null)
                                    && (v_SinkHelper.m_EventDblClickDelegate.Equals(A_1) == true)))
                        {
                            m_aEventSinkHelpers.RemoveAt(v_Index);
                            m_ConnectionPoint.Unadvise(v_SinkHelper.m_dwCookie);
                            // The count covers sinks of both kinds, so the connection is released
                            // only when the removed sink was the very last one of either kind.
                            if ((v_Count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Casting the COM object to IConnectionPointContainer throws InvalidCastException if the
        /// object does not support it; no connection is made until the first add.
        /// </summary>
        public _IFTDiagnosticsViewerEvents_EventProvider(object A_1)
        {
            this.m_ConnectionPointContainer = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(A_1));
        }
        /// <summary>
        /// Releases the connection state now and suppresses the finalizer, so the cleanup does not
        /// run a second time later.
        /// </summary>
        public void Dispose()
        {
            this.ReleaseConnectionPoint();
            global::System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Backup path when Dispose was never called; it runs the same cleanup as Dispose.
        /// </summary>
        ~_IFTDiagnosticsViewerEvents_EventProvider() { this.ReleaseConnectionPoint(); }
        private void ReleaseConnectionPoint()
        {
            // Passes both fields by ref so EventProviderCleanup.Release can change them, along
            // with a function that reads the Advise cookie from each stored sink.
            EventProviderCleanup.Release(this, ref this.m_ConnectionPoint, ref this.m_aEventSinkHelpers, sink => ((_IFTDiagnosticsViewerEvents_SinkHelper)sink).m_dwCookie);
        }
    }
    /// <summary>
    /// Sink for the second event interface; its two events take no arguments, unlike the click
    /// events, which pass an EventItem.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IDiagnosticsViewerEvents_SinkHelper : SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents
    {
        /// <summary>
        /// Set only by add_MessageLoadBegin; null on sinks created for the load-complete event.
        /// </summary>
        public SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_MessageLoadBeginEventHandler m_MessageLoadBeginDelegate;
        /// <summary>
        /// Set only by add_MessageLoadComplete; remove_MessageLoadComplete relies on it being null
        /// on begin-only sinks.
        /// </summary>
        public SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_MessageLoadCompleteEventHandler m_MessageLoadCompleteDelegate;
        /// <summary>
        /// Cookie from Advise, passed back to Unadvise and read by the cleanup function in this
        /// provider.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Forwards the COM callback to the stored delegate, or does nothing for a sink subscribed
        /// only to the complete event.
        /// </summary>
        public void MessageLoadBegin()
        {
            if ((this.m_MessageLoadBeginDelegate != null))
            {
                this.m_MessageLoadBeginDelegate();
            }
        }
        /// <summary>
        /// Same forwarding for the completion callback.
        /// </summary>
        public void MessageLoadComplete()
        {
            if ((this.m_MessageLoadCompleteDelegate != null))
            {
                this.m_MessageLoadCompleteDelegate();
            }
        }
        internal _IDiagnosticsViewerEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_MessageLoadBeginDelegate = null;
            this.m_MessageLoadCompleteDelegate = null;
        }
    }
    internal sealed partial class _IDiagnosticsViewerEvents_EventProvider : SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_Event, global::System.IDisposable
    {
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        private global::System.Collections.ArrayList m_aEventSinkHelpers;
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Looks up a different connection point ID from the click provider, so the two providers
        /// keep independent connections and sink lists on the same object.
        /// </summary>
        private void Init()
        {
            global::System.Runtime.InteropServices.ComTypes.IConnectionPoint t_ConnectionPoint = default(global::System.Runtime.InteropServices.ComTypes.IConnectionPoint);
            global::System.Guid v_IID_ConnectionPoint = new global::System.Guid(new byte[] {
                        167,
                        176,
                        75,
                        247,
                        8,
                        252,
                        206,
                        71,
                        142,
                        23,
                        222,
                        100,
                        91,
                        101,
                        244,
                        69});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref v_IID_ConnectionPoint, out t_ConnectionPoint);
            this.m_ConnectionPoint = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPoint)(t_ConnectionPoint));
            this.m_aEventSinkHelpers = new global::System.Collections.ArrayList();
        }
        /// <summary>
        /// One new sink and one Advise cookie per call, so duplicate subscriptions fire duplicate
        /// callbacks.
        /// </summary>
        public void add_MessageLoadBegin(SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_MessageLoadBeginEventHandler A_1)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Reconnects lazily after a full release, just as the click provider does.
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_SinkHelper v_SinkHelper = new SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_SinkHelper();
                int v_dwCookie = 0;
                // A throwing Advise leaves the sink out of the list; if Init had just run, the
                // list exists but is empty.
                this.m_ConnectionPoint.Advise(v_SinkHelper, out v_dwCookie);
                v_SinkHelper.m_dwCookie = v_dwCookie;
                v_SinkHelper.m_MessageLoadBeginDelegate = A_1;
                this.m_aEventSinkHelpers.Add(v_SinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Unsubscribes the first matching begin delegate only; unknown handlers and an unconnected
        /// provider are both no-ops.
        /// </summary>
        public void remove_MessageLoadBegin(SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_MessageLoadBeginEventHandler A_1)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int v_Count = m_aEventSinkHelpers.Count;
                    int v_Index = 0;
                    for (; (v_Index < v_Count); v_Index = (v_Index + 1))
                    {
                        SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_SinkHelper v_SinkHelper = ((SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_SinkHelper)(m_aEventSinkHelpers[v_Index]));
                        if (((v_SinkHelper.m_MessageLoadBeginDelegate != null)
                                    && (v_SinkHelper.m_MessageLoadBeginDelegate.Equals(A_1) == true)))
                        {
                            m_aEventSinkHelpers.RemoveAt(v_Index);
                            m_ConnectionPoint.Unadvise(v_SinkHelper.m_dwCookie);
                            // Releases the connection only when the list held a single sink before
                            // this removal, counting begin and complete sinks together.
                            if ((v_Count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes a completion handler through its own sink, sharing the connection point with
        /// any begin handlers.
        /// </summary>
        public void add_MessageLoadComplete(SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_MessageLoadCompleteEventHandler A_1)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    this.Init();
                }
                SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_SinkHelper v_SinkHelper = new SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_SinkHelper();
                int v_dwCookie = 0;
                this.m_ConnectionPoint.Advise(v_SinkHelper, out v_dwCookie);
                v_SinkHelper.m_dwCookie = v_dwCookie;
                v_SinkHelper.m_MessageLoadCompleteDelegate = A_1;
                this.m_aEventSinkHelpers.Add(v_SinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Mirror of remove_MessageLoadBegin for completion delegates, using the same first-match
        /// and break rules.
        /// </summary>
        public void remove_MessageLoadComplete(SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_MessageLoadCompleteEventHandler A_1)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int v_Count = m_aEventSinkHelpers.Count;
                    int v_Index = 0;
                    for (; (v_Index < v_Count); v_Index = (v_Index + 1))
                    {
                        SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_SinkHelper v_SinkHelper = ((SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_SinkHelper)(m_aEventSinkHelpers[v_Index]));
                        if (((v_SinkHelper.m_MessageLoadCompleteDelegate != null)
                                    && (v_SinkHelper.m_MessageLoadCompleteDelegate.Equals(A_1) == true)))
                        {
                            m_aEventSinkHelpers.RemoveAt(v_Index);
                            m_ConnectionPoint.Unadvise(v_SinkHelper.m_dwCookie);
                            if ((v_Count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Requires the COM object to support IConnectionPointContainer; the cast fails otherwise.
        /// </summary>
        public _IDiagnosticsViewerEvents_EventProvider(object A_1)
        {
            this.m_ConnectionPointContainer = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(A_1));
        }
        /// <summary>
        /// Cleans up immediately and stops the finalizer from repeating the work.
        /// </summary>
        public void Dispose()
        {
            this.ReleaseConnectionPoint();
            global::System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Runs the same cleanup if the provider is collected without Dispose.
        /// </summary>
        ~_IDiagnosticsViewerEvents_EventProvider() { this.ReleaseConnectionPoint(); }
        private void ReleaseConnectionPoint()
        {
            // The cookie function casts each stored item to this provider's sink type, matching
            // what the add methods put in the list.
            EventProviderCleanup.Release(this, ref this.m_ConnectionPoint, ref this.m_aEventSinkHelpers, sink => ((_IDiagnosticsViewerEvents_SinkHelper)sink).m_dwCookie);
        }
    }
    /// <summary>
    /// Collection class imported from COM; extern InternalCall members have no managed body, and
    /// the runtime dispatches each call to the underlying COM object.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.ClassInterface(((short)(0)))]
    [global::System.Runtime.InteropServices.Guid("BE220061-3AA2-477A-B373-1F655609DC45")]
    [global::System.Runtime.InteropServices.TypeLibType(((short)(2)))]
    public class ColumnsClass : SolviTo.DiagnosticsViewer.Interop.IColumns, SolviTo.DiagnosticsViewer.Interop.Columns, global::System.Collections.IEnumerable
    {
        /// <summary>
        /// Index is marshaled as a VARIANT, so any object the COM side accepts can be passed; the
        /// result comes back as an IDispatch object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(2)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object Item([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object Index);
        /// <summary>
        /// TypeLibFunc 64 is the FHidden flag, so this member is hidden from type-library browsers
        /// but can still be called.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(3)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
        public virtual extern void Remove([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] object Index);
        /// <summary>
        /// Creates a column on the COM side from a title, visibility flag and width, and returns
        /// the new item as an IDispatch object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(4)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
        public virtual extern object Add([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] [global::System.Runtime.InteropServices.In()] string Title, [global::System.Runtime.InteropServices.In()] bool Visible, [global::System.Runtime.InteropServices.In()] int Width);
        /// <summary>
        /// DispId -4 is the standard COM enumeration ID; the custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator so that foreach works on this class.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(-4)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
        public virtual extern global::System.Collections.IEnumerator GetEnumerator();
    }
    /// <summary>
    /// Enumerator object over the columns, exposed through the standard IEnumVARIANT methods.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.TypeLibType(((short)(18)))]
    [global::System.Runtime.InteropServices.ClassInterface(((short)(0)))]
    [global::System.Runtime.InteropServices.Guid("E4A5D71B-607F-41F7-8732-4CEB72DC2345")]
    public class ColumnsEnumVariantClass : stdole.IEnumVARIANT, SolviTo.DiagnosticsViewer.Interop.ColumnsEnumVariant
    {
        /// <summary>
        /// Requests up to celt items; rgvar is a single ref object marshaled as a VARIANT, and
        /// pceltFetched reports how many were actually returned.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void Next([global::System.Runtime.InteropServices.In()] uint celt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] ref object rgvar, out uint pceltFetched);
        /// <summary>
        /// Advances the enumerator by celt items without returning them.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void Skip([global::System.Runtime.InteropServices.In()] uint celt);
        /// <summary>
        /// Moves the enumerator back to the start of the sequence.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void Reset();
        /// <summary>
        /// The copy comes back through the same enumerator marshaler, so callers get a managed
        /// IEnumerator with its own position.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void Clone([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomM" +
            "arshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out global::System.Collections.IEnumerator ppenum);
    }
    /// <summary>
    /// Main viewer coclass. ComSourceInterfaces lists its two outgoing event interfaces as one
    /// string with null separators, and the class implements the matching _Event interfaces whose
    /// event methods the two providers above also implement.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.TypeLibType(((short)(34)))]
    [global::System.Runtime.InteropServices.Guid("A25D8FE7-CC77-4D2B-9B52-6DF612141F5D")]
    [global::System.Runtime.InteropServices.ComSourceInterfaces("SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents\0SolviTo.Dia" +
        "gnosticsViewer.Interop._IDiagnosticsViewerEvents\0\0")]
    [global::System.Runtime.InteropServices.ClassInterface(((short)(0)))]
    public class DiagnosticViewerClass : SolviTo.DiagnosticsViewer.Interop.IFTDiagnosticsViewer, SolviTo.DiagnosticsViewer.Interop.DiagnosticViewer, SolviTo.DiagnosticsViewer.Interop._IFTDiagnosticsViewerEvents_Event, SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer, SolviTo.DiagnosticsViewer.Interop._IDiagnosticsViewerEvents_Event
    {
        /// <summary>
        /// Explicit IDiagnosticsViewer members are reachable only through a reference typed as that
        /// interface; their getters and setters are extern calls into the COM object.
        /// </summary>
        extern bool SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.DetailViewVisible
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        extern bool SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.MessagePreviewVisible
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        extern bool SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.LayoutLocked
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        /// <summary>
        /// A short value passed straight to the COM object; nothing on the managed side enforces a
        /// range.
        /// </summary>
        extern short SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.DetailViewHeight
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        /// <summary>
        /// Getter only; returns the COM columns collection marshaled as an interface, which
        /// ColumnsClass implements.
        /// </summary>
        extern SolviTo.DiagnosticsViewer.Interop.Columns SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.Columns
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Passed to and from COM as a BSTR; the managed side does no filtering itself.
        /// </summary>
        extern string SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.Filter
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Starts a load on the COM side; subscribers to MessageLoadBegin and MessageLoadComplete
        /// are notified through the provider for that event interface.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.LoadMessages();
        /// <summary>
        /// Stored and read as a BSTR on the COM side; its contents are not checked here.
        /// </summary>
        extern string SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.ConnectionString
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Typed with the FtdvMessagePositionConstants enum, so only its values travel across the
        /// interop boundary as intended.
        /// </summary>
        extern SolviTo.DiagnosticsViewer.Interop.FtdvMessagePositionConstants SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.InitialMessagePosition
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        /// <summary>
        /// Both accessors carry the hidden TypeLibFunc flag, so browsers do not show the property,
        /// although code can still use it.
        /// </summary>
        extern bool SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.AutomaticUpdate
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        /// <summary>
        /// Settable as well as readable on the COM interface; whatever the COM side accepts decides
        /// the effect.
        /// </summary>
        extern bool SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.LoadingMessages
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        extern bool SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.LoadMessagesOnInitialize
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            get;
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
        extern void SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.CancelMessageLoad();
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.ExportMessages([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] [global::System.Runtime.InteropServices.In()] string FileName);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.ShowPropertyPages();
        /// <summary>
        /// Write-only: the interface declares a setter and no getter, so the current value cannot
        /// be read through this property.
        /// </summary>
        extern bool SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewer.OptionsChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }
        /// <summary>
        /// SpecialName with a let_ prefix marks this as a property-put accessor that passes the
        /// font as an IFontDisp interface; no matching getter is declared on this class.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(20)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        public virtual extern void let_DefaultPrinterFont([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.ComAliasName("stdole.IFontDisp")] [global::System.Runtime.InteropServices.In()] stdole.IFontDisp pVal);
        /// <summary>
        /// ShowPrintDialog is passed straight to the COM method; what it changes is decided by the
        /// COM object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(19)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PrintEvents(bool ShowPrintDialog);
        /// <summary>
        /// Public entry with DispId 7 alongside the explicit IDiagnosticsViewer.LoadMessages; both
        /// are extern calls into the same COM object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(7)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void LoadMessages();
        /// <summary>
        /// Hidden from browsers by the TypeLibFunc flag, like the explicit interface version.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(13)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
        public virtual extern void CancelMessageLoad();
        /// <summary>
        /// The file name goes to COM as a BSTR; any failure comes back from the COM side as an
        /// exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(14)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ExportMessages([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] [global::System.Runtime.InteropServices.In()] string FileName);
        /// <summary>
        /// Opens the COM object's property pages; the call has no arguments or result on the
        /// managed side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(15)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ShowPropertyPages();
    }
    /// <summary>
    /// ComConversionLoss marks that some type information was lost when this class was imported
    /// from its type library; all members are extern calls forwarded to COM.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.Guid("DB55446D-3222-4C03-B9B6-74BCA709ED28")]
    [global::System.Runtime.InteropServices.ClassInterface(((short)(0)))]
    [global::System.Runtime.InteropServices.TypeLibType(((short)(18)))]
    [global::System.Runtime.InteropServices.ComConversionLoss()]
    public class DiagnosticsViewerSupportClass : SolviTo.DiagnosticsViewer.Interop.IDiagnosticsViewerSupport, SolviTo.DiagnosticsViewer.Interop.DiagnosticsViewerSupport
    {
        /// <summary>
        /// Returns two separate booleans through out parameters for the named column.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void IsSelectedGroup([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] [global::System.Runtime.InteropServices.In()] string bstrColumn, out bool pVal, out bool pVal2);
        /// <summary>
        /// Hands the COM object an ILayoutPPG interface; ReleasePPGInterface is the declared
        /// counterpart for releasing such interfaces.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void SetLayoutControl([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.In()] SolviTo.DiagnosticsViewer.Interop.ILayoutPPG pLayoutPPG);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void OptionChanged();
        /// <summary>
        /// Takes an IFiltersPPG interface; unlike SetLayoutControl, the parameter is not marked In.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void SetFilterControl([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] SolviTo.DiagnosticsViewer.Interop.IFiltersPPG pFiltersPPG);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void ReleasePPGInterface();
        /// <summary>
        /// Both results come back as BSTR out strings for the given field name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void GetFieldType([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] [global::System.Runtime.InteropServices.In()] string bstrFieldName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrFieldType, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrEnumSchema);
        /// <summary>
        /// Returns a schema string for the given field name through a BSTR out parameter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void GetStandardEnum([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] [global::System.Runtime.InteropServices.In()] string bstrFieldName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrSchema);
    }
    /// <summary>
    /// Second IEnumVARIANT-based enumerator class, with the same four methods as
    /// ColumnsEnumVariantClass but a different COM class ID.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.TypeLibType(((short)(18)))]
    [global::System.Runtime.InteropServices.Guid("CACC016F-64D7-43F1-AABD-3B0004E1C72E")]
    [global::System.Runtime.InteropServices.ClassInterface(((short)(0)))]
    public class EnumVariantClass : stdole.IEnumVARIANT, SolviTo.DiagnosticsViewer.Interop.EnumVariant
    {
        /// <summary>
        /// Same contract as the columns enumerator: celt is requested, pceltFetched is the count
        /// actually delivered into the VARIANT-marshaled rgvar.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void Next([global::System.Runtime.InteropServices.In()] uint celt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] [global::System.Runtime.InteropServices.In()] ref object rgvar, out uint pceltFetched);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void Skip([global::System.Runtime.InteropServices.In()] uint celt);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void Reset();
        /// <summary>
        /// Returns an independent copy of the enumerator, marshaled back as a managed IEnumerator.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void Clone([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomM" +
            "arshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out global::System.Collections.IEnumerator ppenum);
    }
}
