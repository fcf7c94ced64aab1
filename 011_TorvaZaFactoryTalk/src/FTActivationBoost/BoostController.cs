using TorvaZa.FactoryTalk.FTACommon;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceProcess;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// <summary>
    /// class that orchestrates the interface between the Client and Server transceiver, the messages
    /// they deliver and the resulting actions on the File watcher and FlexControl classes.
    /// </summary>
    class BoostController
    {
        /// <summary>
        /// Makes OnStart and OnStop idempotent; each acts only on a state change.
        /// </summary>
        bool started;
        
        ITrace tracer;
        ServerTransceiver transceiver;
        DongleWatcher dongleWatcher;
        FlexControl flexControl;
        CodeMeterControl codeMeterControl;
        AutoServerRefresher serverRefresher;
        DongleStarter dongleStarter;
        BorrowSync borrowSync;
        IUserList userList;
        Broadcast broadcast;
        PathSync pathSync;
        RegistryOp regOp;
        ISearchPathStore searchPathStore;
        
        CommandQueue borrowQueue;
        CommandQueue preBorrowQueue;
        CommandQueue postBorrowQueue;
        CommandQueue returnQueue;
        CommandQueue postReturnQueue;

        FTACommonWrapper ftaCommon;
        // Map drive letter to file watcher instance
        Dictionary<string, RemovableDriveFileWatcher> removableDrives = new Dictionary<string, RemovableDriveFileWatcher>();
        // Use a hash set to more easily determine added and removed drives internally
        HashSet<string> previousDrives = new HashSet<string>();

        /// <summary>
        /// Ctor, instantiates all of the workhorse classes.
        /// </summary>
        /// <param name="tracer"></param>
        public BoostController(ITrace tracer)
        {
            this.tracer = tracer;
            this.regOp = new RegistryOp();
            this.userList = new UserList();

            // Construction order follows the dependencies: broadcast needs the transceiver,
            // flexControl needs broadcast, and dongleStarter and serverRefresher need flexControl.
            this.transceiver = new ServerTransceiver(tracer, regOp);
            this.broadcast = new Broadcast(tracer, transceiver);
            this.dongleWatcher = new DongleWatcher(tracer, regOp);
            this.dongleWatcher.DongleEvent += HandleDongleEvents;
            this.flexControl =  new FlexControl(tracer, broadcast);
            this.codeMeterControl = new CodeMeterControl(tracer);
            this.dongleStarter = new DongleStarter(flexControl, regOp, tracer);
            this.serverRefresher = new AutoServerRefresher(flexControl, tracer);
            this.ftaCommon = new FTACommon.FTACommonWrapper();
            ICrutch crutch = new Crutch(tracer, ftaCommon);
            this.borrowSync = new BorrowSync(tracer, crutch, userList);

            this.pathSync = new PathSync(tracer, userList);
            this.searchPathStore = new SearchPathStore(tracer, regOp, broadcast, pathSync);

            // Queues chain through their completion delegates: PreBorrow starts Borrow, Borrow
            // starts PostBorrow, and PostBorrow broadcasts BorrowListCompleted. Returns chain the
            // same way into ReturnListCompleted.
            this.postBorrowQueue = new CommandQueue(tracer, "PostBorrowQueue", 1, 0, delegate {
                broadcast.BorrowListCompleted();
            });
            this.borrowQueue = new CommandQueue(tracer, "BorrowQueue", 1, 300, delegate {
                postBorrowQueue.Start();
            });
            this.preBorrowQueue = new CommandQueue(tracer, "PreBorrowQueue", 1, 0, delegate {
                borrowQueue.Start();
            });

            this.postReturnQueue = new CommandQueue(tracer, "PostReturnQueue", 1, 0, delegate {
                broadcast.ReturnListCompleted();
            });
            this.returnQueue = new CommandQueue(tracer, "ReturnQueue", 1, 300, delegate {
                postReturnQueue.Start();
            });

            // CommandProcessor members are static, so these wire shared dependencies process-wide;
            // another BoostController would overwrite them.
            CommandProcessor.Tracer                 = tracer;
            CommandProcessor.RegistryOp = regOp;
            CommandProcessor.FlexControl            = flexControl;
            CommandProcessor.CodeMeterController    = codeMeterControl;
            CommandProcessor.PathSync               = pathSync;
            CommandProcessor.Broadcast              = broadcast;
            CommandProcessor.BorrowSync             = borrowSync;
            CommandProcessor.SearchPathStore        = searchPathStore;

            CommandProcessor.PreBorrowQueue  = preBorrowQueue;
            CommandProcessor.BorrowQueue     = borrowQueue;
            CommandProcessor.PostBorrowQueue = postBorrowQueue;
            CommandProcessor.ReturnQueue     = returnQueue;
            CommandProcessor.PostReturnQueue = postReturnQueue;

            CommandProcessor.FTACommonWrapper = ftaCommon;
        }

        /// <summary>
        /// Called when the service starts, enables the objects and sets the list of config file paths to watch.
        /// </summary>
        public void OnStart()
        {
            if (started)
                return;

            started = true;
            tracer.Trace("service starting");

            // Order is important: Specifically transceiver creates the buffers and event for other's use.
            transceiver.Start();
            serverRefresher.Start(); 
            dongleWatcher.Start();
            dongleStarter.Start();
            borrowSync.Start();
            pathSync.Start();

            // Drive tracking starts last. It also clears leftover hidden dongle licence files
            // first.
            InitRemovableDrives();
        }

        /// <summary>
        /// Called on service stop, performs an orderly shutdown of the objects.
        /// </summary>
        public void OnStop()
        {
            if (!started)
                return;

            tracer.Trace("service stopping");

            // Order is important, this is reverse of the start.
            pathSync.Stop();
            borrowSync.Stop();
            dongleStarter.Stop();
            dongleWatcher.Stop();
            serverRefresher.Stop();
            // Drive watchers go before the transceiver, and broadcast is closed last because it
            // sends through the transceiver.
            ClearRemovableDrives();
            transceiver.Stop();
            broadcast.Close();

            started = false;
        }

        private void HandleDongleEvents(object sender, DongleEventArgs e)
        {
            // Only FlexNet dongles trigger a reread, but every technology's insert or remove is
            // broadcast.
            if (flexControl != null && e.Tech == DongleWatcher.DongleTech.FlexNet)
                flexControl.LazyReread();

            broadcast.DongleChange(e.IsInsertion, e.Tech);
        }

        public void CodeMeterSearchPathChangeCallback()
        {
            tracer.Trace("CodeMeterSearchPathChangeCallback called.");
            searchPathStore.Refresh();
            tracer.Trace("CodeMeterSearchPathChangeCallback completed.");
        }

        #region Removable Disks

        public void OnDriveEjectRequest(IntPtr deviceNotifyHandle)
        {
            // The drive letter stays in previousDrives. Polling therefore won't recreate the
            // watcher while the drive is still mounted. Once it disappears, OnDriveRemoved finds
            // nothing and returns, and a later reinsertion adds it again.
            lock(removableDrives)
            {
                // If we're the only process accessing the drive, the file watcher should
                // release the drive and let the OS do it's thing.  Remove and dispose of
                // it so the DriveInfo.GetRemovableDrives functions will stop reporting
                // it the next time it's invoked.
                RemovableDriveFileWatcher eventData = null;
                foreach (var rd in removableDrives.Values)
                {
                    // Lookup by handle is a linear scan; with no match, nothing happens.
                    if (rd.DeviceNotifyHandle == deviceNotifyHandle)
                    {
                        eventData = rd;
                        break;
                    }
                }
                if (eventData != null)
                {
                    this.tracer.Trace("BoostController.OnDriveEjectRequest for drive {0}:", eventData.DriveName);
                    removableDrives.Remove(eventData.DriveName);
                    eventData.Dispose();
                }
            }
        }

        // This is a hack to "trick" the flexnet license manager when removable drive are 
        // present on the system so it can add its own handle properly on service restart.
        internal void PollDrives()
        {
            // Lock order is previousDrives, then removableDrives, taken inside OnDriveRemoved and
            // OnDriveInserted. InitRemovableDrives uses the same order; keep it to avoid deadlock.
            lock (previousDrives)
            {
                // Get a list of all removable drives currently mounted
                HashSet<string> currentDrives = new HashSet<string>();
                foreach (DriveInfoPlus drive in DriveInfoPlus.GetRemovableDrives())
                {
                    // Drives are keyed by the upper-cased first character of the name, for example
                    // "e:\" becomes "E".
                    currentDrives.Add(drive.Name.Substring(0, 1).ToUpper());
                }

                // Compare the current with the previous, removing
                // and adding drive to the internal tracking system
                HashSet<string> newCurrent = new HashSet<string>(previousDrives);
                // This is a relative compliment operator
                // newCurrent = newCurrent - currentDrives //
                newCurrent.ExceptWith(currentDrives);
                foreach (string drive in newCurrent)
                {
                    tracer.Trace("BoostController.PollDrives detected drive {0} removal", drive);
                    OnDriveRemoved(drive);
                }
                // This is a relative compliment operator
                // newDrives = currentDrives - previousDrives
                HashSet<string> newDrives = new HashSet<string>(currentDrives);
                newDrives.ExceptWith(previousDrives);
                foreach (string drive in newDrives)
                {
                    tracer.Trace("BoostController.PollDrives detected drive {0} insertion", drive);
                    OnDriveInserted(drive);
                }
                // Update our internally tracked drive list
                previousDrives = currentDrives;
            }
        }

        private void DeleteHiddenDongleFiles()
        {
            // Deletes only top-level *.lic files. Each failed delete is traced and skipped, so one
            // locked file does not stop the rest.
            if (System.IO.Directory.Exists(PathElementLocal.HiddenDongleFolder))
            {
                string[] files = System.IO.Directory.GetFiles(PathElementLocal.HiddenDongleFolder, "*.lic", System.IO.SearchOption.TopDirectoryOnly);
                foreach (string f in files)
                {
                    try
                    {
                        System.IO.File.Delete(f);
                    }
                    catch (Exception ex)
                    {
                        tracer.Trace("BoostController.InitRemovableDrives delete failed for \"{0}\"; {1}", f, ex.Message);
                    }
                }
            }
        }

        private void InitRemovableDrives()
        {
            DeleteHiddenDongleFiles();

            lock (previousDrives)
            {
                lock (removableDrives)
                {
                    // Create our internal tracking system for all of the removable drives mounted to the system
                    foreach (DriveInfoPlus drive in DriveInfoPlus.GetRemovableDrives())
                    {
                        string driveLetter = drive.Name.Substring(0, 1).ToUpper();
                        RemovableDriveFileWatcher driveFileWatcher = new RemovableDriveFileWatcher(driveLetter, tracer);
                        removableDrives[driveLetter] = driveFileWatcher;
                        // Seeds previousDrives so the first poll reports only changes since start.
                        previousDrives.Add(driveLetter);
                    }
                }
            }
        }

        private void ClearRemovableDrives()
        {
            lock (removableDrives)
            {
                foreach (RemovableDriveFileWatcher driveWatcher in removableDrives.Values)
                {
                    driveWatcher.Dispose();
                }
                removableDrives.Clear();

                // Runs after every watcher is disposed, so no hidden licence copies outlive the
                // service.
                DeleteHiddenDongleFiles();
            }
        }

        private void OnDriveInserted(string driveLetter)
        {
            lock (removableDrives)
            {
                // Drive already registered, nothing to do
                if (removableDrives.ContainsKey(driveLetter))
                    return;

                // Drive not registered, create a new watcher and commit to our internal registry
                RemovableDriveFileWatcher driveWatcher = new RemovableDriveFileWatcher(driveLetter, tracer);
                removableDrives[driveLetter] = driveWatcher;
            }
        }

        private void OnDriveRemoved(string driveLetter)
        {
            lock (removableDrives)
            {
                // Drive doesn't exist in our internal register, nothing to do
                if (!removableDrives.ContainsKey(driveLetter))
                    return;

                // Remove the drive and dispose of its file watcher
                RemovableDriveFileWatcher driveWatcher = removableDrives[driveLetter];
                // Removed from the map before disposal, so a failing Dispose cannot leave a
                // disposed watcher registered.
                removableDrives.Remove(driveLetter);
                driveWatcher.Dispose();
            }
        }

        #endregion
    }
}
