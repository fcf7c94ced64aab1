/*
 * Acts as the toolbox creator: it builds the address-space root, elements, requests and
 * transactions, and keeps a registry of communication threads and their request queues. Callers
 * register each thread with its queue through the Persist and Add methods. These store them in
 * parallel ArrayLists, so index n of a queue list belongs to index n of its thread list.
 * CreateTransaction hands every queue list to each new transaction, which is how client requests
 * reach the threads. At shutdown CloseComThreads walks the same lists: it raises StopThread, waits
 * on each queue's end mutex, and kills the paired thread when a wait times out.
 */
namespace ZalveLia.OPC.DA
{
    using Softing.OPCToolbox.Server;
    using System;
    using System.Collections;
    using System.IO.Ports;
    using System.Threading;

    public class MyCreator : Softing.OPCToolbox.Server.Creator
    {
        /// <summary>
        /// Each queue list is paired by index with the thread list of the same family. The Add and
        /// Persist methods append to both in one call so the indices stay aligned. CloseComThreads
        /// relies on that pairing to kill the thread that belongs to a queue whose wait timed out.
        /// </summary>
        private readonly ArrayList _theCIPCmgQueueList = new ArrayList();
        private readonly ArrayList _theCIPCmgThreadList = new ArrayList();
        private readonly ArrayList _theCIPIxdQueueList = new ArrayList();
        private readonly ArrayList _theCIPIxdThreadList = new ArrayList();
        private readonly ArrayList _theCIPResCommQueueList = new ArrayList();
        private readonly ArrayList _theCIPResCommThreadList = new ArrayList();
        private readonly ArrayList _theCIPResReadQueueList = new ArrayList();
        private readonly ArrayList _theCIPResReadThreadList = new ArrayList();
        private readonly ArrayList _theEtcpCmgQueueSyncList = new ArrayList();
        private readonly ArrayList _theEtcpCmgThreadList = new ArrayList();
        private readonly ArrayList _theEtcpIxdQueueSyncList = new ArrayList();
        private readonly ArrayList _theEtcpIxdThreadList = new ArrayList();
        private readonly ArrayList _theEtcpResCommunicationQueueSyncList = new ArrayList();
        private readonly ArrayList _theEtcpResCommunicationThreadList = new ArrayList();
        private readonly ArrayList _theEtcpResManagerQueueSyncList = new ArrayList();
        private readonly ArrayList _theEtcpResManagerThreadList = new ArrayList();
        private readonly ArrayList _theRsiCmgIxdQueueSyncList = new ArrayList();
        private readonly ArrayList _theRsiResCommunicationThreadList = new ArrayList();
        private readonly ArrayList _theRsiResManagerThreadList = new ArrayList();
        private readonly ArrayList _theRsiResReadVarQueueSyncList = new ArrayList();
        private readonly System.Collections.Generic.List<SerialPort> _rsiSerialHandlerList = new System.Collections.Generic.List<SerialPort>();
        /// <summary>
        /// Public and static, so all creator instances and outside code share one loading state;
        /// CreateTransaction is the place shown that marks loading done.
        /// </summary>
        public static bool elementLoadingDone = false;
        public static bool elementLoadingStarted = false;
        /// <summary>
        /// Compared with DateTime.UtcNow in CreateTransaction, so it is expected in UTC; a local
        /// time would move the one-second threshold by the UTC offset.
        /// </summary>
        public static DateTime elementActivationTime;
        /// <summary>
        /// Stays null until PersistLoadProjectThread runs. CreateTransaction passes it on as is,
        /// and CloseComThreads checks it before stopping the loader.
        /// </summary>
        private IsaComList _theLoadProjectRequestQueue;
        private ProjectLoaderThread _theLoadProjectThread;
        private ParamContainer _userParams;

        public MyCreator()
        {
            Form1.OPCLog.Debug("The Main Softing object created");
        }

