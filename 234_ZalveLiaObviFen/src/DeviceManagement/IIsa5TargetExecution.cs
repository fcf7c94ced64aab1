namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Target execution container.
    /// </summary>
    public interface IIsa5TargetExecution
    {
        /// <summary>
        /// Gets the download events.
        /// </summary>
        IIsa5TargetExecutionCustomActionProvider Download
        {
            // Download, Upload and OnlineChange are the only members that also take a
            // CustomInvoke; the others offer only before and after hooks and a CustomQuery.
            get;
        }
        
        /// <summary>
        /// Gets the upload events.
        /// </summary>
        IIsa5TargetExecutionCustomActionProvider Upload
        {
            get;
        }

        /// <summary>
        /// Gets the online change events.
        /// </summary>
        IIsa5TargetExecutionCustomActionProvider OnlineChange
        {
            get;
        }

        /// <summary>
        /// Gets the start resource events.
        /// </summary>
        IIsa5TargetExecutionEvents StartResource
        {
            // The same instance is expected on every read, so handlers attached to its events stay
            // connected.
            get;
        }

        /// <summary>
        /// Gets the stop resource events.
        /// </summary>
        IIsa5TargetExecutionEvents StopResource
        {
            get;
        }

        /// <summary>
        /// Gets the cycle to cycle mode events.
        /// </summary>
        IIsa5TargetExecutionEvents CycleToCycleMode
        {
            get;
        }

        /// <summary>
        /// Gets the real-time mode events.
        /// </summary>
        IIsa5TargetExecutionEvents RealTimeMode
        {
            get;
        }

        /// <summary>
        /// Gets the one-cycle events.
        /// </summary>
        IIsa5TargetExecutionEvents OneCycle
        {
            get;
        }

        /// <summary>
        /// Gets the system events startup events.
        /// </summary>
        IIsa5TargetExecutionEvents StartSystemEvents
        {
            get;
        }

        /// <summary>
        /// Gets the stop system events.
        /// </summary>
        IIsa5TargetExecutionEvents StopSystemEvents
        {
            get;
        }

        /// <summary>
        /// Gets the cycle timing events.
        /// </summary>
        IIsa5TargetExecutionEvents CycleTiming
        {
            get;
        }
    }
}
