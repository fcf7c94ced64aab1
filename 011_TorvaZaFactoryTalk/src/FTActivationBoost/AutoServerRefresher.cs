using System;
using System.IO;
using Microsoft.Win32;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// <summary>
    /// Class that monitors the lmgrd license file for updates by both file system watching and registry monitoring.  Updates the 
    /// flexNet controller when either of the monitors signal an update occurs.
    /// </summary>
    class AutoServerRefresher
    {
        AutoRefresherState runningState;
        RegistryMonitor regMon1;
        RegistryOp regOp;
        IFlexControl flexCtrl;
        ITrace tracer;
        FileWatcher fileWatcher;

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="flexControl"></param>
    /// <param name="tracer"></param>
        public AutoServerRefresher(IFlexControl flexControl, ITrace tracer)
        {
            this.tracer = tracer;
            this.flexCtrl = flexControl;
        }

    /// <summary>
    /// Starts the monitors for license file changes.
    /// </summary>
        public void Start()
        {
            // Repeated Start calls are no-ops while starting or running. A failed start leaves the
            // state Stopped, so Start can be retried.
            if (runningState == AutoRefresherState.Running || runningState == AutoRefresherState.Starting)
                return;

            try
            {
                tracer.Trace("AutoRefresher starting");

                runningState = AutoRefresherState.Starting;
                regOp = new RegistryOp();
                // Folders come from the registry, so they can change at run time;
                // RegMonitorEventHandler rebuilds the watcher when they do.
                Set<string> paths = PathUtil.GetAllLocalActivationPaths(regOp, tracer);
                fileWatcher = new FileWatcher(paths, "*.*", new FileSystemEventHandler(FileWatcherEventHandler), tracer);
                StartRegMonitoring();
                runningState = AutoRefresherState.Running;
            }
            catch (Exception e)
            {
                // The failure is only traced, not rethrown, so the service keeps running without
                // these monitors.
                runningState = AutoRefresherState.Stopped;
                tracer.Trace("AutoRefresher caught exception in Start(): " + e.Message);
            }
        }

    /// <summary>
    /// Shuts down the file and registry monitors.
    /// </summary>
        public void Stop()
        {
            try
            {
                tracer.Trace("AutoRefresher Stopping");

                fileWatcher.Dispose();
                fileWatcher = null;
                StopRegMonitoring();

                // If an earlier step throws, this line is skipped and the state stays as it was.
                runningState = AutoRefresherState.Stopped;
            }
            catch (Exception e)
            {
                tracer.Trace("AutoRefresher caught exception in Stop(): " + e.Message);
            }
        }

    /// <summary>
    /// Event handler for file watcher changes.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
        private void FileWatcherEventHandler(Object sender, FileSystemEventArgs e)
        {
            // Every create, change, delete or rename event under the watched folders asks the
            // controller to reread.
            flexCtrl.LazyReread();
        }

    /// <summary>
    /// Starts listing on the FlexNet registry settings changes
    /// </summary>
        private void StartRegMonitoring()
        {
            regMon1 = new RegistryMonitor(RegistryHive.LocalMachine, @"Software\FLEXlm License Manager", tracer);
            regMon1.RegChanged += new RegMonitorEventHandler(RegMonitorEventHandler);
            // Only value changes under the FLEXlm key raise RegChanged.
            regMon1.RegChangeNotifyFilter = RegChangeNotifyFilter.Value;
            regMon1.Start();
        }

    /// <summary>
    /// Stops the registry monitor.
    /// </summary>
        private void StopRegMonitoring()
        {
            regMon1.Stop();
            regMon1.Dispose();
        }

    /// <summary>
    /// Event handler for registry changes.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
        private void RegMonitorEventHandler(Object sender, RegMonitorEventArgs e)
        {
            tracer.Trace("AutoRefresher caught registry change");
            try
            {
                fileWatcher.Dispose(); // Kill the file watcher, as it is watching the wrong folder.
                // If this or the next line throws, the old watcher is already disposed. No new one
                // replaces it until another registry change succeeds.
                Set<string> paths = PathUtil.GetAllLocalActivationPaths(regOp, tracer); // Get the new list of all paths.
                fileWatcher = new FileWatcher(paths, "*.*", new FileSystemEventHandler(FileWatcherEventHandler), tracer); // Restart the File Watcher.
            }
            catch (Exception exception)
            {
                tracer.Trace("AutoRefresher caught exception in RegMonitorEventHandler: {0}", exception.Message);
            }
        }
    }
}
