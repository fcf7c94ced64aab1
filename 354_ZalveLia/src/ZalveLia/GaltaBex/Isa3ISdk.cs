using ZalveLia.GaltaBex.Globalization;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using ZalveLia.GaltaBex;

#pragma warning disable 1572, 1573

namespace ZalveLia.GaltaBex
{
    /// <summary>
    /// Represents a handler of events received from the <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL.
    /// </summary>
    /// <param name="sender">The event provider.</param>
    /// <param name="e">The answer received.</param>
    public delegate void Isa3ISdkAnswerEventHandler(Object sender, Isa3ISdkAnswerEventArgs e);

    /// <summary>
    /// An <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> status code.
    /// </summary>
    [Serializable]
    public enum Isa3ISdkStatusCode
    {
        /// <summary>
        /// Nothing has been loaded so the status code isn't known.
        /// </summary>
        NotSupported = 0,

        /// <summary>
        /// The <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL is loaded but it supports only one application at the same time (no multi-application interface).
        /// </summary>
        SingleApplication = 1,

        /// <summary>
        /// The <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL is loaded and it supports multiple applications at the same time (with multi-application interface).
        /// </summary>
        MultiApplication = 2
    }

    /// <summary>
    /// Interface abstraction over an <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL.
    /// </summary>
    [Serializable]
    public abstract partial class Isa3ISdk : IDisposable
    {
        /// <summary>
        /// The logger instance to use.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(Isa3ISdk));

        /// <summary>
        /// A constant.
        /// </summary>
        private static readonly Byte[] _emptyFrame = new Byte[0];

        /// <summary>
        /// Handle of the window on which to send answer ready messages.
        /// </summary>
        [NonSerialized]
        private IntPtr _hwnd;

        /// <summary>
        /// The receive window.
        /// </summary>
        [NonSerialized]
        private IWin32Window _window;

        /// <summary>
        /// The <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL.
        /// </summary>
        private FileInfo _dllFile;

        /// <summary>
        /// The current project directory.
        /// </summary>
        [NonSerialized]
        private DirectoryInfo _projectDirectory;

        /// <summary>
        /// The slave identifier.
        /// </summary>
        [NonSerialized]
        private Byte _slave;

        /// <summary>
        /// Subscribers of <see cref="Received"/>.
        /// </summary>
        [NonSerialized]
        private List<Isa3ISdkAnswerEventHandler> _received;

        /// <summary>
        /// Whether the instance has been released.
        /// </summary>
        [NonSerialized]
        private Boolean _released;

        /// <summary>
        /// All the instances monitored for ready answers.
        /// </summary>
        private static List<Isa3ISdk> _isdks;

        /// <summary>
        /// The thread monitoring ready answers.
        /// </summary>
        private static Thread _answerReadyPump;

        /// <summary>
        /// Signaled once monitoring of ready answers has started.
        /// </summary>
        [NonSerialized]
        private EventWaitHandle _monitorAnswerReadyStarted;



        /// <summary>
        /// Initializes a new instance of the <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> class.
        /// </summary>
        /// <param name="dllFile">The <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <b>dllFile</b> is null.
        /// </exception>
        /// <exception cref="System.BadImageFormatException">
        /// <b>dllFile</b> isn't an <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL.
        /// </exception>
        protected Isa3ISdk(FileInfo dllFile)
        {
            if (null == dllFile) {
                throw new ArgumentNullException("dllFile");
            }

            _dllFile = dllFile;
            Initialize();
        }



        /// <summary>
        /// Gets a <see langword="boolean"/> value indicating if an <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> has been methods pointers initialized.
        /// </summary>
        protected abstract Boolean LoadedCore
        {
            get;
        }

        /// <summary>
        /// The name of the <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL.
        /// </summary>
        public abstract String Name
        {
            get;
        }

        /// <summary>
        /// The <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> status code.
        /// </summary>
        public abstract Isa3ISdkStatusCode StatusCode
        {
            get;
        }

        /// <summary>
        /// Gets a <see langword="boolean"/> value indicating if the "Setup" method is available.
        /// </summary>
        public abstract Boolean SetupAvailable
        {
            get;
        }

        /// <summary>
        /// Opens a connection to an ZalveLia application.
        /// </summary>
        protected abstract unsafe void OpenCore(HWND__* hWnd, Byte nSlave, std.NativeString* strProjectDirectoryPath);

        /// <summary>
        /// Closes a connection to an ZalveLia application.
        /// </summary>
        protected abstract unsafe void CloseCore(HWND__* hWnd);

        /// <summary>
        /// Sends a frame.
        /// </summary>
        protected abstract unsafe void SendCore(HWND__* hWnd, std.NativeFrame* frame);

