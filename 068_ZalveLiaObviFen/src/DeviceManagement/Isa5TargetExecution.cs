namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf;

    /// <summary>
    /// Represents the execution capabilities of a plug-in in a target.
    /// </summary>
    public class Isa5TargetExecution : AcfPart, IIsa5TargetExecution
    {
        /// <summary>
        /// Download, upload and online change get a provider that also carries a CustomInvoke hook;
        /// the run-mode commands below only get before/after events.
        /// </summary>
        readonly Isa5TargetExecutionCustomActionProvider _download = new Isa5TargetExecutionCustomActionProvider();
        readonly Isa5TargetExecutionCustomActionProvider _upload = new Isa5TargetExecutionCustomActionProvider();
        readonly Isa5TargetExecutionCustomActionProvider _onlineChange = new Isa5TargetExecutionCustomActionProvider();
        /// <summary>
        /// Each command owns its own instance, so handlers subscribed for one command never fire
        /// for another.
        /// </summary>
        readonly Isa5TargetExecutionEvents _startSimulation = new Isa5TargetExecutionEvents();
        readonly Isa5TargetExecutionEvents _stopSimulation = new Isa5TargetExecutionEvents();
        readonly Isa5TargetExecutionEvents _startResource = new Isa5TargetExecutionEvents();
        readonly Isa5TargetExecutionEvents _stopResource = new Isa5TargetExecutionEvents();
        readonly Isa5TargetExecutionEvents _cycleToCycleMode = new Isa5TargetExecutionEvents();
        readonly Isa5TargetExecutionEvents _realTimeMode = new Isa5TargetExecutionEvents();
        readonly Isa5TargetExecutionEvents _oneCycle = new Isa5TargetExecutionEvents();
        readonly Isa5TargetExecutionEvents _startSystemEvents = new Isa5TargetExecutionEvents();
        readonly Isa5TargetExecutionEvents _stopSystemEvents = new Isa5TargetExecutionEvents();
        readonly Isa5TargetExecutionEvents _cycleTiming = new Isa5TargetExecutionEvents();

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:ZalveLia.Acf.AcfDisposableObject"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Child hooks are disposed only on an explicit dispose; in the finalizer path they may
            // already be collected.
            if (disposing)
            {
                // Disposing each provider clears its BeforeInvoke and AfterInvoke lists, dropping
                // references to plug-in handlers.
                _download.Dispose();
                _upload.Dispose();
                _onlineChange.Dispose();
                _startSimulation.Dispose();
                _stopSimulation.Dispose();
                _startResource.Dispose();
                _stopResource.Dispose();
                _cycleToCycleMode.Dispose();
                _realTimeMode.Dispose();
                _oneCycle.Dispose();
                _startSystemEvents.Dispose();
                _stopSystemEvents.Dispose();
                _cycleTiming.Dispose();
            }

            // Base disposal runs last so the children are released while this part is still valid.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the extended services that manage the download of an application in a target.
        /// </summary>
        /// <value>The extended services that manage the download of an application in a target.</value>
        public IIsa5TargetExecutionCustomActionProvider Download
        {
            get
            {
                // Returns the same instance for the lifetime of the object; subscribers can cache
                // it.
                return _download;
            }
        }

        /// <summary>
        /// Gets the extended services that manage the upload of an application from a target.
        /// </summary>
        /// <value>The extended services that manage the upload of an application from a target.</value>
        public IIsa5TargetExecutionCustomActionProvider Upload
        {
            get
            {
                return _upload;
            }
        }

        /// <summary>
        /// Gets the extended services that manage the changes to online that can occurs in a target.
        /// </summary>
        /// <value>The extended services that manage the changes to online that can occurs in a target.</value>
        public IIsa5TargetExecutionCustomActionProvider OnlineChange
        {
            get
            {
                return _onlineChange;
            }
        }

        /// <summary>
        /// Gets the extended services that manage the start of a resource.
        /// </summary>
        /// <value>The extended services that manage the start of a resource.</value>
        public IIsa5TargetExecutionEvents StartResource
        {
            get
            {
                return _startResource;
            }
        }

        /// <summary>
        /// Gets the extended services that manage the stop of a resource.
        /// </summary>
        /// <value>The extended services that manage the stop of a resource.</value>
        public IIsa5TargetExecutionEvents StopResource
        {
            get
            {
                return _stopResource;
            }
        }

        /// <summary>
        /// Gets the extended services that manage the change of a resource to cycle-to-cycle mode.
        /// </summary>
        /// <value>The extended services that manage the change of a resource to cycle-to-cycle mode.</value>
        public IIsa5TargetExecutionEvents CycleToCycleMode
        {
            get
            {
                return _cycleToCycleMode;
            }
        }

        /// <summary>
        /// Gets the extended services that manage the change of a resource to real-time mode.
        /// </summary>
        /// <value>The extended services that manage the change of a resource to real-time mode.</value>
        public IIsa5TargetExecutionEvents RealTimeMode
        {
            get
            {
                return _realTimeMode;
            }
        }

        /// <summary>
        /// Gets the extended services that manage the execution of one cycle by a resource.
        /// </summary>
        /// <value>The extended services that manage the execution of one cycle by a resource.</value>
        public IIsa5TargetExecutionEvents OneCycle
        {
            get
            {
                return _oneCycle;
            }
        }

        /// <summary>
        /// Gets the extended services that manage the starting of a resource's system events.
        /// </summary>
        /// <value>The extended services that manage the starting of a resource's system events.</value>
        public IIsa5TargetExecutionEvents StartSystemEvents
        {
            get
            {
                return _startSystemEvents;
            }
        }

        /// <summary>
        /// Gets the extended services that manage the stopping of a resource's system events.
        /// </summary>
        /// <value>The extended services that manage the stopping of a resource's system events.</value>
        public IIsa5TargetExecutionEvents StopSystemEvents
        {
            get
            {
                return _stopSystemEvents;
            }
        }

        /// <summary>
        /// Gets the extended services that manage the cycle timing of a resource.
        /// </summary>
        /// <value>The extended services that manage the cycle timing of a resource.</value>
        public IIsa5TargetExecutionEvents CycleTiming
        {
            get
            {
                return _cycleTiming;
            }
        }

    }
}
