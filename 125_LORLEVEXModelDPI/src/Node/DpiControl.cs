namespace LORLEVEX.Model.DPI.Node
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Utilities;
    using System;

    /// <summary>
    /// A DPI Control class.
    /// </summary>
    /// <seealso cref="LORLEVEX.Model.StdDrive.Node.IStdDriveControl" />
    internal class DpiControl : IStdDriveControl
    {
        IDpiNode m_owner;
        Utilities.Timer m_timer;
        Boolean m_isControlling = false;
        WeakEvent<Result> m_lostControl = new WeakEvent<Result>();
        WeakEvent<EventArgs<Boolean>> m_isControllingChanged = new WeakEvent<EventArgs<Boolean>>();
        Object m_syncRoot = new Object();

        /// <summary>
        /// Gets or sets the write source.
        /// </summary>
        /// <seealso cref="IWritableData{DataType}"/>
        public IWritable<TimeSpan> WriteSource { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiControl" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public DpiControl(IDpiNode owner)
        {
            m_owner = owner;
            // Created disabled; the heartbeat only starts when StartProcess sets a period.
            m_timer = new LORLEVEX.Utilities.Timer(TimerCallback, null, ThreadInvoker.InfiniteTimeout, ThreadInvoker.InfiniteTimeout);
        }

        private void TimerCallback(Object sender, TimerEventArgs e)
        {
            // Taking the same lock as StopProcess keeps a tick from writing after control has been
            // released.
            lock (m_syncRoot)
            {
                if (IsControlling)
                {
                    // Rewrites the current command and reference as the heartbeat; the completion
                    // result is ignored.
                    m_owner.CommandReference.WriteSource.BeginWrite(
                        m_owner.CommandReference.Data.Value,
                        null, r =>
                        {
                        });
                }
            }
        }

        /// <summary>
        /// Gets the node that this is the control manager for.
        /// </summary>
        public IStdDriveNode Manager
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_owner; }
        }

        /// <summary>
        /// Starts controlling the manager node.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <remarks>
        /// <para>This method uses the default heartbeat timeout of 5 seconds.</para>
        /// </remarks>
        public void StartControl(TaskToken token)
        {
            // Five seconds lies inside the 1 to 65535 second range that the other overload
            // enforces.
            var timeout = new TimeSpan(0, 0, 5);
            StartProcess(token, timeout);
        }

        /// <summary>
        /// Starts controlling the manager node.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="timeout">The time between heartbeat writes that should occur.</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if the timeout is not between 1 and 65535 seconds inclusive.</exception>
        public void StartControl(TaskToken token, TimeSpan timeout)
        {
            Double seconds = timeout.TotalSeconds;
            // The watchdog timeout is held in 16 bits of whole seconds, so values outside 1 to
            // 65535 are rejected.
            if (seconds < 1 || seconds > UInt16.MaxValue)
            {
                throw new ArgumentOutOfRangeException("timeout", "timeout must be between 1 and 65535 seconds");
            }

            StartProcess(token, timeout);
        }

        /// <summary>
        /// Stops controlling the manager node.
        /// </summary>
        /// <param name="token">The token.</param>
        public void StopControl(TaskToken token)
        {
            StopProcess(token, Result.GetSuccessResult(), false);
        }

        /// <summary>
        /// Occurs when control is lost.
        /// <para>This can occur by the <see cref="StopControl" /> call or automatically by the device upon a hardware fault or unexpected condition.</para>
        /// </summary>
        public event EventHandler<Result> LostControl
        {
            [System.Diagnostics.DebuggerStepThrough]
            add { m_lostControl.Add(value); }
            [System.Diagnostics.DebuggerStepThrough]
            remove { m_lostControl.Remove(value); }
        }

        /// <summary>
        /// Occurs when the controlling flag returned by <see cref="IsControlling" /> changes.
        /// </summary>
        public event EventHandler<EventArgs<Boolean>> IsControllingChanged
        {
            [System.Diagnostics.DebuggerStepThrough]
            add { m_isControllingChanged.Add(value); }
            [System.Diagnostics.DebuggerStepThrough]
            remove { m_isControllingChanged.Remove(value); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is controlling the manager.
        /// </summary>
        public Boolean IsControlling
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_isControlling; }
        }

        /// <summary>
        /// Returns true only when the flag actually changed, so callers can skip duplicate start or
        /// stop work.
        /// </summary>
        private Boolean SetIsControlling(Boolean isControlling)
        {
            Boolean changed = false;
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

        private void StartProcess(TaskToken token, TimeSpan timeout)
        {
            lock (m_syncRoot)
            {
                // A second start while already controlling returns without rewriting the timeout
                // or restarting the timer.
                if (!SetIsControlling(true))
                {
                    return;
                }

                // Once the flag is set, any failure must undo it here so the watchdog and timer
                // are not left running.
                try
                {
                    // Read the reference preload
                    var preload = m_owner.PrimaryModule.ControlIo.ReferenceFeedback.ReadRetry(token, false).Value.ReferencePreload;

                    // Set the time out
                    WriteSource.WriteRetry(token, timeout, false);

                    // Set the command/reference
                    m_owner.CommandReference.SynchronousWrite(m_owner.CommandReference.Default.Value).ThrowIfNotSuccess();

                    // Make a timer so that this object can burn the write (the heartbeat)
                    m_timer.Change(TimeSpan.Zero, new TimeSpan((Int64)(timeout.TotalMilliseconds * 3 / 5) * 10000));

                }
                catch (Exception exception)
                {
                    try
                    {
                        // A fresh token is used because the caller's token may be the one that
                        // failed or was cancelled.
                        using (TaskToken newToken = new TaskToken())
                        {
                            // Passing true reports LostControl with the failure even if the flag
                            // was already cleared.
                            StopProcess(newToken, exception.GetAsResult(), true);
                        }
                    }
                    catch { }
                    // The original exception is rethrown; any failure during cleanup is swallowed
                    // so it cannot hide it.
                    throw;
                }
            }

            // Fire the event
            m_isControllingChanged.Invoke(this, new EventArgs<Boolean>(true));

        }

        /// <summary>
        /// To be called by the node when control is aborted due to a write or read error.
        /// The control object will report <see cref="LostControl"/>
        /// </summary>
        /// <param name="result"></param>
        public void ControlAborted(Result result)
        {
            // Stopping runs on another thread, so a read or write callback that reports the error
            // never blocks on the control lock.
            ThreadInvoker.BeginInvoke(
                new Action<Result>(r =>
                {
                    using (TaskToken newToken = new TaskToken())
                    {
                        StopProcess(newToken, r, false);
                    }
                }
                ),
                result);
        }

        private void StopProcess(TaskToken token, Result result, Boolean sendLostControlEvenIfNotControlling)
        {
            // Starts as true so the finally block still raises events if the watchdog write throws
            // after the flag has been cleared.
            Boolean valueChanged = true;
            try
            {
                lock (m_syncRoot)
                {
                    if (!SetIsControlling(false))
                    {
                        valueChanged = false;

                        // Already stopped: no events unless the caller forces LostControl.
                        return;
                    }
                    // Stop burning the write
                    m_timer.Change(ThreadInvoker.InfiniteTimeout, ThreadInvoker.InfiniteTimeout);

                    // Disable the watchdog
                    WriteSource.SynchronousWrite(TimeSpan.Zero).ThrowIfNotSuccess();
                }
            }
            finally
            {
                if (valueChanged)
                {
                    // Fire the event
                    m_isControllingChanged.Invoke(this, new EventArgs<Boolean>(false));
                }

                // Send out the result except if an exception is being thrown
                if (valueChanged | sendLostControlEvenIfNotControlling)
                {
                    m_lostControl.Invoke(this, result);
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Closing the event first prevents LostControl handlers from running during disposal;
            // the watchdog itself is not disabled here.
            m_lostControl.Close();
            // Disable the control timer
            m_timer.Change(ThreadInvoker.InfiniteTimeout, ThreadInvoker.InfiniteTimeout);

        }

        #endregion
    }
}