        /// <summary>
        /// Receives a frame.
        /// </summary>
        protected abstract unsafe void ReceiveCore(HWND__* hWnd, std.NativeFrame* frame);

        /// <summary>
        /// Aborts any pending request.
        /// </summary>
        protected abstract unsafe void AbortCore(HWND__* hWnd);

        /// <summary>
        /// Calls the "Setup" method.
        /// </summary>
        protected abstract unsafe void SetupCore(HWND__* hWnd, std.NativeString* strProjectDirectoryPath);

        /// <summary>
        /// Calls the BeforeDownload method implementation.
        /// </summary>
        protected abstract unsafe void BeforeDownloadCore(HWND__* hWnd);

        /// <summary>
        /// Calls the AfterDownload method implementation.
        /// </summary>
        protected abstract unsafe void AfterDownloadCore(HWND__* hWnd, [MarshalAs(UnmanagedType.U1)] Boolean ok);

        /// <summary>
        /// Starts monitoring answer to be ready, once initialization is completed.
        /// </summary>
        private void SignalMonitorAnswerReadyStarted()
        {
            _monitorAnswerReadyStarted.Set();
        }

        /// <summary>
        /// Starts monitoring answer to be ready.
        /// </summary>
        private void StartMonitorAnswerReady()
        {
            // The event is created before the pump thread can run, so the thread always finds it
            // when it signals.
            _monitorAnswerReadyStarted = new ManualResetEvent(false);
            try {
                // The type object is the lock because the instance list and the pump thread are
                // static and shared by all instances.
                Monitor.Enter(typeof(Isa3ISdk));

                if (null == _isdks) {
                    _isdks = new List<Isa3ISdk>();
                }
                _isdks.Add(this);

                // Only one pump thread exists for all instances; later instances are added to the
                // list and reuse it.
                if (null == _answerReadyPump) {
                    _answerReadyPump = new Thread(MonitorAnswerReady);
                    // The pump hosts Windows Forms windows, which need a single-threaded
                    // apartment.
                    _answerReadyPump.SetApartmentState(ApartmentState.STA);
                    _answerReadyPump.Start();
                }
            } finally {
                Monitor.Exit(typeof(Isa3ISdk));
            }
            // The caller blocks until SignalMonitorAnswerReadyStarted is called; if it is never
            // called, this waits forever.
            _monitorAnswerReadyStarted.WaitOne();
        }

