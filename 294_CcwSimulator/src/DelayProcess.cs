/*
 * Runs queued delayed actions once their time has come. Any thread can add actions, while one
 * thread loops forever in BeginDelayProcess, checking the shared list every 5 ms under the list's
 * lock. Each action runs at most once and is removed after it runs.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ccw.Simulator
{
    public class DelayProcess
    {
        private readonly List<DelayAction> delayActions = new List<DelayAction>();

        public void AddDelayAction(DelayAction proc)
        {
            lock (delayActions)
            {
                delayActions.Add(proc);
            }
        }

        public void BeginDelayProcess()
        {
            while (true)
            {
                lock (delayActions)
                {
                    // Walks from the end so that removing the current entry does not shift entries
                    // that are still to be visited.
                    for (int i = delayActions.Count - 1; i >= 0; i--)
                    {
                        var delayAction = delayActions[i];
                        // Delay is read as milliseconds. For example, an action created at
                        // 10:00:00.000 with Delay 500 runs on the first poll at or after
                        // 10:00:00.500.
                        if (DateTime.Now >= delayAction.ActionCreatedTime + new TimeSpan(0, 0, 0, 0, delayAction.Delay))
                        {
                            // The action runs while the lock is held, so AddDelayAction waits
                            // until all due actions in this pass have finished.
                            delayAction.Execute();
                            delayActions.Remove(delayAction);
                        }
                    }
                }
                Thread.Sleep(5);
            }
        }
    }
}
