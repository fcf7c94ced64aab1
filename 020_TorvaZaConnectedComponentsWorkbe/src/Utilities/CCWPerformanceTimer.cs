/*
 * Times named sections of code and logs how long each took, only in DEBUG builds, because the
 * public Start and Stop calls are conditional and are removed elsewhere. Open timers sit in a
 * static dictionary keyed by message and guarded by a reader-writer lock. Starting a message that
 * is still open logs the old timer as not closed properly and replaces it. Stopping logs the
 * elapsed time and removes the entry, and stopping an unknown message does nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SELDALOR.Logger;
using System.Threading;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    public sealed class CCWPerformanceTimer
    {
        private static Dictionary<string, CCWPerformanceTimer> timers;
        private static ReaderWriterLockSlim syncLock;

        private string Message { get; set; }
        private DateTime time = DateTime.Now;
        private bool bClosed = false;

        [Conditional("DEBUG")]
        public static void StartPerformanceTimer(System.Type caller, string message)
        {
            CreatePerformanceTimer(caller, message);
        }

        [Conditional("DEBUG")]
        public static void StopPerformanceTimer(string message)
        {
            CCWPerformanceTimer timer = GetPerformanceTimer(message);

            if (timer != null)
            {
                timer.Close(true);
            }
        }

        static CCWPerformanceTimer()
        {
            syncLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            timers = new Dictionary<string, CCWPerformanceTimer>();
        }

        private static CCWPerformanceTimer CreatePerformanceTimer(System.Type caller, string message)
        {
            CCWPerformanceTimer timer = GetPerformanceTimer(message);

            if (timer != null)
            {
                // Closing the stale timer removes its dictionary entry before the new timer is
                // stored under the same key.
                timer.CloseAbnormal();
            }

            timer = new CCWPerformanceTimer(caller, message);

            syncLock.EnterWriteLock();
            timers[message] = timer;
            syncLock.ExitWriteLock();

            return timer;
        }

        private static CCWPerformanceTimer GetPerformanceTimer(string message)
        {
            CCWPerformanceTimer timer = null;

            syncLock.EnterReadLock();
            if (timers.ContainsKey(message))
            {
                timer = timers[message];
            }
            syncLock.ExitReadLock();

            return timer;
        }

        private static void RemovePerformanceTimer(string message)
        {
            syncLock.EnterWriteLock();
            if (timers.ContainsKey(message))
            {
                timers.Remove(message);
            }
            syncLock.ExitWriteLock();
        }

        private CCWPerformanceTimer(System.Type caller, string message)
        {
            this.Message = message;
            logger_ = CCWLogger.GetLogger(caller);
        }

        private void CloseAbnormal()
        {
            logger_.DebugFormat("{0} timer was not closed properly", Message);
            Close(false);
        }

        private void Close(bool bDisplayMessage)
        {
            // The bClosed flag makes Close run only once per instance, so it logs and removes the
            // entry at most once.
            if (!bClosed)
            {
                if (bDisplayMessage)
                {
                    TimeSpan elapsedTime = DateTime.Now - time;
                    // Seconds is only the seconds component of the span, so a span of 1 minute 15
                    // seconds logs 15.
                    logger_.DebugFormat("*** CCWPerformanceTimer - {0} sec, {1}", elapsedTime.Seconds, Message);
                }

                RemovePerformanceTimer(Message);
                this.bClosed = true;
            }
        }

        CCWLogger logger_;
    }
}