        /// <summary>
        /// Called by the toolbox for each element it creates internally; wrapping it makes every
        /// such element a ZalveLiaDaAddressSpaceElement.
        /// </summary>
        public override DaAddressSpaceElement CreateInternalDaAddressSpaceElement(string anItemId, string aName, uint anUserData, IntPtr anObjectHandle, IntPtr aParentHandle)
        {
            return new ZalveLiaDaAddressSpaceElement(anItemId, aName, anUserData, anObjectHandle, aParentHandle);
        }

        public override DaAddressSpaceRoot CreateDaAddressSpaceRoot()
        {
            Form1.OPCLog.Debug("CreateDaAddressSpaceRoot");
            return new IsaDaAddressSpaceRoot(EnumAddressSpaceType.OBJECT_STRING_BASED);
        }

        /// <summary>
        /// Besides building the transaction, a read request can end the multi-element loading
        /// phase, which is tracked in the static flags above.
        /// </summary>
        public override DaTransaction CreateTransaction(EnumTransactionType transactionType, DaRequest[] requestList, IntPtr sessionKey)
        {
            // Only a READ transaction can end the loading phase, and only when loading has begun
            // and has not yet been marked done.
            if (!elementLoadingDone && elementLoadingStarted && (transactionType == EnumTransactionType.READ))
            {
                // Example: with activation at time T, a read at T+600 ms leaves loading open,
                // while a read at T+1200 ms sets elementLoadingDone and later reads skip this
                // block.
                TimeSpan delta = DateTime.UtcNow - elementActivationTime;
                if (delta.TotalMilliseconds > 1000.0)
                {
                    elementLoadingDone = true;
                    Form1.OPCLog.Info("CreateTransaction: Multi-Elements loading done, starting communication");
                }
            }
            // Every transaction receives all ETCP, CIP and RSI queue lists plus the load-project
            // queue, in this argument order. Several arguments share the ArrayList type, so a
            // swapped order would still compile but send requests to the wrong family.
            CcwIsaTransaction dt = new CcwIsaTransaction(transactionType, requestList, sessionKey, _theEtcpResManagerQueueSyncList, _theEtcpCmgQueueSyncList, _theEtcpIxdQueueSyncList, _theEtcpResCommunicationQueueSyncList, _theCIPResReadQueueList, _theCIPCmgQueueList, _theCIPIxdQueueList, _theCIPResCommQueueList, _theRsiResReadVarQueueSyncList, _theRsiCmgIxdQueueSyncList, _theLoadProjectRequestQueue);
            return dt;
        }

        public virtual ZalveLiaDaAddressSpaceElement CreateMyDaAddressSpaceElement()
        {
            Form1.OPCLog.Debug("CreateMyDaAddressSpaceElement, name: <NONE>");
            return new ZalveLiaDaAddressSpaceElement();
        }

        /// <summary>
        /// Every DaRequest the toolbox creates through this creator is an IsaRequest, so the
        /// requests inside a transaction from CreateTransaction are of that type.
        /// </summary>
        public override DaRequest CreateRequest(EnumTransactionType aTransactionType, IntPtr aSessionHandle, DaAddressSpaceElement anElement, int aPropertyId, IntPtr aRequestHandle)
        {
            return new IsaRequest(aTransactionType, aSessionHandle, anElement, aPropertyId, aRequestHandle);
        }

        /// <summary>
        /// Keeps only the latest container; a second call replaces the first.
        /// </summary>
        internal void PersistUserParameters(ParamContainer theUserParam)
        {
            this._userParams = theUserParam;
        }

        /// <summary>
        /// Routes to the CIP read lists whatever the name says, so the thread is stopped in the CIP
        /// read group of CloseComThreads.
        /// </summary>
        internal void PersistETCPResourceManagerThread(IsaComThread myComResThread, IsaComList theReadVarQueue)
        {
            this.AddCIPResourceManagerThread(myComResThread, theReadVarQueue);
        }

        /// <summary>
        /// Routes to the CIP resource communication lists, so this thread is waited on in the first
        /// CIP group of CloseComThreads.
        /// </summary>
        internal void PersistETCPResourceCommunicationThread(IsaComThread myComResThread, IsaComList theOthersRequestQueue)
        {
            this.AddCIPResourceCommunicationThread(myComResThread, theOthersRequestQueue);
        }

