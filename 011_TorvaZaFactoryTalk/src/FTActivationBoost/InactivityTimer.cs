/*
 * Raises inactivityEvent once a set delay passes with no Reset call. Each Reset either creates the
 * one-shot timer or pushes its due time back by the full delay. Stop disposes the timer, so the
 * next Reset starts afresh.
 */
namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    using System;
    using System.Threading;

    class InactivityTimer
    {
        private int inactivityDelayMilliseconds;
        private ITrace tracer;
        private Timer inactivityTimer;
        private EventHandler inactivityEvent;

        public InactivityTimer(int inactivityDelayMilliseconds, EventHandler inactivityEvent, ITrace tracer)
        {
            this.inactivityDelayMilliseconds = inactivityDelayMilliseconds;
            this.tracer = tracer;
            this.inactivityEvent = inactivityEvent;
        }

        public void Reset()
        {
            if(inactivityTimer == null)
            {
                TimerCallback tc = new TimerCallback(OnInactivity);
                inactivityTimer = new Timer(tc, null, inactivityDelayMilliseconds, Timeout.Infinite);
            }
            else
            {
                inactivityTimer.Change(inactivityDelayMilliseconds, Timeout.Infinite);
            }
        }

        public void Stop()
        {
            if (inactivityTimer != null)
            {
                inactivityTimer.Change(Timeout.Infinite, Timeout.Infinite);
                inactivityTimer.Dispose();
                inactivityTimer = null;
            }
        }

        private void OnInactivity(object state)
        {
            // Called on a thread-pool thread with this object as sender. The timer does not re-arm
            // itself, so nothing fires again until Reset is called.
            inactivityEvent(this, new EventArgs());
        }
    }
}
