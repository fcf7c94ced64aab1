using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;


namespace LORLEVEX.Model.DSI.Node
{
    internal class DsiControl : IStdDriveControl
    {
        public IWritable<TimeSpan> WriteSource
        {
            get;
            set;
        }

        public IStdDriveNode Manager
        {
            get { return m_owner; }
        }

        private WeakEvent<Result> m_lostControl = new WeakEvent<Result>();

        private WeakEvent<EventArgs<bool>> m_isControllingChanged = new WeakEvent<EventArgs<bool>>();

        /// <summary>
        /// Object that the control manages.
        /// </summary>
        private IDsiNode m_owner;

        /// <summary>
        /// Indicates current state.
        /// </summary>
        private bool m_isControlling = false;

        /// <summary>
        /// The timer used for ensuring to keep the <see cref="DsiCommandReferenceValue"/> updated during control process.
        /// </summary>
        private Timer m_timer;

        private object m_syncRoot = new object();

        public DsiControl(IDsiNode owner)
        {
            m_owner = owner;
            // Created stopped; StartProcess arms it and StopProcess stops it again.
            m_timer = new Timer(new EventHandler<TimerEventArgs>(TimerCallback), null, System.Threading.Timeout.InfiniteTimeSpan, System.Threading.Timeout.InfiniteTimeSpan);
        }

        internal void Dispose()
        {
            m_lostControl.Close();
            m_isControllingChanged.Close();

            m_timer.Dispose();
        }

        private void TimerCallback(object sender, TimerEventArgs e)
        {
            lock (m_syncRoot)
            {
                // The check runs inside the lock so a stop that is in progress cannot be raced by
                // a tick writing after control ends.
                if (IsControlling)
                {
                    // Resends the current command and reference value as a keep-alive; the result
                    // is ignored.
                    m_owner.CommandReference.WriteSource.BeginWrite(m_owner.CommandReference.Data.Value, null, r => { });
                }
            }
        }

        /// <summary>
        /// Starts control and sets command reference and modules to the default values.
        /// </summary>
        /// <param name="token">Controls the duration of this operation.</param>
        public void StartControl(TaskToken token)
        {
            StartProcess(token, new TimeSpan(0, 0, 5));
        }

        /// <summary>
        /// Starts control and sets command reference and prepares for modules to be set the default values.
        /// </summary>
        /// <param name="token">Controls the duration of this operation.</param>
        /// <param name="timeout">Length of time process needs to remain active.</param>
        public void StartControl(TaskToken token, TimeSpan timeout)
        {
            // Valid range is 1 to 65535 seconds, inclusive.
            double seconds = timeout.TotalSeconds;

            if (seconds < 1 || seconds > 65535)
            {
                throw new ArgumentNullException("timeout", "timeout must be between 1 and 65535 seconds");
            }

            StartProcess(token, timeout);
        }

        /// <summary>
        /// Stops control and leaves the ReferenceFeedback in face value.
        /// </summary>
        /// <param name="token">Controls the duration of this operation.</param>
        public void StopControl(TaskToken token)
        {
            StopProcess(token, Result.GetSuccessResult(), false);
        }

        private void StartProcess(TaskToken token, TimeSpan timeout)
        {
            lock (m_syncRoot)
            {
                // A second start while already controlling does nothing.
                if (!SetIsControlling(true))
                {
                    return;
                }

                if (Logger.Instance.IsDebugEnabled)
                {
                    Logger.Instance.Debug("Starting Control.  Timeout = " + timeout.ToString());
                }

                m_owner.UpdateMaxPendingMessages();

                try
                {
                    // Doing a read all on the ReferenceFeedback will give us the preload setting on the device.
                    // We use this value to write on the first write of each process
                    var toRead = from kvp in m_owner.Ports
                                 let controlIO = kvp.Value.ControlIo
                                 where controlIO.IsSupported
                                 select (IChangingData)controlIO.ReferenceFeedback;
                    toRead.ReadAllRetry(token);

                    // Writes the timeout to the device before the first command and reference value is
                    // sent.
                    WriteSource.WriteRetry(token, timeout, false);

                    m_owner.CommandReference.SynchronousWrite(m_owner.CommandReference.Default.Value).ThrowIfNotSuccess();
                    // The period is three fifths of the timeout, so every write lands well before
                    // the device's timeout ends; 5 s gives 3 s.
                    TimeSpan writePeriod = new TimeSpan((long)(timeout.TotalMilliseconds * 3 / 5) * TimeSpan.TicksPerMillisecond);
                    m_timer.Change(writePeriod, writePeriod);
                }
                catch (Exception e)
                {
                    try
                    {
                        using (TaskToken newToken = new TaskToken())
                        {
                            // A fresh token is used so cleanup still runs if the caller's token
                            // has ended; errors from cleanup are swallowed so the original
                            // exception is the one rethrown.
                            StopProcess(newToken, e.GetAsResult(), true);
                        }
                    }
                    catch { }

                    throw;
                }

                m_isControllingChanged.Invoke(this, new EventArgs<bool>(true));
            }
        }


