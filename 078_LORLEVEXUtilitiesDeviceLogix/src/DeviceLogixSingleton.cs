/*
 * Hosts a COM DeviceLogix plugin behind one process-wide object and runs every plugin call on a
 * single background STA thread that pumps a Windows Forms message loop. Clients register to get a
 * Guid key. The PluginInstanceData for each key (plugin, CIP event sink, client info) lives in a
 * dictionary inside EditorThreadData and is guarded by lock(this). Each public call makes sure the
 * thread is running, then either posts a handler and blocks on a ManualResetEvent that the handler
 * sets in its finally block, or calls SendFunc to get a return value directly. Handlers create or
 * reconfigure the plugin in online or offline mode and move HLP data in and out through
 * HGLOBAL-backed COM streams, while IsAnEditorLaunched allows only one open editor and holds back
 * plugin releases until it closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using LORLEVEX.Utilities.ComMfc;

namespace LORLEVEX.Utilities.DeviceLogix
{
    /// <summary>
    /// Singleton that acts as a gateway to Dlx editor
    /// </summary>
    public sealed class DeviceLogixSingleton : IDisposable
    {
        /// <summary>
        /// Passing IntPtr.Zero makes ole32 allocate a new growable memory block, and true for
        /// fDeleteOnRelease frees that block when the stream is released, so callers here only have
        /// to ReleaseComObject the returned stream. A nonzero return is a failing HRESULT, and the
        /// stream must not be used after it.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        [SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1303:ConstFieldNamesMustBeginWithUpperCaseLetter", Justification = "The constants are of type IntPtr, and are depending on platform")]
        public static extern int CreateStreamOnHGlobal(IntPtr hGlobal, bool fDeleteOnRelease, ref LORLEVEX.Utilities.ComMfc.IMfcStream istream);

        #region Constructors

        /// <summary>
        /// singleton constructor
        /// private ctor so no new instances can be made
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private DeviceLogixSingleton()
        {
        }

        /// <summary>
        /// destructor
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        ~DeviceLogixSingleton()
        {
            // Dispose closes ResetEvent and then sets the field to null, so a null ResetEvent
            // marks the singleton as already disposed and the finalizer skips a second pass.
            if (this.m_threadData.ResetEvent != null)
            {
                Dispose();
            }
        }

        #endregion Constructors

        /// <summary>
        /// THE singleton
        /// </summary>
        private static readonly DeviceLogixSingleton instance = new DeviceLogixSingleton();

        /// <summary>
        /// Gets THE singleton
        /// </summary>
        public static DeviceLogixSingleton Instance
        {
            // The static readonly field is built once during type initialization, so every caller
            // gets the same object without any locking here.
            get { return instance; }
        }

        #region Internal Methods

        /// <summary>
        /// DeviceLogixEditor called to register itself
        /// </summary>
        /// <param name="clientInfo">data describing client info</param>
        /// <returns>key that client should use when referring to itself</returns>
        internal Guid RegisterDlxClient(IDeviceLogixClientInfo clientInfo)
        {
            lock (this)
            {
                // A fresh Guid is made on every call, so a client that registers twice gets two
                // independent entries and must unregister each key.
                var key = Guid.NewGuid();
                // No COM plugin is created at registration; the Plugin slot stays null until
                // CreateOnlineEditorInstance or CreateOfflineEditorInstance fills it on the editor
                // thread.
                var pluginInstanceData = new PluginInstanceData();
                pluginInstanceData.ClientInfo = new ClientInfoProxy(clientInfo);
                // The dictionary is shared with the editor-thread handlers, which read it under
                // the same lock(this).
                this.Plugins.Add(key, pluginInstanceData);

                return key;
            }
        }

        /// <summary>
        /// DeviceLogixEditor called to UNregister itself
        /// </summary>
        /// <param name="clientKey">client key</param>
        internal void UnregisterDlxClient(Guid clientKey)
        {
            lock (this)
            {
                // An unknown key is ignored, so unregistering twice is harmless.
                if (this.Plugins.ContainsKey(clientKey))
                {
                    // Only a plugin that was actually created needs a COM release; if the editor
                    // thread is not alive, no context exists to run the release on, and the entry
                    // is simply dropped.
                    if (this.Plugins[clientKey].Plugin.IsNotNull())
                    {
                        if (m_dlxEditorThread.IsNotNull() &&
                            m_dlxEditorThread.IsAlive)
                        {
                            var plugin = this.Plugins[clientKey].Plugin;
                            // While an editor is open the plugin may still be in use, so it is
                            // parked in m_PluginsToRelease and released later by the
                            // IsAnEditorLaunched setter when the flag returns to false.
                            if (this.IsAnEditorLaunched)
                            {
                                this.m_PluginsToRelease.Add(plugin);
                            }
                            else
                            {
                                // Otherwise the release is posted so that ReleaseComObject runs on
                                // the STA thread that created the plugin.
                                m_threadData.Context.Post(new Action<IDlxPlugIn3>(ReleasePluginInstance), plugin);
                            }
                        }
                    }

                    // The entry is removed whether or not a plugin existed, so later calls with
                    // this key fail their dictionary lookups.
                    this.Plugins.Remove(clientKey);
                }
            }
        }

        #endregion Internal Methods

        #region Instance Data

        /// <summary>
        /// Null until StartDlxThread first runs; StartDlxThread replaces it with a new Thread
        /// whenever the previous one is no longer alive.
        /// </summary>
        private Thread m_dlxEditorThread;
        /// <summary>
        /// Shared with the editor thread: it carries the startup handshake event, the thread's
        /// posting context, the plugin dictionary and the cultures copied onto the thread.
        /// CleanupUnexpectedThreadTerminate swaps in a fresh instance.
        /// </summary>
        private EditorThreadData m_threadData = new EditorThreadData();
        /// <summary>
        /// Holds the GlobalEditorOpenChanged handlers; the IsAnEditorLaunched setter raises it once
        /// for each real change of value.
        /// </summary>
        private WeakEvent<DlxOpenEventArgs> m_globalEditorOpenEvent = new WeakEvent<DlxOpenEventArgs>();
        /// <summary>
        /// Plugins of unregistered clients whose COM release was deferred because an editor was
        /// open; the IsAnEditorLaunched setter empties it when the flag goes false and the thread
        /// is alive.
        /// </summary>
        private List<object> m_PluginsToRelease = new List<object>();
        /// <summary>
        /// Becomes true in LaunchDeviceLogixEditor and stays true until a launch failure path or
        /// SetNotifyEditorClosed sets it back to false.
        /// </summary>
        private bool m_isAnyEditorLaunched = false;

        /// <summary>
        /// Instance state data controlling DLX plugin
        /// </summary>
        private class PluginInstanceData
        {
            /// <summary> ref to actual plugin</summary>
            public IDlxPlugIn4 Plugin { get; set; }

            /// <summary> ref to cip event interface</summary>
            public IExmCipEvents CipEvents { get; set; }

            /// <summary>data describing client info</summary>
            public IDeviceLogixClientInfo ClientInfo { get; set; }

            /// <summary>Creates a copy of this object</summary>
            /// <returns>new instance</returns>
            public PluginInstanceData Clone()
            {
                // Shallow copy: the new object points to the same plugin, event sink and client
                // info. CleanupUnexpectedThreadTerminate nulls Plugin on the original first, so
                // the COM reference is not carried into the new dictionary.
                return new PluginInstanceData
                {
                    Plugin = this.Plugin,
                    CipEvents = this.CipEvents,
                    ClientInfo = this.ClientInfo,
                };
            }
        }

        /// <summary>
        /// Passed to DlxThread as the thread argument. Its culture fields are captured when the
        /// object is constructed, on whichever thread creates it.
        /// </summary>
        private class EditorThreadData : IDisposable
        {
            /// <summary>
            /// DlxThread sets this once Context exists, and StartDlxThread waits on it before
            /// anything is posted. Because it is an AutoResetEvent, each restart needs a new Set.
            /// </summary>
            public AutoResetEvent ResetEvent = new AutoResetEvent(false);
            /// <summary>
            /// Assigned on the editor thread inside DlxThread; it is null before the first thread
            /// has started, which SetMessageResponse checks for.
            /// </summary>
            public PostableContext Context;

            /// <summary>
            /// Keyed by the Guid handed out in RegisterDlxClient; reached through the Plugins
            /// property.
            /// </summary>
            public Dictionary<Guid, PluginInstanceData> plugins = new Dictionary<Guid, PluginInstanceData>();
            /// <summary>
            /// Copied onto the editor thread in DlxThread so formatting and resource lookups there
            /// match the creating thread.
            /// </summary>
            public CultureInfo CurrentCulture = CultureInfo.CurrentCulture;
            public CultureInfo CurrentUICulture = CultureInfo.CurrentUICulture;

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Closing the event happens only when disposing is true, while the plugin release loop
            /// runs in both cases.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    this.ResetEvent.Close();
                }

                // Each created plugin loses one COM reference and its slot is set to null, but the
                // dictionary entries themselves remain, so registrations survive.
                foreach (var plugin in this.plugins)
                {
                    if (plugin.Value.Plugin.IsNotNull())
                    {
                        Marshal.ReleaseComObject(plugin.Value.Plugin);
                        plugin.Value.Plugin = null;
                    }
                }
            }
        }

        /// <summary>
        /// Handshake object for posted calls that return bytes: the public method waits on
        /// ResetEvent, and the editor-thread handler fills Response and then sets the event.
        /// </summary>
        private class ValuePairClassWithData
        {
            public ManualResetEvent ResetEvent { get; set; }

            public Guid Key { get; set; }

            public Response<byte[]> Response { get; set; }
        }

        /// <summary>
        /// Same handshake as ValuePairClassWithData for calls that return only a Result.
        /// </summary>
        private class ValuePairClass
        {
            public ManualResetEvent ResetEvent { get; set; }

            public Guid Key { get; set; }

            public Result Response { get; set; }
        }

        /// <summary>
        /// Typed form of the handshake; CompareToTarget uses it to bring back a CompareResult
        /// without packing it into bytes.
        /// </summary>
        private class GenericInterlockClass<TData>
        {
            public ManualResetEvent ResetEvent { get; set; }

            public Guid Key { get; set; }

            public Response<TData> Response { get; set; }
        }

        #endregion Instance Data

        #region Events, properties, delegates

        /// <summary>
        /// Subscribers receive true when LaunchDeviceLogixEditor claims the editor and false when
        /// the claim is released.
        /// </summary>
        public event EventHandler<DlxOpenEventArgs> GlobalEditorOpenChanged
        {
            add
            {
                this.m_globalEditorOpenEvent.Add(value);
            }

            remove
            {
                this.m_globalEditorOpenEvent.Remove(value);
            }
        }

        private Dictionary<Guid, PluginInstanceData> Plugins
        {
            get
            {
                // Reads through m_threadData each time, so after CleanupUnexpectedThreadTerminate
                // replaces m_threadData every caller sees the preserved copy.
                return this.m_threadData.plugins;
            }
        }

        public bool IsAnEditorLaunched
        {
            // Read without the lock; only the private setter writes the field.
            get { return this.m_isAnyEditorLaunched; }

            private set
            {
                lock (this)
                {
                    // Setting the value it already has does nothing, so listeners see only real
                    // changes, and the compare-and-write sits inside the lock so two racing
                    // setters cannot both get past it.
                    if (this.m_isAnyEditorLaunched == value)
                    {
                        return;
                    }

                    this.m_isAnyEditorLaunched = value;
                }

                // Raised after the lock is released, so handlers do not run while the lock is
                // held.
                this.m_globalEditorOpenEvent.Invoke(this, new DlxOpenEventArgs(value));

                // Deferred releases are flushed only when the flag goes false; while an editor is
                // open the list keeps growing.
                if (this.m_isAnyEditorLaunched == false)
                {
                    // If the thread is not alive no context can run the release, so the list is
                    // kept unchanged for a later transition.
                    if (this.m_dlxEditorThread.IsNotNull() &&
                        this.m_dlxEditorThread.IsAlive)
                    {
                        foreach (IDlxPlugIn3 plugin in this.m_PluginsToRelease)
                        {
                            m_threadData.Context.Post(new Action<IDlxPlugIn3>(ReleasePluginInstance), plugin);
                        }
                        this.m_PluginsToRelease.Clear();
                    }
                }
            }
        }

        #endregion  Events, properties, delegates

        #region Singleton API

        /// <summary>
        /// Notify that editor closed
        /// </summary>
        public void SetNotifyEditorClosed()
        {
            // Going through the setter raises GlobalEditorOpenChanged and flushes deferred
            // releases; if no editor is open the call changes nothing.
            this.IsAnEditorLaunched = false;
        }

        /// <summary>
        /// DeviceLogix editor hosting thread
        /// </summary>
        /// <param name="o">editor thread data</param>
        private static void DlxThread(object o)
        {
            if (Logger.Instance.IsDebugEnabled)
            {
                Logger.Instance.Debug("DlxThread started");
            }

            // The argument is the m_threadData instance that StartDlxThread passed to
            // Thread.Start.
            EditorThreadData data = (EditorThreadData)o;
            Thread.CurrentThread.CurrentCulture = data.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = data.CurrentUICulture;

            // The context is created on this thread, the one that will run its message loop, and
            // published through data.Context before the handshake is signalled.
            var context = data.Context = new PostableContext();
            using (context)
            {
                try
                {
                    // Signals StartDlxThread only after Context is assigned, so the waiting caller
                    // can post at once. Application.Run then blocks here, pumping messages for the
                    // STA plugin, until the context ends its loop.
                    data.ResetEvent.Set();
                    Application.Run(context);
                }
                catch (Exception ex)
                {
                    if (Logger.Instance.IsErrorEnabled)
                    {
                        Logger.Instance.Error("Unexpected DLX exception", ex);
                    }

                    // An exception out of the message loop leaves the plugin objects in an unknown
                    // state, so the singleton resets its thread data and the next StartDlxThread
                    // starts a fresh thread.
                    Instance.CleanupUnexpectedThreadTerminate();
                }

                // Reached after a normal exit or after the cleanup; leaving the using block then
                // disposes the context.
                if (Logger.Instance.IsDebugEnabled)
                {
                    Logger.Instance.Debug("DlxThreadThread Exit");
                }
            }
        }

        /// <summary>
        /// Runs on the dying editor thread from DlxThread's catch. Registrations carry over into a
        /// new EditorThreadData with empty Plugin slots, so the next create call for each key
        /// builds a new COM instance.
        /// </summary>
        private void CleanupUnexpectedThreadTerminate()
        {
            // preserve the pluginData but not the plugin instances because they are in an indeterminant state
            EditorThreadData newdata = new EditorThreadData();
            foreach (var pair in this.Plugins)
            {
                if (pair.Value.Plugin.IsNotNull())
                {
                    // Nulling the slot before Dispose below makes the old data's release loop skip
                    // these objects.
                    pair.Value.Plugin = null;
                }
                newdata.plugins.Add(pair.Key, pair.Value.Clone());
            }

            if (this.m_threadData.Context != null)
            {
                this.m_threadData.Context.ExitThread();
            }

            // Closes the old handshake event; the plugins were nulled above, so none of them is
            // released here.
            this.m_threadData.Dispose();

            if (this.m_dlxEditorThread != null)
            {
                // The Thread object is dropped without a Join because this code runs on that same
                // thread.
                this.m_dlxEditorThread = null;
            }

            // this.m_globalEditorOpenEvent - keep this so registrations don't fail
            this.m_threadData.ResetEvent.Close();
            this.m_threadData.ResetEvent = null;

            // From here on, Plugins returns newdata.plugins, and newdata brings a new unsignalled
            // ResetEvent for the next startup handshake.
            this.m_threadData = newdata;
        }

        /// <summary>
        /// Start the thread that hosts the editor
        /// </summary>
        [SuppressMessage("Microsoft.Threading", "CA5905:AvoidApartmentState")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Thread cannot be disposed until Thread.Join() is called after thread aborts")]
        private void StartDlxThread()
        {
            // Most public calls begin here; the lock makes concurrent callers share one start, and
            // a live thread returns at once.
            lock (this)
            {
                if (this.m_dlxEditorThread != null &&
                    this.m_dlxEditorThread.IsAlive)
                {
                    return;
                }

                // A missing or dead thread is replaced by a new one that reuses the current
                // m_threadData, so plugin entries are kept.
                this.m_dlxEditorThread = new Thread(DlxThread);

                // ManagedThreadId is read from the new Thread object before Start, so the name
                // carries that thread's id.
                this.m_dlxEditorThread.Name = "DeviceLogix Editor Plugin (ThreadId = " + this.m_dlxEditorThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture) + ")";
                // A background thread does not keep the process running after the foreground
                // threads end.
                this.m_dlxEditorThread.IsBackground = true;
                // The apartment must be set before Start; the COM plugin and its streams are
                // created and used in this STA.
                this.m_dlxEditorThread.SetApartmentState(ApartmentState.STA);
                this.m_dlxEditorThread.Start(m_threadData);

                // Waits up to 5 * 1000 = 5000 ms for DlxThread to publish its context. A timeout
                // throws NotSupportedException from inside the lock, and the caller's operation is
                // not posted.
                if (!this.m_threadData.ResetEvent.WaitOne(5 * 1000))
                {
                    throw new NotSupportedException("Failed to create DeviceLogix plugin thread");
                }
            }
        }

        /// <summary>
        /// Dispose of the singleton
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Do not call GC.SueppressFinalize in singleton's Dispose")]
        public void Dispose()
        {
            // The message loop is told to stop first, then plugin references are released, then
            // the thread gets up to 1500 ms to finish before it is forgotten.
            if (this.m_threadData.Context != null)
            {
                this.m_threadData.Context.ExitThread();
            }

            this.m_threadData.Dispose();

            if (this.m_dlxEditorThread != null)
            {
                // Join(1500) waits at most 1.5 s; a thread still running after that is dropped
                // anyway.
                this.m_dlxEditorThread.Join(1500);
                this.m_dlxEditorThread = null;
            }

            // this.m_globalEditorOpenEvent - keep this so registrations don't fail
            this.m_threadData.ResetEvent.Close();
            this.m_threadData.ResetEvent = null;
        }

        /// <summary>
        /// Gets DeviceLogix capabilities blob
        /// </summary>
        /// <param name="key">client registration key</param>
        /// <returns>capabilities blob</returns>
        public Response<byte[]> UploadDeviceLogixCapabilities(Guid key)
        {
            // Pattern shared by the byte-returning calls: start the thread, post the handler with
            // a fresh ManualResetEvent, wait with no timeout, then return whatever Response the
            // handler stored.
            StartDlxThread();

            ValuePairClassWithData vp = new ValuePairClassWithData();
            vp.Key = key;
            vp.ResetEvent = new ManualResetEvent(false);
            this.m_threadData.Context.Post(new Action<ValuePairClassWithData>(UploadDeviceLogixCapabilites), vp);

            // Infinite wait; it returns because every path through UploadDeviceLogixCapabilites
            // sets the event in its finally block.
            vp.ResetEvent.WaitOne();

            return vp.Response;
        }

        /// <summary>
        /// Launches DeviceLogix editor
        /// </summary>
        /// <param name="key">client registration key</param>
        /// <param name="editorState">initial state for editor</param>
        /// <param name="callback">callback to execute when editor creatd</param>
        public void LaunchDeviceLogixEditor(Guid key, DeviceLogixEditorState editorState, Action<Response> callback)
        {
            // A second launch is refused through the callback instead of an exception, and in that
            // case the callback runs on the calling thread.
            if (this.IsAnEditorLaunched)
            {
                callback(new Response(null, new Result("LaunchDeviceLogixEditor - Cannot open a second DLX editor", Properties.Resources.CantLaunchDlxEditor_Header, Properties.Resources.EditorAlreadyOpen_Message), DateTime.UtcNow));
                return;
            }

            // The claim is made before the thread starts, so listeners hear true first;
            // ThreadLaunchDeviceLogixEditor sets it back to false on each failure path.
            this.IsAnEditorLaunched = true;
            this.StartDlxThread();
            // Returns at once; on this path the callback later runs on the editor thread.
            this.m_threadData.Context.Post(new Action<Guid, DeviceLogixEditorState, Action<Response>>(ThreadLaunchDeviceLogixEditor), key, editorState, callback);
        }

        /// <summary>
        /// Gets DeviceLogix HLP data from current editor
        /// </summary>
        /// <param name="key">client registration key</param>
        /// <param name="bDoUpload">flag indicating whether to take data from editor (if false) or from device</param>
        /// <returns>data as byte blob</returns>
        public Response<byte[]> GetDeviceLogixHlpData(Guid key, bool bDoUpload)
        {
            // bDoUpload picks the handler branch: true ensures an online plugin and uploads from
            // the device before saving, and false saves what an offline plugin already holds.
            this.StartDlxThread();

            ValuePairClassWithData vp = new ValuePairClassWithData();
            vp.Key = key;
            vp.ResetEvent = new ManualResetEvent(false);
            this.m_threadData.Context.Post(new Action<ValuePairClassWithData, bool>(GetDeviceLogixHlpData), vp, bDoUpload);

            vp.ResetEvent.WaitOne();

            return vp.Response;
        }

        /// <summary>
        /// Gets config data in DLX editor
        /// </summary>
        /// <param name="key">client registration key</param>
        /// <param name="hlpBlobToConvert">set DLX config to this then calls plugin's 'GetPaddeddConfigData'</param>
        /// <returns>configuration data as byte blob</returns>
        public Response<byte[]> GetPaddedConfigData(Guid key, byte[] hlpBlobToConvert)
        {
            // The handler loads the given blob into an offline plugin before asking for padded
            // data, so the plugin's previous program is replaced.
            this.StartDlxThread();
            ValuePairClassWithData vp = new ValuePairClassWithData();
            vp.Key = key;
            vp.ResetEvent = new ManualResetEvent(false);
            this.m_threadData.Context.Post(new Action<ValuePairClassWithData, byte[]>(GetPaddedConfigData), vp, hlpBlobToConvert);

            vp.ResetEvent.WaitOne();

            return vp.Response;
        }

        /// <summary>
        /// Gets config data in editor and compares it to default value (or logic disable state)
        /// </summary>
        /// <param name="key">client registration key</param>
        /// <param name="hlpToCompare">reference configuration</param>
        /// <returns>true if equal</returns>
        public Response<bool> CompareToDefault(Guid key, byte[] hlpToCompare)
        {
            // The handler answers with a bool packed as BitConverter bytes inside the byte-array
            // Response.
            this.StartDlxThread();
            ValuePairClassWithData vp = new ValuePairClassWithData();
            vp.Key = key;
            vp.ResetEvent = new ManualResetEvent(false);
            this.m_threadData.Context.Post(new Action<ValuePairClassWithData, byte[]>(CompareToDefault), vp, hlpToCompare);

            vp.ResetEvent.WaitOne();

            bool retValue = false;
            // The bytes are unpacked only on success; on failure false travels with the failing
            // Result.
            if (vp.Response.Result.IsSuccess())
            {
                retValue = BitConverter.ToBoolean(vp.Response.Data, 0);
            }

            return new Response<bool>(vp.Response, retValue);
        }

        /// <summary>
        /// Gets config data in editor and compares it to target
        /// </summary>
        /// <param name="key">client registration key</param>
        /// <param name="sourceData">reference configuration</param>
        /// <param name="targetData">configuration to compare</param>
        /// <returns>comparison result</returns>
        public Response<CompareResult> CompareToTarget(Guid key, byte[] sourceData, byte[] targetData)
        {
            // The generic handshake brings the CompareResult back typed. The handler passes
            // targetData ahead of sourceData to CompareDlxData, which matches that method's
            // parameter order.
            this.StartDlxThread();
            GenericInterlockClass<CompareResult> resp = new GenericInterlockClass<CompareResult>();
            resp.Key = key;
            resp.ResetEvent = new ManualResetEvent(false);
            this.m_threadData.Context.Post(new Action<GenericInterlockClass<CompareResult>, byte[], byte[]>(CompareToTarget), resp, sourceData, targetData);

            resp.ResetEvent.WaitOne();

            return resp.Response;
        }

        /// <summary>
        /// Loads DLX data into editor
        /// </summary>
        /// <param name="key">client registration key</param>
        /// <param name="hlpData">data</param>
        /// <returns>result</returns>
        public Result DownloadDeviceLogixHlpData(Guid key, byte[] hlpData)
        {
            // Loads the blob into an online plugin and then asks the plugin to download to the
            // device; only a Result comes back.
            this.StartDlxThread();
            ValuePairClass vp = new ValuePairClass();
            vp.Key = key;
            vp.ResetEvent = new ManualResetEvent(false);
            this.m_threadData.Context.Post(new Action<ValuePairClass, byte[]>(DownloadDeviceLogixHlpData), vp, hlpData);

            vp.ResetEvent.WaitOne();

            return vp.Response;
        }

        /// <summary>
        /// Unloads editor
        /// </summary>
        /// <param name="key">client registration key</param>
        /// <returns>result</returns>
        internal Result CloseDeviceLogixEditor(Guid key)
        {
            // Without a running thread no plugin can be loaded, so success is returned and no
            // thread is started.
            if (this.m_dlxEditorThread.IsNull() ||
                this.m_dlxEditorThread.IsAlive == false)
            {
                return Result.GetSuccessResult();
            }

            ValuePairClass vp = new ValuePairClass();
            vp.Key = key;
            vp.ResetEvent = new ManualResetEvent(false);
            // UnloadDlxEditor uses the dictionary indexer, so an unknown key comes back as an
            // exception converted to a Result.
            this.m_threadData.Context.Post(new Action<ValuePairClass>(UnloadDlxEditor), vp);

            vp.ResetEvent.WaitOne();

            return vp.Response;
        }

        /// <summary>
        /// Verifies that data in editor is consistent with device
        /// </summary>
        /// <param name="key">client registration key</param>
        /// <returns>true if equal</returns>
        public Response<bool> VerifyEditorConfiguration(Guid key)
        {
            // Returns true without starting a thread when none is running.
            if (this.m_dlxEditorThread.IsNull() ||
                this.m_dlxEditorThread.IsAlive == false)
            {
                return new Response<bool>(true, DateTime.UtcNow);
            }

            ValuePairClassWithData vp = new ValuePairClassWithData();
            vp.Key = key;
            vp.ResetEvent = new ManualResetEvent(false);
            this.m_threadData.Context.Post(new Action<ValuePairClassWithData>(VerifyEditorConfiguration), vp);

            vp.ResetEvent.WaitOne();

            bool retValue = false;
            // Same unpacking as CompareToDefault: a bool at index 0 of the Data bytes, read only
            // on success.
            if (vp.Response.Result.IsSuccess())
            {
                retValue = BitConverter.ToBoolean(vp.Response.Data, 0);
            }

            return new Response<bool>(vp.Response, retValue);
        }

        /// <summary>
        /// Loads HLP program into plugin
        /// </summary>
        /// <param name="key">client key</param>
        /// <param name="online">true if device is online</param>
        /// <returns>result</returns>
        public Result LoadUserProgram(Guid key, bool online)
        {
            // SendFunc hands back the handler's return value, so no handshake object is needed;
            // the Thread handlers it runs catch exceptions and return them as Results.
            this.StartDlxThread();
            return this.m_threadData.Context.SendFunc(new Func<Guid, bool, Result>(ThreadLoadUserProgram), key, online);
        }


        /// <summary>
        /// Get ConfigProperties
        /// </summary>
        /// <param name="key">client key</param>
        /// <param name="isOnline">true if device is online</param>
        /// <returns>response</returns>
        public Response<ConfigProperties> GetConfigProperties(Guid key, bool isOnline)
        {
            // isOnline chooses between an online and an offline plugin inside
            // ThreadGetConfigProperties before the properties are read.
            this.StartDlxThread();
            return this.m_threadData.Context.SendFunc(new Func<Guid, bool, Response<ConfigProperties>>(ThreadGetConfigProperties), key, isOnline);
        }

        /// <summary>
        /// Set ConfigProperties
        /// </summary>
        /// <param name="key">client key</param>
        /// <param name="properties">properties</param>
        /// <param name="isOnline">true if device is online</param>
        /// <returns>result</returns>
        public Result SetConfigProperties(Guid key, ConfigProperties properties, bool isOnline)
        {
            // The plugin is put in the mode isOnline asks for before the properties are written.
            this.StartDlxThread();
            return this.m_threadData.Context.SendFunc(new Func<Guid, ConfigProperties, bool, Result>(ThreadSetConfigProperties), key, properties, isOnline);
        }

        /// <summary>
        /// Get Logic Enable 
        /// </summary>
        /// <param name="key">client key</param>
        /// <returns>result</returns>
        public Response<LogicEnabledStatus> GetLogicEnable(Guid key)
        {
            // Always uses an online plugin; see ThreadGetLogicEnable.
            this.StartDlxThread();
            return this.m_threadData.Context.SendFunc(new Func<Guid, Response<LogicEnabledStatus>>(ThreadGetLogicEnable), key);
        }

        /// <summary>
        /// Sets Logic Enable
        /// </summary>
        /// <param name="key">client key</param>
        /// <param name="value">value to set</param>
        /// <returns>result</returns>
        public Response<LogicEnabledStatus> SetLogicEnable(Guid key, LogicEnabledStatus value)
        {
            // Only LogicDisabled_Status and LogicEnabled_Status are accepted; the Response carries
            // the status the plugin reports back.
            this.StartDlxThread();
            return this.m_threadData.Context.SendFunc(new Func<Guid, LogicEnabledStatus, Response<LogicEnabledStatus>>(ThreadSetLogicEnable), key, value);
        }

        /// <summary>
        /// Clears Editor Type
        /// </summary>
        /// <param name="key">client key</param>
        /// <returns>result</returns>
        public Result ClearEditorType(Guid key)
        {
            // Runs on an offline plugin, creating one if needed.
            this.StartDlxThread();
            return this.m_threadData.Context.SendFunc(new Func<Guid, Result>(ThreadClearEditorType), key);
        }

        #endregion Singleton API

        #region Plugin Wrappers

        /// <summary>
        /// Posted from UnregisterDlxClient and the IsAnEditorLaunched setter so the release runs on
        /// the editor thread; a null entry is skipped.
        /// </summary>
        private void ReleasePluginInstance(IDlxPlugIn3 plugin)
        {
            if (plugin.IsNotNull())
            {
                Marshal.ReleaseComObject(plugin);
            }
        }

        /// <summary>
        /// Ensures a plugin in online animate mode, then copies the capability blob the plugin
        /// returns in COM task memory into a managed array.
        /// </summary>
        private void UploadDeviceLogixCapabilites(ValuePairClassWithData vp)
        {
            try
            {
                Result result = CreateOnlineEditorInstance(vp.Key, true);
                if (!result.IsSuccess())
                {
                    // The failing Result keeps its other fields but gets this operation's header
                    // and message.
                    result.Header = Properties.Resources.CantUploadDlxCapabilities_Header;
                    result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                    vp.Response = new Response<byte[]>(result);
                    return;
                }

                byte[] cap;
                uint size;
                IntPtr raw = IntPtr.Zero;
                try
                {
                    PluginInstanceData plugin = new PluginInstanceData();
                    // The lookup comes after CreateOnlineEditorInstance so the Plugin slot is
                    // filled; a key removed in the meantime throws KeyNotFoundException, which the
                    // outer catch turns into a Result.
                    lock (this)
                    {
                        plugin = this.Plugins[vp.Key];
                    }

                    // The plugin allocates the block at raw and reports its length in size; this
                    // side owns the memory and frees it below.
                    ComMfc.HResult hr = plugin.Plugin.GetDeviceLogixCapabilitiesBlob(out size, out raw);
                    if (hr != ComMfc.HResult.S_OK)
                    {
                        vp.Response = new Response<byte[]>(new Result(
                            string.Format(CultureInfo.InvariantCulture, "Plugin.GetDeviceLogixCapabilitiesBlob returned HRESULT 0x{0:X}", hr),
                            Properties.Resources.CantUploadDlxCapabilities_Header,
                            string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrGetCapabilities_Message, hr.ToString())));
                        return;
                    }

                    // Marshal from native to .NET
                    cap = new byte[size];
                    // Copies exactly size bytes, for example size 48 gives a 48-byte array.
                    System.Runtime.InteropServices.Marshal.Copy(raw, cap, 0, (int)size);
                }
                finally
                {
                    // Free CoTaskMem memory
                    if (raw != IntPtr.Zero)
                    {
                        // Runs even when the HRESULT check returns early or Copy throws, as long
                        // as the call filled the pointer.
                        Marshal.FreeCoTaskMem(raw);
                    }
                }

                vp.Response = new Response<byte[]>(cap, DateTime.UtcNow);
            }
            catch (Exception exception)
            {
                vp.Response = new Response<byte[]>(exception.GetAsResult());
            }
            finally
            {
                // Set on every path, exceptions included, so the blocked
                // UploadDeviceLogixCapabilities caller always wakes.
                vp.ResetEvent.Set();
            }
        }

        /// <summary>
        /// Runs synchronously through SendFunc. A freshly created online plugin has already loaded
        /// UserProgram inside CreateOnlineEditorInstance; the load below covers a reused plugin and
        /// the offline path.
        /// </summary>
        private Result ThreadLoadUserProgram(Guid key, bool online)
        {
            try
            {
                Result result;
                if (online)
                {
                    result = CreateOnlineEditorInstance(key, true);
                    if (!result.IsSuccess())
                    {
                        result.Header = Properties.Resources.CantLaunchDlxEditor_Header;
                        result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                        return result;
                    }
                }
                else
                {
                    result = CreateOfflineEditorInstance(key);
                    if (!result.IsSuccess())
                    {
                        result.Header = Properties.Resources.CantLaunchDlxEditor_Header;
                        result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                        return result;
                    }
                }

                PluginInstanceData plugin = new PluginInstanceData();
                lock (this)
                {
                    plugin = this.Plugins[key];
                }

                // An empty program counts as success in LoadProgramDataFromClient, so false here
                // means the HGLOBAL stream could not be created.
                if (!LoadProgramDataFromClient(key, plugin.ClientInfo.UserProgram.ToArray()))
                {
                    return new Result("Error detected from LoadProgramDataFromClient", Properties.Resources.CantLoadDlx_Header, Properties.Resources.FailedToCreateDlxEditor_Message);
                }

                // This is the creation Result, which is a success at this point.
                return result;
            }
            catch (Exception exception)
            {
                return exception.GetAsResult();
            }
        }

        private Response<ConfigProperties> ThreadGetConfigProperties(Guid key, bool isOnline)
        {
            try
            {
                Result result = Result.GetSuccessResult();
                if (isOnline)
                {
                    // Online reads ask for animate mode (true), the same as the other online paths
                    // here.
                    result = CreateOnlineEditorInstance(key, true);
                }
                else
                {
                    result = CreateOfflineEditorInstance(key);
                }

                if (!result.IsSuccess())
                {
                    result.Header = Properties.Resources.CantLoadDlx_Header;
                    result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                    return new Response<ConfigProperties>(result);
                }

                string name = string.Empty;
                String author = string.Empty;
                String description = string.Empty;

                PluginInstanceData plugin = new PluginInstanceData();
                lock (this)
                {
                    plugin = this.Plugins[key];
                }

                IPersistStream ips = plugin.Plugin as IPersistStream;
                ips.IsDirty();

                // The out values arrive in author, name, description order, and ConfigProperties
                // is built below in that same order.
                ComMfc.HResult hr = plugin.Plugin.GetConfigProperties(out author, out name, out description);
                if (hr != ComMfc.HResult.S_OK)
                {
                    return new Response<ConfigProperties>(new Result(
                        string.Format(CultureInfo.InvariantCulture, "Plugin.GetConfigProperties returned HRESULT 0x{0:X}", hr),
                        Properties.Resources.CantUploadDlxProgram_Header,
                        string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrUploadProgram_Message, hr.ToString())));
                }

                return new Response<ConfigProperties>(new ConfigProperties(author, name, description), DateTime.UtcNow);
            }
            catch (Exception exception)
            {
                return new Response<ConfigProperties>(exception.GetAsResult());
            }
        }

        private Result ThreadSetConfigProperties(Guid key, ConfigProperties properties, bool isOnline)
        {
            try
            {
                // The initial success value is always replaced by one of the two create calls
                // below.
                Result result = Result.GetSuccessResult();
                if (isOnline)
                {
                    result = CreateOnlineEditorInstance(key, true);
                }
                else
                {
                    result = CreateOfflineEditorInstance(key);
                }

                if (!result.IsSuccess())
                {
                    result.Header = Properties.Resources.CantLoadDlx_Header;
                    result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                    return result;
                }

                PluginInstanceData plugin = new PluginInstanceData();
                lock (this)
                {
                    plugin = this.Plugins[key];
                }

                // Each property string is converted with Marshal.StringToBSTR before being passed
                // to the plugin.
                ComMfc.HResult hr = plugin.Plugin.SetConfigProperties(Marshal.StringToBSTR(properties.Author), Marshal.StringToBSTR(properties.Revision), Marshal.StringToBSTR(properties.Description));
                if (hr != ComMfc.HResult.S_OK)
                {
                    return new Result(
                        string.Format(CultureInfo.InvariantCulture, "Plugin.SetConfigProperties returned HRESULT 0x{0:X}", hr),
                        Properties.Resources.CantUploadDlxProgram_Header,
                        string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrUploadProgram_Message, hr.ToString()));
                }

                return result;
            }
            catch (Exception exception)
            {
                return exception.GetAsResult();
            }
        }

        private Response<LogicEnabledStatus> ThreadGetLogicEnable(Guid key)
        {
            try
            {
                // Logic state is always read through an online plugin in animate mode; a failed
                // create returns a failing Response with no status.
                Result result = CreateOnlineEditorInstance(key, true);
                if (!result.IsSuccess())
                {
                    result.Header = Properties.Resources.CantLoadDlx_Header;
                    result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                    return new Response<LogicEnabledStatus>(result);
                }

                PluginInstanceData plugin = new PluginInstanceData();
                lock (this)
                {
                    plugin = this.Plugins[key];
                }

                LogicEnabledStatus logicEnabledStatus;
                ComMfc.HResult hr = plugin.Plugin.GetLogicEnabled(out logicEnabledStatus);
                if (hr != ComMfc.HResult.S_OK)
                {
                    return new Response<LogicEnabledStatus>(new Result(
                        string.Format(CultureInfo.InvariantCulture, "Plugin.GetLogicEnabled returned HRESULT 0x{0:X}", hr),
                        Properties.Resources.CantUploadDlxProgram_Header,
                        string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrUploadProgram_Message, hr.ToString())));
                }

                return new Response<LogicEnabledStatus>(logicEnabledStatus, DateTime.UtcNow);
            }
            catch (Exception exception)
            {
                return new Response<LogicEnabledStatus>(exception.GetAsResult());
            }
        }

        private Response<LogicEnabledStatus> ThreadSetLogicEnable(Guid key, LogicEnabledStatus value)
        {
            try
            {
                Result result = CreateOnlineEditorInstance(key, true);
                if (!result.IsSuccess())
                {
                    result.Header = Properties.Resources.CantLoadDlx_Header;
                    result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                    return new Response<LogicEnabledStatus>(result);
                }

                int intValue;
                // Maps the enum to the plugin's integer: LogicDisabled_Status becomes 0 and
                // LogicEnabled_Status becomes 1; any other value returns a failure before the
                // plugin call.
                if (value.Equals(LogicEnabledStatus.LogicDisabled_Status))
                {
                    intValue = 0;
                }
                else if (value.Equals(LogicEnabledStatus.LogicEnabled_Status))
                {
                    intValue = 1;
                }
                else
                {
                    return new Response<LogicEnabledStatus>(new Result("Invalid Logic Enable state specified.", Properties.Resources.DlxPluginErr_Header, Properties.Resources.LogicStatusUnknown_Message));
                }

                PluginInstanceData plugin = new PluginInstanceData();
                lock (this)
                {
                    plugin = this.Plugins[key];
                }

                LogicEnabledStatus newStatus;
                ComMfc.HResult hr = plugin.Plugin.SetLogicEnabled(intValue, out newStatus);
                // Uses Succeeded() instead of comparing with S_OK, so success codes other than
                // S_OK, such as S_FALSE, still return newStatus.
                if (!hr.Succeeded())
                {
                    return new Response<LogicEnabledStatus>(new Result(
                        string.Format(CultureInfo.InvariantCulture, "Plugin.SetLogicEnabled returned HRESULT 0x{0:X}", hr),
                        Properties.Resources.CantUploadDlxProgram_Header,
                        string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrUploadProgram_Message, hr.ToString())));
                }

                return new Response<LogicEnabledStatus>(newStatus, DateTime.UtcNow);
            }
            catch (Exception exception)
            {
                return new Response<LogicEnabledStatus>(exception.GetAsResult());
            }
        }

        /// <summary>
        /// Runs on the editor thread after LaunchDeviceLogixEditor has claimed the editor; each
        /// failure path reports through callback and clears IsAnEditorLaunched so another launch
        /// can be tried.
        /// </summary>
        private void ThreadLaunchDeviceLogixEditor(Guid key, DeviceLogixEditorState editorState, Action<Response> callback)
        {
            Result result;

            PluginInstanceData plugin = new PluginInstanceData();
            bool registered;
            lock (this)
            {
                // TryGetValue is used because the client may have unregistered between the post
                // and this run.
                registered = this.Plugins.TryGetValue(key, out plugin);
            }

            if (!registered)
            {
                callback(new Response(null, new Result("ThreadLaunchDeviceLogixEditor - Plugins does not have provided key - " + key.ToString(), Properties.Resources.DlxPluginErr_Header, Properties.Resources.NoPluginRegisteredForTheProvidedKey), DateTime.UtcNow));
                this.IsAnEditorLaunched = false;
                return;
            }

            try
            {
                // OnlineAnimate and OnlineEdit both go online, with animateMode true only for
                // OnlineAnimate; any other state opens offline.
                if (editorState.Equals(DeviceLogixEditorState.OnlineAnimate) ||
                    editorState.Equals(DeviceLogixEditorState.OnlineEdit))
                {
                    result = CreateOnlineEditorInstance(key, editorState.Equals(DeviceLogixEditorState.OnlineAnimate));
                    if (!result.IsSuccess())
                    {
                        result.Header = Properties.Resources.CantLaunchDlxEditor_Header;
                        result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                        callback(new Response(null, result, DateTime.UtcNow));
                        this.IsAnEditorLaunched = false;
                        return;
                    }
                }
                else
                {
                    result = CreateOfflineEditorInstance(key);
                    if (!result.IsSuccess())
                    {
                        result.Header = Properties.Resources.CantLaunchDlxEditor_Header;
                        result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                        callback(new Response(null, result, DateTime.UtcNow));
                        this.IsAnEditorLaunched = false;
                        return;
                    }
                }

                // The return value is not checked here, so a stream failure does not stop the
                // launch.
                LoadProgramDataFromClient(key, plugin.ClientInfo.UserProgram.ToArray());

                // BringEditorToForeground is called whatever StartEditor returned; the HRESULT is
                // checked only afterwards.
                ComMfc.HResult hr = plugin.Plugin.StartEditor();
                plugin.Plugin.BringEditorToForeground();

                // If StartEditor does not return S_OK, the launch claim is released and the
                // callback reports the failure.
                if (hr != ComMfc.HResult.S_OK)
                {
                    this.IsAnEditorLaunched = false;
                    callback(new Response(null, new Result(
                        string.Format(CultureInfo.InvariantCulture, "Plugin.StartEditor returned HRESULT 0x{0:X}", hr),
                        Properties.Resources.CantLaunchDlxEditor_Header,
                        Properties.Resources.FailedToCreateDlxEditor_Message), DateTime.UtcNow));
                    return;
                }

                // On success IsAnEditorLaunched stays true until SetNotifyEditorClosed is called.
                callback(new Response(null, Result.GetSuccessResult(), DateTime.UtcNow));
            }
            catch (Exception exception)
            {
                // Registration was confirmed above, so plugin is non-null here and the client's
                // progress dialog can be hidden before the failure is reported.
                plugin.ClientInfo.ProgressDialog.Hide();
                callback(new Response(null, exception.GetAsResult(), DateTime.UtcNow));
                this.IsAnEditorLaunched = false;
            }
        }

        /// <summary>
        /// Works on an offline plugin; any exception thrown on the SetEditorType path is caught and
        /// returned as the Result.
        /// </summary>
        public Result ThreadClearEditorType(Guid key)
        {
            try
            {
                Result result = CreateOfflineEditorInstance(key);

                if (!result.IsSuccess())
                {
                    result.Header = Properties.Resources.CantLoadDlx_Header;
                    result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                    return result;
                }

                PluginInstanceData plugin = new PluginInstanceData();
                lock (this)
                {
                    plugin = this.Plugins[key];
                }

                (plugin.Plugin.SetEditorType(EditorType.UnspecifiedEditorType).GetAsResult()).ThrowIfNotSuccess();
                
                return Result.GetSuccessResult();
            }
            catch (Exception exception)
            {
                return exception.GetAsResult();
            }
        }

        /// <summary>
        /// Feeds a byte blob into the plugin through IPersistStream.Load using a temporary HGLOBAL
        /// stream. Null or empty data returns true without touching the plugin. false means only
        /// that the stream could not be created; exceptions from Write, Seek or Load reach the
        /// caller.
        /// </summary>
        private bool LoadProgramDataFromClient(Guid key, byte[] programData)
        {
            if (programData == null || programData.Length == 0)
            {
                return true;
            }

            PluginInstanceData plugin = new PluginInstanceData();
            lock (this)
            {
                plugin = this.Plugins[key];
            }

            IPersistStream ips = plugin.Plugin as IPersistStream;

            LORLEVEX.Utilities.ComMfc.IMfcStream Stream = null;
            try
            {
                int retVal = CreateStreamOnHGlobal(IntPtr.Zero, true, ref Stream);
                if (retVal != 0)
                {
                    if (Logger.Instance.IsErrorEnabled)
                    {
                        Logger.Instance.Error("Load HLP data into Stream failed.");
                    }
                    return false;
                }

                uint bytesWritten;
                // Write leaves the position at the end of the data, so the Seek back to offset 0
                // from the start is needed, or Load would find nothing left to read.
                Stream.Write(programData, (uint)programData.Length, out bytesWritten);

                long offset = 0;
                ulong newPosition;
                Stream.Seek(offset, SeekOrigin.Begin, out newPosition);

                ips.Load(Stream);
            }
            finally
            {
                if (Stream != null)
                {
                    // Releasing the stream also frees its HGLOBAL because it was created with
                    // fDeleteOnRelease set to true.
                    Marshal.ReleaseComObject(Stream);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the plugin's current program as bytes by saving it into a temporary stream. The
        /// unknown-key case sets the event itself because the try/finally that normally sets it has
        /// not been entered yet.
        /// </summary>
        private void GetDeviceLogixHlpData(ValuePairClassWithData vp, bool uploadOnlineData)
        {
            byte[] rawData;

            PluginInstanceData plugin = new PluginInstanceData();
            lock (this)
            {
                if (!this.Plugins.TryGetValue(vp.Key, out plugin))
                {
                    vp.Response = new Response<byte[]>(new Result("GetDeviceLogixHlpData - Plugins does not have provided key - " + vp.Key.ToString(), Properties.Resources.DlxPluginErr_Header, Properties.Resources.NoPluginRegisteredForTheProvidedKey));
                    vp.ResetEvent.Set();
                    return;
                }
            }

            try
            {
                Result result = null;
                if (uploadOnlineData)
                {
                    result = CreateOnlineEditorInstance(vp.Key, true);
                    if (!result.IsSuccess())
                    {
                        result.Header = Properties.Resources.CantUploadDlxProgram_Header;
                        result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                        vp.Response = new Response<byte[]>(result);
                        return;
                    }

                    // Upload pulls the program from the device into the plugin, so the Save below
                    // writes the device's data.
                    ComMfc.HResult hr = plugin.Plugin.Upload();
                    if (hr != ComMfc.HResult.S_OK)
                    {
                        vp.Response = new Response<byte[]>(new Result(
                        "GetDeviceLogixHlpData - got error HRESULT from Plugin.Upload",
                        Properties.Resources.CantUploadDlxProgram_Header,
                        string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrUploadProgram_Message, hr.ToString())));
                        return;
                    }
                }
                else
                {
                    // Offline, the plugin's existing contents are saved as they are.
                    result = CreateOfflineEditorInstance(vp.Key);
                    if (!result.IsSuccess())
                    {
                        result.Header = Properties.Resources.CantLoadDlx_Header;
                        result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                        vp.Response = new Response<byte[]>(result);
                        return;
                    }
                }

                var persistStream = plugin.Plugin as IPersistStream;

                // To avoid leaking RCW references; olectl tlbp can be confused about managed 'ref' keyword and see as pointer to pointer
                LORLEVEX.Utilities.ComMfc.IMfcStream Stream = null;
                try
                {
                    ComMfc.HResult hr = (ComMfc.HResult)CreateStreamOnHGlobal(IntPtr.Zero, true, ref Stream);
                    if (hr != ComMfc.HResult.S_OK)
                    {
                        vp.Response = new Response<byte[]>(new Result("GetDeviceLogixHlpData - got error HRESULT from CreateStreamOnHGlobal", Properties.Resources.CantUploadDlxProgram_Header, Properties.Resources.FailedToCreateIMfcStreamInterface));
                    }

                    // Save with 0 for fClearDirty leaves the plugin's dirty state unchanged.
                    persistStream.Save(Stream, 0);

                    long offset = 0;
                    ulong newPosition;

                    // Seeking 0 from the end puts the stream length in newPosition, for example
                    // 1200 for a 1200-byte save; the second seek rewinds so Read starts at byte 0.
                    Stream.Seek(offset, SeekOrigin.End, out newPosition);
                    ulong streamSize = newPosition;

                    Stream.Seek(offset, SeekOrigin.Begin, out newPosition);
                    byte[] streamData = new byte[streamSize];

                    uint bytesRead;
                    Stream.Read(streamData, (uint)streamSize, out bytesRead);

                    // Only bytesRead bytes are kept, so a short read gives a shorter array instead
                    // of trailing zeros.
                    rawData = new byte[bytesRead];
                    Array.Copy(streamData, rawData, bytesRead);
                }
                finally
                {
                    if (Stream != null)
                    {
                        Marshal.ReleaseComObject(Stream);
                    }
                }

                vp.Response = new Response<byte[]>(rawData, DateTime.UtcNow);
            }
            catch (Exception exception)
            {
                // After an exception the plugin is unloaded and its COM reference dropped; with
                // the slot null, the next call for this key creates a new instance.
                plugin.ClientInfo.ProgressDialog.Hide();
                plugin.Plugin.UnloadEditor();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(plugin.Plugin);
                plugin.Plugin = null;

                vp.Response = new Response<byte[]>(exception.GetAsResult());
            }
            finally
            {
                // Set on every path after the key check, so GetDeviceLogixHlpData(Guid, bool)
                // always wakes.
                vp.ResetEvent.Set();
            }
        }

        /// <summary>
        /// Loads the given blob into an offline plugin, then copies the padded configuration the
        /// plugin returns in COM task memory.
        /// </summary>
        private void GetPaddedConfigData(ValuePairClassWithData vp, byte[] hlpBlobToConvert)
        {
            byte[] rawData;
            uint rawSize;

            PluginInstanceData plugin = new PluginInstanceData();
            lock (this)
            {
                if (!this.Plugins.TryGetValue(vp.Key, out plugin))
                {
                    vp.Response = new Response<byte[]>(new Result("GetPaddedConfigData - Plugins does not have provided key - " + vp.Key.ToString(), Properties.Resources.DlxPluginErr_Header, Properties.Resources.NoPluginRegisteredForTheProvidedKey));
                    vp.ResetEvent.Set();
                    return;
                }
            }

            try
            {
                Result result = CreateOfflineEditorInstance(vp.Key);
                if (!result.IsSuccess())
                {
                    result.Header = Properties.Resources.CantLoadDlx_Header;
                    result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                    vp.Response = new Response<byte[]>(result);
                    return;
                }

                // An empty hlpBlobToConvert loads nothing, so the padded data then comes from
                // whatever program the plugin already held.
                if (!LoadProgramDataFromClient(vp.Key, hlpBlobToConvert))
                {
                    vp.Response = new Response<byte[]>(new Result("GetPaddedConfigData - call to LoadProgramDataFromClient failed",
                         Properties.Resources.CantLoadDlx_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.FailedToCreateDlxEditor_Message, ((ComMfc.HResult)ComMfc.HResult.E_UNEXPECTED).ToString())));
                    return;
                }

                IntPtr blob = IntPtr.Zero;
                try
                {
                    // The plugin allocates the block at blob and reports its length in rawSize; it
                    // is freed in the finally block below.
                    ComMfc.HResult hr = plugin.Plugin.GetPaddedConfigData(out rawSize, out blob);
                    if (hr != ComMfc.HResult.S_OK)
                    {
                        vp.Response = new Response<byte[]>(new Result(
                             "GetPaddedConfigData - got error HResult from Plugin.GetPaddedConfigData", Properties.Resources.DlxPluginErr_Header, String.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrGetPaddedConfig_Message, hr.ToString())));
                        return;
                    }

                    rawData = new byte[rawSize];
                    Marshal.Copy(blob, rawData, 0, (int)rawSize);
                }
                finally
                {
                    if (blob != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(blob);
                    }
                }

                vp.Response = new Response<byte[]>(rawData, DateTime.UtcNow);
            }
            catch (Exception exception)
            {
                plugin.ClientInfo.ProgressDialog.Hide();
                vp.Response = new Response<byte[]>(exception.GetAsResult());
            }
            finally
            {
                // Set on every path after the key check, including early returns from inside the
                // try.
                vp.ResetEvent.Set();
            }
        }

        /// <summary>
        /// Loads the reference blob into an offline plugin, asks the plugin whether the device
        /// configuration matches its default value, and returns the answer as BitConverter bytes.
        /// </summary>
        private void CompareToDefault(ValuePairClassWithData vp, byte[] hlpToCompare)
        {
            try
            {
                Result result = CreateOfflineEditorInstance(vp.Key);
                if (!result.IsSuccess())
                {
                    result.Header = Properties.Resources.CantLoadDlx_Header;
                    result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                    vp.Response = new Response<byte[]>(result);
                    return;
                }

                if (!LoadProgramDataFromClient(vp.Key, hlpToCompare))
                {
                    vp.Response = new Response<byte[]>(new Result("CompareToDefault - call to LoadProgramDataFromClient failed",
                         Properties.Resources.CantLoadDlx_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.FailedToCreateDlxEditor_Message, ((ComMfc.HResult)ComMfc.HResult.E_UNEXPECTED).ToString())));
                    return;
                }

                PluginInstanceData plugin = new PluginInstanceData();
                lock (this)
                {
                    plugin = this.Plugins[vp.Key];
                }

                bool retValue;
                // Only S_FALSE counts as different from default; S_OK and any failing HRESULT both
                // yield true.
                if (plugin.Plugin.CompareDeviceConfigWithDefaultValue() == ComMfc.HResult.S_FALSE)
                {
                    retValue = false;
                }
                else
                {
                    retValue = true;
                }

                vp.Response = new Response<byte[]>(BitConverter.GetBytes(retValue), DateTime.UtcNow);
            }
            catch (Exception exception)
            {
                vp.Response = new Response<byte[]>(exception.GetAsResult());
            }
            finally
            {
                vp.ResetEvent.Set();
            }
        }

        /// <summary>
        /// Ensures an offline plugin and hands both blobs to CompareDlxData, which fills
        /// compareResult.
        /// </summary>
        private void CompareToTarget(GenericInterlockClass<CompareResult> vp, byte[] sourceData, byte[] targetData)
        {
            CompareResult compareResult = new CompareResult();

            try
            {
                Result result = CreateOfflineEditorInstance(vp.Key);
                if (!result.IsSuccess())
                {
                    result.Header = Properties.Resources.CantLoadDlx_Header;
                    result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                    vp.Response = new Response<CompareResult>(result);
                    return;
                }

                // compareResult is filled through ref; the Response carries both the Result and
                // that value, so a failed comparison still returns the CompareResult created
                // above.
                result = CompareDlxData(vp.Key, targetData, sourceData, ref compareResult);
                vp.Response = new Response<CompareResult>(null, result, compareResult, DateTime.UtcNow);
            }
            catch (Exception exception)
            {
                vp.Response = new Response<CompareResult>(exception.GetAsResult());
            }
            finally
            {
                vp.ResetEvent.Set();
            }
        }

        /// <summary>
        /// Wraps each blob in its own HGLOBAL stream rewound to 0 and passes both to
        /// CompareMultipleDeviceStream in target, source order. Early returns inside the try still
        /// run the finally block, so whichever streams were created get released.
        /// </summary>
        private Result CompareDlxData(Guid key, byte[] targetData, byte[] sourceData, ref CompareResult compareResult)
        {
            LORLEVEX.Utilities.ComMfc.IMfcStream TargetStream = null;
            LORLEVEX.Utilities.ComMfc.IMfcStream SourceStream = null;

            try
            {
            int retVal = CreateStreamOnHGlobal(IntPtr.Zero, true, ref TargetStream);
            if (retVal != 0)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Load HLP data into Stream failed.");
                }
                return new Result("CompareDlxData - Load HLP data into Stream failed.", Properties.Resources.CantCompareDlx_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrLoadTargetDataIntoStream_Message, ((ComMfc.HResult)retVal).ToString()));
            }

            uint bytesWritten;
            // targetData.Length is read directly, so targetData must not be null; the same holds
            // for sourceData below.
            TargetStream.Write(targetData, (uint)targetData.Length, out bytesWritten);

            long offset = 0;
            ulong newPosition;
            // Rewinding is needed because Write left the position at the end of the data.
            TargetStream.Seek(offset, SeekOrigin.Begin, out newPosition);

            retVal = CreateStreamOnHGlobal(IntPtr.Zero, true, ref SourceStream);
            if (retVal != 0)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Load HLP data into Stream failed.");
                }
                return new Result("CompareDlxData - Load HLP data into Stream failed.", Properties.Resources.CantCompareDlx_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrLoadSourceDataIntoStream_Message, ((ComMfc.HResult)retVal).ToString()));
            }

            SourceStream.Write(sourceData, (uint)sourceData.Length, out bytesWritten);

            offset = 0;
            SourceStream.Seek(offset, SeekOrigin.Begin, out newPosition);

            PluginInstanceData plugin = new PluginInstanceData();
            lock (this)
            {
                plugin = this.Plugins[key];
            }

            // Any nonzero HRESULT, success codes such as S_FALSE included, is reported as a
            // comparison failure.
            retVal = (int)plugin.Plugin.CompareMultipleDeviceStream(TargetStream, SourceStream, CompareType.CompareTwoStreams, out compareResult);
            if (retVal != 0)
            {
                return new Result("CompareDlxData - error HResult from Plugin.CompareMultipleDeviceStream", Properties.Resources.CantCompareDlx_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrCompareTwoSteams_Message, ((ComMfc.HResult)retVal).ToString()));
            }
            }

            finally
            {
                if (TargetStream != null)
                {
                    Marshal.ReleaseComObject(TargetStream);
                }

                if (SourceStream != null)
                {
                    Marshal.ReleaseComObject(SourceStream);
                }
            }

            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Ensures an online plugin in animate mode, replaces its program with hlpData, and asks
        /// the plugin to download to the device.
        /// </summary>
        private void DownloadDeviceLogixHlpData(ValuePairClass vp, byte[] hlpData)
        {
            try
            {
                Result result = CreateOnlineEditorInstance(vp.Key, true);
                if (!result.IsSuccess())
                {
                    result.Header = Properties.Resources.CantDownloadDlxProgram_Header;
                    result.Message = Properties.Resources.FailedToCreateDlxEditor_Message;
                    vp.Response = result;
                    return;
                }

                // An empty hlpData loads nothing, so the download then sends whatever program the
                // plugin already held.
                if (!LoadProgramDataFromClient(vp.Key, hlpData))
                {
                    vp.Response = new Result("DownloadDeviceLogixHlpData - error from LoadProgramDataFromClient",
                         Properties.Resources.CantDownloadDlxProgram_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrLoadSourceDataIntoStream_Message, ((ComMfc.HResult)(ComMfc.HResult.E_UNEXPECTED)).ToString()));
                    return;
                }

                PluginInstanceData plugin = new PluginInstanceData();
                lock (this)
                {
                    plugin = this.Plugins[vp.Key];
                }

                ComMfc.HResult hr = plugin.Plugin.Download(DownloadType.DeviceDownloadOutsideEditor);
                // Succeeded() accepts success codes other than S_OK.
                if (!hr.Succeeded())
                {
                    vp.Response = new Result("DownloadDeviceLogixHlpData - error HResult from Plugin.Download",
                         Properties.Resources.CantDownloadDlxProgram_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrDownloadProgram_Message, hr.ToString()));
                    return;
                }

                vp.Response = Result.GetSuccessResult();
            }
            catch (Exception exception)
            {
                vp.Response = exception.GetAsResult();
            }
            finally
            {
                vp.ResetEvent.Set();
            }
        }

        /// <summary>
        /// Uses the indexer, so an unknown key or a key with no plugin created ends in the catch as
        /// a failing Result. The plugin reference is kept after unloading, so later calls reuse the
        /// same COM object.
        /// </summary>
        private void UnloadDlxEditor(ValuePairClass vp)
        {
            try
            {
                PluginInstanceData plugin = new PluginInstanceData();
                lock (this)
                {
                    plugin = this.Plugins[vp.Key];
                }

                ComMfc.HResult hr = plugin.Plugin.UnloadEditor();
                if (!hr.Succeeded())
                {
                    vp.Response = new Result("UnloadDlxEditor - error HResult from Plugin.UnloadEditor",
                        Properties.Resources.DlxPluginErr_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrUnloadEditor_Message, hr.ToString()));
                    return;
                }

                vp.Response = Result.GetSuccessResult();
            }
            catch (Exception exception)
            {
                vp.Response = exception.GetAsResult();
            }
            finally
            {
                vp.ResetEvent.Set();
            }
        }

        /// <summary>
        /// Asks the plugin to check its configuration against the device and returns the answer
        /// packed as BitConverter bytes.
        /// </summary>
        private void VerifyEditorConfiguration(ValuePairClassWithData vp)
        {
            try
            {
                PluginInstanceData plugin = new PluginInstanceData();
                lock (this)
                {
                    plugin = this.Plugins[vp.Key];
                }

                bool retValue;
                // Only S_OK counts as consistent; S_FALSE or any failure gives false.
                if (plugin.Plugin.VerifyConfig() != ComMfc.HResult.S_OK)
                {
                    retValue = false;
                }
                else
                {
                    retValue = true;
                }

                vp.Response = new Response<byte[]>(BitConverter.GetBytes(retValue), DateTime.UtcNow);
            }
            catch (Exception exception)
            {
                vp.Response = new Response<byte[]>(exception.GetAsResult());
            }
            finally
            {
                vp.ResetEvent.Set();
            }
        }

        /// <summary>
        /// Runs on the editor thread through SetMessageResponse and passes the reply fields one to
        /// one to the plugin's CIP event sink; a key that is not registered is ignored.
        /// </summary>
        private void TransmitResponse(MessageResponseData responseData, Guid clientKey)
        {
            PluginInstanceData plugin;
            if (this.Plugins.TryGetValue(clientKey, out plugin))
            {
                plugin.CipEvents.TransmitResponse(
                      responseData.MessageId,
                      responseData.Status,
                      responseData.ResponseDataSize,
                      responseData.ResponseData,
                      responseData.CipGenErrCode,
                      responseData.CipAddErrCode,
                      responseData.ErrString);
            }
        }

        /// <summary>
        /// Create a new editor (online) plugin instance
        /// </summary>
        /// <returns>result</returns>
        private Result CreateOnlineEditorInstance(Guid key, bool animateMode)
        {
            // Either reuses an existing plugin by switching its mode, or creates one from the
            // ProgID, configures it, and loads the client's program. The online handlers call it
            // before touching Plugin.
            IDlxPlugIn4 plugin = null;
            IExmCipEvents cipEvents;

            PluginInstanceData pluginData = new PluginInstanceData();
            lock (this)
            {
                pluginData = this.Plugins[key];
            }

            try
            {
                if (!this.Plugins.ContainsKey(key))
                {
                    return new Result("CreateOnlineEditorInstance - Plugins does not have provided key - " + key.ToString(), Properties.Resources.DlxPluginErr_Header, Properties.Resources.NoPluginRegisteredForTheProvidedKey);
                }

                if (pluginData.Plugin != null)
                {
                    // The CIP event sink is fetched only if missing, so TransmitResponse has a
                    // target once a plugin exists.
                    if (pluginData.CipEvents.IsNull())
                    {
                        pluginData.Plugin.GetCommsEventObject(out cipEvents);
                        pluginData.CipEvents = cipEvents;
                    }

                    // On reuse animateMode selects 1 for animate or 0 otherwise, passed along with
                    // the client's CommAccess.
                    if (animateMode)
                    {
                        pluginData.Plugin.SetOnlineMode(1, pluginData.ClientInfo.CommAccess);
                    }
                    else
                    {
                        pluginData.Plugin.SetOnlineMode(0, pluginData.ClientInfo.CommAccess);
                    }

                    // Unverified-data handling and the read/write policy are applied again on
                    // every reuse, so a change to AllowWrites takes effect on the next call.
                    pluginData.Plugin.SaveUnverifiedDataHandling(UnverifiedDataHandling.UNVERIFIED_DATA_SAVE);
                    pluginData.Plugin.SetReadWriteMode(pluginData.ClientInfo.AllowWrites ? READWRITE_POLICY.READWRITE : READWRITE_POLICY.READ_ONLY);

                    return Result.GetSuccessResult();
                }

                // get plugin interface
                plugin = Activator.CreateInstance(Type.GetTypeFromProgID("LongTermDeviceLogixPlugIn.DLXPlugIn.1", true)) as IDlxPlugIn4;
                // Stored before configuration so the catch can release it if any setup call
                // throws.
                pluginData.Plugin = plugin;

                // set plugin properties
                plugin.ClientInsureConfigurationInSynch(0);
                plugin.SaveUnverifiedDataHandling(UnverifiedDataHandling.UNVERIFIED_DATA_SAVE);
                plugin.SetCommAndNetworkOverride(1);
                plugin.SetReadWriteMode(pluginData.ClientInfo.AllowWrites ? READWRITE_POLICY.READWRITE : READWRITE_POLICY.READ_ONLY);
                plugin.DisableControlsOnReadOnly(1);

                // get cipEvent interface
                plugin.GetCommsEventObject(out cipEvents);
                pluginData.CipEvents = cipEvents;

                // Set online mode and pass IMfcObject interface pointer to TransportRequest member function for communication
                plugin.SetOnlineMode(1, pluginData.ClientInfo.CommAccess);

                // Set the plugin site
                ((IObjectWithSite)plugin).SetSite(pluginData.ClientInfo.ClientSite);

                // A null UserProgram becomes an empty array, which LoadProgramDataFromClient
                // treats as nothing to load; its return value is not checked here.
                LoadProgramDataFromClient(key, pluginData.ClientInfo.UserProgram == null ? new byte[0] : pluginData.ClientInfo.UserProgram.ToArray());

                return Result.GetSuccessResult();
            }
            catch (Exception exception)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Exception during CreateOnlineEditorInstance", exception);
                }
                // Releasing and clearing the slot makes the next call create a new instance
                // instead of reusing a partly configured one.
                if (pluginData.Plugin != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pluginData.Plugin);
                    pluginData.Plugin = null;
                }

                return exception.GetAsResult();
            }
        }

        /// <summary>
        /// Create a new editor (offline) plugin instance
        /// </summary>
        /// <returns>result</returns>
        private Result CreateOfflineEditorInstance(Guid key)
        {
            // Offline counterpart of CreateOnlineEditorInstance: on reuse it switches to mode 0
            // with no comm access, and creation first requires a capabilities blob from the client
            // site.
            IDlxPlugIn4 plugin = null;

            PluginInstanceData pluginData = new PluginInstanceData();
            lock (this)
            {
                pluginData = this.Plugins[key];
            }

            try
            {
                if (pluginData.Plugin != null)
                {
                    // Offline mode passes null in place of CommAccess.
                    pluginData.Plugin.SetOnlineMode(0, null);
                    pluginData.Plugin.SaveUnverifiedDataHandling(UnverifiedDataHandling.UNVERIFIED_DATA_SAVE);
                    pluginData.Plugin.SetReadWriteMode(pluginData.ClientInfo.AllowWrites ? READWRITE_POLICY.READWRITE : READWRITE_POLICY.READ_ONLY);
                    return Result.GetSuccessResult();
                }

                uint size;
                byte[] cap;
                // The check needs S_OK, a nonzero size and a non-null array; for example, S_OK
                // with size 0 still returns the no-capabilities Result and no plugin is created.
                if (pluginData.ClientInfo.ClientSite.GetDeviceLogixCapabilitiesBlob(out size, out cap) != ComMfc.HResult.S_OK ||
                    size == 0 ||
                    cap == null)
                {
                    // No capabilities available, return message
                     return new Result("CreateOfflineEditorInstance - error or bad return from ClientSite.GetDeviceLogixCapabilitiesBlob",
                        Properties.Resources.CantLoadDlx_Header, null, new[] { Properties.Resources.NoCapabilities_Message }, new[] { Properties.Resources.RecreateDatabase_Message });
                }

                // get plugin interface
                plugin = Activator.CreateInstance(Type.GetTypeFromProgID("LongTermDeviceLogixPlugIn.DLXPlugIn.1", true)) as IDlxPlugIn4;
                pluginData.Plugin = plugin;

                // set plugin properties
                plugin.ClientInsureConfigurationInSynch(0);
                plugin.SaveUnverifiedDataHandling(UnverifiedDataHandling.UNVERIFIED_DATA_SAVE);
                plugin.SetCommAndNetworkOverride(1);
                plugin.SetReadWriteMode(pluginData.ClientInfo.AllowWrites ? READWRITE_POLICY.READWRITE : READWRITE_POLICY.READ_ONLY);
                plugin.DisableControlsOnReadOnly(1);

                // Set offline mode
                plugin.SetOnlineMode(0, null);

                // Set the plugin site
                ((IObjectWithSite)plugin).SetSite(pluginData.ClientInfo.ClientSite);

                // Unlike the online path, no program is loaded here; callers call
                // LoadProgramDataFromClient themselves when they need one.
                return Result.GetSuccessResult();
            }
            catch (Exception exception)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Exception during CreateOfflineEditorInstance", exception);
                }
                
                // Clearing the slot makes the next call build a new instance.
                if (pluginData.Plugin != null)
                {
                    Marshal.ReleaseComObject(pluginData.Plugin);
                    pluginData.Plugin = null;
                }

                return exception.GetAsResult();
            }
        }

        #endregion Plugin Wrappers

        #region Internal Pass Thru

        /// <summary>
        /// Transmits Message Response Data back to Dlx Plugin
        /// </summary>
        /// <param name="responseData"> Data being sent in response.</param>
        /// <param name="clientKey">client registration key</param>
        public void SetMessageResponse(MessageResponseData responseData, Guid clientKey)
        {
            // Posts only once an editor thread has published its context; before that the response
            // is dropped without error, and this method never starts the thread.
            if (this.m_threadData.Context != null)
            {
                this.m_threadData.Context.Post(new Action<MessageResponseData, Guid>(TransmitResponse), responseData, clientKey);
            }
        }

        #endregion Internal Pass Thru
    }
}
