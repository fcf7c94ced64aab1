/*
 * Watches one registry key on a background thread. It raises RegChanged each time the key signals
 * a change and raises Error if the thread fails. The constructors resolve the hive handle and
 * subkey path; Start creates the thread, and Stop sets the shared terminate event and joins the
 * thread. Each loop pass arms a one-shot asynchronous RegNotifyChangeKeyValue on an auto-reset
 * event, then waits on that event or the terminate event. After a change it closes and reopens the
 * key; if the key is missing, it falls back to the parent key after two seconds. The filter and
 * the subtree flag can change only while no thread exists.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Threading;
using System.ComponentModel;
using System.IO;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{

    public class RegistryMonitor : IDisposable
    {
        private const int KEY_QUERY_VALUE = 0x1;
        private const int KEY_NOTIFY = 0x10;
        private const int STANDARD_RIGHTS_READ = 0x00020000;
        /// <summary>
        /// Added to the access mask so that a 32-bit process opens the 64-bit registry view.
        /// </summary>
        private const int KEY_WOW64_64KEY = 0x0100;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegOpenKeyEx(IntPtr hKey, string subKey, uint options, int samDesired, out IntPtr phkResult);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegNotifyChangeKeyValue(IntPtr hKey, bool bWatchSubtree, RegChangeNotifyFilter dwNotifyFilter, IntPtr hEvent, bool fAsynchronous);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegCloseKey(IntPtr hKey);

        /// <summary>
        /// The predefined hive handles are sign-extended 32-bit values. unchecked is needed because
        /// the constants exceed int.MaxValue, and new IntPtr(int) sign-extends them on 64-bit
        /// processes as Windows expects.
        /// </summary>
        private static readonly IntPtr HKEY_CLASSES_ROOT = new IntPtr(unchecked((int)0x80000000));
        private static readonly IntPtr HKEY_CURRENT_USER = new IntPtr(unchecked((int)0x80000001));
        private static readonly IntPtr HKEY_LOCAL_MACHINE = new IntPtr(unchecked((int)0x80000002));
        private static readonly IntPtr HKEY_USERS = new IntPtr(unchecked((int)0x80000003));
        private static readonly IntPtr HKEY_PERFORMANCE_DATA = new IntPtr(unchecked((int)0x80000004));
        private static readonly IntPtr HKEY_CURRENT_CONFIG = new IntPtr(unchecked((int)0x80000005));
        private static readonly IntPtr HKEY_DYN_DATA = new IntPtr(unchecked((int)0x80000006));

        private const int SUCCESS = 0;
        private const int ERROR_KEY_DELETED = 1018;
        private const int ERROR_NOT_FOUND = 2;
        /// <summary>
        /// A public delegate field rather than an event, so outside code can also assign or invoke
        /// it directly.
        /// </summary>
        public RegMonitorEventHandler RegChanged;

        private IntPtr _registryHive;
        /// <summary>
        /// Set only by the four-argument constructor, and only when operatingSystemType is 64.
        /// </summary>
        private bool open64bitKeyWhen32bitApp;
        private string _registrySubName;
        /// <summary>
        /// Manual-reset, so once Stop sets it, it stays signaled for both WaitAny and the loop's
        /// WaitOne(0) check.
        /// </summary>
        ManualResetEvent _eventTerminate = new ManualResetEvent(false);
        private object _threadLock = new object();
        private Thread _thread;
        private bool _monitorSubkey = true;
        private RegChangeNotifyFilter _regFilter = RegChangeNotifyFilter.Key | RegChangeNotifyFilter.Attribute | RegChangeNotifyFilter.Value | RegChangeNotifyFilter.Security;
        /// <summary>
        /// Written by TryKeyUpOneLevel and used only in trace output.
        /// </summary>
        private string _registrySubNameUpOneLevel;
        private bool _disposed;

        ITrace tracer;

        protected virtual void OnRegChanged()
        {
            // Copied to a local so that another thread unsubscribing between the null check and
            // the call cannot leave a null delegate to invoke.
            RegMonitorEventHandler handler = RegChanged;

            if (handler != null)
            {
                // The event carries the configured subkey without the hive, even when the parent
                // key is what was actually opened.
                RegMonitorEventArgs e = new RegMonitorEventArgs(_registrySubName);

                handler(this, e);
            }
        }

        public event ErrorEventHandler Error;

        protected virtual void OnError(Exception e)
        {
            ErrorEventHandler handler = Error;

            if (handler != null)
            {
                handler(this, new ErrorEventArgs(e));
            }
        }

        public RegistryMonitor(RegistryKey registryKey, ITrace tracer)
        {
            this.tracer = tracer;

            // RegistryKey.Name is the full path, such as "HKEY_LOCAL_MACHINE\Software\X", so the
            // string parser splits out the hive.
            InitRegistryKey(registryKey.Name);
        }

        public RegistryMonitor(string name, ITrace tracer)
        {
            this.tracer = tracer;

            // An empty string is rejected with ArgumentNullException as well as null.
            if (name == null || name.Length == 0)
                throw new ArgumentNullException("name");

            InitRegistryKey(name);
        }

        public RegistryMonitor(RegistryHive registryHive, string subKey, ITrace tracer)
        {
            this.tracer = tracer;

            InitRegistryKey(registryHive, subKey);
        }

        public RegistryMonitor(RegistryHive registryHive, int operatingSystemType, string subKey, ITrace tracer)
        {
            this.tracer = tracer;

            // Any value other than 64 leaves the process's default registry view.
            open64bitKeyWhen32bitApp = operatingSystemType == 64;
            InitRegistryKey(registryHive, subKey);
        }

        public void Dispose()
        {
            // Stop throws once _disposed is set, so a second Dispose call throws
            // ObjectDisposedException.
            Stop();
            _disposed = true;
            GC.SuppressFinalize(this);
        }

        public RegChangeNotifyFilter RegChangeNotifyFilter
        {
            get
            {
                return _regFilter;
            }
            set
            {
                // Checking under the same lock as Start stops a setter from racing thread
                // creation.
                lock (_threadLock)
                {
                    if (IsMonitoring)
                        throw new InvalidOperationException("Monitoring thread is already running");

                    _regFilter = value;
                }
            }
        }

        public bool MonitorSubkey
        {
            get
            {
                return _monitorSubkey;
            }
            set
            {
                lock (_threadLock)
                {
                    if (IsMonitoring)
                        throw new InvalidOperationException("Monitoring thread is already running");

                    _monitorSubkey = value;
                }
            }
        }

        private void InitRegistryKey(RegistryHive hive, string name)
        {
            switch (hive)
            {
                case RegistryHive.ClassesRoot:
                    _registryHive = HKEY_CLASSES_ROOT;
                    break;
                case RegistryHive.CurrentConfig:
                    _registryHive = HKEY_CURRENT_CONFIG;
                    break;
                case RegistryHive.CurrentUser:
                    _registryHive = HKEY_CURRENT_USER;
                    break;
                case RegistryHive.DynData:
                    _registryHive = HKEY_DYN_DATA;
                    break;
                case RegistryHive.LocalMachine:
                    _registryHive = HKEY_LOCAL_MACHINE;
                    break;
                case RegistryHive.PerformanceData:
                    _registryHive = HKEY_PERFORMANCE_DATA;
                    break;
                case RegistryHive.Users:
                    _registryHive = HKEY_USERS;
                    break;
                default:
                    // Reached only by values outside the listed RegistryHive members.
                    throw new InvalidEnumArgumentException("hive", (int)hive, typeof(RegistryHive));
            }

            _registrySubName = name;
        }

        private void InitRegistryKey(String name)
        {
            // "HKLM\Software\A" gives the HKLM handle and subname "Software\A". A name with no
            // backslash gives an empty subname, meaning the hive itself. Prefix matching is
            // case-sensitive.
            string[] nameParts = name.Split(new char[] { '\\' });

            switch (nameParts[0])
            {
                case "HKEY_CLASSES_ROOT":
                case "HKCR":
                    _registryHive = HKEY_CLASSES_ROOT;
                    break;
                case "HKEY_CURRENT_USER":
                case "HKCU":
                    _registryHive = HKEY_CURRENT_USER;
                    break;
                case "HKEY_LOCAL_MACHINE":
                case "HKLM":
                    _registryHive = HKEY_LOCAL_MACHINE;
                    break;
                case "HKEY_USERS":
                    _registryHive = HKEY_USERS;
                    break;
                case "HKEY_CURRENT_CONFIG":
                    _registryHive = HKEY_CURRENT_CONFIG;
                    break;
                default:
                    // The hive handle is cleared before throwing, so a failed parse leaves no
                    // earlier value behind.
                    _registryHive = IntPtr.Zero;
                    throw new ArgumentException("The registry hive '" + nameParts[0] + "' is not supported", "value");
            }

            _registrySubName = String.Join("\\", nameParts, 1, nameParts.Length - 1);
        }

        public bool IsMonitoring
        {
            // The monitor thread clears _thread itself when it exits, so this turns false after a
            // normal stop or an error.
            get { return _thread != null; }
        }


        public void Start()
        {
            tracer.Trace("RegistryMonitor starting.");

            if (_disposed)
                throw new ObjectDisposedException(null, "This instance is already disposed");

            lock (_threadLock)
            {
                if (!IsMonitoring)
                {
                    // Cleared so that the signal from an earlier Stop does not end the new thread
                    // at once.
                    _eventTerminate.Reset();

                    _thread = new Thread(MonitorThread);
                    // A background thread does not keep the process alive at exit.
                    _thread.IsBackground = true;
                    _thread.Start();
                }
            }
        }

        public void Stop()
        {
            tracer.Trace("RegistryMonitor stoping.");

            if (_disposed)
                throw new ObjectDisposedException(null, "This instance is already disposed");

            lock (_threadLock)
            {
                // Join runs inside the lock, so Start and the property setters wait until the old
                // thread has fully exited.
                Thread moribund = _thread;

                if (moribund != null)
                {
                    _eventTerminate.Set();
                    moribund.Join();
                }
            }
        }

        private void MonitorThread()
        {
            try
            {
                ThreadLoop();
            }
            catch (Exception e)
            {
                OnError(e);
            }

            // Cleared after an error as well, so Start can create a new thread later.
            _thread = null;
        }

        private void ThreadLoop()
        {
            IntPtr hRegistryKey;
            // If the first open fails, Win32Exception reaches MonitorThread and is reported
            // through OnError.
            int result = OpenSpecifiedRegistryKeyOrOneAbove(out hRegistryKey);

            if (result != SUCCESS)
                throw new Win32Exception(result);

            try
            {
                // Auto-reset, so each change signal wakes WaitAny exactly once.
                AutoResetEvent _eventNotify = new AutoResetEvent(false);
                WaitHandle[] waitHandles = new WaitHandle[] { _eventNotify, _eventTerminate };
                // A zero timeout only polls the terminate event; the blocking wait is WaitAny
                // below.
                while (!_eventTerminate.WaitOne(0, true))
                {
                    // Set the registry event notification
                    result = RegisterForRegistryKeyChangeEvent(hRegistryKey, _eventNotify);

                    if (result != SUCCESS)
                    {
                        // For a deleted key (1018), the handle is closed, the key or its parent is
                        // reopened, and notification is armed again before waiting.
                        if (result == ERROR_KEY_DELETED)
                        {
                            // Key being monitored was deleted.
                            // Clean up resources, and start trying to open the original key again.
                            result = RegCloseKey(hRegistryKey);

                            result = OpenSpecifiedRegistryKeyOrOneAbove(out hRegistryKey);

                            result = RegisterForRegistryKeyChangeEvent(hRegistryKey, _eventNotify);
                        }
                        else
                        {
                            tracer.Trace("RegistryMonitor ThreadLoop throwing exception {0}.", result);
                            // some other error
                            throw new Win32Exception(result);
                        }
                    }

                    tracer.Trace("RegistryMonitor ThreadLoop waiting for change event or terminate event.");
                    // Handle events
                    if (WaitHandle.WaitAny(waitHandles) == 0)
                    {
                        // If _eventNotify is signaled, the registry key has changed. 
                        OnRegChanged();

                        // Close and reopen the registry key in case it has been deleted.
                        result = RegCloseKey(hRegistryKey);

                        // Reopening may again fall back to the parent if the key has disappeared.
                        result = OpenSpecifiedRegistryKeyOrOneAbove(out hRegistryKey);
                    }
                    // Else: event _eventTerminate is signaled and will exit the while loop.
                }
            }
            finally
            {
                // Whatever handle is current at exit is closed, including on exceptions thrown
                // inside the loop.
                if (hRegistryKey != IntPtr.Zero)
                    RegCloseKey(hRegistryKey);
            }

            tracer.Trace("RegistryMonitor ThreadLoop Exiting.");
        }

        /// <summary>
        /// Only ERROR_NOT_FOUND (2) triggers the fallback, which sleeps two seconds and opens the
        /// key exactly one level up, such as "Software\A" for "Software\A\B". Other errors are
        /// returned unchanged.
        /// </summary>
        private int OpenSpecifiedRegistryKeyOrOneAbove(out IntPtr registryKey)
        {
            int result = OpenRegistryKey(_registrySubName, out registryKey);

            if (result == ERROR_NOT_FOUND)
            {
                // Now sleep for a while to avoid spinning the CPU.
                Thread.Sleep(2000); // two seconds

                result = TryKeyUpOneLevel(out registryKey);

                tracer.Trace("Now Monitoring: {0} : result {1}", _registrySubNameUpOneLevel, result);
            }
            else
            {
                tracer.Trace("Monitoring: {0}", _registrySubName);
            }
            return result;
        }

        private int OpenRegistryKey(string registrySubname, out IntPtr registryKey)
        {
            int result;

            if (open64bitKeyWhen32bitApp)
            {
                // The flags are distinct bits, so adding them equals OR-ing them. KEY_NOTIFY is
                // what RegNotifyChangeKeyValue requires.
                result = RegOpenKeyEx(_registryHive, registrySubname, 0, (KEY_WOW64_64KEY + STANDARD_RIGHTS_READ + KEY_QUERY_VALUE + KEY_NOTIFY), out registryKey);
            }
            else
            {
                result = RegOpenKeyEx(_registryHive, registrySubname, 0, (STANDARD_RIGHTS_READ + KEY_QUERY_VALUE + KEY_NOTIFY), out registryKey);
            }

            return result;
        }

        private int RegisterForRegistryKeyChangeEvent(IntPtr registryKey, AutoResetEvent _eventNotify)
        {
            // Asynchronous mode returns at once and signals the event on the next change. Each
            // registration fires once, which is why the loop registers again on every pass.
            return RegNotifyChangeKeyValue(registryKey, _monitorSubkey, _regFilter, _eventNotify.SafeWaitHandle.DangerousGetHandle(), true);
        }

        private int TryKeyUpOneLevel(out IntPtr registryKey)
        {
            _registrySubNameUpOneLevel = GetRegistryKeyUpOneLevel(_registrySubName);

            return OpenRegistryKey(_registrySubNameUpOneLevel, out registryKey);
        }

        /// <summary>
        /// "Software\A\B" gives "Software\A". A name with no backslash, or one only at index 0,
        /// comes back unchanged.
        /// </summary>
        private string GetRegistryKeyUpOneLevel(string keyName)
        {
            int lastSeparator = keyName.LastIndexOf("\\");

            if (lastSeparator > 0)
            {
                return keyName.Substring(0, lastSeparator);
            }

            return keyName;
        }
    }

    /// <summary>
    /// Event payload carrying the monitored subkey path.
    /// </summary>
    public class RegMonitorEventArgs : EventArgs
    {
        private string subKey;

        public string SubKey
        {
            get
            {
                return subKey;
            }
        }

        public RegMonitorEventArgs(string subKey)
        {
            this.subKey = subKey;
        }

    }

}
