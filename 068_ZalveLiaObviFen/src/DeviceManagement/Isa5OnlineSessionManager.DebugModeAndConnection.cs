/*
 * Runs the online debugging session for ISA5 targets through one shared OPC DA client session.
 * Debug-mode change events move the manager's Status and state: power-up and cold start prepare
 * monitoring and watch the OPC log for ERROR lines, and design mode tears down every connection,
 * subscription, watcher and helper process. ConnectCore and StopSession keep an observable list of
 * external sessions, and its change handler disconnects the DA session when the last one leaves.
 * InitDaSession creates the DaSession only when none exists. The breakpoint and password methods
 * each write a single OPC item through that session.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Security;
using System.Security.AccessControl;
using System.Security.Authentication;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Timers;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Viewpoints.Dictionary;
using Microsoft.Win32;

using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using Amib.Threading;
using log4net;
using EnvDTE;
using System.Windows.Forms;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Setup;

namespace ZalveLia.ObviFen.DeviceManagement
    {
    /// <summary>
    /// ObviFen specific OnlineSessionManager extends the features of the AcfOnlineSessionManager class.
    /// </summary>
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager
        {
        /// <summary>
        /// Reacts to debug-engine mode changes. Power-up and cold start prepare monitoring on the
        /// UI thread, design mode tears everything down, and run mode only moves a disconnected
        /// status to connected. Modes not listed in the switch are ignored.
        /// </summary>
        void Instance_OnDebugModeChanged(AcfDBGMODE obj)
            {
            switch (obj)
                {
                // Exit, warm start and the case where source debugging is not possible all set
                // Status to Executable without touching any connection.
                case AcfDBGMODE.DBG_CONTROL_EXIT:
                case AcfDBGMODE.DBG_CONTROL_START_WARM:
                case AcfDBGMODE.DBG_MODE_INTERACTIVE_SOURCE_DEBUG_NOT_POSSIBLE:
                    Status = AcfOnlineStatus.Executable;
                    break;

                case AcfDBGMODE.DBG_CONTROL_POWER_UP:
                case AcfDBGMODE.DBG_CONTROL_START_COLD:
                        {
                        // Send runs the delegate synchronously on the UI synchronization context,
                        // so the handler returns only after setup is done. When no UI context was
                        // captured, this case does nothing.
                        if (!_mainUIThread.SafeIsNull())
                            _mainUIThread.Send((state) =>
                            {
                                OnlineSessionManagerState = EnumOnlineSessionManagerState.START;

                                // Values are put back to their offline or empty state before new
                                // data arrives, so values from an earlier session do not appear as
                                // live.
                                ReinitializeVariables();

                                // The queue and its worker thread are created together, and only
                                // while the queue is null. Design mode and the session-list
                                // handler set it back to null, which lets the next start create a
                                // fresh worker.
                                if (_subscriptionQueue.SafeIsNull())
                                    {
                                    _subscriptionQueue = new ConcurrentQueue<Isa5MonitoringSubscription>();
                                    var t = new System.Threading.Thread(UpdateSubscriptionsState);
                                    t.Start();
                                    }

                                // The log directory is read from the Logpath value under
                                // BaseRegistryKeyname. When the key is missing, opcLogPath keeps
                                // whatever it held before.
                                var key = ZalveLia.Setup.RegistryUtility.OpenSubKeyRecursive(BaseRegistryKeyname);
                                if (key != null)
                                    opcLogPath = (string)key.GetValue(Logpath, "");
                                if (opcLogPath.IsNotNull())
                                    opcLogPath = Path.Combine(opcLogPath, Opclog);

                                // The watcher observes the whole directory and its handler filters
                                // by file name. The cursor restarts at zero so the first change
                                // event reads from the file's start. A low-priority helper thread
                                // keeps opening the file until design mode clears its flag.
                                if (File.Exists(opcLogPath))
                                    {
                                    string directoryName = Path.GetDirectoryName(opcLogPath);
                                    opcLogFileWatcher = new FileSystemWatcher(directoryName);
                                    opcLogFileWatcher.Changed += opcLogFileWatcher_Changed;
                                    opcLogFileWatcher.EnableRaisingEvents = true;

                                    opcLogFileCursor = 0;

                                    _opcLogFileWatcherHelper = new System.Threading.Thread(OpcLogFileWatcherHelperThread) { Priority = ThreadPriority.BelowNormal };
                                    _opcLogFileWatcherHelper.Start();
                                    }


                                // A status of DebugNextException becomes BreakDebug once the
                                // session restarts; every other status is left as it was.
                                if (Status == AcfOnlineStatus.DebugNextException)
                                    Status = AcfOnlineStatus.BreakDebug;
                            }, null);
                        }
                    break;

                case AcfDBGMODE.DBGMODE_Design:
                        {
                        // The solution service is needed to read the active configuration. If it
                        // is missing, the debug-session loop is skipped, but the rest of the
                        // teardown still runs.
                        var avPart = ((AcfServiceProviderElement)_library).GetService<IAcfSolution2>();

                        //**** set manager to null if multiple solution is stop *****//
                        if (_externalSessionList.IsNull() || _externalSessionList.Count==0)
                            {
                            //******** stop subscription List *******//
                            if (_subscriptionQueue.IsNotNull())
                                {
                                // Nulling the queue makes ConnectCore and the power-up branch
                                // start a new worker later. This happens only when no external
                                // session remains.
                                _subscriptionQueue = null;
                                ThreadPool.Cancel();
                                }
                            }

                        if (avPart.IsNotNull())
                            {
                            var configName = avPart.GetActiveConfigurationName(_library);

                            if (configName.IsNotNull() && configName.Equals(ZalveLia.Acf.Globalization.Debugger.Online)) //  Check for Active configaration 
                                {
                                // The index advances by GetNbOfSubscriptionByDebugSession, so only
                                // every Nth entry of debugHashtable is visited. For example, with
                                // a step of 3 and nine entries, the loop reads indices 0, 3 and 6.
                                for (int i = 0; i < debugHashtable.Count; i += GetNbOfSubscriptionByDebugSession())
                                    {
                                    var debugSession = debugHashtable.Values.ElementAt(i);
                                    if (debugSession.IsNotNull() && debugSession.ResMode.IsNotNull())
                                        {
                                        Int32 resMode;
                                        // ResMode holds the mode as text. A value that does not
                                        // parse as an integer skips this resource entirely,
                                        // including the lock release.
                                        if (Int32.TryParse(debugSession.ResMode.ValueToString, out resMode))
                                            {
                                            var configIsa5 = debugSession.Resource.SearchInParent<Isa5Configuration>();
                                            // The restricted-access lock is released only when
                                            // IsTargetAlive reports the configuration's target as
                                            // alive.
                                            if (IsTargetAlive(configIsa5))
                                                ReleaseRestrictedAccessOnDisconnection(debugSession.Resource); //Release the lock
                                            // Modes 7 and 5 get a Yes/No warning titled with the
                                            // Visual Studio main window caption. On Yes,
                                            // breakpoints are removed (on a live target only) and
                                            // the session is resumed. No leaves the resource as it
                                            // is.
                                            if (resMode == 7 || resMode == 5)
                                                {
                                                var dte = (DTE)(Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(EnvDTE.DTE)));
                                                DialogResult dialogResult = MessageBox.Show(debugSession.Resource.FullName + ZalveLia.ObviFen.Globalization.DeviceManagement.SteppingMode, dte.MainWindow.Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                                if (dialogResult == DialogResult.Yes)
                                                    {
                                                    if (IsTargetAlive(configIsa5))
                                                        {
                                                        RemoveAllBreakpoints(debugSession.Resource);
                                                        }
                                                    debugSession.Resume();
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        // From here on the teardown runs whether or not the configuration was
                        // online. Marking the manager IDLE first keeps
                        // OnExternalSessionListChanged from disconnecting a second time.
                        OnlineSessionManagerState = EnumOnlineSessionManagerState.IDLE;
                        isSystemEventsStarted = false;

                        // All OPC-related cleanup below happens only when a DaSession exists. The
                        // status change and the log-watcher reset after this block run in every
                        // case.
                        if (DaSession.IsNotNull())
                            {
                            if (systemEventsTimer.IsNotNull())
                                {
                                // The Elapsed handler is detached after Stop and before Dispose,
                                // so no further tick reaches systemEventsTimer_Elapsed.
                                systemEventsTimer.Stop();
                                systemEventsTimer.Elapsed -= new System.Timers.ElapsedEventHandler(systemEventsTimer_Elapsed);
                                // Release object resources.
                                systemEventsTimer.Dispose();
                                }

                            if (systemEventsFileWatcher.IsNotNull())
                                {
                                systemEventsFileWatcher.EnableRaisingEvents = false;
                                systemEventsFileWatcher.Changed -= new FileSystemEventHandler(systemEventsFileWatcher_Changed);
                                systemEventsFileWatcher.Dispose();
                                systemEventsFileWatcher = null;
                                }

                            if (DaSession.IsNotNull())
                                {
                                logger.Debug("Stop OPC connection for  Debug");
                                }

                            // The DA session is disconnected before the tables are cleared. The
                            // value reset that follows still needs MonitoringHashtable populated,
                            // because ReinitializeVariables walks it to find the variables to mark
                            // offline.
                            DisconnectDaSession();


                            // Values are reset on the UI thread when a context exists, and on the
                            // calling thread otherwise.
                            if (_mainUIThread.IsNotNull())
                                _mainUIThread.Send(new SendOrPostCallback(state => { ReinitializeVariables();}), null);
                            else
                                ReinitializeVariables();
                                                        

                            // Each subscription key is unhooked from its DataChanged handler
                            // before the table is cleared, so a dropped subscription no longer
                            // calls back into this manager. The lock, debug and download tables
                            // are emptied in the same way.
                            if (MonitoringHashtable.IsNotNull())
                                {
                                for (int i = 0; i < MonitoringHashtable.Keys.Count; i++)
                                    if (MonitoringHashtable.Keys.ElementAt(i).IsNotNull())
                                        MonitoringHashtable.Keys.ElementAt(i).DataChanged -= monitoringDaSubscription_DataChanged;
                                MonitoringHashtable.Clear();
                                }

                            if (LockMonitoringHashtable.IsNotNull())
                                {
                                for (int i = 0; i < LockMonitoringHashtable.Keys.Count; i++)
                                    if (LockMonitoringHashtable.Keys.ElementAt(i).IsNotNull())
                                        LockMonitoringHashtable.Keys.ElementAt(i).DataChanged -= LockmonitoringDaSubscription_DataChanged;
                                LockMonitoringHashtable.Clear();
                                }

                            if (debugHashtable.IsNotNull())
                                CleanDebugHashTable();

                            if (downloadHashtable.IsNotNull())
                                {
                                for (int i = 0; i < downloadHashtable.Keys.Count; i++)
                                    if (downloadHashtable.Keys.ElementAt(i).IsNotNull())
                                        downloadHashtable.Keys.ElementAt(i).DataChanged -= download_DataChanged;
                                downloadHashtable.Clear();
                                }
                            
                            try
                                {
                                // The simulation is killed only if it is still running, and the
                                // field is nulled only in that case. Every process named Isavm is
                                // then killed too, but only when a simulation process was
                                // recorded.
                                if (simulation.IsNotNull())
                                    {
                                    if (!simulation.HasExited)
                                        {
                                        simulation.Kill();
                                        simulation = null;
                                        }

                                    foreach (System.Diagnostics.Process proc in System.Diagnostics.Process.GetProcessesByName(Isavm))
                                        {
                                        if (!proc.HasExited)
                                            proc.Kill();
                                        }
                                    }

                                // The IO panel process is killed if it is still running; its field
                                // is kept.
                                if (ioPanel.IsNotNull() && !ioPanel.HasExited)
                                    {
                                    ioPanel.Kill();
                                    }
                                }
                            catch (PlatformNotSupportedException ex)
                                {
                                // Process errors are logged and swallowed, so the teardown still
                                // reaches the status change below.
                                logger.Error(ex.Message);
                                }
                            catch (InvalidOperationException ex)
                                {
                                logger.Error(ex.Message);
                                }
                            catch (Win32Exception ex)
                                {
                                logger.Error(ex.Message);
                                }
                            catch (NotSupportedException ex)
                                {
                                logger.Error(ex.Message);
                                }

                            }                        

                        // Disconnected is set after all cleanup. The Run case checks for this
                        // status before switching to Connected.
                        Status = AcfOnlineStatus.Disconnected;

                        // The OPC log watcher is stopped and dropped here, outside the DaSession
                        // check, so it goes away even without an OPC session.
                        if (opcLogFileWatcher.IsNotNull())
                            {
                            opcLogFileWatcher.EnableRaisingEvents = false;
                            opcLogFileWatcher.Changed -= new FileSystemEventHandler(opcLogFileWatcher_Changed);
                            opcLogFileWatcher.Dispose();
                            opcLogFileWatcher = null;
                            }

                        // Clearing the flag lets OpcLogFileWatcherHelperThread leave its loop at
                        // its next check, about two seconds later at most. The thread reference is
                        // dropped without joining.
                        _opcLogFileWatcherHelperInProgress = false;
                        _opcLogFileWatcherHelper = null;
                        }

                    break;

                case AcfDBGMODE.DBGMODE_Run:
                        {
                        // Run changes only Disconnected to Connected; any other status, such as
                        // Executable or BreakDebug, is kept.
                        if (Status == AcfOnlineStatus.Disconnected)
                            Status = AcfOnlineStatus.Connected;
                        }
                    break;

                default:
                    break;
                }
            }

        /// <summary>
        /// Watch the OPC log file
        /// </summary>
        void OpcLogFileWatcherHelperThread()
            {
            // The loop runs until design mode clears this flag. Every two seconds it opens the log
            // with FileShare.ReadWrite, so the writer keeps its access, and reads a single byte.
            _opcLogFileWatcherHelperInProgress = true;
            // Any of the listed file or argument errors ends the loop after logging, so a missing
            // log stops the helper for the rest of the session.
            try
                {
                while (_opcLogFileWatcherHelperInProgress)
                    {
                    //****Open Stream to unlock opclog file 
                    using (FileStream fileStream = new FileStream(opcLogPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                        fileStream.ReadByte();
                        }
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(2));
                    }
                }
            catch (ArgumentNullException ex)
                {
                logger.Error(ex.Message, ex);
                }
            catch (ArgumentOutOfRangeException ex)
                {
                logger.Error(ex.Message, ex);
                }
            catch (ArgumentException ex)
                {
                logger.Error(ex.Message, ex);
                }            
            catch (NotSupportedException ex)
                {
                logger.Error(ex.Message, ex);
                }            
            catch (FileNotFoundException ex)
                {
                logger.Error(ex.Message, ex);
                }            
            catch (DirectoryNotFoundException ex)
                {
                logger.Error(ex.Message, ex);
                }            
            catch (PathTooLongException ex)
                {
                logger.Error(ex.Message, ex);
                }            
            catch (IOException ex)
                {
                logger.Error(ex.Message, ex);
                }            
            catch (UnauthorizedAccessException ex)
                {
                logger.Error(ex.Message, ex);
                }            
            catch (ObjectDisposedException ex)
                {
                logger.Error(ex.Message, ex);
                }            
            }

        /// <summary>
        /// Runs on a watcher thread for each change in the log directory; only the file named
        /// Opclog is read.
        /// </summary>
        private void opcLogFileWatcher_Changed(object sender, FileSystemEventArgs e)
            {
            if (e.Name.Equals(Opclog))
                {
                using (FileStream fileStream = File.Open(e.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                    // At most 50000 bytes are read per event. opcLogFileCursor grows by the count
                    // actually read, so the next event continues after text already handled.
                    var buffer = new byte[50000];
                    // position to the last cursor position
                    fileStream.Seek(opcLogFileCursor, SeekOrigin.Current);
                    opcLogFileCursor += fileStream.Read(buffer, 0, buffer.Length);
                    var newLinesString = Encoding.ASCII.GetString(buffer);
                    // Trailing NULs come from the unused part of the buffer. For example, a
                    // 120-byte read leaves 49880 zero bytes that decode to NUL characters.
                    newLinesString = newLinesString.TrimEnd('\0');
                    // Lines are scanned only when the new text contains ERROR somewhere.
                    var logLines = newLinesString.Contains("ERROR");
                    if (logLines)
                        {
                        // Splitting on each newline character separately leaves empty entries
                        // between carriage return and line feed. The length check skips those, and
                        // only lines containing ERROR are printed to the debug output window.
                        foreach (var item in newLinesString.Split(Environment.NewLine.ToCharArray()))
                            {
                            if (item
                                    .TrimEnd(Environment.NewLine.ToCharArray())
                                    .Length > 0
                                    && item
                                    .Contains("ERROR"))
                                {
                                var txt = item
                                        .TrimEnd(Environment.NewLine.ToCharArray());
                                ZalveLia.Acf.AcfOutputUtility.OutputService
                                    .PrintToDebugOutputWindow(txt, true);
                                }
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Release all breakpoints allocated on this resource.
        /// </summary>
        /// <param name="resource">resource used</param>
        protected virtual void RemoveAllBreakpoints(IAcfResource resource)
            {
            // Builds the OPC item name from the resource name. In multi-project mode the full name
            // is used, otherwise the text after the first dot, lower-cased. For example,
            // "Proj.Res1" becomes "res1". A name without a dot is kept whole, since IndexOf
            // returns -1 and the substring starts at 0.
            string resourceName;
            if (multipleProjectMode)
                resourceName = resource.FullName.ToLower();
            else
                resourceName = resource.FullName.Substring(resource.FullName.IndexOf(".") + 1).ToLower();

            int[] errors;

            // Writes true to the item formed by the resource name plus Removeallbreakpoint,
            // through the existing DaSession. This method does not call InitDaSession itself.
            ValueQT[] values = new ValueQT[1];
            values[0] = new ValueQT(true, EnumQuality.QUALITY_NOT_SET, default(DateTime));
            string[] ItemIDs = new String[1];
            ItemIDs[0] = resourceName + Removeallbreakpoint.ToLower();

            var i = DaSession.Write(ItemIDs, new String[1], values, out errors, null);
            // A failed call or a nonzero error for the single item is logged rather than thrown.
            if (ResultCode.FAILED(i) || errors[0] != 0)
                Log(new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.RemoveAllBreakpointsFailed));
            }

        /// <summary>
        /// Walks the two-level MonitoringHashtable, whose values are themselves tables of
        /// subscriptions, and marks every subscribed value as not live.
        /// </summary>
        public void ReinitializeVariables()
            {
            if (MonitoringHashtable.IsNotNull() && MonitoringHashtable.Values.IsNotNull())
                {
                VariableFieldModel var;
                foreach (var monitoringSubscriptionHashtable in MonitoringHashtable.Values)
                    {
                    if (monitoringSubscriptionHashtable.IsNotNull() && monitoringSubscriptionHashtable.Values.IsNotNull())
                        {
                        foreach (Isa5MonitoringSubscription monitoringSubscription in monitoringSubscriptionHashtable.Values)
                            {
                            if (monitoringSubscription.IsNotNull())
                                {

                                // Field-model variables get the offline text, and their physical
                                // value changes only when the subscription has a physical item.
                                if (monitoringSubscription.Variable is VariableFieldModel)
                                    {
                                    var = monitoringSubscription.Variable as VariableFieldModel;
                                    if(var.IsNotNull())
                                        {
                                        var.LogicalValue = new AcfValue(ZalveLia.ObviFen.Globalization.Viewpoints.OfflineString);
                                        if(monitoringSubscription.PhysicalValueItem.IsNotNull())
                                            var.PhysicalValue = new AcfValue(ZalveLia.ObviFen.Globalization.Viewpoints.OfflineString);
                                        }
                                    }                                
                                else
                                if (monitoringSubscription.IsNotNull())
                                    {
                                    // Other subscriptions bound to a VariableAccess get
                                    // AcfValue.NoValue, and ones without it store the offline text
                                    // on themselves.
                                    if (monitoringSubscription.VariableAccess.IsNotNull())
                                        {
                                        monitoringSubscription.VariableAccess.LogicalValue = AcfValue.NoValue;
                                        if (monitoringSubscription.PhysicalValueItem.IsNotNull())
                                            monitoringSubscription.VariableAccess.PhysicalValue = AcfValue.NoValue;
                                        }
                                    else
                                        {
                                        monitoringSubscription.LogicalValue = new AcfValue(ZalveLia.ObviFen.Globalization.Viewpoints.OfflineString);
                                        if (monitoringSubscription.PhysicalValueItem.IsNotNull())
                                            monitoringSubscription.PhysicalValue = new AcfValue(ZalveLia.ObviFen.Globalization.Viewpoints.OfflineString);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Changes the target password with one OPC write of the text "old=..., new=..." to
        /// "&lt;configuration name&gt;.config management.change password". If needed, the DA
        /// session is first created from the configuration's first resource. A failed write result
        /// or a nonzero first item error raises AuthenticationException.
        /// </summary>
        protected override void ChangeCredentialPasswordCore(IAcfConfiguration conf, SecureString current, SecureString required)
            {
            // The debug message is logged only when no session existed; InitDaSession below
            // returns early when one does.
            if (DaSession.IsNull())
                {
                logger.Debug("Start OPC connection for " + conf.Name + " Password");
                }


            InitDaSession(conf.Resources.FirstOrDefault());

            // Both secure strings are turned into managed strings through BSTR pointers to build
            // the written text.
            IntPtr ptr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(current);
            string oldPaswd = System.Runtime.InteropServices.Marshal.PtrToStringAuto(ptr);


            IntPtr requiredPtr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(required);
            string RequiredPaswd = System.Runtime.InteropServices.Marshal.PtrToStringAuto(requiredPtr);

            ValueQT[] values = new ValueQT[1];
            values[0] = new ValueQT(string.Format("old={0}, new={1}", oldPaswd, RequiredPaswd), EnumQuality.QUALITY_NOT_SET, default(DateTime));
            string[] ItemIDs = new String[1];
            ItemIDs[0] = $"{conf.Name.ToLower()}.config management.change password";
            int[] errors;
            var i = DaSession.Write(ItemIDs, new String[1], values, out errors, null);

            bool isSucceeded = ResultCode.SUCCEEDED(i);
            if (!isSucceeded)
                throw new AuthenticationException(ZalveLia.ObviFen.Globalization.DeviceManagement.AuthenticationFailed);

            if (errors.Any() && errors.First() != 0)
                throw new AuthenticationException(ZalveLia.ObviFen.Globalization.DeviceManagement.AuthenticationFailed);
            }

        /// <summary>
        /// A null node yields no session. Otherwise the external session list is created on first
        /// use with its change handler attached, and a session is built for the node. For an ISA5
        /// configuration, the DA session is started from its first resource, and the target
        /// password is validated when the target is alive.
        /// </summary>
        protected override IAcfOnlineSession ConnectCore(IAcfDeviceNode node)
            {
            if (node.IsNull())
                return null;

            if (_externalSessionList.IsNull())
                {
                _externalSessionList = new ObservableCollection<Isa5OnlineSession>();
                _externalSessionList.CollectionChanged += OnExternalSessionListChanged;
                }

            // The cast gives null when the node is not an IIsa5Configuration; the session is still
            // created and added to the list.
            var session = new Isa5OnlineSession(this, node as IIsa5Configuration);
            if (node is IIsa5Configuration)
                {
                var conf = node as IIsa5Configuration;
                var resource = conf.Resources.First();
                //**************For start session while first session is stop*********//
                if (resource.IsNotNull())
                    InitDaSession(resource);

                if (IsTargetAlive(conf))
                    conf.ValidateTargetPassword();
                }

            // Starts the subscription worker only if no queue exists, in the same way as the
            // power-up branch.
            if (_subscriptionQueue.IsNull())
                {
                _subscriptionQueue = new ConcurrentQueue<Isa5MonitoringSubscription>();
                var t = new System.Threading.Thread(UpdateSubscriptionsState);
                t.Start();
                }

            // Adding fires OnExternalSessionListChanged; with a nonzero count, that handler only
            // logs.
            _externalSessionList.Add(session);

            return session;
            }
        /// <summary>
        /// Removing the last session makes OnExternalSessionListChanged stop the queue and
        /// disconnect, unless the manager is already idle. Removing a session that is not in the
        /// list raises no event.
        /// </summary>
        public void StopSession(Isa5OnlineSession session)
            {
            if (_externalSessionList.IsNull()) return;
            _externalSessionList.Remove(session);
            }
        public void OnExternalSessionListChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
            // Events from any other collection are ignored.
            if (!ReferenceEquals(sender, _externalSessionList)) return;
            if (logger.IsNotNull())
                {
                logger.Debug($"External Session List change count: {_externalSessionList.Count} State: {OnlineSessionManagerState}");
                }
            // Teardown here happens only when the list becomes empty while the manager is not
            // IDLE; design mode sets IDLE before its own disconnect.
            if (_externalSessionList.Count == 0 && OnlineSessionManagerState != EnumOnlineSessionManagerState.IDLE)
                {
                //******** stop subscription List *******//
                if (_subscriptionQueue.IsNotNull())
                    {
                    _subscriptionQueue=null;
                    ThreadPool.Cancel();
                    }
                DisconnectDaSession();
                }
            }

        /// <summary>
        /// Starts from Opcserverregistrykey. When the product ini file exists and its GATEWAY
        /// section has a non-empty REGISTRYKEY entry, that entry is used instead, prefixed with
        /// SOFTWARE and the directory separator unless it already starts with SOFTWARE.
        /// </summary>
        private static string InitializeBaseRegistryKeyname()
            {
            baseRegistryKeyname = Opcserverregistrykey;

            FileInfo file;
            string filePath = ZalveLia.Setup.Acf.ProductIniPath;

            try
                {
                file = new FileInfo(filePath);
                if (file.Exists)
                    {
                    // The buffer holds 255 characters, so at most 254 come back plus the
                    // terminator. A zero return means nothing was read and keeps the default.
                    var sb = new StringBuilder(255);
                    if (ZalveLia.Setup.NativeMethods.GetPrivateProfileString($@"{GATEWAY}", $@"{REGISTRYKEY}", "", sb, 255, file.FullName) > 0)
                        {
                        baseRegistryKeyname = sb.ToString();
                        // For example, an entry X\Gateway becomes SOFTWARE, separator, X\Gateway,
                        // while an entry already starting with SOFTWARE is kept unchanged.
                        if (!baseRegistryKeyname.StartsWith(SOFTWARE))
                            {
                            baseRegistryKeyname = $"{SOFTWARE}{Path.DirectorySeparatorChar}{baseRegistryKeyname}";
                            }
                        }
                    }
                }
            catch (ArgumentNullException ex)
                {
                // File and ini errors are logged, and the default or last assigned name is
                // returned.
                Log(ex);
                }
            catch (SecurityException ex)
                {
                Log(ex);
                }
            catch (ArgumentException ex)
                {
                Log(ex);
                }
            catch (UnauthorizedAccessException ex)
                {
                Log(ex);
                }
            catch (PathTooLongException ex)
                {
                Log(ex);
                }
            catch (NotSupportedException ex)
                {
                Log(ex);
                }

            return baseRegistryKeyname;
            }

        /// <summary>
        /// Creates the shared DaSession only when none exists. It returns false at once if one
        /// does. It returns true after creating, configuring and connecting a new one, or after
        /// finding one made by another thread inside the lock.
        /// </summary>
        public bool InitDaSession(IAcfResource resource, bool download = false)
            {
            if (DaSession.IsNull())
                {
                _opcServerIsStarted = true;
                var dte = (DTE)(Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(EnvDTE.DTE)));
                multipleProjectMode = false;
                // Multi-project mode is set when the solution has more than one startup project;
                // downloads skip this check and leave it false.
                if (!download)
                    {
                    var vsSolutionBuild = (EnvDTE._Solution)dte.Solution;
                    var projects = (Array)vsSolutionBuild.SolutionBuild.StartupProjects;
                    if (projects.IsNotNull() && projects.Length>1)
                        multipleProjectMode=true;
                    }
                // The second null check inside syncInitDaSession stops two callers that both
                // passed the first check from creating two sessions.
                lock (syncInitDaSession)
                    {
                    if (DaSession.IsNotNull())
                        {
                        return true;
                        }

                    DaSession = new DaSession(_library.GetOpcdaUri());
                    if (logger.IsNotNull())
                        {
                        logger.Debug("New DaSession");
                        }


                    // An invalid session throws before any configuration is applied.
                    if (!DaSession.Valid)
                        throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.InvalidSession);

                    // The subscription list is initialized and UpdateOPCConfig is applied before
                    // Connect is called.
                    DaSession.SubscriptionList.Initialize();

                    UpdateOPCConfig(resource, download);

                    try
                        {
                        // A failed Connect result throws InvalidOperationException. An
                        // ArgumentException from Connect is only logged and printed, and the
                        // method still returns true.
                        int res = DaSession.Connect(true, true, null);
                        if (ResultCode.FAILED(res))
                            throw new InvalidOperationException(ZalveLia.ObviFen.Globalization.DeviceManagement.SessionConnectFailed);
                        if (logger.IsNotNull())
                            {
                            logger.Info("OPC client connected");
                            }
                        }
                    catch (ArgumentException ex)
                        {
                        logger.Error(ex.Message);
                        ZalveLia.Acf.AcfOutputUtility.OutputService.PrintToOutputWindow(ex.Message, true);
                        }

                    try
                        {
                        // logTimer fires every 30000 ms, which is 30 s, into logTimer_Elapsed. If
                        // the manager is not an ISynchronizeInvoke, the cast gives null and
                        // Elapsed runs on a thread-pool thread.
                        logTimer = new System.Timers.Timer();
                        logTimer.Interval = 30000;
                        logTimer.Elapsed += new System.Timers.ElapsedEventHandler(logTimer_Elapsed);
                        logTimer.SynchronizingObject = this as ISynchronizeInvoke;
                        logTimer.Start();
                        }
                    catch (ArgumentOutOfRangeException ex)
                        {
                        Log(ex);
                        }
                    catch (ArgumentException ex)
                        {
                        Log(ex);
                        }

                    return true;
                    }
                }
            else return false;
            }

        /// <summary>
        /// Adds an allow rule granting Modify rights to the built-in Users group on an existing
        /// file; a missing file is ignored. The SID is translated to an account name, and nothing
        /// changes when the translation does not yield an NTAccount.
        /// </summary>
        static void SetFileAccessFullControl(string filePath)
            {
            if (File.Exists(filePath))
                {
                var worldId = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                var NetworkSID = worldId.Translate(typeof(NTAccount)) as NTAccount;

                if (NetworkSID != null)
                    {
                    var networkSID = NetworkSID.ToString();
                    var accessControl = File.GetAccessControl(filePath);
                    accessControl.AddAccessRule(new FileSystemAccessRule(networkSID , FileSystemRights.Modify, AccessControlType.Allow));
                    File.SetAccessControl(filePath, accessControl);
                    }
                }
            }
        }
    }
