using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
    {
    /// <summary>
    /// Reads from a live connection. Requests wait in one queue per priority, at most
    /// MaximumOutstandingMessages reads are outstanding, and a repeating watchdog fails reads that
    /// run past their deadline.
    /// </summary>
    class ConnOnlineUpdateInfo : ConnectionUpdateInfo
        {
        class ReadUpdateInfo
            {
            internal readonly IReadable m_readable_AA00r;
            internal readonly HashSet<Int32> m_clientIds_Z1 = new HashSet<Int32>();
            internal readonly HashSet<IChangingData> m_relatedChangingData_Z1 = new HashSet<IChangingData>();
            /// <summary>
            /// Deadline in UTC, set when the read is sent, which is the send time plus the watchdog
            /// timeout.
            /// </summary>
            internal DateTime m_timeoutTime_99;
            /// <summary>
            /// Bit i (1 &lt;&lt; i) marks that the item is queued at priority i. Other flags mark
            /// ReadyToRead and ResponsePending.
            /// </summary>
            internal ReadableUpdateStep m_updateStep_Z1;
            internal MessagePriority m_readPriority_Z1;
            internal UpdatedDataSet m_updater_99r;

            public ReadUpdateInfo(IReadable readable, UpdatedDataSet updater)
                {
                m_readable_AA00r = readable;
                m_updater_99r = updater;
                }
            public Boolean IsOverdue_99
                {
                get { return m_timeoutTime_99 < DateTime.UtcNow; }
                }
            }

        private readonly UInt32 m_maxPending_99r;
        private readonly TimeSpan m_watchdogTimeout_99r;
        private readonly object m_Z1_connectionLock = new object();
        /// <summary>
        /// One FIFO queue per MessagePriority value, indexed by the enum's integer value.
        /// </summary>
        private readonly Queue<ReadUpdateInfo>[] m_toUpdate_Z1 = new Queue<ReadUpdateInfo>[Enum.GetValues(typeof(MessagePriority)).Length];
        private readonly Dictionary<IReadable, ReadUpdateInfo> m_readingInfo_Z1 = new Dictionary<IReadable, ReadUpdateInfo>(RefEqualityComparer<IReadable>.Instance);

        /// <summary>
        /// Count per priority of reads sent since that level was last reset. A level with 2 or more
        /// is skipped, except index 3, which is never skipped.
        /// </summary>
        private readonly Byte[] m_MsgLimiter_Z1 = new Byte[Enum.GetValues(typeof(MessagePriority)).Length];
        private Dictionary<IReadable, ReadUpdateInfo> m_readPending_Z1 = new Dictionary<IReadable, ReadUpdateInfo>(RefEqualityComparer<IReadable>.Instance);

        public ConnOnlineUpdateInfo(IConnection connection)
            : base(connection)
            {
            // Zero means no limit, which is stored as Int32.MaxValue.
            var maxMsg = connection.MaximumOutstandingMessages;
            if(maxMsg == 0)
                m_maxPending_99r = Int32.MaxValue;
            else m_maxPending_99r = maxMsg;

            for (Int32 i = 0; i < m_toUpdate_Z1.Length; i++)
                {
                m_toUpdate_Z1[i] = new Queue<ReadUpdateInfo>();
                }

            // Give us some time to send the messages (at least 5 seconds...), and up to 2 minutes!
            var timeLimit = TimeSpan.FromSeconds(23);
            timeLimit = Math2.Max(timeLimit, TimeSpan.FromSeconds(5));
            timeLimit = Math2.Min(timeLimit, TimeSpan.FromMinutes(2));
            m_watchdogTimeout_99r = timeLimit;

            // The timer is weak, so it does not keep this instance alive. Each firing re-arms it.
            Timer.WeakSingleShot(m_watchdogTimeout_99r, WatchdogTimer_AA00, null);
            }

        private Boolean HasItemsToUpdate_Z1Unlocked
            {
            // Checks indices 0 to 3 only, so this assumes MessagePriority has exactly four values.
            // The caller must hold m_Z1_connectionLock.
            get { return m_toUpdate_Z1[0].Count != 0 || m_toUpdate_Z1[1].Count != 0 ||
                         m_toUpdate_Z1[2].Count != 0 || m_toUpdate_Z1[3].Count != 0; }
            }

        /// <summary>
        /// Thread-safe. Data-Changing would just call this repeatedly, when it has new registrations, and then await a change.
        /// </summary>
        internal override Boolean TryReadNext_AA00()
            {
            // We have a lock on all the data-changing providers, so no updates can go on while we check this
            ReadUpdateInfo newReadCommand = null;
            IChangingData firstItem = null;
            // While paused, queued reads stay in place. Releasing the pause requeues this info.
            if (IsPaused)
                {
                return false;
                }

            IConnection connection;
            if(!m_connection_AA00r.TryGetTarget(out connection))
                {
                return false;
                }

            lock(m_Z1_connectionLock)
                {
                // Because this uses >=, at most maxPending reads can be outstanding.
                if(m_readPending_Z1.Count >= m_maxPending_99r)
                    return false;

                // Keep looking for things to update until we find a single message with values to update
                do
                    {

                    // Nothing in any of the lists
                    if (!HasItemsToUpdate_Z1Unlocked)
                        return false;
                    

                    // Read data in order...To save us screen-flicker, we'll stop with a priority if we haven't done TWO requests for it IN A ROW!
                    // E.g. if High has something in it, but high *does not get ready for read* AND Normal does, we'll do Normal immediately.
                    // Otherwise, we'll do whatever else has it waiting!
                    for (Int32 i = 0; i <= 3 ; i++)
                        {
                        // Check if we can read this, or we need the override
                        if (m_MsgLimiter_Z1[i] < 2 || i == 3)
                            {
                            // Check if anything is in this priority queue
                            if (m_toUpdate_Z1[i].Count != 0)
                                {
                                // A dequeued item clears only the bit for this priority. The same
                                // item may still sit in other priority queues, and those copies
                                // are skipped later once its bits are gone.
                                newReadCommand = m_toUpdate_Z1[i].Dequeue();

                                // We always allow sending from a lower level if we help them...
                                // This lets us send messages into the QCs every cycle yet reach them once a scan, at the latest
                                newReadCommand.m_updateStep_Z1 &= ~(ReadableUpdateStep)(1 << (Int32)i);
                                if (newReadCommand.m_updateStep_Z1 == 0)
                                    {
                                    // Someone else did it, or it vanished on us
                                    m_readingInfo_Z1.Remove(newReadCommand.m_readable_AA00r); // Force removal
                                    // Stepping i back and continuing retries the same priority, so
                                    // stale entries are drained before moving to a lower priority.
                                    i--; //We didn't read anything...Look some more and assume we'll find it
                                    newReadCommand = null;
                                    continue;
                                    }


                                firstItem = newReadCommand.m_relatedChangingData_Z1.FirstOrDefault();
                                // No changing data left means every registrant has gone. The entry
                                // is dropped without a read.
                                if(firstItem.IsNull())
                                    {
                                    i--; //We didn't read anything...Look some more and assume we'll find it
                                    newReadCommand = null;
                                    continue; // All unregistered
                                    }

                                // Read is ready...Chck ready
                                if (!newReadCommand.m_updateStep_Z1.HasFlag(ReadableUpdateStep.ReadyToRead))
                                    {
                                    i--; //We didn't read anything...Look some more and assume we'll find it
                                    newReadCommand = null;
                                    continue;
                                    }

                                // Clears the same bit that unregistration clears, so a new
                                // registration queues a fresh read after this one.
                                newReadCommand.m_updateStep_Z1 &= (ReadableUpdateStep)0xbfffffff;
                                newReadCommand.m_updateStep_Z1 |= ReadableUpdateStep.ResponsePending;
                                // Remembered so the callback decrements the limiter of the level
                                // that sent the read.
                                newReadCommand.m_readPriority_Z1 = (MessagePriority)i;
                                newReadCommand.m_timeoutTime_99 = DateTime.UtcNow.Add(this.m_watchdogTimeout_99r);

                                // Increment counter
                                ++m_MsgLimiter_Z1[i];

                                // Set all less-pri to 0, so we don't starve them
                                for (Int32 curStarve = 0; curStarve < i; curStarve++)
                                    {
                                    // Resetting the higher-priority counters after serving a lower
                                    // level lets the higher levels send again.
                                    m_MsgLimiter_Z1[curStarve] = 0;
                                    }
                                break;
                                }
                            }
                        }

                    // None found, reset all counters and start over
                    if (newReadCommand.IsNull())
                        {
                        // Everything queued was skipped by the limiter, so all counters are
                        // cleared and the loop tries again. It ends once items are dequeued or the
                        // queues are empty.
                        for (Int32 i = 0; i <= 3; i++)
                            {
                            m_MsgLimiter_Z1[i] = 0;
                            }
                        // Will test for HasUpdate again, since we know there's something (otherwise we return during the pass thru)
                        }
                    } while (newReadCommand.IsNull());

                // Add this as having a read command. From this point in, we should NO LONGER be allowed to go back to the queues.
                m_readPending_Z1[newReadCommand.m_readable_AA00r] = newReadCommand;
                }

            // The read starts outside the lock, so the callback, which takes the same lock, cannot
            // deadlock on this thread.
            BeginRead_AA00(newReadCommand.m_readable_AA00r, newReadCommand.m_updater_99r, firstItem);
            return true;
            }
        internal override void RegisterItemsForRead_M1(MessagePriority priority_99r,
            IEnumerable<Tuple<IChangingData, IReadable>> toUpdate_AA00r, Int32 updaterID_99r)
            {
            foreach(var curItem in toUpdate_AA00r)
                {
                RegisterItemForRead_M1(priority_99r, curItem.Item1, curItem.Item2, updaterID_99r);
                }
            }
        internal override void RegisterItemForRead_M1(MessagePriority priority_99r,
            IChangingData toUpdate_AA00r, IReadable readSrc_AA00r, Int32 updaterID_99r)
            {
            // A null read source is reported as an asynchronous failure rather than thrown. A null
            // item throws at once.
            Guard.ArgumentNotNull(toUpdate_AA00r, "toUpdate_AA00r");

            if (readSrc_AA00r.IsNull())
                {
                if(CentralManager.s_logger_99r.IsWarnEnabled)
                    CentralManager.s_logger_99r.Warn("Attempting to read something that has no read source: " + toUpdate_AA00r.Description);

                // Return a failure asynchronously, because we really don't want to deal with the nested lock...
                ThreadInvoker.BeginInvoke(() =>
                    {
                        using(var onlyFailure = new UpdatedDataSet(toUpdate_AA00r.Manager.Node))
                            onlyFailure.AddFailure(toUpdate_AA00r);
                    });
                return;
                }

            lock(m_Z1_connectionLock)
                {
                ReadUpdateInfo curRead;
                if(!m_readingInfo_Z1.TryGetValue(readSrc_AA00r, out curRead))
                    {
                    // One ReadUpdateInfo and one UpdatedDataSet per readable. Items sharing a
                    // readable are served by a single read.
                    curRead = new ReadUpdateInfo(readSrc_AA00r, new UpdatedDataSet(toUpdate_AA00r.Manager.Node));
                    m_readingInfo_Z1[readSrc_AA00r] = curRead;
                    }

                curRead.m_clientIds_Z1.Add(updaterID_99r);
                curRead.m_relatedChangingData_Z1.Add(toUpdate_AA00r);

                // If it's pending right now, we don't really need to be added to the update list...
                // send immediate will return a new one since we don't have our mask.
                if (curRead.m_updateStep_Z1.HasFlag(ReadableUpdateStep.ResponsePending))
                    {
                    // A read is already in flight. The item joins it, and its absence from the
                    // result later triggers a failure or a re-request.
                    return;
                    }

                // If it's in the queue, we really don't need to do anything, but change the timestamp and move it up maybe
                if(!curRead.m_updateStep_Z1.HasFlag((ReadableUpdateStep)(1 << (Int32)priority_99r)))
                    m_toUpdate_Z1[(Int32)priority_99r].Enqueue(curRead);

                curRead.m_updateStep_Z1 |= ReadableUpdateStep.ReadyToRead | (ReadableUpdateStep)(1 << (Int32)priority_99r);
                }

            // The signal goes out after the lock is released, matching the lock order of
            // ConnectionNeedsUpdated_M2.
            CentralManager.ConnectionNeedsUpdated_M2(this);
            }

        internal override void UnregisterReadRequest_M1(IChangingData toRemove_AA00r, IReadable readSrc_AA00r, Int32 updaterID_99r)
            {
            if(readSrc_AA00r.IsNull())
                return;

            lock(m_Z1_connectionLock)
                {
                // If this hasn't been registered, just exit...
                ReadUpdateInfo curRead;
                if(!m_readingInfo_Z1.TryGetValue(readSrc_AA00r, out curRead))
                    return;

                curRead.m_clientIds_Z1.Remove(updaterID_99r);

                // The readable stays in the dictionary when its last client leaves. Only the ready
                // flag is cleared, so queued copies are skipped instead of read.
                if(curRead.m_clientIds_Z1.Count == 0)
                    {
                    // Remove reading-status so NO further updates will be read off the device
                    curRead.m_updateStep_Z1 &= (ReadableUpdateStep)0xbfffffff;
                    }
                }
            }

        private void WatchdogTimer_AA00(Object sender, TimerEventArgs args)
            {
            // If we're offline, nothing to look at.
            IConnection owner;
            // A dead or terminating connection stops the chain, because the finally block that
            // re-arms the timer is never reached.
            if(!m_connection_AA00r.TryGetTarget(out owner) || owner.Status == StatusConnection.Terminating)
                return;

            try
                {
                // If we have a debugger attached, we are pausing the PC all the time. This means, for example, that
                // if you are talking to PLCSim and have a breakpoint hit, you don't want us doing an internal timeout
                // on that because you want PLCSim to pause, but not consider the connection to be timed-out.
                if(Debugger.IsAttached)
                    return;

                lock(m_Z1_connectionLock)
                    {
                    foreach(var curReadInfo in m_readPending_Z1)
                        {
                        if(curReadInfo.Value.IsOverdue_99)
                            {
                            if(CentralManager.s_logger_99r.IsWarnEnabled)
                                CentralManager.s_logger_99r.Warn("Watchdog found a timed-out read: " + curReadInfo.Key.ToString());

                            // Give back a failed...This will auto-complete the read.
                            ThreadInvoker.BeginInvoke<Response<UpdatedDataSet>>(ReadCallback_AA00, new Response<UpdatedDataSet>(curReadInfo.Key,
                                new Result(String.Empty), null, DateTime.UtcNow));
                            }
                        }
                    }
                }
            finally
                {
                // Always keep the watchdog going
                Timer.WeakSingleShot(m_watchdogTimeout_99r, WatchdogTimer_AA00, null);
                }
            }

        private void BeginRead_AA00(IReadable readable, UpdatedDataSet updater, IChangingData source)
            {
            // Data manager's item may be disposed by the time we're ready, e.g. if everyone quits a control form right before our callback is returned.
            // Or, someone disposed the item. Given the situation, let's just fail this as if we disposed it prior to doing much
            if (source.Manager.IsDisposed || !source.Manager.Connection.IsValidConnection())
                {
                // The token is set to the readable, the same as a real read, so the callback finds
                // the pending entry.
                Response<UpdatedDataSet> localFailure = new Response<UpdatedDataSet>(updater, DateTime.UtcNow);
                localFailure.UserToken = readable; // SAME as for the BeginReadCall
                ReadCallback_AA00(localFailure);
                return;
                }

            readable.BeginRead(updater, readable, r =>
                                                      {
                                                      // Completion is moved to another thread so the
                                                      // callback does not run on the connection's thread.
                                                      ThreadInvoker.BeginInvoke(ReadCallback_AA00, r);                                                      
                                                      });
            }

        private void ReadCallback_AA00(Response<UpdatedDataSet> response)
            {
            if(response.IsNull())
                {
                CentralManager.s_logger_99r.Error("received null response from IReadable BeginRead!");
                return;
                }

            var originalRead = response.UserToken as IReadable;
            if(originalRead.IsNull())
                {
                CentralManager.s_logger_99r.Error("IReadable BeginRead callback lost the UserToken!");
                return;
                }

            // Remove it from pending, even if we error. Then start again if needed...
            ReadUpdateInfo readInfo = null;
            Boolean needsMoreUpdates;
            try
                {
                lock(m_Z1_connectionLock)
                    {
                    // An unknown or already completed read is ignored. This makes watchdog and
                    // real completions idempotent.
                    if(!m_readPending_Z1.TryGetValue(originalRead, out readInfo))
                        return;

                    //Remove this from the pending list. Caller for this should automatically check
                    //the main list and start up another read.
                    m_readPending_Z1.Remove(originalRead);
                    // Removed from the readable map too, so the next registration builds a fresh
                    // info and data set.
                    m_readingInfo_Z1.Remove(originalRead);

                    // Decrement the meter
                    m_MsgLimiter_Z1[(Int32)readInfo.m_readPriority_Z1]--;

                    // See if we need an update. We need to do this in the lock, so we don't miss anything.
                    needsMoreUpdates = HasItemsToUpdate_Z1Unlocked;
                    }

                // Outside of the connection lock, only signal for updates
                if(needsMoreUpdates)
                    CentralManager.ConnectionNeedsUpdated_M2(this);
                }
            finally
                {
                // Dispose of the data
                if(readInfo.IsNotNull())
                    readInfo.m_updater_99r.Dispose();
                }

            // If we still have registered data in this read, blow it off as nothing to update.
            // We know for a fact that it's going to be blown off since nothing else cancels a registered event right now.
            List<IChangingData> failedRows = readInfo.m_relatedChangingData_Z1.Where(item => !readInfo.m_updater_99r.ContainsKey(item)).ToList();
            if(failedRows.Count > 0)
                {
                using(var failedUpdate = new UpdatedDataSet(failedRows[0].Manager.Node))
                    {
                    foreach(var curFailed in failedRows)
                        { failedUpdate.AddFailure(curFailed); }
                    }
                }
            }
        }
    }
