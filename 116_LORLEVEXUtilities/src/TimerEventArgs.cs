/*
 * Carries a timer tick's scheduled UTC time and the caller's user token to timer event handlers.
 */
using System;
using System.Diagnostics;

namespace LORLEVEX.Utilities
{
    [DebuggerStepThrough]
    public class TimerEventArgs : EventArgs
    {
        public TimerEventArgs(DateTime idealTick, object userToken)
        {
            IdealTick = idealTick;
            UserToken = userToken;
        }

        /// <summary>
        /// The scheduled time from the timer queue, which can be earlier than when the handler
        /// actually runs.
        /// </summary>
        public DateTime IdealTick { get; private set; }
        public object UserToken { get; private set; }
    }
}
