namespace TORLELIX.DeviceDetailsViewModel
{
    using System;
    using System.Collections.Generic;

    using ModelInterface;
    using ModelInterface.Comms;
    using ModelInterface.ScannerTask;

    using ServicesProvider;

    using UIFramework.ScannerTask;

    /// <summary>
    /// Monitor Task Manager, it manages monitor tasks : Memory Module monitor task, fault task, etc.
    /// </summary>
    public class MonitorTaskManager : IMonitorTaskManager
    {
        /// <summary>
        /// Data Manager Service
        /// </summary>
        private IDeviceDataManager DataMgr { get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; } }

        /// <summary>
        /// Online Session
        /// </summary>
        private IOnlineSession OnlineSession
        {
            get
            {
                return DataMgr.ActiveDeviceConfiguration != null ?
                    DataMgr.ActiveDeviceConfiguration.OnlineSession : null;
            }
        }

        /// <summary>
        /// Scanner Task Container
        /// </summary>
        private Dictionary<Type, IScanItemTask> scannerTasks_;

        /// <summary>
        /// Container for Scanner Task
        /// </summary>
        private Dictionary<Type, IScanItemTask> ScannerTasks
        {
            get
            {
                if (scannerTasks_ == null)
                {
                    scannerTasks_ = new Dictionary<Type, IScanItemTask>();
                }

                return scannerTasks_;
            }
        }

        /// <summary>
        /// Initializes a new instance of the MonitorTaskManager class.
        /// </summary>
        public MonitorTaskManager()
        {
            // One instance per type; GetScanTask looks up by exact type, so asking for an
            // unregistered type throws KeyNotFoundException.
            ScannerTasks.Add(typeof(MonitorMemoryModuleTask), new MonitorMemoryModuleTask());
            ScannerTasks.Add(typeof(MonitorFaultTask), new MonitorFaultTask());
            ScannerTasks.Add(typeof(MonitorEthernetTask), new MonitorEthernetTask());

            // Removing before adding keeps one subscription even if the handler was already
            // attached. This also throws when there is no active configuration, because
            // OnlineSession is then null.
            OnlineSession.IsOnlineChanged -= new EventHandler<ModelInterface.Comms.OnlineChangeEventArgs>(OnlineSession_IsOnlineChanged);
            OnlineSession.IsOnlineChanged += new EventHandler<ModelInterface.Comms.OnlineChangeEventArgs>(OnlineSession_IsOnlineChanged);
        }

        /// <summary>
        /// The callback function when Isonline flag changed
        /// </summary>
        /// <param name="sender">online session.</param>
        /// <param name="e">event args: True: the device is online : otherwise false.</param>
        private void OnlineSession_IsOnlineChanged(object sender, OnlineChangeEventArgs e)
        {
            if (e.IsOnline)
            {
                // when online, add timer to this monitor task
                foreach (KeyValuePair<Type, IScanItemTask> item in ScannerTasks)
                {
                    // Tasks whose conditions fail now are skipped, and only the next change to
                    // online tries them again.
                    AddScannerTask(item.Value);
                }
            }
            else
            {
                // when offline, stop monitor task
                foreach (KeyValuePair<Type, IScanItemTask> item in ScannerTasks)
                {
                    RemoveScannerTask(item.Value);
                }
            }
        }

        /// <summary>
        /// Get Scanner Task By Type
        /// </summary>
        /// <typeparam name="T">type of the scanner task</typeparam>
        /// <returns>Return the scanner task</returns>
        public T GetScanTask<T>() where T : IScanItemTask
        {
            return (T)ScannerTasks[typeof(T)];
        }

        /// <summary>
        /// Add scan task.
        /// </summary>
        /// <param name="taskItem">Task Item.</param>
        public void AddScannerTask(IScanItemTask taskItem)
        {
            IMonitorTaskItem monitorTaskItem = taskItem as IMonitorTaskItem;
            if (monitorTaskItem != null)
            {
                // HasAdded keeps a task from being scheduled twice when online is reported more
                // than once.
                if (monitorTaskItem.HasAdded)
                {
                    return;
                }

                // Each Condition is a function to indicates whether the condition is met.
                // For example: memory module is present.
                if (monitorTaskItem.Conditions != null)
                {
                    foreach (Func<bool> condition in monitorTaskItem.Conditions)
                    {
                        // Conditions are checked in order and the first false stops the check, so
                        // later conditions, which may upload files, do not run.
                        if (!condition.Invoke())
                        {
                            return;
                        }
                    }
                }

                // HasAdded is set only after AddTask returns, so if AddTask throws the task stays
                // unmarked and can be added later.
                OnlineSession.ScanMgr.AddTask(monitorTaskItem.TimeRate, monitorTaskItem, OnlineSession);
                monitorTaskItem.HasAdded = true;
            }
        }

        /// <summary>
        /// Remove scan task.
        /// </summary>
        /// <param name="taskItem">Task Item.</param>
        public void RemoveScannerTask(IScanItemTask taskItem)
        {
            // Cast to MonitorTaskBase, not IMonitorTaskItem as in AddScannerTask, so only tasks
            // derived from that class can be removed.
            MonitorTaskBase monitorTaskItem = taskItem as MonitorTaskBase;

            if (monitorTaskItem != null && monitorTaskItem.HasAdded)
            {
                OnlineSession.ScanMgr.RemoveTask(taskItem);
                monitorTaskItem.HasAdded = false;
            }
        }

        /// <summary>
        /// Cleans up (return memory, remove dependent event listener, dispose objects, etc.)
        /// </summary>
        public void CleanUp()
        {
            // remove online Session event listener
            if (OnlineSession != null && OnlineSession.IsOnlineChanged != null)
            {
                OnlineSession.IsOnlineChanged -= new EventHandler<ModelInterface.Comms.OnlineChangeEventArgs>(OnlineSession_IsOnlineChanged);
            }

            // remove scanner task event trigger
            if (scannerTasks_ != null)
            {
                foreach (KeyValuePair<Type, IScanItemTask> item in scannerTasks_)
                {
                    RemoveScannerTask(item.Value);
                }

                // Setting this to null makes the next access to ScannerTasks create an empty
                // dictionary, so the tasks are not restored after cleanup.
                scannerTasks_ = null;
            }
        }
    }
}