        /// <summary>
        /// Both threads are cast to their CIP types before anything is added, so a non-CIP CMG or
        /// IXD thread throws InvalidCastException and leaves the lists unchanged.
        /// </summary>
        internal void PersistETCPCmgIxdQueueSyncAndThread(IsaComList theCmgRequestQueueSync, IsaComCmgThread cmgThread, IsaComList theIxdRequestQueueSync, IsaComIxdThread ixdThread)
        {
            this.AddCIPCmgIxdQueueAndThread(theCmgRequestQueueSync, (IsaComCipCmgThread)cmgThread, theIxdRequestQueueSync, (IsaComCipIxdThread)ixdThread);
        }

        /// <summary>
        /// Result is the first CIP CMG thread registered through AddCIPCmgIxdQueueAndThread, or
        /// null when none has been.
        /// </summary>
        internal IsaComCmgThread GetETCPCmgThreadFromIPaddress(string theIPaddress)
        {
            return this.GetCIPCmgThreadFromCustomDriver(theIPaddress);
        }

        /// <summary>
        /// Adds the thread and its queue in one call so both lists grow together and keep their
        /// index pairing.
        /// </summary>
        internal void AddCIPResourceCommunicationThread(IsaComThread myComResThread, IsaComList theOthersRequestQueue)
        {
            this._theCIPResCommThreadList.Add(myComResThread);
            this._theCIPResCommQueueList.Add(theOthersRequestQueue);
        }

        internal void AddCIPResourceManagerThread(IsaComThread myComResThread, IsaComList theReadVarQueue)
        {
            this._theCIPResReadThreadList.Add(myComResThread);
            this._theCIPResReadQueueList.Add(theReadVarQueue);
        }

        internal void AddCIPCmgIxdQueueAndThread(IsaComList theCmgRequestQueue, IsaComCipCmgThread cmgThread, IsaComList theIxdRequestQueue, IsaComCipIxdThread ixdThread)
        {
            this._theCIPCmgQueueList.Add(theCmgRequestQueue);
            this._theCIPCmgThreadList.Add(cmgThread);
            this._theCIPIxdQueueList.Add(theIxdRequestQueue);
            this._theCIPIxdThreadList.Add(ixdThread);
        }

        /// <summary>
        /// The loop returns on its first element, so the result is the earliest registered CIP CMG
        /// thread, or null for an empty list.
        /// </summary>
        internal IsaComCipCmgThread GetCIPCmgThreadFromCustomDriver(string thecutomDriverParam)
        {
            foreach (IsaComCipCmgThread currentThread in this._theCIPCmgThreadList)
            {
                return currentThread;
            }
            return (null);
        }

        /// <summary>
        /// The RSI read queue and its manager thread are appended together, keeping index i of one
        /// list matched to index i of the other.
        /// </summary>
        internal void PersistRSIResourceManagerThread(IsaComList theRequestQueueSync, IsaRsiReadManagerThread myRsiReadManagerThread)
        {
            this._theRsiResReadVarQueueSyncList.Add(theRequestQueueSync);
            this._theRsiResManagerThreadList.Add(myRsiReadManagerThread);
        }

        /// <summary>
        /// Same pairing rule for the RSI communication queue and thread, which CloseComThreads
        /// walks by a shared index.
        /// </summary>
        internal void PersistRSIResourceCommunicationThread(IsaComList theRequestOtherQueueSync, IsaComRsiThread myRsiComThread)
        {
            this._theRsiCmgIxdQueueSyncList.Add(theRequestOtherQueueSync);
            this._theRsiResCommunicationThreadList.Add(myRsiComThread);
        }

        internal void PersistRSISerialPortHandler(SerialPort thePortHandler)
        {
            this._rsiSerialHandlerList.Add(thePortHandler);
        }

        /// <summary>
        /// Holds one loader queue and thread; a later call replaces the earlier pair, and only the
        /// last pair is stopped by CloseComThreads.
        /// </summary>
        internal void PersistLoadProjectThread(IsaComList theRequestQueue, ProjectLoaderThread theThread)
        {
            this._theLoadProjectRequestQueue = theRequestQueue;
            this._theLoadProjectThread = theThread;
        }