        /// <summary>
        /// Gets the object to lock to access this instance.
        /// </summary>
        protected Object SyncRoot
        {
            get
            {
                // The DLL file doubles as the lock object, so all instance members that lock it
                // serialize against one another.
                return _dllFile;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> class.
        /// </summary>
        ~Isa3ISdk()
        {
            // The finalizer and Dispose both go through Release, and its flag makes the cleanup
            // run at most once.
            Release();
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before an instance of the <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> class is reclaimed by garbage collection.
        /// </summary>
        protected virtual void ReleaseCore()
        {
            // A connection is closed only when it looks open, so releasing a never-connected
            // instance makes no native call.
            if (ConnectedCore) {
                CloseNoValidate();
            }
        }

        /// <summary>
        /// Sets some <see langword="static"/>, <see langword="non-readonly"/> fields for some <see langword="non-static"/>, <see langword="non-readonly"/> fields
        /// so some code can only be run once instead of in the constructor, taking deserialization into account.
        /// </summary>
        /// <param name="context">Streaming context for the operation.</param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // Deserialization skips the constructor, so the non-serialized fields must be reset
            // here before use.
            Initialize();

            // No need to call MonitorAnswerReady because the thread already exists. We must only start MonitorAnswerRead from here.
            StartMonitorAnswerReady();
        }

        /// <summary>
        /// Sets some <see langword="static"/>, <see langword="non-readonly"/> fields for some <see langword="non-static"/>, <see langword="non-readonly"/> fields
        /// so some code can only be run once instead of in the constructor.
        /// </summary>
        private void Initialize()
        {
            _hwnd = IntPtr.Zero;
            _window = null;
            _projectDirectory = null;
            _slave = 0;
            // A fresh subscriber list is created, because the Received accessors throw while it is
            // null.
            _received = new List<Isa3ISdkAnswerEventHandler>();
            _released = false;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations.
        /// </summary>
        private void Release()
        {
            try {
                Monitor.Enter(_dllFile);
                // The flag is set before ReleaseCore runs, so a second Release does nothing even
                // when the first one threw.
                if (!_released) {
                    _released = true;
                    ReleaseCore();
                }
            } finally {
                Monitor.Exit(_dllFile);
            }
        }

        /// <summary>
        /// The <see cref="System.Windows.Forms.IWin32Window"/> representing the <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> receive window.
        /// </summary>
        protected IWin32Window Window
        {
            get
            {
                return _window;
            }
        }

        /// <summary>
        /// Handle of the window on which to send answer ready messages.
        /// </summary>
        protected IntPtr Hwnd
        {
            get
            {
                return _hwnd;
            }
        }

        /// <summary>
        /// Gets a <see langword="boolean"/> value indicating if an <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> instance has been disposed.
        /// </summary>
        public Boolean IsDisposed
        {
            get
            {
                return _released;
            }
        }

        /// <summary>
        /// The window message received by a <see cref="System.Windows.Forms.Form"/> when the <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> has an available answer.
        /// </summary>
        public static Int32 AnswerWindowMessage
        {
            get
            {
                return (Int32)Constants.WM_USER;
            }
        }

        /// <summary>
        /// Gets a <see langword="boolean"/> value indicating if an <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> instance has been connected to an ZalveLia application.
        /// </summary>
        private Boolean ConnectedCore
        {
            get
            {
                // Being connected means loaded, with a project directory and a nonzero slave;
                // slave 0 therefore always means not connected.
                return LoadedCore && null != _projectDirectory && 0 != _slave;
            }
        }

        /// <summary>
        /// Closes a connection to an ZalveLia application without checking the current connection status.
        /// </summary>
        private unsafe void CloseNoValidate()
        {
            var hWnd = (HWND__*)_hwnd.ToPointer();
            CloseCore(hWnd);
            // The connection state is cleared only after CloseCore returns; if CloseCore throws,
            // the instance still reports itself connected.
            _projectDirectory = null;
            _slave = 0;
        }

        /// <summary>
        /// The <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL.
        /// </summary>
        public FileInfo DllFile
        {
            get
            {
                return _dllFile;
            }
        }

        /// <summary>
        /// Gets a <see langword="boolean"/> value indicating if an <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> has been methods pointers initialized.
        /// </summary>
        public Boolean Loaded
        {
            get
            {
                try {
                    Monitor.Enter(_dllFile);
                    return LoadedCore;
                } finally {
                    Monitor.Exit(_dllFile);
                }
            }
        }

        /// <summary>
        /// Gets a <see langword="boolean"/> value indicating if an <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> instance has been connected to an ZalveLia application.
        /// </summary>
        public Boolean Connected
        {
            get
            {
                try {
                    Monitor.Enter(_dllFile);
                    return ConnectedCore;
                } finally {
                    Monitor.Exit(_dllFile);
                }
            }
        }

        /// <summary>
        /// The <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> slave identifier.
        /// </summary>
        public Byte Slave
        {
            get
            {
                return _slave;
            }
        }

        /// <summary>
        /// The current ZalveLia project directory.
        /// </summary>
        public DirectoryInfo ProjectDirectory
        {
            get
            {
                return _projectDirectory;
            }
        }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        protected static ILog Logger
        {
            get
            {
                return _logger;
            }
        }

        /// <summary>
        /// Gets the empty frame constant.
        /// </summary>
        protected static Byte[] EmptyFrame
        {
            get
            {
                return _emptyFrame;
            }
        }

        /// <summary>
        /// Returns an instance of the best class to use. Normally an <see cref="ZalveLia.GaltaBex.Isa3IsdkMultiApplication"/> instance.
        /// </summary>
        /// <param name="dllFile">Path to the <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL.</param>
        /// <returns>An <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> instance.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// <b>dllFile</b> is null.
        /// </exception>
        /// <exception cref="System.BadImageFormatException">
        /// <b>dllFile</b> isn't an <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL.
        /// </exception>
        public static Isa3ISdk Create(FileInfo dllFile)
        {
            if (null == dllFile) {
                throw new ArgumentNullException("dllFile");
            }

            var loaded = null as Isa3ISdk;

            // A zero handle from a failed load is not rejected here; the instance is still built,
            // with no procedures loaded.
            var dll = Isa3ISdkDll.LoadLibraryW(dllFile.FullName);
            loaded = new Isa3IsdkMultiApplication(dll, dllFile);

            // The instance is registered with the answer pump before it is handed out, so answers
            // can be raised from the start.
            loaded.StartMonitorAnswerReady();
            return loaded;
        }

        /// <summary>
        /// Closes a connection to an ZalveLia application.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">
        /// The object has been disposed or finalized.
        /// -or-
        /// The object isn't connected to an ZalveLia application.
        /// -or-
        /// The method failed.
        /// </exception>
        public void Close()
        {
            try {
                Monitor.Enter(_dllFile);

                // Closing requires an open connection; a second Close throws instead of doing
                // nothing.
                if (!ConnectedCore) {
                    throw new InvalidOperationException(ISdk.NotConnected);
                }

                CloseNoValidate();
            } finally {
                Monitor.Exit(_dllFile);
            }
        }

        /// <summary>
        /// Aborts any request sent and whose response hasn't already been received.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">
        /// The object has been disposed or finalized.
        /// -or-
        /// The object isn't connected to an ZalveLia application.
        /// -or-
        /// The method failed.
        /// </exception>
        public unsafe void Abort()
        {
            try {
                Monitor.Enter(_dllFile);

                if (!ConnectedCore) {
                    throw new InvalidOperationException(ISdk.NotConnected);
                }

                var hWnd = (HWND__*)_hwnd.ToPointer();
                AbortCore(hWnd);
            } finally {
                Monitor.Exit(_dllFile);
            }
        }

        /// <summary>
        /// Notifies a connected <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL that the ZalveLia application process must not be aborted.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">
        /// The object has been disposed or finalized.
        /// -or-
        /// The object isn't connected to an ZalveLia application.
        /// -or-
        /// The method failed.
        /// </exception>
        public unsafe void BeforeDownload()
        {
            try {
                Monitor.Enter(_dllFile);

                if (!ConnectedCore) {
                    throw new InvalidOperationException(ISdk.NotConnected);
                }

                var hWnd = (HWND__*)_hwnd.ToPointer();
                BeforeDownloadCore(hWnd);
            } finally {
                Monitor.Exit(_dllFile);
            }
        }

        /// <summary>
        /// Notifies a connected <see cref="ZalveLia.GaltaBex.Isa3ISdk"/> DLL that the ZalveLia application process can be aborted.
        /// </summary>
        /// <param name="ok"><see langword="true"/> in case of successful download, <see langword="false"/> otherwise.</param>
        /// <exception cref="System.InvalidOperationException">
        /// The object has been disposed or finalized.
        /// -or-
        /// The object isn't connected to an ZalveLia application.
        /// -or-
        /// The method failed.
        /// </exception>
        public unsafe void AfterDownload([MarshalAs(UnmanagedType.U1)] Boolean ok)
        {
            try {
                Monitor.Enter(_dllFile);

                if (!ConnectedCore) {
                    throw new InvalidOperationException(ISdk.NotConnected);
                }

                var hWnd = (HWND__*)_hwnd.ToPointer();
                AfterDownloadCore(hWnd, ok);
            } finally {
                Monitor.Exit(_dllFile);
            }
        }

        /// <summary>
        /// Occurs when an answer is received.
        /// </summary>
        public event Isa3ISdkAnswerEventHandler Received
        {
            add
            {
                if (null == _received) {
                    throw new InvalidOperationException(ISdk.AnswerReadyFailed);
                }
                // A null handler is ignored instead of being added to the list.
                if (null != value) {
                    try {
                        Monitor.Enter(_received);
                        _received.Add(value);
                    } finally {
                        Monitor.Exit(_received);
                    }
                }
            }

            remove
            {
                if (null == _received) {
                    throw new InvalidOperationException(ISdk.AnswerReadyFailed);
                }
                if (null != value) {
                    try {
                        Monitor.Enter(_received);
                        _received.Remove(value);
                    } finally {
                        Monitor.Exit(_received);
                    }
                }
            }
        }



        /// <summary>
        /// Notifies <see cref="ZalveLia.GaltaBex.Isa3ISdk.Received"/> subscribers about an answer being received.
        /// </summary>
        /// <param name="answer"></param>
        protected void NotifyReceived(Isa3ISdkAnswerEventArgs answer)
        {
            Debug.Assert(null != answer, "answer is null");

            // We must not be locked because subscribers will respond by calling code to read from the active queue.
            List<Isa3ISdkAnswerEventHandler> copy = null;
            try {
                Monitor.Enter(_received);
                copy = new List<Isa3ISdkAnswerEventHandler>(_received);
            } finally {
                Monitor.Exit(_received);
            }

            foreach (var subscriber in copy) {
                try {
                    subscriber(this, answer);
                } catch (Exception e) {
                    _logger.Error(subscriber, e);
                }
            }
        }

        /// <summary>
        /// Releases the resources used by this instance.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
        {
            Release();
        }

        /// <summary>
        /// Releases the resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed only after cleanup has run, so a throwing Dispose still
            // leaves the finalizer to retry.
            GC.SuppressFinalize(this);
        }
    }
}
