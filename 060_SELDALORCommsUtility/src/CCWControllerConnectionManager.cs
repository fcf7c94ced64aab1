using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Threading;
using SELDALOR.Logger;
using SELDALOR.PipeClient;
using SELDALOR.PipeServer;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.CommsUtility
{
    /// <summary>
    /// Manager to control one CCW one controller connection at each time
    /// </summary>
    public class CCWControllerConnectionManager : IConnectionManager, IDisposable
    {
        /// <summary>
        /// Singleton instance of CCWControllerConnectionManager
        /// </summary>
        private static volatile CCWControllerConnectionManager instance;

        /// <summary>
        /// Global mutex name for CCW Controller Connection
        /// </summary>
        private const string ConnectionMutexName = "Global\\SELDALOR.Controller.Micro.Connection.Mutex";

        /// <summary>
        /// WaitOne timeout in milliseconds   For Timeout.Infinite, use -1.
        /// </summary>
        private const int WaitOneTimeout = 10;

        /// <summary>
        /// CCW Connection Manager mutex
        /// </summary>
        private Mutex connectionMutex;

       

        /// <summary>
        /// Indicate whether this co is disposed
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Indicate the thread that was working with UI
        /// </summary>
        private Thread UIThread;
        /// <summary>
        /// Captured on the thread that creates the singleton. RequestConnPermission relies on it
        /// being a UI context; it is null when the instance is first made off the UI thread, and
        /// Send then throws.
        /// </summary>
        private SynchronizationContext uiContext = SynchronizationContext.Current;

        /// <summary>
        /// Reference to named pipe client
        /// </summary>
        private IXLClient pipeClient;

        /// <summary>
        /// Controller connection control lock
        /// </summary>
        private static ReaderWriterLockSlim connectionLock = new ReaderWriterLockSlim();

        /// <summary>
        /// Static, so a single logger is shared by every instance.
        /// </summary>
        private static CCWLogger logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Indicate whether CCW can connect to controller or not
        /// </summary>
        private bool hasConnPermission;

        /// <summary>
        /// IXL client connection
        /// </summary>
        public IXLClient PipeClient
        {
            get
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException("CCWControllerConnectionManager was disposed.");
                }

                IXLClient returnPipeClient = null;

                try
                {
                    connectionLock.EnterReadLock();

                    // Reads the field while holding the read lock, so the value cannot change
                    // during a permission request or release.
                    Interlocked.Exchange(ref returnPipeClient, this.pipeClient);
                }
                finally
                {
                    connectionLock.ExitReadLock();
                }

                return returnPipeClient;
            }
        }

        /// <summary>
        /// Whether there is connection to controller
        /// </summary>
        public bool Connected
        {
            get
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException("CCWControllerConnectionManager was disposed.");
                }

                bool connectedResult = false;

                try
                {
                    connectionLock.EnterReadLock();
                    // Connected requires permission, a live client and a client that reports
                    // itself connected. Permission alone is not enough.
                    connectedResult = hasConnPermission && this.pipeClient != null && this.pipeClient.Connected;
                }
                finally
                {
                    connectionLock.ExitReadLock();
                }

                return connectedResult;
            }
        }

        /// <summary>
        /// Whether CCW has right to connect to controller or not
        /// </summary>
        public bool HasConnPermission
        {
            get
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException("CCWControllerConnectionManager was disposed.");
                }

                bool hasPermission = false;

                try
                {
                    connectionLock.EnterReadLock();
                    hasPermission = this.hasConnPermission;
                }
                finally
                {
                    connectionLock.ExitReadLock();
                }

                return hasPermission;
            }
        }

        /// <summary>
        /// Private constructor of CCWControllerConnectionManager
        /// </summary>
        private CCWControllerConnectionManager()
        {
            this._disposed = false;
            GetMutex();
        }

        /// <summary>
        /// Static singlton Property of CCWControllerConnectionManager
        /// </summary>
        public static CCWControllerConnectionManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // Locks on the static ReaderWriterLockSlim object only as a monitor for
                    // double-checked creation; this is separate from its read and write locks.
                    lock (connectionLock)
                    {
                        if (instance == null)
                        {
                            instance = new CCWControllerConnectionManager();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Request connection permission
        /// </summary>
        /// <returns>Connection permission result</returns>
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security",
             "CA2122:Do not indirectly expose methods with link demands",
             Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        public bool RequestConnPermission()
        {
            if (this._disposed)
            {
                throw new ObjectDisposedException("CCWControllerConnectionManager was disposed.");
            }

            // Checked before taking the write lock, so two threads can both get past it; it is
            // checked again once the write lock is held.
            if (HasConnPermission)
            {
                return true;
            }

            try
            {
                connectionLock.EnterWriteLock();
                if (this.hasConnPermission)
                {
                    return true;
                }
                // The mutex is taken on the UI thread. Mutex ownership belongs to a thread, so it
                // must later be released on that same thread, which is why UIThread is stored.
                uiContext.Send(delegate(object o)
                {
                    UIThread = Thread.CurrentThread;
                    // Waits at most 10 ms. When another process holds the mutex, false is returned
                    // at once and no pipe server is started.
                    try
                    {
                        this.hasConnPermission = this.connectionMutex.WaitOne(WaitOneTimeout);
                    }
                    catch (AbandonedMutexException)
                    {
                        // The wait completed and this thread now owns the mutex.
                        this.hasConnPermission = true;
                    }
                }, null);

                if (this.hasConnPermission)
                {
                    // Runs while the write lock is held. Readers such as Connected wait for the
                    // whole server start, which can take up to about 10 seconds.
                    StartPipeServerAndClient();
                }
            }
            catch (AbandonedMutexException)
            {
                // The wait above takes an abandoned mutex as granted, so this only logs.
                logger.Debug(
                     @"Mutex Global\SELDALOR.Controller.Micro.Connection.Mutex - The wait completed because a thread exited without releasing a mutex.");
            }
            finally
            {
                connectionLock.ExitWriteLock();
            }

            return HasConnPermission;
        }

        /// <summary>
        /// Release connection permission
        /// </summary>
        public void ReleaseConnPermission()
        {
            if (this._disposed)
            {
                throw new ObjectDisposedException("CCWControllerConnectionManager was disposed.");
            }

            if (!HasConnPermission)
            {
                return;
            }

            try
            {
                connectionLock.EnterWriteLock();

                this.hasConnPermission = false;
                StopPipeServerAndClient();

                // Null when UIThread has no WPF dispatcher. In that case the mutex is never
                // released, though permission is still cleared.
                Dispatcher uiDispatcher = Dispatcher.FromThread(UIThread);
                if (uiDispatcher != null)
                {
                    // Caller, in Dispose()? is in the UI thread, do operation on mutex on the UI thread
                    if (uiDispatcher.CheckAccess())
                    {
                        this.connectionMutex.ReleaseMutex();
                    }
                    else // Caller,destructor, is not in the UI thread,do operation on mutex in the UI thread
                    {
                        // Send blocks until the UI thread runs the delegate, so the write lock is
                        // let go meanwhile for a UI thread that is waiting on it.
                        connectionLock.ExitWriteLock();
                        try
                        {
                            uiContext.Send(delegate(object o) { this.connectionMutex.ReleaseMutex(); }, null);
                        }
                        finally
                        {
                            connectionLock.EnterWriteLock();
                        }
                    }
                }
            }
            finally
            {
                connectionLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Stop commserver process if there is any
        /// </summary>
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security",
             "CA2122:Do not indirectly expose methods with link demands",
             Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        public void StopCommServerProcess()
        {
            // Only the last running instance of this program signals the shared server to stop;
            // other instances still need it.
            Process[] processesInCurrentSession = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            if (processesInCurrentSession != null && processesInCurrentSession.Length == 1)
            {
                try
                {
                    EventWaitHandle stopCommServerEvent = EventWaitHandle.OpenExisting("_SELDALOR.CommunicationServer.Stop");
                    if (stopCommServerEvent != null)
                    {
                        stopCommServerEvent.Set();
                        stopCommServerEvent.Close();
                        stopCommServerEvent = null;
                    }
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    logger.Info("StopCommServerProcess exception for SELDALOR.CommunicationServer may not be running!");
                }
            }
        }

        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security",
             "CA2122:Do not indirectly expose methods with link demands",
             Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        public void RestartPipeCommunicationServer()
        {
            try
            {
                EventWaitHandle stopCommServerEvent = EventWaitHandle.OpenExisting("_SELDALOR.CommunicationServer.Stop");
                if (stopCommServerEvent != null)
                {
                    stopCommServerEvent.Set();
                    stopCommServerEvent.Close();
                    stopCommServerEvent = null;
                }

                // Polls up to 200 times with 10 ms sleeps, about 2 seconds, for the old server to
                // exit. After that it starts a new one anyway.
                for (int i = 0; i < 200; ++i)
                {
                    Process[] processesRunning = Process.GetProcessesByName("SELDALOR.CommServer");
                    if (processesRunning == null || processesRunning.Length == 0)
                    {
                        break;
                    }
                    Thread.Sleep(WaitOneTimeout);
                }

                logger.Info("Restart CCW Pipe Communication Server Process...");
                
                // CodeBase is a file URI, so its local path is used.
                string location = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
                Process.Start(Path.Combine(Path.GetDirectoryName(location), "SELDALOR.CommServer.exe"), "");
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                logger.Info("Fail to restart pipe communication server: SendStopSignal event cannot be opened!");
            }
        }

        /// <summary>
        /// Get Global Mutex for CCW Connection
        /// </summary>
        private void GetMutex()
        {
            try
            {
                // Opens with only Modify and Synchronize rights, the rights granted to everyone
                // when the mutex is created below, so processes run by different users can share
                // one global lock.
                connectionMutex = Mutex.OpenExisting(ConnectionMutexName, MutexRights.Modify | MutexRights.Synchronize);
            }
            catch (WaitHandleCannotBeOpenedException) // Attempt to open global mutex by CCW failed because it does not exist
            {
                try
                {
                    // Setup mutex secuity, so that CCW process can share the same connection mutex
                    MutexSecurity mutexSecurity = new MutexSecurity();
                    mutexSecurity.AddAccessRule(
                        new MutexAccessRule(
                            new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                            MutexRights.Modify | MutexRights.Synchronize,
                            AccessControlType.Allow));

                    bool mutexCreated = false;
                    // initiallyOwned is false, so creating the mutex does not take the lock;
                    // ownership comes only from WaitOne in RequestConnPermission.
                    connectionMutex = new Mutex(false, ConnectionMutexName, out mutexCreated, mutexSecurity);
                }
                catch (WaitHandleCannotBeOpenedException)// the named mutex exists but the user does not have Synchronize | Modify rights,cannot be opened with the desired rights
                {
                    logger.Debug(
                        @"Mutex Global\SELDALOR.Controller.Micro.Connection.Mutex cannot be created, perhaps because it has been created already.");
                    // Covers the race where another process created the mutex between the failed
                    // open and this create.
                    connectionMutex = Mutex.OpenExisting(ConnectionMutexName, MutexRights.Modify | MutexRights.Synchronize);
                }
            }
            catch (UnauthorizedAccessException) // the named mutex exists but the user does not have Synchronize | Modify rights, cannot be opened with the desired rights.
            {
                logger.Debug(@"Mutex Global\SELDALOR.Controller.Micro.Connection.Mutex cannot be accessed.");
               throw;
            }
        }

        /// <summary>
        /// Start Pipe Client and Server
        /// </summary>
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security",
             "CA2122:Do not indirectly expose methods with link demands",
             Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        private void StartPipeServerAndClient()
        {
            bool isCommServerRunning = false;

            // Check the existence of Server Ready Event
            try
            {
                // The existence of the ready event shows that a server process is already running.
                EventWaitHandle stopCommServerEvent = EventWaitHandle.OpenExisting(Server.CCWServerReadyEvent);
                if (stopCommServerEvent != null)
                {
                    isCommServerRunning = true;
                    stopCommServerEvent.Close();
                    stopCommServerEvent = null;
                }
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                isCommServerRunning = false;
            }

            if (!isCommServerRunning)
            {
                logger.Info("Start CCW Pipe Communication Server Process...");
                
                string location = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
                Process.Start(Path.Combine(Path.GetDirectoryName(location), "SELDALOR.CommServer.exe"), "");
            }

            // Up to 20 tries with 500 ms waits, about 10 seconds, for the server's ready event.
            // Permission stays granted even when no client is made.
            int retries = 20;
            while (retries >= 1)
            {
                --retries;
                // Check whether CCW.CommServerReady event is triggered
                try
                {
                    EventWaitHandle isCommServerReadyEvent = EventWaitHandle.OpenExisting(Server.CCWServerReadyEvent);
                    if (isCommServerReadyEvent != null)
                    {
                        this.pipeClient = new IXLClient();
                        isCommServerReadyEvent.Close();
                        isCommServerReadyEvent = null;
                        break; ;
                    }
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    logger.Error("Attempt to start pipe communication server:" + retries);
                }

                // Runs after a failed try; a successful try breaks out before sleeping.
                Thread.Sleep(500);
            }

            if (this.pipeClient == null)
            {
                logger.Error("Fail to start pipe communication server!");
            }
        }

        /// <summary>
        /// Stop Pipe Client and Server
        /// </summary>
        private void StopPipeServerAndClient()
        {
            if (this.pipeClient != null)
            {
                this.pipeClient.Disconnect();
                this.pipeClient = null;
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Implement IDisposable Interface
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // tell the GC that the Finalize process no longer needs to be run:
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The bulk of the clean-up code is implemented in Dispose(bool disposing) function
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    //dispose managed resources 
                    ReleaseConnPermission();
                    StopPipeServerAndClient();

                    // The lock is static, so a fresh one replaces it for any manager that Instance
                    // builds later.
                    if(connectionLock != null)
                    {
                        connectionLock.Dispose();
                        connectionLock = new ReaderWriterLockSlim();
                    }

                    // Permission is released above, so the handle is not closed while the lock is
                    // still owned.
                    if (connectionMutex != null)
                    {
                        connectionMutex.Dispose();
                    }

                    if (this.pipeClient != null)
                    {
                        this.pipeClient.Dispose();
                    }
                }
                // Clearing the singleton lets Instance create a fresh manager after disposal.
                instance = null;
                _disposed = true;
            }
        }
        #endregion
    }
}