        /// <summary>
        /// Shuts down by group: CIP, then ETCP, then RSI, then the project loader. Within the CIP
        /// block every StopThread flag is raised before any wait, so those threads wind down
        /// together while the waits run one at a time. A successful wait acquires the queue's
        /// MutexThreadEnd, and a timeout calls KillThread on the thread at the same index. Timeouts
        /// add up: three stuck CIP resource threads cost 15 seconds before the next group is
        /// checked.
        /// </summary>
        public void CloseComThreads()
        {
            // The two flags cover the ETCP and RSI families and decide whether each family's
            // summary line is logged, so an empty family logs nothing.
            bool comEtcpOpenThreadFound = false;
            bool comCcwOpenThreadFound = false;
            Form1.OPCLog.Info("Stopping all the threads...");
            try
            {
                // Flags every CIP queue before waiting on any, so all CIP threads can start
                // exiting in parallel.
                foreach (IsaComList currentQueue in this._theCIPResCommQueueList)
                {
                    currentQueue.StopThread = true;
                }
                foreach (IsaComList currentQueue in this._theCIPResReadQueueList)
                {
                    currentQueue.StopThread = true;
                }
                foreach (IsaComList currentQueue in this._theCIPCmgQueueList)
                {
                    currentQueue.StopThread = true;
                }
                foreach (IsaComList currentQueue in this._theCIPIxdQueueList)
                {
                    currentQueue.StopThread = true;
                }
                // m walks the thread list in step with the queue being waited on, which assumes
                // both lists were filled in the same order.
                int m = 0;
                bool cipResCommThreadFound = false;
                foreach (IsaComList currentQueue in this._theCIPResCommQueueList)
                {
                    Form1.OPCLog.Debug("IsaComCipResThread Thread IP:" + currentQueue.IsaTargetConnectionParameter + " Number:" + currentQueue.IsaTargetResNb + " waiting close");
                    // True means the mutex was acquired within 5000 ms. False is treated as a
                    // thread that has not finished, and the paired thread is killed.
                    bool mtxref = currentQueue.MutexThreadEnd.WaitOne(5000);
                    if (mtxref == false)
                    {
                        Form1.OPCLog.Error("IsaComCipResThread Thread IP:" + currentQueue.IsaTargetConnectionParameter + " Number:" + currentQueue.IsaTargetResNb + " not cleaned before exiting, ThrIndx: " + m);
                        ((IsaComCipResThread)this._theCIPResCommThreadList[m]).KillThread();
                    }
                    else
                    {
                        Form1.OPCLog.Debug("IsaComCipResThread Thread IP:" + currentQueue.IsaTargetConnectionParameter + " Number:" + currentQueue.IsaTargetResNb + " cleaned successfully");
                        // A successful WaitOne makes this thread the mutex owner; releasing it
                        // here keeps any later wait on the same mutex from blocking.
                        currentQueue.MutexThreadEnd.ReleaseMutex();
                    }
                    m++;
                    cipResCommThreadFound = true;
                }
                if (cipResCommThreadFound)
                {
                    Form1.OPCLog.Info("All CIP Resource Communication Threads stopped");
                }
                m = 0;
                bool cipReadThreadFound = false;
                foreach (IsaComList currentQueue in this._theCIPResReadQueueList)
                {
                    // Same wait, release and kill pattern for the CIP read manager threads, with
                    // the same 5000 ms timeout.
                    bool mtxref = currentQueue.MutexThreadEnd.WaitOne(5000);
                    if (mtxref == false)
                    {
                        Form1.OPCLog.Error("CIP Read Manager Thread NET:" + currentQueue.IsaTargetConnectionParameter + " Res:" + currentQueue.IsaTargetResNb + " not cleaned before exiting, ThrIndx: " + m);
                        ((IsaComThread)this._theCIPResReadThreadList[m]).KillThread();
                    }
                    else
                    {
                        Form1.OPCLog.Debug("CIP Read Manager Thread NET:" + currentQueue.IsaTargetConnectionParameter + " Res:" + currentQueue.IsaTargetResNb + " cleaned successfully");
                        currentQueue.MutexThreadEnd.ReleaseMutex();
                    }
                    m++;
                    cipReadThreadFound = true;
                }
                if (cipReadThreadFound)
                {
                    Form1.OPCLog.Info("All CIP Read Threads stopped");
                }
                m = 0;
                bool cipCmgThreadFound = false;
                foreach (IsaComList currentQueue in this._theCIPCmgQueueList)
                {
                    Form1.OPCLog.Debug("CIP CMG Thread NET:" + currentQueue.IsaTargetConnectionParameter + " waiting close");
                    // CIP CMG threads are waited on after the resource and read threads and use
                    // the same 5000 ms limit.
                    bool mtxref = currentQueue.MutexThreadEnd.WaitOne(5000);
                    if (mtxref == false)
                    {
                        Form1.OPCLog.Error("CIP CMG Thread NET:" + currentQueue.IsaTargetConnectionParameter + " not cleaned before exiting, ThrIndx: " + m);
                        ((IsaComCipCmgThread)this._theCIPCmgThreadList[m]).KillThread();
                    }
                    else
                    {
                        Form1.OPCLog.Debug("CIP CMG Thread NET:" + currentQueue.IsaTargetConnectionParameter + " cleaned successfully");
                        currentQueue.MutexThreadEnd.ReleaseMutex();
                    }
                    m++;
                    cipCmgThreadFound = true;
                }
                if (cipCmgThreadFound)
                {
                    Form1.OPCLog.Info("All CIP CMG Communication Threads stopped");
                }
                m = 0;
                bool cipIxdThreadFound = false;
                foreach (IsaComList currentQueue in this._theCIPIxdQueueList)
                {
                    Form1.OPCLog.Debug("CIP IXD Thread IP:" + currentQueue.IsaTargetConnectionParameter + " waiting close");
                    // The CIP IXD threads are the last CIP group; a timeout kills the thread at
                    // the same index in the IXD thread list.
                    bool mtxref = currentQueue.MutexThreadEnd.WaitOne(5000);
                    if (mtxref == false)
                    {
                        Form1.OPCLog.Error("CIP IXD Thread IP:" + currentQueue.IsaTargetConnectionParameter + " not cleaned before exiting, ThrIndx: " + m);
                        ((IsaComIxdThread)this._theCIPIxdThreadList[m]).KillThread();
                    }
                    else
                    {
                        Form1.OPCLog.Debug("CIP IXD Thread IP:" + currentQueue.IsaTargetConnectionParameter + " cleaned successfully");
                        currentQueue.MutexThreadEnd.ReleaseMutex();
                    }
                    m++;
                    cipIxdThreadFound = true;
                }
                if (cipIxdThreadFound)
                {
                    Form1.OPCLog.Info("All CIP IXD Communication Threads stopped");
                }
                // ETCP and RSI stop flags are raised only after every CIP wait has finished, so
                // those threads start exiting later than the CIP ones.
                foreach (IsaComList currentQueue in _theEtcpResManagerQueueSyncList)
                {
                    currentQueue.StopThread = true;
                }
                foreach (IsaComList currentQueue in _theEtcpCmgQueueSyncList)
                {
                    currentQueue.StopThread = true;
                }
                foreach (IsaComList currentQueue in _theEtcpIxdQueueSyncList)
                {
                    currentQueue.StopThread = true;
                }
                foreach (IsaComList currentQueue in _theRsiCmgIxdQueueSyncList)
                {
                    currentQueue.StopThread = true;
                }
                foreach (IsaComList currentQueue in _theEtcpResCommunicationQueueSyncList)
                {
                    currentQueue.StopThread = true;
                }
                foreach (IsaComList currentQueue in this._theRsiResReadVarQueueSyncList)
                {
                    currentQueue.StopThread = true;
                }
                // ETCP waits are shorter: 1000 ms for resource communication, CMG and IXD, and
                // 2000 ms for the read managers.
                int i = 0;
                foreach (IsaComList currentQueue in _theEtcpResCommunicationQueueSyncList)
                {
                    Form1.OPCLog.Debug("IsaComResThread Thread IP:" + currentQueue.IsaTargetConnectionParameter + " Number:" + currentQueue.IsaTargetResNb + " waiting close");
                    bool mtxref = currentQueue.MutexThreadEnd.WaitOne(1000);
                    if (mtxref == false)
                    {
                        Form1.OPCLog.Error("IsaComResThread Thread IP:" + currentQueue.IsaTargetConnectionParameter + " Number:" + currentQueue.IsaTargetResNb + " not cleaned before exiting");
                        ((IsaComResThread)_theEtcpResCommunicationThreadList[i]).KillThread();
                    }
                    else
                    {
                        Form1.OPCLog.Debug("IsaComResThread Thread IP:" + currentQueue.IsaTargetConnectionParameter + " Number:" + currentQueue.IsaTargetResNb + " cleaned successfully");
                        currentQueue.MutexThreadEnd.ReleaseMutex();
                    }
                    i++;
                    // One flag is shared by all four ETCP groups, so a single "All ETCP threads
                    // stopped" line is logged if any ETCP queue existed.
                    comEtcpOpenThreadFound = true;
                }
                i = 0;
                foreach (IsaComList currentQueue in _theEtcpResManagerQueueSyncList)
                {
                    // Read managers get 2000 ms, twice the other ETCP groups, before their thread
                    // is killed.
                    bool mtxref = currentQueue.MutexThreadEnd.WaitOne(2000);
                    if (mtxref == false)
                    {
                        Form1.OPCLog.Error("Read Manager Thread IP:" + currentQueue.IsaTargetConnectionParameter + " Res:" + currentQueue.IsaTargetResNb + " not cleaned before exiting");
                        ((IsaEtcpReadManagerThread)this._theEtcpResManagerThreadList[i]).KillThread();
                    }
                    else
                    {
                        Form1.OPCLog.Debug("Read Manager Thread IP:" + currentQueue.IsaTargetConnectionParameter + " Res:" + currentQueue.IsaTargetResNb + " cleaned successfully");
                        currentQueue.MutexThreadEnd.ReleaseMutex();
                    }
                    i++;
                    comEtcpOpenThreadFound = true;
                }
                i = 0;
                foreach (IsaComList currentQueue in _theEtcpCmgQueueSyncList)
                {
                    Form1.OPCLog.Debug("CMG Thread IP:" + currentQueue.IsaTargetConnectionParameter + " waiting close");
                    bool mtxref = currentQueue.MutexThreadEnd.WaitOne(1000);
                    if (mtxref == false)
                    {
                        Form1.OPCLog.Error("CMG Thread IP:" + currentQueue.IsaTargetConnectionParameter + " not cleaned before exiting");
                        ((IsaComCmgThread)this._theEtcpCmgThreadList[i]).KillThread();
                    }
                    else
                    {
                        Form1.OPCLog.Debug("CMG Thread IP:" + currentQueue.IsaTargetConnectionParameter + " cleaned successfully");
                        currentQueue.MutexThreadEnd.ReleaseMutex();
                    }
                    i++;
                    comEtcpOpenThreadFound = true;
                }
                i = 0;
                foreach (IsaComList currentQueue in _theEtcpIxdQueueSyncList)
                {
                    Form1.OPCLog.Debug("IXD Thread IP:" + currentQueue.IsaTargetConnectionParameter + " waiting close");
                    bool mtxref = currentQueue.MutexThreadEnd.WaitOne(1000);
                    if (mtxref == false)
                    {
                        Form1.OPCLog.Error("IXD Thread IP:" + currentQueue.IsaTargetConnectionParameter + " not cleaned before exiting");
                        ((IsaComIxdThread)this._theEtcpIxdThreadList[i]).KillThread();
                    }
                    else
                    {
                        Form1.OPCLog.Debug("IXD Thread IP:" + currentQueue.IsaTargetConnectionParameter + " cleaned successfully");
                        currentQueue.MutexThreadEnd.ReleaseMutex();
                    }
                    i++;
                    comEtcpOpenThreadFound = true;
                }
                if (comEtcpOpenThreadFound)
                {
                    Form1.OPCLog.Info("All ETCP threads stopped");
                }
                i = 0;
                // The RSI read manager queues were already flagged above, so these threads may
                // have been winding down during the ETCP waits.
                foreach (IsaComList currentQueue in _theRsiResReadVarQueueSyncList)
                {
                    currentQueue.StopThread = true;
                    Form1.OPCLog.Debug("RSI ReadManager Thread IP:" + currentQueue.IsaTargetConnectionParameter + " waiting close");
                    bool mtxref = currentQueue.MutexThreadEnd.WaitOne(1000);
                    if (mtxref == false)
                    {
                        Form1.OPCLog.Error("RSI ReadManager Thread IP:" + currentQueue.IsaTargetConnectionParameter + " not cleaned before exiting");
                        ((IsaRsiReadManagerThread)this._theRsiResManagerThreadList[i]).KillThread();
                    }
                    else
                    {
                        Form1.OPCLog.Debug("RSI ReadManager Thread IP:" + currentQueue.IsaTargetConnectionParameter + " cleaned successfully");
                        currentQueue.MutexThreadEnd.ReleaseMutex();
                    }
                    i++;
                    // comCcwOpenThreadFound covers both RSI groups and controls the RSI summary
                    // line.
                    comCcwOpenThreadFound = true;
                }
                i = 0;
                // RSI communication threads are paired by index with
                // _theRsiResCommunicationThreadList, as filled by
                // PersistRSIResourceCommunicationThread.
                foreach (IsaComList currentQueue in _theRsiCmgIxdQueueSyncList)
                {
                    Form1.OPCLog.Debug("RSI Communciation Thread IP:" + currentQueue.IsaTargetConnectionParameter + " waiting close");
                    bool mtxref = currentQueue.MutexThreadEnd.WaitOne(1000);
                    if (mtxref == false)
                    {
                        Form1.OPCLog.Error("RSI Communciation Thread IP:" + currentQueue.IsaTargetConnectionParameter + " not cleaned before exiting");
                        ((IsaComRsiThread)this._theRsiResCommunicationThreadList[i]).KillThread();
                    }
                    else
                    {
                        Form1.OPCLog.Debug("RSI Communciation Thread IP:" + currentQueue.IsaTargetConnectionParameter + " cleaned successfully");
                        currentQueue.MutexThreadEnd.ReleaseMutex();
                    }
                    i++;
                    comCcwOpenThreadFound = true;
                }
                if (comCcwOpenThreadFound)
                {
                    Form1.OPCLog.Info("All RSI threads stopped");
                }
                // The project loader is stopped last and only if a queue was registered; its wait
                // allows 3000 ms.
                if (_theLoadProjectRequestQueue != null)
                {
                    _theLoadProjectRequestQueue.StopThread = true;
                    bool mtxref = _theLoadProjectRequestQueue.MutexThreadEnd.WaitOne(3000);
                    if (mtxref == false)
                    {
                        Form1.OPCLog.Error("CloseComThreads: Load project thread not cleaned before exiting");
                        // PersistLoadProjectThread sets the queue and this thread together, which
                        // is what lets a non-null queue stand for a registered thread.
                        _theLoadProjectThread.KillThread();
                    }
                    else
                    {
                        Form1.OPCLog.Info("CloseComThreads: Load project thread stopped successfully");
                        _theLoadProjectRequestQueue.MutexThreadEnd.ReleaseMutex();
                    }
                }
            }
            catch (AbandonedMutexException ame)
            {
                // WaitOne throws AbandonedMutexException when the mutex's owner ended without
                // releasing it. The exception leaves the try block, so waits and kills for every
                // later queue and group are not run, and only a log line is written.
                ame.GetHashCode();
                // When Source is set it names where the exception arose; otherwise a generic
                // forced-closing message is logged.
                if (ame.Source != null)
                {
                    Form1.OPCLog.Info("CloseComThreads: Abandoned Mutex in : " + ame.Source);
                }
                else
                {
                    Form1.OPCLog.Info("CloseComThreads: Abandoned Mutex: Forced Thread Closing occured");
                }
            }
        }
    }
}
