using System;
using System.Threading;

namespace TELVEVIO.Protocol.CIP
{
	/// <summary>
	/// Business logic to send periodic heartbeat to the device
	/// as needed by the device
	/// </summary>
	public class KeepAlive{

        /// <summary>
        /// Start fires the first keep-alive after 1 ms, then repeats every Period.
        /// </summary>
        private const int TIMER_DUE = 1;
        private const uint IDENTITY_CLASS = 1;
        private const uint IDENTITY_INSTANCE = 1;
        private const uint IDENTITY_STATUS_ATTRIBUTE = 5;

        private int _keepalive;
        private ICIPTransport _driver;
        private Timer _timer;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="driver"></param>
        /// <param name="keepalive"></param>
		public KeepAlive(ICIPTransport driver, int keepalive = Timeout.Infinite)
		{
            // The default Period of Timeout.Infinite sends a single message after Start and then
            // stops.
            _driver = driver;
            Period = keepalive;
		}

        /// <summary>
        /// Keep Alive Time
        /// </summary>
        public int Period
		{
		    get { return _keepalive; }
		    set { _keepalive = value; }
		}

        /// <summary>
        /// Start the Timer for keep alive messages
        /// </summary>
        /// <returns></returns>
		public bool Start ()
		{
            if (_timer != null)
            {
                // A running timer is rescheduled, not replaced, so Start can be called repeatedly.
                _timer.Change(TIMER_DUE, Period);
            }
            else
            {
                _timer = new Timer(timerCallback,
                                    this, TIMER_DUE, Period);
            }
            return true;
		}

        /// <summary>
        /// Stop Timer
        /// </summary>
        /// <returns></returns>
		public bool Stop ()
		{
            if (_timer == null)
            {
                return false;
            }
            // The timer is disposed and set to null, so the next Start creates a new one.
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
            _timer.Dispose();
            _timer = null;
            return true;
		}

        /// <summary>
        /// Reset Timer
        /// </summary>
        /// <returns></returns>
		public bool Reset ()
		{
            if (_timer == null)
            {
                return false;
            }
            // Delays the next message by a full Period, postponing it without sending one now.
            _timer.Change(Period, Period);

            return true;
		}

        /// <summary>
        /// Runs on a thread-pool thread. Skips the send when there is no driver or no connection,
        /// and ignores the reply.
        /// </summary>
        void timerCallback(Object state)
        {
            if (_driver == null)
            {
                return;
            }

            if (!_driver.IsConnected())
            {
                return;
            }
            // Reads Identity status attribute 5 only to generate traffic; the result is discarded.
            _driver.SendMessage((UInt16)(CIPStandard.GET_ATTRIBUTE_SINGLE), IDENTITY_CLASS,
                                                                    IDENTITY_INSTANCE,
                                                                    IDENTITY_STATUS_ATTRIBUTE, null);
        }
	}
}