        public void ControlAborted(Result result)
        {
            // The stop runs on another thread so the caller that reports the abort is not blocked.
            ThreadInvoker.BeginInvoke<Result>(r =>
            {
                using (TaskToken token = new TaskToken())
                {
                    StopProcess(token, r, false);
                }
            }, result);
        }

        private void StopProcess(TaskToken token, Result result, bool sendLostControlEvenIfNotControlling)
        {
            // Stays true if an exception is thrown after control was cleared, so the events in the
            // finally block still fire.
            bool wasStarted = true;
            try
            {
                lock (m_syncRoot)
                {
                    if (!SetIsControlling(false))
                    {
                        wasStarted = false;
                        return;
                    }
                    if (!result.IsSuccess())
                    {
                        if (Logger.Instance.IsInfoEnabled)
                        {
                            StringBuilder sb = new StringBuilder();
                            StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture);
                            sw.NewLine = Environment.NewLine + '\t';
                            sw.WriteLine("Ending Control (LOST)");
                            Logger.Instance.Render(result, sw);
                            Logger.Instance.Info(sb.ToString());
                        }
                    }
                    else if (Logger.Instance.IsDebugEnabled)
                    {
                        Logger.Instance.Debug("Ending Control");
                    }

                    // The timer is stopped before the zero timeout is written, so no keep-alive
                    // tick can follow that write.
                    m_timer.Change(ThreadInvoker.InfiniteTimeout, ThreadInvoker.InfiniteTimeout);

                    // Writing a zero timeout ends control on the device.
                    WriteSource.SynchronousWrite(new System.TimeSpan(0)).ThrowIfNotSuccess();
                }
            }
            finally
            {
                m_owner.UpdateMaxPendingMessages();

                if (wasStarted)
                {
                    m_isControllingChanged.Invoke(this, new EventArgs<bool>(false));
                }

                // We must always invoke an outstanding LostControl request (even if already not controlling) since this doubles as a safety.
                // For example, the 1st stop might not finish invoking LostControl before the connection is done with.  Thus, the code needs to finish
                // here /before/ the Connection Request is signaled that the transaction is complete.
                if (wasStarted || sendLostControlEvenIfNotControlling)
                {
                    m_lostControl.Invoke(this, result);
                }
            }
        }

        /// <summary>
        /// Invoked by the node manager when this component should abort an ongoing statement of intent to control.
        /// </summary>
        public event EventHandler<Result> LostControl
        {
            add
            {
                m_lostControl.Add(value);
            }

            remove
            {
                m_lostControl.Remove(value);
            }
        }

        public event EventHandler<EventArgs<bool>> IsControllingChanged
        {
            add
            {
                m_isControllingChanged.Add(value);
            }
            remove
            {
                m_isControllingChanged.Remove(value);
            }
        }

        /// <see cref="IStdDriveControl.IsControlling"/>
        public bool IsControlling
        {
            get
            {
                return m_isControlling;
            }
        }

        /// <summary>
        /// Returns true only when the state actually changed, which lets start and stop be called
        /// twice safely.
        /// </summary>
        private bool SetIsControlling(bool isControlling)
        {
            bool changed = false;
            lock (m_syncRoot)
            {
                if (isControlling != m_isControlling)
                {
                    m_isControlling = isControlling;
                    changed = true;
                }
            }
            return changed;
        }
    }


}
