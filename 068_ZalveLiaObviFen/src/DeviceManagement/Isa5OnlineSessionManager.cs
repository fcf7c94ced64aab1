/*
 * Holds the state of an online connection to runtime targets through an OPC DA client: one
 * session, several maps from each subscription to a monitoring, lock-monitoring, debug or download
 * session, and the locks that guard them. The constructor captures the creating thread's
 * dispatcher and UI synchronization context, builds the download types from an enum, warns when
 * the OPC Foundation proxy is absent, and sets up a culture-aware thread pool. Initialize must
 * come next: it stores the library that later handlers call GetService on, applies configured
 * server and application names, and restarts the OPC server. Status changes are posted back to the
 * captured UI context, and DumpLog copies the gateway log and reports its error lines.
 */
#define CODE_ANALYSIS
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Softing.OPCToolbox.Client;
using ZalveLia.Acf;
using ZalveLia.Acf.DeviceManagement;
using static ZalveLia.Acf.AcfOutputUtility;
using ZalveLia.ObviFen.Control.Iec61131;
using log4net;
using System.Collections.ObjectModel;
using System.Threading;
using Amib.Threading;
using ZalveLia.Acf.Control.Iec61131;
using System.Collections.Concurrent;
using ZalveLia.Acf.Control;
using System.Diagnostics;
using ZalveLia.ObviFen.Control;
using TRSDialogs;
using ZalveLia.Acf.Control.Network;
using EnvDTE;
using ZalveLia.Acf.Core.Shell;
using Microsoft.Win32;
using ZalveLia.ObviFen.DataImport;
using ZalveLia.ObviFen.Control.Iec61499;
using System.Windows;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.Fieldbus;
using ZalveLia.Acf.Fieldbus.Aam;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Fieldbus.Aam.Monitor;
using ZalveLia.Acf.Fieldbus.Debug;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.ComponentModel;
using System.Windows.Media.Effects;
using ZalveLia.Statistics.Util;
using System.Diagnostics.Eventing.Reader;

namespace ZalveLia.ObviFen.DeviceManagement {
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager, IAcfLockMonitoringSessionProvider, IIsa5TargetData {

        #region Constants

        /// <summary>
        /// Bare name fragments; the Sysva* constants below repeat Sysva's text after a leading dot.
        /// </summary>
        public const string Sysva = "__SYSVA_";
        public const string Inst = "__INST";
        public const string Lcfb = "__LCFB";
        public const string Mo = "__MO";

        /// <summary>
        /// The leading dot lets each constant be appended straight to a parent item path, e.g. "R1"
        /// + SysvaCyclecnt gives "R1.__SYSVA_CYCLECNT".
        /// </summary>
        public const string SysvaCcexec = ".__SYSVA_CCEXEC";
        public const string SysvaResmode = ".__SYSVA_RESMODE";
        public const string SysvaCyclecnt = ".__SYSVA_CYCLECNT";
        public const string SysvaTcycyctime = ".__SYSVA_TCYCYCTIME";
        public const string SysvaTcyCurrent = ".__SYSVA_TCYCURRENT";
        public const string SysvaTcyMax = ".__SYSVA_TCYMAXIMUM";
        public const string SysvaTcyOverflow = ".__SYSVA_TCYOVERFLOW";

        /// <summary>
        /// The later fragments carry their own ", " separator, so Pou + "Main" + Line + "12" gives
        /// "POU=Main, LINE=12" with no extra joining code.
        /// </summary>
        public const string Zero = "0";
        public const string Pou = "POU=";
        public const string Line = ", LINE=";
        public const string Type = "TYPE=";
        public const string Name = ", NAME=";
        public const string Var = ", VAR=";

        /// <summary>
        /// A subkey path given without a hive, so the caller chooses which registry root to open it
        /// under.
        /// </summary>
        public const string Opcserverregistrykey = @"SOFTWARE\ZalveLia\CAMOPCServer";

        public const string Installdir = "INSTALLDIR";

        /// <summary>
        /// DumpLog still uses this as the name of the registry value holding the gateway log
        /// folder; the Obsolete attribute only warns at use sites and changes nothing at run time.
        /// </summary>
        [Obsolete("Use LOGPATH from Isa5OnlineSessionManagerConstants in ZalveLia.ObviFen.Aam")]
        public const string Logpath = "LOGPATH";

        /// <summary>
        /// DumpLog treats a log line as an error when this text appears anywhere in it, using a
        /// culture-sensitive, case-sensitive search.
        /// </summary>
        protected const string Error = ":ERROR";

        public const string Opclog = "ZalveliaOPC.log";
        public const string Multipleproject = "MultipleProject";
        public const string Isavm = "IsaVM";
        /// <summary>
        /// OPCDA below holds the same text and remains only for callers written against the
        /// upper-case name.
        /// </summary>
        public const string Opcda = "opcda:///ZalveLia.Gateway.OPC.DA30.2/{99731FB2-AFD5-4CA9-A67D-59F3F6840B4A}";
        [Obsolete("Use Opcda (Not upper case)")]
        public const string OPCDA = "opcda:///ZalveLia.Gateway.OPC.DA30.2/{99731FB2-AFD5-4CA9-A67D-59F3F6840B4A}";
        public const string Dbpath = "DBPATH";

        /// <summary>
        /// Suffixes with a leading dot, appended to an item path the same way as the Sysva*
        /// constants.
        /// </summary>
        public const string Lock = ".__ls";

        public const string Physicalvalue = ".__pv";
        public const string Eventslogger = "Events Logger";
        public const string Events = "Events";

        [Obsolete("Use OPCCONFIG from Isa5OnlineSessionManagerConstants in ZalveLia.ObviFen.Aam")]
        public const string Opcconfig = "OpcConfig.xml";
        public const string Config = "Config";
        public const string Targetreal = "TargetReal";
        /// <summary>
        /// Built from Config at compile time, so OpcLockingSingleMemberNodeXpath is
        /// "/Config/LockingSingleMember"; renaming Config changes the path too.
        /// </summary>
        private const string OpcLockingSingleMemberNode = "LockingSingleMember";
        private const string OpcLockingSingleMemberNodeXpath = @"/" + Config + @"/" + OpcLockingSingleMemberNode;

        public const string Isponl = "ISPONL";
        public const string Zalveliaicd = "ZALVELIA.CID";

        /// <summary>
        /// These are public const values, which are copied into every calling assembly, so changing
        /// one means rebuilding those callers as well.
        /// </summary>
        public const int IsaSrvCmdRqIec61850Start = 25;
        public const int IsaSrvCmdRqIec61850Stop = 26;
        public const int IsaSrvCmdRqEcatRestart = 27;
        public const int IsaSrvCmdRqEcatStop = 28;

        public const string CustomFieldEthercat = "ETHERCAT";
        public const string CustomFieldNetwork = "NETWORK";

        #region Dump Registry 
        private const string REGISTRYINI = "Registry.ini";
        private const string SOFTWARE = "SOFTWARE";
        [Obsolete]
        private const string REGISTRY = "Registry";
        private const string REGISTRYKEY = "RegistryKey";
        private const string ON_LINE = "ON_LINE";

        private const string PRODUCT = "PRODUCT";
        private const string GATEWAY = "GATEWAY";
        private const string RESULT = "RESULT";
        #endregion Dump Registry 

        #endregion Constants

        #region static

        /// <summary>
        /// A single static flag shared by every instance, read and written without any lock.
        /// </summary>
        public static bool MonitoringLogThreadStarted = false;

        #endregion

        #region fields

        /// <summary>
        /// Starts null, so code that reads it must handle the state before a session exists.
        /// </summary>
        protected Softing.OPCToolbox.Client.DaSession DaSession = null;
        
        private Isa5Library _library = null;

        protected int _readTimeout = 6000;

        protected bool _opcServerIsStarted = false;

        protected bool _startingDebug = false;

        /// <summary>
        /// Backing field for DownloadSessions; the property reads and writes it under sync, and
        /// IsDownloading is true while the count is above zero.
        /// </summary>
        public int downloadSessions = 0;

        /// <summary>
        /// Readonly reference, so the map itself is never replaced; CleanDebugHashTable detaches
        /// each key's DataChanged handler before emptying it.
        /// </summary>
        protected readonly Dictionary<DaSubscription, Isa5BreakDebugSession> debugHashtable;

        protected Dictionary<DaSubscription, Isa5DownloadSession> downloadHashtable;
        
        protected bool multipleProjectMode = false;

        /// <summary>
        /// Guards the download counter; syncInitDaSession is a separate lock, so holding one never
        /// blocks code that takes only the other.
        /// </summary>
        private readonly object sync;

        private readonly object syncInitDaSession;

        /// <summary>
        /// Created unsignaled; each Set releases exactly one waiting thread and then resets
        /// automatically.
        /// </summary>
        private AutoResetEvent _isaVmCompleted = new AutoResetEvent(false);

        private AcfOnlineStatus _status;

        /// <summary>
        /// The constructor assigns a new pool again before attaching the thread-initialization
        /// handler, and that second pool is the one kept.
        /// </summary>
        public SmartThreadPool ThreadPool = new SmartThreadPool();
        public Dictionary<DaSubscription, Dictionary<DaItem, Isa5MonitoringSubscription>> MonitoringHashtable { get; set; }

        public Dictionary<DaSubscription, Isa5LockMonitoringSession> LockMonitoringHashtable { get; set; }

        public EnumOnlineSessionManagerState OnlineSessionManagerState { get; set; }

        #endregion fields

        public Isa5Library Library {
            get {
                return this._library;
            }
        }

        public int DownloadSessions {
            get {
                lock(this.sync) {
                    return this.downloadSessions;
                }
            }
            set {
                lock (this.sync) {
                    this.downloadSessions = value;
                }
            }
        }

        /// <summary>
        /// Goes through DownloadSessions, so the read happens under sync.
        /// </summary>
        public override bool IsDownloading {
            get {
                return this.DownloadSessions > 0;
            }
        }

        /// <summary>
        /// Empty by default; derived classes override this and SimulationWindowStyle to change how
        /// the simulation is launched.
        /// </summary>
        protected virtual string SimulationSilentOption {
            get {
                return string.Empty;
            }
        }

        protected virtual ProcessWindowStyle SimulationWindowStyle {
            get {
                return ProcessWindowStyle.Minimized;
            }
        }

        #region Real Time Monitoring Refresh

        private string _opcServerName = "ZalveLia.Gateway.OPC.DA30.4";
        private string _opcApplicationName = "ISAOPCSV";

        private static string baseRegistryKeyname;

        protected System.Timers.Timer logTimer;

        private System.Diagnostics.Process simulation;

        private System.Diagnostics.Process ioPanel;

        private readonly object debugSync;

        protected object downloadSync;

        /// <summary>
        /// While the static field is null, each read falls through to
        /// InitializeBaseRegistryKeyname.
        /// </summary>
        public static string BaseRegistryKeyname {
            get {
                return baseRegistryKeyname ?? InitializeBaseRegistryKeyname();
            }
        }

        private FileSystemWatcher systemEventsFileWatcher;

        private long systemEventsFilelength;

        /// <summary>
        /// Static and reset to null at the start of every DumpLog call, so it always holds the path
        /// from the most recent dump.
        /// </summary>
        protected static string opcLogPath;

        private bool isSystemEventsStarted = false;

        public bool IsSystemEventsStarted {
            get {
                return this.isSystemEventsStarted;
            }
            private set {
                this.isSystemEventsStarted = value;
            }
        }

        #endregion Real Time Monitoring Refresh

        private ExecutionOptions executionOptions;

        #region output window debug update

        private CommandEvents commandEvents;

        #endregion output window debug update

        public TRSDialogs.MemoryBox MemoryBoxDialog { get; set; }

        
        public virtual string OPCApplicationName {
            get {
                return this._opcApplicationName;
            }
        }

        public virtual string OPCServerName {
            get {
                return this._opcServerName;
            }
        }

        #region Log OPC

        private FileSystemWatcher opcLogFileWatcher;

        private System.Threading.Thread _opcLogFileWatcherHelper;

        private bool _opcLogFileWatcherHelperInProgress = false;

        private long opcLogFileCursor;

        #endregion Log OPC

        private bool _isResCapsNewArrayAndFbSynced;

        protected bool StartIOPanel { get; set; }

        private Isa5BreakpointCallStack _isa5BreakPointCallStack;

        private ObservableCollection<Isa5OnlineSession> _externalSessionList;

        #region TBN35 

        private int count;

        private ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration configuration;

        private System.Timers.Timer systemEventsTimer;

        #endregion TBN35 
        private bool first;

        /// <summary>
        /// Dispatcher.CurrentDispatcher returns the constructing thread's dispatcher and creates
        /// one if that thread has none yet.
        /// </summary>
        private System.Windows.Threading.Dispatcher _dispatcherMain = null;

        #region static

        private ConcurrentQueue<Isa5MonitoringSubscription> _subscriptionQueue;

        #endregion

        /// <summary>
        /// Runs once per instance; every dictionary and lock object is created here before any
        /// other member can touch them.
        /// </summary>
        internal Isa5OnlineSessionManager() {
            this._dispatcherMain = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            _opcServerIsStarted = false;
            _startingDebug = false;
            _isa5BreakPointCallStack = new Isa5BreakpointCallStack();
            // Tries a WPF context first, then a Windows Forms one; if the constructing thread has
            // neither, the field stays null and SetStatusCore notifies on whichever thread sets
            // the status.
            if (_mainUIThread == null)
                _mainUIThread = SynchronizationContext.Current as System.Windows.Threading.DispatcherSynchronizationContext;
            if (_mainUIThread == null)
                _mainUIThread = SynchronizationContext.Current as System.Windows.Forms.WindowsFormsSynchronizationContext;
            OnlineSessionManagerState = EnumOnlineSessionManagerState.IDLE;
            // The singleton holds a delegate to this instance, which keeps the instance reachable
            // for as long as the singleton lives unless the handler is removed.
            ZalveLia.Acf.VsxBase.Utility.DebuggerListener.Instance.OnDebugModeChanged += Instance_OnDebugModeChanged;
            this.MonitoringHashtable = new Dictionary<DaSubscription, Dictionary<DaItem, Isa5MonitoringSubscription>>();
            this.LockMonitoringHashtable = new Dictionary<DaSubscription, Isa5LockMonitoringSession>();
            this.debugHashtable = new Dictionary<DaSubscription, Isa5BreakDebugSession>();
            this.downloadHashtable = new Dictionary<DaSubscription, Isa5DownloadSession>();
            this.debugSync = new object();
            this.downloadSync = new object();
            this.sync = new object();
            this.syncInitDaSession = new object();

            // GetNames and GetValues both return entries sorted by value, so index i pairs each
            // value with its own name; the (int) unboxing requires the enum's underlying type to
            // be int.
            try {
                string[] names = Enum.GetNames(typeof(EnumDownloadTypes));
                Array values = Enum.GetValues(typeof(EnumDownloadTypes));
                for (int i = 0; i < values.Length; i++) {
                    DownloadTypes.Add(new AcfDownloadType((int)values.GetValue(i), names[i].ToString()));
                }
            } catch (ArgumentNullException ane) {
                Log(ane);
            } catch (ArgumentException ae) {
                Log(ae);
            } catch (NotSupportedException nse) {
                Log(nse);
            } catch (IndexOutOfRangeException ie) {
                Log(ie);
            }
            // Only logs when the proxy is missing; construction carries on either way.
            ValidateOPCFoundation();
            this.isSystemEventsStarted = false;
            // Do not use sync execution. Sync will block the UI thread, crash the workbench and the monitoring values will then by wrong!
            this.executionOptions = new ExecutionOptions(Softing.OPCToolbox.Client.EnumExecutionType.ASYNCHRONOUS, 0);
            // There are two reasons for using SmartThreadPool:
            //
            // 1) Limit the number of concurrent threads started.
            // 2) Starting threads is faster
            //
            // Due to the lack of working threads in .NET 3.5 and no commitments from
            // Microsoft to fix it we decided to use the SmartThreadPool which must be downloaded
            // separately
            ThreadPool = new SmartThreadPool();
            ThreadPool.OnThreadInitialization += new ThreadInitializationHandler(ThreadPool_OnThreadInitialization);
            this.MemoryBoxDialog = new TRSDialogs.MemoryBox();
            this.downloadSessions = 0;

        }

        /// <summary>
        /// _library is assigned first, so it stays set even if a later step throws; only the three
        /// caught exception types are logged here, and any other type propagates to the caller.
        /// </summary>
        internal void Initialize(Isa5Library library) {
            try {
                this._library = library;
                // Settings override the defaults only when non-empty; a null or empty setting
                // keeps "ZalveLia.Gateway.OPC.DA30.4" and "ISAOPCSV".
                if (!string.IsNullOrEmpty(Isa5Settings.Current.OPCServerName)) {
                    this._opcServerName = Isa5Settings.Current.OPCServerName;
                }
                if (!string.IsNullOrEmpty(Isa5Settings.Current.OPCApplicationName)) {
                    this._opcApplicationName = Isa5Settings.Current.OPCApplicationName;
                }
                // Any server that is already running is stopped before IsOpcServerRunning(true) is
                // called.
                KillOpcServerIfRunning();
                this.IsOpcServerRunning(true);
            } catch (InvalidOperationException ioe) {
                Log(ioe);
            } catch (Win32Exception we) {
                Log(we);
            } catch (NotSupportedException nse) {
                Log(nse);
            }
        }

        /// <summary>
        /// The pool raises this on every worker thread it starts, so each thread gets the
        /// application culture before running any work item.
        /// </summary>
        private void ThreadPool_OnThreadInitialization() {
            ZalveLia.Acf.Control.AcfCultureInfo.SetCulture();
        }

        /// <summary>
        /// Checks that the OPC Foundation core components (the proxy of the OPC DA interfaces,
        /// opcproxy.dll in the system folder) are installed; when they are not, the OPC
        /// Foundation error is logged.
        /// </summary>
        private void ValidateOPCFoundation() {
            if (!System.IO.File.Exists(System.IO.Path.Combine(Environment.SystemDirectory, "opcproxy.dll"))) {
                logger.Error(ZalveLia.ObviFen.Globalization.DeviceManagement.OPCFoundationError);
            }
        }

        /// <summary>
        /// Shows the OPC Foundation error followed by a support contact, which is read from the
        /// shell's registry root when that holds a non-empty ProductSupportEmail string.
        /// CancelDefault is set to true in every case, even when no DTE service is found, so the
        /// command's default action never runs.
        /// </summary>
        private void commandEvents_BeforeExecute(string Guid, int ID, object CustomIn, object CustomOut, ref bool CancelDefault) {
            DTE dte2 = (DTE)this._library.GetService(typeof(DTE));
            if (dte2 != null) {
                string msg_support = "support@vendor.example"; // default value;
                IAcfShell shell = ((IServiceProvider)AcfShell.Shell).GetService(typeof(IAcfShell)) as IAcfShell;
                if (shell != null) {
                    using (RegistryKey shellkey = Registry.LocalMachine.OpenSubKey(shell.LocalRegistryRoot)) {
                        if (shellkey != null) {
                            string email = shellkey.GetValue("ProductSupportEmail") as string;
                            if (!string.IsNullOrEmpty(email)) {
                                msg_support = email;
                            }
                        }
                    }
                }
                System.Windows.Forms.MessageBox.Show(ZalveLia.ObviFen.Globalization.DeviceManagement.OPCFoundationError + msg_support, dte2.MainWindow.Caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            CancelDefault = true;
        }

        /// <summary>
        /// Returns 1 when at least one line contains Error and 0 otherwise, because errorfound is
        /// only incremented inside the one-time header block. For example, three matching lines
        /// print the header once, then the three lines, and return 1. With debug true, output goes
        /// to the debug output window instead of the main one.
        /// </summary>
        public static int DumpLog(bool debug) {
            String line;
            String tmppath = string.Empty;
            bool titleShowed = false;
            int errorfound = 0;

            Microsoft.Win32.RegistryKey key;
            opcLogPath = null;
            key = Setup.RegistryUtility.OpenSubKeyRecursive(BaseRegistryKeyname);

            // A missing key leaves opcLogPath null; File.Exists(null) returns false, so the method
            // returns 0 without reading anything.
            if (key != null) {
                opcLogPath = (string)key.GetValue(Logpath, "");
            }

            // An empty LOGPATH value makes the combined path just "ZalveliaOPC.log", which is then
            // resolved against the current directory.
            if (opcLogPath != null) {
                opcLogPath = System.IO.Path.Combine(opcLogPath, Opclog);
            }
            if (File.Exists(opcLogPath)) {
                string parent;
                try {
                    // The log is copied to a sibling "tempZalveliaOPC.log" and read from the copy.
                    // The gateway may be writing the original; the copy overwrites any leftover
                    // temp file and is deleted after reading.
                    parent = System.IO.Path.GetDirectoryName(opcLogPath);
                    tmppath = System.IO.Path.Combine(parent, "temp" + Opclog);
                    File.Copy(opcLogPath, tmppath, true);     // Copy the file and overwrite if it exists.
                } catch (IOException re) {
                    logger.Error(re.Message, re);
                    return errorfound;
                }
                // Reading the copy is not wrapped in a try, so a failure here propagates; deleting
                // the copy afterwards only logs an IOException.
                string[] lines = File.ReadAllLines(tmppath);

                try {
                    File.Delete(tmppath);
                } catch (IOException re) {
                    logger.Error(re.Message, re);
                }

                foreach (string item in lines) {
                    if (item.IndexOf(Error) != -1) {//found error
                        if (!titleShowed) {
                            line = "Errors from :" + opcLogPath;
                            if (!debug) {
                                OutputService.PrintToOutputWindow(line, true);
                            } else {
                                OutputService.PrintToDebugOutputWindow(line, true);
                            }
                            logger.Error(line);
                            titleShowed = true;
                            errorfound++;
                        }
                        if (!debug) {
                            OutputService.PrintToOutputWindow(item, true);
                        } else {
                            OutputService.PrintToDebugOutputWindow(item, true);
                        }
                        logger.Error(item);
                    }
                }
            }
            return errorfound;//nbr of errors
        }

        // Logs an exception's message and shows it in the output window.
        [SuppressMessage("Microsoft.Design", "CA1031")]
        public static void Log(Exception e) {
            logger.Error(e.Message);
            OutputService.PrintToOutputWindow(e.Message, true);
        }
              
        /// <summary>
        /// Returns an empty collection; the constructor then fills it through DownloadTypes.
        /// </summary>
        protected override IAcfCollection<IAcfDownloadType> CreateDownloadTypesCore() {
            return new AcfCollection<IAcfDownloadType>();
        }

        /// <summary>
        /// Notifies only when the value actually changes. From another context the notification is
        /// posted asynchronously, so it runs later on the UI thread after this call has returned;
        /// on the UI thread, or when no context was captured, it runs immediately.
        /// </summary>
        protected override void SetStatusCore(AcfOnlineStatus value) {
            if (this._status != value) {
                this._status = value;
                if(_mainUIThread != null && _mainUIThread != SynchronizationContext.Current) {
                   _mainUIThread.Post(state => {
                       this.NotifyStatusChange();
                   }, null);
                } else
                    this.NotifyStatusChange();

            }
        }

        protected override AcfOnlineStatus GetStatusCore() {
            return this._status;
        }

        /// <summary>
        /// Asks for the count first and then fills an array of exactly that size; an empty
        /// container yields an empty array.
        /// </summary>
        public object[] GetObjects(Microsoft.VisualStudio.Shell.Interop.ISelectionContainer container) {
            uint flags = 1u;
            uint count = 0u;
            container.CountObjects(flags, out count);
            object[] obj = new object[(int)count];
            container.GetObjects(flags, count, obj);
            return obj;
        }

        /// <summary>
        /// ElementAt(i) enumerates the key collection from the start each time, so the loop costs
        /// grows with the square of the entry count; every handler is removed before Clear so no
        /// subscription keeps calling into this instance.
        /// </summary>
        protected virtual void CleanDebugHashTable() {
            if (this.debugHashtable != null) {
                for (int i = 0; i < this.debugHashtable.Keys.Count; i++) {
                    if (this.debugHashtable.Keys.ElementAt(i) != null) {
                        this.debugHashtable.Keys.ElementAt(i).DataChanged -= this.DebugDaSubscriptionDataChanged;
                    }
                }
                this.debugHashtable.Clear();
            }
        }

        /// <summary>
        /// Fixed at 3 here; derived classes can override it to change the count.
        /// </summary>
        protected virtual int GetNbOfSubscriptionByDebugSession() {
            return 3;
        }
    }
}
